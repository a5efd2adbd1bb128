/*
 * A main-menu button whose left click starts loading level menu 2, moves the main menu out and
 * fades the background to this button's down color over 0.6 s. Its pointer states paint the
 * material in the III palette.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;

public class ClickIII : MenuClickBehaviour {
	
	public ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}
	
	public PositionAnimator _positionAnimator;
	public PositionAnimator PositionAnimator {
		get {
			if (_positionAnimator == null) _positionAnimator = GetComponent<PositionAnimator>();
			return _positionAnimator;
		}
	}
	
	public Anchored _anchored;
	public Anchored Anchored {
		get {
			if (_anchored == null) _anchored = GetComponent<Anchored>();
			return _anchored;
		}
	}
	
	public override void OnLeftClick() {
		// The level menu loads in a coroutine, so the main menu starts moving out and the fade
		// starts in the same frame that the load begins.
		StartCoroutine(Get.MM().LevelMenu.LoadLevelMenu(2, false));

		Get.MM().MoveMainMenuOut(false);
		Get.MM().BackgroundColorAnimator.Play(0.6f, Get.BtnIIIDown);
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}
	
	public override void StateDown() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIIIDown);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIIIOver);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIIINorm);
	}
}
