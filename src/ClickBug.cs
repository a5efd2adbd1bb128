/*
 * A button whose pointer states paint its material in the IV palette. Its left-click handler has
 * an empty body and the other two clicks are ignored. The scale animator getter caches the sibling
 * component on first read.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;

public class ClickBug : MenuClickBehaviour {

	public ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}

	public override void OnLeftClick() {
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
