/*
 * Draws a hex that can be widened in x. The Right piece is moved out and the Middle mesh is
 * stretched by ExpansionWidth, and all three pieces are tinted with Color.
 */
using UnityEngine;

public class ExpandableHex : MonoBehaviour
{
	public float 		Radius;
	public float 		ExpansionWidth;
	public Color 		Color;

	public SpriteRenderer Right;
	public SpriteRenderer Left;
	public MeshRenderer Middle;
	public float MiddleOneScale;

	private ExpandableHexWidthAnimator _widthAnimator;
	private ExpandableHexColorAnimator _colorAnimator;

	/// <summary>
	/// These look up the animator components on first use and keep them.
	/// </summary>
	public ExpandableHexWidthAnimator WidthAnimator { get { return _widthAnimator ?? (_widthAnimator = GetComponent<ExpandableHexWidthAnimator>()); } }
	public ExpandableHexColorAnimator ColorAnimator { get { return _colorAnimator ?? (_colorAnimator = GetComponent<ExpandableHexColorAnimator>()); } }

	public void Draw ()
	{
		// This is our child sprite whose width we're mucking around with!
		var distCenterToRightEdge = (Radius / 2) + ExpansionWidth / transform.localScale.x;
		Middle.transform.localScale = new Vector3(MiddleOneScale * (1 + ExpansionWidth / transform.localScale.x / Radius), MiddleOneScale, 1);
		Right.transform.localPosition = new Vector3(distCenterToRightEdge, 0, 0);
		
		Right.color = Color;
		Left.color = Color;
		Middle.material.color = Color;
	}
	
	public void Hide ()
	{
		// Draw doesn't turn these renderers back on.
		Right.GetComponent<Renderer>().enabled = false;
		Left.GetComponent<Renderer>().enabled = false;
		Middle.GetComponent<Renderer>().enabled = false;
	}
}
