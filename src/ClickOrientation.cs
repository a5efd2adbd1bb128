/*
 * Its left click hides the menu preview and opens a newly created reset dialog. Start gives it the
 * III color set.
 */
using Torvavan.Animators;
using UnityEngine;
using Torvavan.Seldelio;

public class ClickOrientation : MenuClickBehaviour{
	public ResetModal ResetModal;
	
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	public Torvavan.Delayer _delayer;
	public Torvavan.Delayer Delayer {
		get { return _delayer ?? (_delayer = GetComponent<Torvavan.Delayer>()); }
	}
	
	public void Start() {
		base.Start();
		Button.NormalColor = Get.BtnIIINorm;
		Button.OverColor = Get.BtnIIIOver;
		Button.ClickColor = Get.BtnIIIDown;
		Button.UpdateState();
	}
	
	public override void OnLeftClick() {
		Get.MM().CbPreview.Hide();
		// Each click loads the prefab from Resources and instantiates a new dialog at z -10000,
		// replacing the ResetModal reference. If the prefab is missing, nothing opens, but the
		// preview is still hidden.
		Object ResetModalPrefab = Resources.Load("Prefabs/PModalCanvas");
		if (ResetModalPrefab != null) {
			ResetModal = ((GameObject)GameObject.Instantiate(ResetModalPrefab, new Vector3(0,0,-10000), transform.rotation)).GetComponent<ResetModal>();
			// The anchor layout is resized and repositioned before Show, so the dialog appears
			// already laid out.
			ResetModal.AnchorContainer.ResizeChildren();
			ResetModal.AnchorContainer.Reposition();
			ResetModal.Show();
		}
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
}
