/*
 * Runs a small panel that previews color-blind mode by swapping which of two sprites, a solid one
 * and a symbol one, is in front. Show scales the panel in and, after a delay, brings the sprite
 * that matches Globals.IsColorBlindMode to the front. Update hides the panel once FadeTimeOut has
 * passed. SymbolToFront and SolidToFront either snap or animate the whole group's position, each
 * sprite's bounce, color and scale, and its sorting order. A swap started halfway through the
 * animation by Delayer sets IsSolidFront and the sorting orders.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Torvavan.Seldelio;
using Torvavan.Animators;

public class ColorBlindPreview : MonoBehaviour {

	public SpriteColorAnimator SolidColorAnimator;
	public ScaleAnimator SolidScaleAnimator;
	public PositionAnimator SolidPositionAnimator;
	public SpriteRenderer SolidShadow;

	public SpriteColorAnimator SymbolColorAnimator;
	public ScaleAnimator SymbolScaleAnimator;
	public PositionAnimator SymbolPositionAnimator;
	public SpriteRenderer SymbolShadow;

	public Color FrontColor = Color.white;
	public Color BackColor = new Color(.64f, .64f, .64f);

	public Vector3 FrontScale = Vector3.one;
	public Vector3 BackScale = new Vector3(.5f, .5f, 1f);

	public float AnimationSpeed = .4f;
	public float BounceSize = 100f;

	/// <summary>
	/// Scales the gap between the two base positions into how far the whole panel slides when the
	/// symbol comes to the front.
	/// </summary>
	public float SelfPosModifier = 0.5466667f;
	public bool IsSolidFront = true;

	public Vector3 SolidBasePos = new Vector3(120f, 0, 0);
	public Vector3 SymbolBasePos = new Vector3(-120f, 0, 0);

	public PositionAnimator PositionAnimator;

	public Canvas PanelCanvas;
	public ScaleAnimator PanelScaleAnimator;
	public Vector3 PanelScale = new Vector3(1f, 1f, 1f);
	public float PanelAnimationSpeed = .4f;

	public Torvavan.Delayer Delayer;
	public Text HeaderText;

	public bool IsShown;
	/// <summary>
	/// Time.time after which Update hides the panel. Show sets it.
	/// </summary>
	public float FadeTimeOut;

	public Vector3 SelfPosStart = Vector3.zero;

	private void Start ()
	{
		// SymbolToFront shifts from this resting position and SolidToFront returns to it, so it
		// must be read before either one runs.
		SelfPosStart = transform.localPosition;
	}

	private void Update ()
	{
		if (IsShown && Time.time > FadeTimeOut)
		{
			Hide();
		}
	}

	public void Show ()
	{
		if (!IsShown)
		{
			if (Globals.IsColorBlindMode)
			{
				HeaderText.text = "COLOR BLIND MODE ON";
			}
			else
			{
				HeaderText.text = "COLOR BLIND MODE OFF";
			}

			PanelScaleAnimator.Play(PanelAnimationSpeed, PanelScale, new Easing(Easings.Bounce));
			IsShown = true;
			// The first Show keeps the panel up for 4 seconds. The 0.6 second delay lets the
			// panel's scale-in play before the sprites swap.
			FadeTimeOut = Time.time + 4f;
			Delayer.DelayedCall(.6f, _Show2);
		}
		else
		{
			// If the panel is already up, the swap runs at once and the timeout is reset to 3
			// seconds from now.
			_Show2();
			FadeTimeOut = Time.time + 3f;
		}
	}

	public void _Show2 ()
	{
		if (Globals.IsColorBlindMode)
		{
			SymbolToFront();
		}
		else
		{
			SolidToFront();
		}
	}

	public void Hide ()
	{
		IsShown = false;
		PanelScaleAnimator.Play(PanelAnimationSpeed, Vector3.zero, new Easing(Easings.RunningStart2));
	}

	public void Swap ()
	{
		if (IsSolidFront)
		{
			SymbolToFront();
		}
		else
		{
			SolidToFront();
		}
	}

	public void SymbolToFront (bool instant = false)
	{
		// Drops any pending delayed call first, so a pending swap from an earlier Show or toggle
		// can't run after this one and leave the wrong sprite in front.
		Delayer.Cancel(true);

		// With the default base positions at x 120 and -120 and a local x scale of 1, this is 240
		// * 0.5466667, about 131.2 units to the right.
		var shiftX = (SolidBasePos.x - SymbolBasePos.x) * SelfPosModifier * transform.localScale.x;

		var destPos = SelfPosStart;
		destPos.x += shiftX;

		HeaderText.text = "COLOR BLIND MODE ON";

		// The instant path stops all seven animators before setting final values, so a running
		// animation can't overwrite them on a later frame.
		if (instant)
		{
			PositionAnimator.Stop();

			SymbolPositionAnimator.Stop();
			SymbolColorAnimator.Stop();
			SymbolScaleAnimator.Stop();

			SolidPositionAnimator.Stop();
			SolidColorAnimator.Stop();
			SolidScaleAnimator.Stop();

			transform.localPosition = destPos;

			SymbolPositionAnimator.transform.localPosition = SymbolBasePos;
			SymbolColorAnimator.Renderer.color = FrontColor;
			SymbolScaleAnimator.transform.localScale = FrontScale;

			SolidPositionAnimator.transform.localPosition = SolidBasePos;
			SolidColorAnimator.Renderer.color = BackColor;
			SolidScaleAnimator.transform.localScale = BackScale;
			
			_DoSymbolToFrontSwap();
		}
		else
		{
			// The animated path resets each sprite to its start state, its base position and
			// back-style or front-style color and scale, before playing, so each run looks the
			// same whatever state came before.
			PositionAnimator.PlayLocal(AnimationSpeed, destPos, new Easing(Easings.Linear));

			SymbolPositionAnimator.transform.localPosition = SymbolBasePos;

			var newPos1 = SymbolBasePos;
			newPos1.x -= BounceSize;
			// Symbol is pushed BounceSize left and solid is pushed BounceSize right, so the two
			// move apart while they trade places.
			SymbolPositionAnimator.Effect(AnimationSpeed, newPos1, new Easing(Effects.BellCurve));

			SymbolColorAnimator.Renderer.color = BackColor;
			SymbolColorAnimator.Play(AnimationSpeed, FrontColor, new Easing(Easings.Linear));

			SymbolScaleAnimator.transform.localScale = BackScale;
			SymbolScaleAnimator.Play(AnimationSpeed, FrontScale, new Easing(Easings.Linear));


			SolidPositionAnimator.transform.localPosition = SolidBasePos;

			var newPos2 = SolidBasePos;
			newPos2.x += BounceSize;
			SolidPositionAnimator.Effect(AnimationSpeed, newPos2, new Easing(Effects.BellCurve));

			SolidColorAnimator.Renderer.color = FrontColor;
			SolidColorAnimator.Play(AnimationSpeed, BackColor, new Easing(Easings.Linear));

			SolidScaleAnimator.transform.localScale = FrontScale;
			SolidScaleAnimator.Play(AnimationSpeed, BackScale, new Easing(Easings.Linear));

			// The sorting-order swap happens halfway through the animation, for example 0.2
			// seconds when AnimationSpeed is 0.4.
			Delayer.DelayedCall(AnimationSpeed / 2, _DoSymbolToFrontSwap);
		}
	}
		
	public void SolidToFront (bool instant = false)
	{
		Delayer.Cancel(true);

		HeaderText.text = "COLOR BLIND MODE OFF";

		if (instant)
		{
			PositionAnimator.Stop();

			SymbolPositionAnimator.Stop();
			SymbolColorAnimator.Stop();
			SymbolScaleAnimator.Stop();

			SolidPositionAnimator.Stop();
			SolidColorAnimator.Stop();
			SolidScaleAnimator.Stop();

			// The solid-front layout is the resting position itself, with no shift.
			transform.localPosition = SelfPosStart;

			SymbolPositionAnimator.transform.localPosition = SymbolBasePos;
			SymbolColorAnimator.Renderer.color = BackColor;
			SymbolScaleAnimator.transform.localScale = BackScale;

			SolidPositionAnimator.transform.localPosition = SolidBasePos;
			SolidColorAnimator.Renderer.color = FrontColor;
			SolidScaleAnimator.transform.localScale = FrontScale;

			_DoSolidToFrontSwap();
		}
		else
		{
			PositionAnimator.PlayLocal(AnimationSpeed, SelfPosStart, new Easing(Easings.Linear));
			
			SymbolPositionAnimator.transform.localPosition = SymbolBasePos;

			var newPos1 = SymbolPositionAnimator.transform.localPosition;
			newPos1.x -= BounceSize;
			SymbolPositionAnimator.Effect(AnimationSpeed, newPos1, new Easing(Effects.BellCurve));
			
			SymbolColorAnimator.Renderer.color = FrontColor;
			SymbolColorAnimator.Play(AnimationSpeed, BackColor, new Easing(Easings.Linear));

			SymbolScaleAnimator.transform.localScale = FrontScale;
			SymbolScaleAnimator.Play(AnimationSpeed, BackScale, new Easing(Easings.Linear));


			SolidPositionAnimator.transform.localPosition = SolidBasePos;

			var newPos2 = SolidPositionAnimator.transform.localPosition;
			newPos2.x += BounceSize;
			SolidPositionAnimator.Effect(AnimationSpeed, newPos2, new Easing(Effects.BellCurve));

			SolidColorAnimator.Renderer.color = BackColor;
			SolidColorAnimator.Play(AnimationSpeed, FrontColor, new Easing(Easings.Linear));

			SolidScaleAnimator.transform.localScale = BackScale;
			SolidScaleAnimator.Play(AnimationSpeed, FrontScale, new Easing(Easings.Linear));

			Delayer.DelayedCall(AnimationSpeed/2, _DoSolidToFrontSwap);
		}
	}

	public void _DoSymbolToFrontSwap ()
	{
		IsSolidFront = false;

		// The front sprite is drawn at 5 with its shadow at 4. The back sprite is at 3 with its
		// shadow at 2, so both shadows stay directly under their own sprite.
		SymbolColorAnimator.Renderer.sortingOrder = 5;
		SymbolShadow.sortingOrder = 4;

		SolidColorAnimator.Renderer.sortingOrder = 3;
		SolidShadow.sortingOrder = 2;
	}

	public void _DoSolidToFrontSwap ()
	{
		IsSolidFront = true;

		SolidColorAnimator.Renderer.sortingOrder = 5;
		SolidShadow.sortingOrder = 4;

		SymbolColorAnimator.Renderer.sortingOrder = 3;
		SymbolShadow.sortingOrder = 2;
	}
}
