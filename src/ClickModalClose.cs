/*
 * Close button of the hard-mode unlock dialog. After the base setup it switches to the II color
 * set, refreshes its state, and hides the dialog on a left click.
 */
using UnityEngine;
using Torvavan.Seldelio;

public class ClickModalClose : MenuClickBehaviour {
	public HardModeUnlockModal HardModeUnlockModal;
	
	void Start() {
		base.Start();
		Button.NormalColor = Get.BtnIINorm;
		Button.OverColor = Get.BtnIIOver;
		Button.ClickColor = Get.BtnIIDown;
		Button.UpdateState();
	}
	
	public override void OnLeftClick() {
		HardModeUnlockModal.Hide();
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
}
