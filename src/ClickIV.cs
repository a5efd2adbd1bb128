/*
 * A main-menu button whose left click starts loading level menu 3, moves the main menu out and
 * fades the background to this button's down color over 0.6 s. Its pointer states paint the
 * material in the IV palette.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;

public class ClickIV : MenuClickBehaviour {
	
	/// <summary>
	/// Each getter fetches its sibling component on first read and keeps it. A value set on the
	/// public field in the inspector is used instead.
	/// </summary>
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
		StartCoroutine(Get.MM().LevelMenu.LoadLevelMenu(3, false));

		Get.MM().MoveMainMenuOut(false);
		Get.MM().BackgroundColorAnimator.Play(0.6f, Get.BtnIVDown);
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}
	
	public override void StateDown() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIVDown);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIVOver);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIVNorm);
	}
}
