/*
 * A button that, on left click, moves all game interface out and names the level menu as what
 * follows. Its pointer states paint the material in the IV palette. The anchor and scale getters
 * look up sibling components on first read and cache them.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;

public class ClickBackToMenu : MenuClickBehaviour {

	public AnchorSized _anchored;
	public AnchorSized Anchored {
		get {
			if (_anchored == null) _anchored = GetComponent<AnchorSized>();
			return _anchored;
		}
	}

	public ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}

	public override void OnLeftClick() {
		// The enum value tells the interface manager what to do once the interface is out.
		Get.GM().InterfaceManager.TransitionAllInterfaceOut(GameInterfaceManager.AfterInterfaceOut.BackToLevelMenu);
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}
	
	public override void StateDown() {
		GetComponent<Renderer>().material.color = Get.BtnIVDown;
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.color = Get.BtnIVOver;
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.color = Get.BtnIVNorm;
	}
}
