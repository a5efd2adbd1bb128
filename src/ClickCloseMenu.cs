/*
 * A button that unpauses the game on left click and paints its material in the II palette for the
 * down, hover and normal pointer states.
 */
using UnityEngine;
using Torvavan.Seldelio;

public class ClickCloseMenu : MenuClickBehaviour {
	public override void OnLeftClick() {
		Get.GM().Unpause();
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}

	
	public override void StateDown() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIIDown);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIIOver);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIINorm);
	}
}
