/*
 * A toggle button that mutes or unmutes music, keeping the Globals flag, the music player and its
 * own colors in step, and saving settings after each change. The II colors stand for music on and
 * the IV colors for muted. The three use fields hold the current set, and the state methods paint
 * from them.
 */
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;
using Assets.Torvavan.Seldelio;

public class ClickMusic : MenuClickBehaviour {
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	/// <summary>
	/// Starts with the music-on set. Start swaps to the muted set when the saved flag is already
	/// on.
	/// </summary>
	public Color useNorm = Get.BtnIINorm;
	public Color useOver = Get.BtnIIOver;
	public Color useDown = Get.BtnIIDown;
	
	protected void Start() {
		base.Start();
		if (Globals.IsMusicMute) {
			useNorm = Get.BtnIVNorm;
			useOver = Get.BtnIVOver;
			useDown = Get.BtnIVDown;
			StateNormal();
		}
	}
	
	public override void OnLeftClick() {
		MenuManager mm = Get.MM();
		// The null check lets the button work where Get.MM() returns null.
		if (mm != null) {
			mm.CbPreview.Hide();
		}
		
		if (Globals.IsMusicMute) {
			Globals.IsMusicMute = false;
			useNorm = Get.BtnIINorm;
			useOver = Get.BtnIIOver;
			useDown = Get.BtnIIDown;
			Get.MusicMan().Play();
		} else {
			Globals.IsMusicMute = true;
			useNorm = Get.BtnIVNorm;
			useOver = Get.BtnIVOver;
			useDown = Get.BtnIVDown;
			Get.MusicMan().Pause();
		}
		
		// Repaints with the hover color of the new set, since the pointer is on the button when it
		// is clicked.
		StateHover();
		SettingsManager.SaveSettings();
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
	
	public override void StateDown() {
		GetComponent<Renderer>().material.SetColor("_Color", useDown);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", useOver);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", useNorm);
	}
}
