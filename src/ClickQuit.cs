/*
 * Quit button that hands quitting to MenuManager's TransitionGameQuit rather than exiting
 * directly. It recolors with the play-button palette by pointer state, and its scale animator is
 * found on first use and cached.
 */
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;

public class ClickQuit : MenuClickBehaviour {
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}

	public override void OnLeftClick() {
		Get.MM().TransitionGameQuit();
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
	
	public override void StateDown() {
		// Each state reads the palette from Get at call time, so a changed palette shows on the
		// next state change.
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayDown;
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayOver;
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayNorm;
	}
}
