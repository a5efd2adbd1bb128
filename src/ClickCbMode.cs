/*
 * A toggle for color-blind mode that keeps three working colors and swaps them between the II
 * palette (mode on) and the IV palette (mode off). Start, a click and Show each pick the palette
 * from Globals.IsColorBlindMode, and the state handlers paint whichever set is current. A click
 * flips the global flag, saves the settings and shows the color-blind preview. Show also turns the
 * preview to the side that matches the mode.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;
using Assets.Torvavan.Seldelio;

public class ClickCbMode : MenuClickBehaviour {

	public UnityEngine.SpriteRenderer IconShadoRenderer;

	/// <summary>
	/// These start from the II palette, so Start only has to swap them when the mode is off.
	/// </summary>
	public Color useNorm = Get.BtnIINorm;
	public Color useOver = Get.BtnIIOver;
	public Color useDown = Get.BtnIIDown;

	public ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}

	protected new void Start() {
		base.Start();
		if (!Globals.IsColorBlindMode) {
			useNorm = Get.BtnIVNorm;
			useOver = Get.BtnIVOver;
			useDown = Get.BtnIVDown;
			StateNormal ();
		}
	}

	public override void OnLeftClick() {
		if (Globals.IsColorBlindMode) {
			Globals.IsColorBlindMode = false;
			useNorm = Get.BtnIVNorm;
			useOver = Get.BtnIVOver;
			useDown = Get.BtnIVDown;
		} else {
			Globals.IsColorBlindMode = true;

			useNorm = Get.BtnIINorm;
			useOver = Get.BtnIIOver;
			useDown = Get.BtnIIDown;
		}

		// Repaints with the hover color because the pointer is still over the button right after
		// the click.
		StateHover ();
		SettingsManager.SaveSettings();

		Get.MM ().CbPreview.Show ();
	}

	public override void OnMiddleClick() {
		// unused
	}

	public override void OnRightClick() {
		// unused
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

	public void Show() {
		if (Globals.IsColorBlindMode) {
			useNorm = Get.BtnIINorm;
			useOver = Get.BtnIIOver;
			useDown = Get.BtnIIDown;
			Get.MM().CbPreview.SymbolToFront(true);
		} else {
			useNorm = Get.BtnIVNorm;
			useOver = Get.BtnIVOver;
			useDown = Get.BtnIVDown;
			Get.MM().CbPreview.SolidToFront(true);
		}
		StateNormal ();
		Button.Show ();
		IconShadoRenderer.enabled = true;
	}

	public void Hide() {
		Button.Hide ();
		IconShadoRenderer.enabled = false;
	}
}
