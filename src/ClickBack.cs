/*
 * A button that fades the menu background and, after a 0.4 s delay, brings the main menu back in.
 * It uses the play-button palette for its pointer states.
 */
using UnityEngine;
using System.Collections;
using Torvavan.Seldelio;

public class ClickBack : MenuClickBehaviour {
	public override void OnLeftClick() {
		StartCoroutine(DelayedMoveMenuIn(0.4f));
		Get.MM().BackgroundColorAnimator.Play (0.6f, Get.Background50);
	}

	public IEnumerator DelayedMoveMenuIn(float inSeconds) {
		// The wait lets the 0.6 s background fade get under way before the menu starts to move.
		yield return new WaitForSeconds(inSeconds);
		Get.MM().MoveMainMenuIn(false);
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}
	
	public override void StateDown() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnPlayDown);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnPlayOver);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnPlayNorm);
	}
}
