/*
 * In-game restart button. Its left click asks the interface manager to move every interface
 * element out, passing Restart as the step for afterward. AnimateToNewPos puts the button at the
 * spot its AnchorSized component computes, either at once or over a short eased move. It paints
 * with the III color set, and its components are found on first use and cached.
 */
using Torvavan.Animators;
using UnityEngine;
using Torvavan.Seldelio;

public class ClickRestart : MenuClickBehaviour {
	AnchorSized _anchored;
	public AnchorSized Anchored {
		get { return _anchored ?? (_anchored = GetComponent<AnchorSized>()); }
	}
	
	Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	Torvavan.Animators.RotationAnimator2D _iconRotationAnimator;
	public Torvavan.Animators.RotationAnimator2D IconRotationAnimator {
		// Searches this object and its children, so the rotation animator can live on a child
		// icon.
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
		// The restart itself is left to the interface manager, passed as the step to take once the
		// interface is out.
		Get.GM().InterfaceManager.TransitionAllInterfaceOut(GameInterfaceManager.AfterInterfaceOut.Restart);
	}
	
	public void AnimateToNewPos(bool instant = false) {
		// The instant path sets the position and leaves the button's enabled state alone. The
		// animated path takes 0.6 seconds with Smooth easing and calls Button.Enable when done.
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
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnIIIDown;
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnIIIOver;
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnIIINorm;
	}	
}
