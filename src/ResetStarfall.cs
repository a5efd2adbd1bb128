/*
 * Plays one star's break effect. Break moves the star to local (0, -60, -3) over 0.8 seconds with
 * a Falling4 ease, fires the Animator's "break" trigger and, when a shadow animator is assigned,
 * fades that shadow to transparent black. Component lookups are cached after first use.
 */
using UnityEngine;
using Torvavan.Animators;

public class ResetStarfall : MonoBehaviour
{
	private PositionAnimator _positionAnimator;
	public PositionAnimator PositionAnimator
	{
		get
		{
			return _positionAnimator ?? (_positionAnimator = GetComponent<PositionAnimator>());
		}
	}

	private SpriteColorAnimator _colorAnimator;
	public SpriteColorAnimator ColorAnimator
	{
		get
		{
			return _colorAnimator ?? (_colorAnimator = GetComponent<SpriteColorAnimator>());
		}
	}

	private Animator _starBreakAnimator;
	public Animator StarBreakAnimator
	{
		get
		{
			return _starBreakAnimator ?? (_starBreakAnimator = GetComponent<Animator>());
		}
	}
	
	public SpriteColorAnimator ShadowAnimator;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void Break()
	{
		PositionAnimator.PlayLocal(0.8f, new Vector3(0f, -60f, -3), new Easing(Easings.Falling4));
		StarBreakAnimator.SetTrigger("break");
		// ShadowAnimator is an optional inspector field, so stars without one skip the shadow
		// fade.
		if (ShadowAnimator != null)
		{
			ShadowAnimator.Play(0.6f, new Color(0, 0, 0, 0));
		}
	}
}
