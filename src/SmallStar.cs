/*
 * Small star sprite whose filler colour marks it locked, off or on, and whose filler, own and
 * shadow renderers are hidden or shown together.
 */
using UnityEngine;
using Torvavan.Animators;

public class SmallStar : MonoBehaviour 
{
	public SpriteRenderer Filler;
	public SpriteRenderer Shadow;
	
	public static readonly Color LockedColor = new Color(0.6314f, 0.6314f, 0.6314f, 1);
	public static readonly Color OffColor = new Color(0.3765f, 0.3804f, 0.5373f, 1);
	public static readonly Color OnColor = new Color(1, 1, 1, 1);
	
	public ScaleAnimator 				_scaleAnimator;
	/// <summary>
	/// Looks up the ScaleAnimator component on first use and caches it in the public field.
	/// </summary>
	public ScaleAnimator 				ScaleAnimator
	{
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator> ()); }
	}
	
	public void							SetLocked()
	{
		Filler.color = LockedColor;
	}
	
	public void							SetOff()
	{
		Filler.color = OffColor;
	}
	
	public void							SetOn()
	{
		Filler.color = OnColor;
	}
	
	/// <summary>
	/// Hide and Show need renderers on the filler, the shadow and this object itself.
	/// </summary>
	public void 						Hide()
	{
		Filler.GetComponent<Renderer>().enabled = false;
		this.GetComponent<Renderer>().enabled = false;
		Shadow.GetComponent<Renderer>().enabled = false;
	}
	
	public void						Show()
	{
		Filler.GetComponent<Renderer>().enabled = true;
		this.GetComponent<Renderer>().enabled = true;
		Shadow.GetComponent<Renderer>().enabled = true;
	}

}
