/*
 * Moves this object with the Horizontal and Vertical input axes and keeps it inside the rectangle
 * between the AnchorManager's NW and SE anchors. OnGUI prints both axis values on screen.
 */
using UnityEngine;

using Torvavan.Seldelio;

public class Cursor : MonoBehaviour
{
	public Vector2 NW;
	public Vector2 SE;
	public float Speed = 400;

	void Start()
	{
		NW = Get.AnchorManager().GetAnchor(AnchorManager.Anchor.NW);
		SE = Get.AnchorManager().GetAnchor(AnchorManager.Anchor.SE);
	}
	
	void Update()
	{
		// The movement is scaled by frame time. With an axis at 1, Speed 400 and a frame of 0.016
		// s, the object moves 6.4 units.
		transform.Translate(new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * Speed,
		                                 Input.GetAxis("Vertical") * Time.deltaTime * Speed, 0f));
		// The anchors are read again every frame, so the clamp follows them if they change after
		// Start.
		NW = Get.AnchorManager().GetAnchor(AnchorManager.Anchor.NW);
		SE = Get.AnchorManager().GetAnchor(AnchorManager.Anchor.SE);
		
		if (transform.position.x < NW.x)
		{
			transform.position = new Vector3(NW.x, transform.position.y, transform.position.z);
		}
		else if (transform.position.x > SE.x)
		{
			transform.position = new Vector3(SE.x, transform.position.y, transform.position.z);
		}
		
		// NW marks the top edge and SE the bottom edge, so the largest y allowed is NW.y and the
		// smallest is SE.y.
		if (transform.position.y > NW.y)
		{
			transform.position = new Vector3(transform.position.x, NW.y, transform.position.z);
		}
		else if (transform.position.y < SE.y)
		{
			transform.position = new Vector3(transform.position.x, SE.y, transform.position.z);
		}
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 200, 36), "Intput.Horizontal=" + Input.GetAxis("Horizontal"));
		GUI.Label(new Rect(10, 50, 200, 36), "Intput.Vertical=" + Input.GetAxis("Vertical"));
	}
}
