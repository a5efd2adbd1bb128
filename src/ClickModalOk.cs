/*
 * Confirm button of the reset dialog. It wipes saved player preferences, restores two default
 * flags, saves settings and closes the dialog.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Assets.Torvavan.Seldelio;

public class ClickModalOk : MenuClickBehaviour {
	public ResetModal ResetModal;
	
	void Start() {
		base.Start();
		Button.NormalColor = Get.BtnIINorm;
		Button.OverColor = Get.BtnIIOver;
		Button.ClickColor = Get.BtnIIDown;
		Button.UpdateState();
	}
	
	public override void OnLeftClick() {
		PlayerPrefs.DeleteAll();
		Globals.IsHardModeUnlocked = false;
		Globals.ShowTutorials = true;
		// Saving comes after the flags are reset, so what it stores carries the reset values.
		SettingsManager.SaveSettings();
		ResetModal.Hide();
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
}
