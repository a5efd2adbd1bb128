/*
 * Main-menu Fader: takes MainColor on Awake and runs instant calls with zero duration, set with 1
 * − alpha.
 */
using UnityEngine;

/**
 *  MainMenuFader 
 *  Handles fade levels on main menu
 *  */
public class MainMenuFader : Fader {

	void Awake () {
		GetComponent<Renderer>().material.color = MainColor;
	}


	public override void OnInstantShow() {
		OnShow(0f);
	}
	
	public override void OnInstantSet(float alpha) {
		OnSet(1f - alpha, 0f);
	}
	
	public override void OnInstantHide() {
		OnHide(0f);
	}

}
