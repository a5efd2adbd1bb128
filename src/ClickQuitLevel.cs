/*
 * Leaves a level by loading the main_menu scene at once, with no transition or save step. It
 * paints itself with the IV color set by pointer state.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Application = UnityEngine.Application;

public class ClickQuitLevel : MenuClickBehaviour {

	public override void OnLeftClick() {
		Application.LoadLevel("main_menu");
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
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
