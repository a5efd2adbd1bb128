/*
 * Drives one round button that switches between a play look and a pause look. Left clicks are
 * routed by the interface state read through Torvavan.Seldelio.Get.GM(). TransitionPauseButton and
 * TransitionPlayButton morph the button between the two looks with colour, rotation and scale
 * animators, and both set PauseMode. StateDown, StateHover and StateNormal read PauseMode to
 * choose between animated pause-mode feedback and a direct material colour. Each helper component
 * is looked up on first use and cached in its backing field.
 */
using UnityEngine;
using Torvavan;

public class ClickScramble : MenuClickBehaviour {
	/// <summary>
	/// Public so it can be assigned in the inspector; when left empty, the Anchored getter fills it
	/// from this GameObject on first access.
	/// </summary>
	public AnchorSized _anchored;
	private Torvavan.Animators.ScaleAnimator _scaleAnimator;
	private Torvavan.Animators.RotationAnimator2D _iconRotationAnimator;
	private Torvavan.Animators.MeshColorAnimator _meshColorAnimator;
	private Torvavan.Delayer _delayer;
	public Torvavan.Animators.PositionAnimator _positionAnimator;
	private Bouncer _bouncer;
	
	public Torvavan.Animators.SpriteColorAnimator FrameColorAnimator;
	public Torvavan.Animators.SpriteColorAnimator IconColorAnimator;
	public Torvavan.Animators.ScaleAnimator IconScaleAnimator;
	public Torvavan.Animators.SpriteColorAnimator ShadowColorAnimator;
	
	/// <summary>
	/// All three defaults are replaced in Start by the platform's scales, so values set here only
	/// matter until Start has run.
	/// </summary>
	public Vector3 ButtonFullSize = new Vector3(0.4f, 0.4f, 1.0f);
	public Vector3 ButtonPauseSize = new Vector3(0.3f, 0.3f, 1.0f);
	public Vector3 ButtonPauseHoverSize = new Vector3(0.3f, 0.3f, 1.0f);
	
	public Sprite PlayIcon;
	public Sprite PauseIcon;
	/// <summary>
	/// Written by the two transitions and read by the three state handlers; true means the pause
	/// look is active.
	/// </summary>
	public bool PauseMode;

	public ClickScramble () {}
	
	public AnchorSized Anchored {
		get { return _anchored ?? (_anchored = GetComponent<AnchorSized>()); }
	}
	
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	public Torvavan.Animators.RotationAnimator2D IconRotationAnimator {
		// Searches child objects too, so the rotating icon can sit on a child rather than on the
		// button itself.
		get { return _iconRotationAnimator ?? (_iconRotationAnimator = GetComponentInChildren<Torvavan.Animators.RotationAnimator2D>()); }
	}
	
	public Torvavan.Animators.MeshColorAnimator MeshColorAnimator {
		get { return _meshColorAnimator ?? (_meshColorAnimator = GetComponent<Torvavan.Animators.MeshColorAnimator>()); }
	}
	
	public Torvavan.Delayer Delayer {
		get { return _delayer ?? (_delayer = GetComponent<Torvavan.Delayer>()); }
	}
	
	public Torvavan.Animators.PositionAnimator PositionAnimator {
		get { return _positionAnimator ?? (_positionAnimator = GetComponent<Torvavan.Animators.PositionAnimator>()); }
	}
	
	public Bouncer Bouncer {
		get { return _bouncer ?? (_bouncer = GetComponent<Bouncer>()); }
	}
	
	private void Start() {
		// Both pause sizes take the same platform scale, so after Start the hover size and the
		// resting pause size are equal.
		ButtonFullSize = Torvavan.Seldelio.PlatformManager.ButtonFullSizeScale;
		ButtonPauseSize = Torvavan.Seldelio.PlatformManager.PauseButtonScale;
		ButtonPauseHoverSize = Torvavan.Seldelio.PlatformManager.PauseButtonScale;

		// Only anchor setting 1 gets the platform margin, and it is written before base.Start()
		// runs.
		Anchored.AnchorSettings[1].PixleMargin = Torvavan.Seldelio.PlatformManager.PauseButtonMargin;
		
		base.Start();
	}
	
	public override void OnLeftClick() {
		// The bouncer is stopped on every left click, including clicks on a disabled button.
		if (Bouncer != null)  Bouncer.Stop();
		
		// Each of the four listed interface states maps to one transition; in any other state the
		// click does nothing.
		if (!Button.IsDisabled) {
			if (Torvavan.Seldelio.Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.PreScramble) {
				Torvavan.Seldelio.Get.GM().InterfaceManager.TransitionScrambling();
				
			} else if (Torvavan.Seldelio.Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.Playing) {
				Torvavan.Seldelio.Get.GM().InterfaceManager.TransitionPauseMenu(false);
				
			} else if (Torvavan.Seldelio.Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.PauseMenu) {
				Torvavan.Seldelio.Get.GM().InterfaceManager.TransitionClosePauseMenu();
				
			} else if (Torvavan.Seldelio.Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.WinMenu) {
				Torvavan.Seldelio.Get.GM().InterfaceManager.TransitionAllInterfaceOut(GameInterfaceManager.AfterInterfaceOut.NextLevel);
				
			}
		}
	}
	
	public void AnimateToNewPos (bool instant=false, bool noEnable=false) {
		// Instant
		if (instant) {
			// The instant path snaps to the anchor position with no animation and no callback, so
			// key and play-button listening is not re-enabled here.
			transform.position = Anchored.GetReposition();
		} else {
			if (noEnable) {
				PositionAnimator.Play(0.4f, Anchored.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth));
			} else {
				// When the 0.4 second move ends, EnableKeyAndPlayButtonListening runs; passing
				// noEnable leaves that callback off.
				PositionAnimator.Play(0.4f, Anchored.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth), new Torvavan.Animators.DoneCallback( Torvavan.Seldelio.Get.GM().InterfaceManager.EnableKeyAndPlayButtonListening ));
			}
		}
	}
	
	public void TransitionPauseButton (bool instant=false) {
		if (instant) {
			// Keeps the material's current RGB and zeroes only alpha, so the body becomes
			// invisible without losing its tint.
			Color tmpColor = GetComponent<Renderer>().material.color;
			tmpColor.a = 0.0f;
			MeshColorAnimator.Renderer.material.color = tmpColor;
			ShadowColorAnimator.Renderer.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			// Icon and frame stay visible at 0.4 alpha, the same dimmed look StateNormal returns
			// to in pause mode.
			IconColorAnimator.Renderer.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
			FrameColorAnimator.Renderer.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
			
			SetPauseIcon();
			
		} else {
			// Only the animated path disables the button; the instant path leaves its enabled
			// state unchanged.
			Button.Disable();
			Color tmpColor = GetComponent<Renderer>().material.color;
			tmpColor.a = 0.0f;
			MeshColorAnimator.Play(0.6f, tmpColor);
			ShadowColorAnimator.Play(0.6f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
			IconColorAnimator.Play(0.6f, new Color(1.0f, 1.0f, 1.0f, 0.4f));
			FrameColorAnimator.Play(0.6f, new Color(1.0f, 1.0f, 1.0f, 0.4f));
			// 720 degrees is two full turns spread over 0.6 seconds.
			IconRotationAnimator.Play(0.6f, 720.0f, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce));
			IconScaleAnimator.Effect(0.6f, new Vector3(0.2f, 0.2f, 1.0f), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve));
			// The sprite swap at 0.3 s falls halfway through the 0.6 s animations, in the middle
			// of the icon's bell-curve scale effect.
			Delayer.DelayedCall(0.3f, new Torvavan.DoneCallback(SetPauseIcon));
			ScaleAnimator.Play(0.6f, ButtonPauseSize, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.ReverseSuperDuperMegaBounce));
		}
		
		// Runs on both paths after the branch, as do the PauseMode change and, in the play
		// transition, the IsOver reset.
		Button.HasShadow = false;
		PauseMode = true;
	}
	
	public void TransitionPlayButton (bool instant=false) {
		// Forces full opacity on the normal colour, replacing the zero alpha the pause transition
		// leaves on the material.
		Color tmpColor = Torvavan.Seldelio.Get.BtnIINorm;
		tmpColor.a = 1.0f;
		
		if (instant) {
			GetComponent<Renderer>().material.color = tmpColor;
			ShadowColorAnimator.Renderer.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			IconColorAnimator.Renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			FrameColorAnimator.Renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			SetPlayIcon();
			transform.localScale = ButtonFullSize;
			
		} else {
			Button.Disable();
			MeshColorAnimator.Play(0.6f, tmpColor);
			ShadowColorAnimator.Play(0.6f, new Color(0.0f, 0.0f, 0.0f, 1.0f));
			IconColorAnimator.Play(0.6f, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			FrameColorAnimator.Play(0.6f, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			// Turns the icon back to 0 degrees, undoing the 720 degrees of the pause transition.
			IconRotationAnimator.Play(0.6f, 0.0f, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce));
			IconScaleAnimator.Effect(0.6f, new Vector3(0.2f, 0.2f, 1.0f), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve));
			Delayer.DelayedCall(0.3f, new Torvavan.DoneCallback(SetPlayIcon));
			ScaleAnimator.Play(0.6f, ButtonFullSize, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.SuperDuperMegaBounce));
		}

		Button.HasShadow = true;
		PauseMode = false;
		Button.IsOver = false;
	}
	
	
	/// <summary>
	/// Called directly on the instant path and as a Delayer callback on the animated one.
	/// </summary>
	public void SetPauseIcon () {
		IconColorAnimator.Renderer.sprite = PauseIcon;
	}
	public void SetPlayIcon () {
		IconColorAnimator.Renderer.sprite = PlayIcon;
	}
	
	public override void OnMiddleClick() {}
	
	public override void OnRightClick() {}
	
	public override void StateDown() {
		// A disabled button ignores pointer changes, so feedback cannot override an animation a
		// transition has started.
		if (Button.IsDisabled)  return;
	
		// In pause mode a press grows the button to ButtonFullSize and makes icon and frame fully
		// opaque over 0.2 s.
		if (PauseMode) {
			IconColorAnimator.Play(0.2f, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			FrameColorAnimator.Play(0.2f, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			ScaleAnimator.Play(0.2f, ButtonFullSize, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce));
			MeshColorAnimator.Play(0.2f, Torvavan.Seldelio.Get.BtnIIDown);

		} else {
			// Outside pause mode the pressed colour is applied at once, with no animation.
			GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnIIDown;
			
		}
	}
	
	public override void StateHover () {
		if (Button.IsDisabled)  return;
		
		if (PauseMode) {
			IconColorAnimator.Play(0.2f, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			FrameColorAnimator.Play(0.2f, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			ScaleAnimator.Effect(0.2f, ButtonPauseHoverSize, new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve));
			
		} else {
			GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnIIOver;
			
		}
	}
	
	public override void StateNormal () {
		if (Button.IsDisabled)  return;
		
		if (PauseMode) {
			IconColorAnimator.Play(0.2f, new Color(1.0f, 1.0f, 1.0f, 0.4f));
			FrameColorAnimator.Play(0.2f, new Color(1.0f, 1.0f, 1.0f, 0.4f));
			ScaleAnimator.Play(0.2f, ButtonPauseSize, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce));
			// Fades the body back to invisible over 0.3 s while keeping its RGB, the same look
			// TransitionPauseButton leaves behind.
			Color tmpColor = GetComponent<Renderer>().material.color;
			tmpColor.a = 0;
			MeshColorAnimator.Play(0.3f, tmpColor);
			
		} else {
			GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnIINorm;
			
		}
	}
}
