using UnityEngine;
using Torvavan;

/// <summary>
/// Opens or closes the settings menu. Before doing so it gives the sound and music buttons their
/// muted colours if they are muted.
/// </summary>
public class ClickSettings2 : MenuClickBehaviour {
	public ClickSound ClickSound;
	public ClickMusic ClickMusic;
	public ClickOrientation ClickOrientation;
	public ClickAbout ClickAbout;
	public ClickCbMode ClickCbMode;
	public AudioClip DownSound;
	public AudioClip UpSound;
	public AudioClip ExpandedDownSound;
	public AudioClip ExpandedUpSound;
	
	public Anchored _anchored;
	public Anchored Anchored {
		get { return _anchored ?? ( _anchored = GetComponent<Anchored>()); }
	}
	
	public Delayer _delayer;
	public Delayer Delayer {
		get { return _delayer ?? ( _delayer = GetComponent<Delayer>()); }
	}
	
	public Torvavan.Animators.PositionAnimator _positionAnimator;
	public Torvavan.Animators.PositionAnimator PositionAnimator {
		get { return _positionAnimator ?? ( _positionAnimator = GetComponent<Torvavan.Animators.PositionAnimator>()); }
	}
	
	public Torvavan.Animators.RotationAnimator2D _iconRotationAnimator;
	public Torvavan.Animators.RotationAnimator2D IconRotationAnimator {
		get { return _iconRotationAnimator ?? ( _iconRotationAnimator = GetComponentInChildren<Torvavan.Animators.RotationAnimator2D>()); }
	}
	
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? ( _scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	public bool IsOnPauseMenu;
	
	public override void OnLeftClick() {
		if (Assets.Torvavan.Seldelio.Globals.IsSoundMute) {
			ClickSound.useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			ClickSound.useOver = Torvavan.Seldelio.Get.BtnIVOver;
			ClickSound.useDown = Torvavan.Seldelio.Get.BtnIVDown;
			ClickSound.StateNormal();
		}
		if (Assets.Torvavan.Seldelio.Globals.IsMusicMute) {
			ClickMusic.useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			ClickMusic.useOver = Torvavan.Seldelio.Get.BtnIVOver;
			ClickMusic.useDown = Torvavan.Seldelio.Get.BtnIVDown;
			ClickMusic.StateNormal();
		}
		
		// On the pause menu a click only refreshes the mute colours and makes no menu transition.
		if (IsOnPauseMenu) {
			
		} else {
			MenuManager MM = Torvavan.Seldelio.Get.MM();
			// Any state other than MainMenu is taken as settings being open, so the click closes
			// them.
			if (MM.State == MenuState.MainMenu) {
				MM.TransitionOpenSettings();
			} else {
				MM.TransitionCloseSettings();
			}
		}
	}
	
	public override void OnMiddleClick() {}
	
	public override void OnRightClick() {}
	
	public override void StateDown () {
		GetComponent<Renderer>().material.SetColor("_Color", Torvavan.Seldelio.Get.BtnPlayDown);
	}
	
	public override void StateHover () {
		GetComponent<Renderer>().material.SetColor("_Color", Torvavan.Seldelio.Get.BtnPlayOver);
	}
	
	public override void StateNormal () {
		GetComponent<Renderer>().material.SetColor("_Color", Torvavan.Seldelio.Get.BtnPlayNorm);
	}
	
	public void AnimateToNewPos () {
		// The button stays disabled until the move finishes; the DoneCallback enables it again.
		PositionAnimator.Play(0.6f, Anchored.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.OutQuintic), new Torvavan.Animators.DoneCallback( Button.Enable ));
		ScaleAnimator.Effect(0.4f, new Vector3(0.8f, 0.8f, 1f), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve));
	}
}

/// <summary>
/// Mute toggle for sound. It keeps the colours for its current state in useNorm, useOver and
/// useDown, and saves each change.
/// </summary>
public class ClickSound : MenuClickBehaviour {
	
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? ( _scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	
	/// <summary>
	/// These initialisers run when the component is created, so Get must already be available at
	/// that point.
	/// </summary>
	public Color useNorm = Torvavan.Seldelio.Get.BtnIINorm;
	public Color useOver = Torvavan.Seldelio.Get.BtnIIOver;
	public Color useDown = Torvavan.Seldelio.Get.BtnIIDown;
	
	protected void Start() {
		// The muted colours are applied after base.Start, so they override whatever the base set
		// up.
		base.Start();
		
		if (Assets.Torvavan.Seldelio.Globals.IsSoundMute) {
			useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			useOver = Torvavan.Seldelio.Get.BtnIVOver;
			useDown = Torvavan.Seldelio.Get.BtnIVDown;
			StateNormal();
		}
	}
	
	public override void OnLeftClick() {
		MenuManager MM = Torvavan.Seldelio.Get.MM();
		if (MM != null)  MM.CbPreview.Hide();
		
		if (Assets.Torvavan.Seldelio.Globals.IsSoundMute) {
			Assets.Torvavan.Seldelio.Globals.IsSoundMute = false;
			useNorm = Torvavan.Seldelio.Get.BtnIINorm;
			useOver = Torvavan.Seldelio.Get.BtnIIOver;
			useDown = Torvavan.Seldelio.Get.BtnIIDown;
		} else {
			Assets.Torvavan.Seldelio.Globals.IsSoundMute = true;
			useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			useOver = Torvavan.Seldelio.Get.BtnIVOver;
			useDown = Torvavan.Seldelio.Get.BtnIVDown;
		}
		// Hover colours are shown because the pointer is still over the button right after the
		// click.
		StateHover();
		// The change is saved on every toggle, so the mute choice survives a restart.
		SettingsManager.SaveSettings();
	}
	
	public override void OnMiddleClick() {}
	
	public override void OnRightClick() {}
	
	public override void StateDown () {
		GetComponent<Renderer>().material.SetColor("_Color", useDown);
	}
	
	public override void StateHover () {
		GetComponent<Renderer>().material.SetColor("_Color", useOver);
	}
	
	public override void StateNormal () {
		GetComponent<Renderer>().material.SetColor("_Color", useNorm);
	}
}
