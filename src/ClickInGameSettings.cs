/*
 * A menu button whose three click handlers do nothing. It recolors itself with the play-button
 * palette as the pointer state changes, and it can be moved to the spot its AnchorSized component
 * computes. Its anchor, animator and delayer components are found on first use through cached
 * getters and reused afterward.
 */
using Torvavan.Animators;
using UnityEngine;

public class ClickInGameSettings : MenuClickBehaviour {
	AnchorSized _anchored;
	public AnchorSized Anchored {
		// GetComponent runs once, on first access. Its result is cached, so later reads skip the
		// lookup.
		get { return _anchored ?? (_anchored = GetComponent<AnchorSized>()); }
	}
	
	Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	Torvavan.Animators.RotationAnimator2D _iconRotationAnimator;
	public Torvavan.Animators.RotationAnimator2D IconRotationAnimator {
		// This getter searches this object and its children, unlike the other getters, so the
		// rotation animator may sit on a child icon.
		get { return _iconRotationAnimator ?? (_iconRotationAnimator = GetComponentInChildren<Torvavan.Animators.RotationAnimator2D>()); }
	}
	
	Torvavan.Delayer _delayer;
	public Torvavan.Delayer Delayer {
		get { return _delayer ?? (_delayer = GetComponent<Torvavan.Delayer>()); }
	}
	
	Torvavan.Animators.PositionAnimator _positionAnimator;
	public Torvavan.Animators.PositionAnimator PositionAnimator {
		get { return _positionAnimator ?? (_positionAnimator = GetComponent<Torvavan.Animators.PositionAnimator>()); }
	}
	
	public override void OnLeftClick() {
	}
	
	public void AnimateToNewPos(bool instant = false) {
		// With instant set, the position is written at once and the button is not re-enabled here.
		// Otherwise the move takes 0.6 seconds with Smooth easing, and Button.Enable runs as its
		// completion callback.
		if (instant)
			transform.position = Anchored.GetReposition();
		else
			PositionAnimator.Play(.6f, Anchored.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth),Button.Enable);
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
	
	public override void StateDown() {
		// Reading Renderer.material gives this renderer its own material instance, so the color
		// change stays on this button.
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayDown;
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayOver;
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayNorm;
	}
	
}
