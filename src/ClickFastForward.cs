/*
 * A pause-sized button that grows in with Show and shrinks out with Hide, fading its frame and two
 * icon sprites as it goes. Its sizes and margin come from PlatformManager, set in Start and again
 * in Show. Every pointer state is ignored while the button is disabled. Show and Hide both disable
 * it at the start of their animations, so hover effects cannot cut into the grow or the shrink.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Seldelio;
using Torvavan.Animators;

/// <summary>
/// Fast-forward button. It speeds up the intro or skips the scramble, then hides itself until shown
/// again.
/// </summary>
public class ClickFastForward : MenuClickBehaviour {
	public AnchorSized _anchored;
	public AnchorSized Anchored {
		get {
			if (_anchored == null) _anchored = GetComponent<AnchorSized>();
			return _anchored;
		}
	}

	private ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}

	private Delayer _delayer;
	public Delayer Delayer {
		get {
			if (_delayer == null) _delayer = GetComponent<Delayer>();
			return _delayer;
		}
	}   

	public SpriteColorAnimator FrameColorAnimator;
	public SpriteColorAnimator IconColorAnimator;
	public SpriteColorAnimator Icon2ColorAnimator;

	public bool PauseMode = false;
	
	/// <summary>
	/// These are only defaults; Start replaces all three from PlatformManager.
	/// </summary>
	public Vector3 ButtonFullSize = new Vector3(0.4f, 0.4f, 1);
	public Vector3 ButtonPauseSize = new Vector3(0.3f, 0.3f, 1);
	public Vector3 ButtonPauseHoverSize = new Vector3(0.3f, 0.3f, 1);

	/// <summary>
	/// Sizes and the margin are copied from PlatformManager before base.Start runs.
	/// </summary>
	void Start() {
		ButtonFullSize = Torvavan.Seldelio.PlatformManager.ButtonFullSizeScale;
		ButtonPauseSize = Torvavan.Seldelio.PlatformManager.PauseButtonScale;
		ButtonPauseHoverSize = Torvavan.Seldelio.PlatformManager.PauseButtonScale;
		Anchored.AnchorSettings[0].PixleMargin = Torvavan.Seldelio.PlatformManager.PauseButtonMargin;
		base.Start ();
	}
	
	public void Show() {
		Anchored.AnchorSettings[0].PixleMargin = Torvavan.Seldelio.PlatformManager.PauseButtonMargin;
		this.Button.Disable ();
		IconColorAnimator.Renderer.enabled = true;
		Icon2ColorAnimator.Renderer.enabled = true;
		FrameColorAnimator.Renderer.enabled = true;
		// The button stays disabled until the 0.3 s bounce to pause size ends, when the callback
		// enables it.
		ScaleAnimator.Play (0.3f, Torvavan.Seldelio.PlatformManager.PauseButtonScale, Torvavan.Animators.Easings.Bounce, this.Button.Enable);
	}
	
	public void Hide() {
		this.Button.Disable ();
		// The renderers are turned off only in DoneHiding, after the 0.2 s shrink to zero, so the
		// fade stays visible while the button shrinks.
		ScaleAnimator.Play (0.2f, Vector3.zero, Torvavan.Animators.Easings.RunningStart2, DoneHiding);
		IconColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.4f));
		Icon2ColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.4f));
		FrameColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.4f));
	}
	
	public void DoneHiding() {
		IconColorAnimator.Renderer.enabled = false;
		Icon2ColorAnimator.Renderer.enabled = false;
		FrameColorAnimator.Renderer.enabled = false;
	}

	
	/// <summary>
	/// The action depends on the game state: during the intro it fast-forwards the board, and in the
	/// scramble it flags a skip. In any other state the click only hides the button.
	/// </summary>
	public override void OnLeftClick () {
		// Hide disables the button, so a second click before Show runs again does nothing.
		if (!this.Button.IsDisabled) {
			if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.Intro) {
				Get.GM().InterfaceManager.BoardController.FastForward();
				Get.GM().InterfaceManager._QuickFlash();
			} else if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.PreScramble) {
				Get.GM().InterfaceManager._QuickFlash2();
				Get.GM().ScrambleFastForward = true;
			}
			this.Hide();
		}
	}
	
	public override void OnMiddleClick () {
		// not used
	}
	
	public override void OnRightClick () {
		// not used
	}
	
	public override void StateDown () {
		// repaint and animate
		if (this.Button.IsDisabled) return;
		// Pressing brings all three sprites to full opacity and bounces the button to the full
		// button size.
		IconColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
		Icon2ColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
		FrameColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
		ScaleAnimator.Play (0.2f, Torvavan.Seldelio.PlatformManager.ButtonFullSizeScale, Torvavan.Animators.Easings.Bounce);
	}
	
	public override void StateHover () {
		// repaint and animate
		if (this.Button.IsDisabled) return;
		IconColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
		Icon2ColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
		FrameColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
		// Hover plays a bell-curve pulse rather than a settled change of scale.
		ScaleAnimator.Effect (0.2f, Torvavan.Seldelio.PlatformManager.PauseButtonScale, Torvavan.Animators.Effects.BellCurve);
	}
	
	public override void StateNormal () {
		// repaint and animate
		if (this.Button.IsDisabled) return;
		// The resting look: sprites at 0.4 alpha, the same value Hide fades them to, at the pause
		// scale.
		IconColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.4f));
		Icon2ColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.4f));
		FrameColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.4f));
		ScaleAnimator.Play (0.2f, Torvavan.Seldelio.PlatformManager.PauseButtonScale, Torvavan.Animators.Easings.Bounce);
	}
}
