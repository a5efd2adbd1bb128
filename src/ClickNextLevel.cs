/*
 * Advances Globals to the next level in the same episode and reloads the game scene, or returns to
 * the main menu after the last level.
 */
using UnityEngine;
using Application  = UnityEngine.Application;
using Torvavan.Seldelio;
using Assets.Torvavan.Seldelio;

public class ClickNextLevel : MenuClickBehaviour {
	
	public override void OnLeftClick() {
		Globals.CurrentLevelIndex ++;
		// Each episode has twelve levels, indices 0 to 11. From index 10 the increment gives 11,
		// which loads that level; from 11 it gives 12, which goes to the menu.
		if (Globals.CurrentLevelIndex < 12) {
			Globals.CurrentLevel = Get.Levels[Globals.CurrentEpisodeIndex, Globals.CurrentLevelIndex];
			Globals.CurrentLevelScore = new Torvavan.Seldelio.Models.LevelScore(Globals.CurrentEpisodeIndex, Globals.CurrentLevelIndex);
			Application.LoadLevel("main_scene");
			
		} else {
			Application.LoadLevel("main_menu");
		}
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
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
