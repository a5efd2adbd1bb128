/*
 * Cancel button of the reset dialog. It takes the IV color set after the base setup and hides the
 * dialog on a left click.
 */
using UnityEngine;
using Torvavan.Seldelio;

public class ClickModalCancel : MenuClickBehaviour {
	public ResetModal ResetModal;
	
	void Start() {
		base.Start();
		Button.NormalColor = Get.BtnIVNorm;
		Button.OverColor = Get.BtnIVOver;
		Button.ClickColor = Get.BtnIVDown;
		Button.UpdateState();
	}
	
	public override void OnLeftClick() {
		ResetModal.Hide();
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
}
