/*
 * Shows and hides a gray overlay by fading its mesh color. Show turns the collider and renderer on
 * and then fades to grayColor. Hide turns the collider off at once and fades to hiddenColor.
 */
using UnityEngine;

using Torvavan.Animators;

public class CloudFader : MonoBehaviour
{
	public FogMover Cloud;
	public FogMover Cloud2;
	
	public Color hiddenColor = new Color(0,0,0,0);
	public Color grayColor = new Color(0, 0, 0, 0.6f);
	public GameObject Gray;

	public MeshColorAnimator GrayColorAnimator;

	public float Ticker = 0;
	public float Speed = 2f;

	public bool IsActive = false;
	public bool IsVisible = false;
	
	public void Show(float speed = .6f)
	{
		Gray.GetComponent<Collider>().enabled = true;
		Gray.GetComponent<Renderer>().enabled = true;
		GrayColorAnimator.Play(speed, grayColor);
	}
	
	public void Hide(float speed = .6f)
	{
		Gray.GetComponent<Collider>().enabled = false;
		// The renderer stays on until the fade ends, when the animator's done callback runs _Hide2
		// to turn it off.
		GrayColorAnimator.Play(speed, hiddenColor, new DoneCallback(_Hide2));
	}
	
	public void _Hide2()
	{
		Gray.GetComponent<Renderer>().enabled = false;
	}
}
