/*
 * A button for one episode, in normal or hard mode, that can be locked or unlocked. Its colors
 * come from ResourceManager's per-episode tables, where hard-mode entries sit four slots after the
 * normal ones. While the button is locked, clicks and state repaints are ignored so the dimmed
 * look holds. A click on an unlocked button sets the global hard-mode flag, opens that episode's
 * level menu and stops any bounce.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;
using Assets.Torvavan.Seldelio;

public class ClickEpisode : MenuClickBehaviour {

	public int EpisodeIndex;
	public bool IsHardMode;
	public bool IsLocked;

	public SpriteColorAnimator FrameColorAnimator;
	public SpriteColorAnimator ShadowColorAnimator;

	public SpriteRenderer LockIcon, Border, Icon;

	public ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}
	
	public PositionAnimator _positionAnimator;
	public PositionAnimator PositionAnimator {
		get {
			if (_positionAnimator == null) _positionAnimator = GetComponent<PositionAnimator>();
			return _positionAnimator;
		}
	}
	
	public AnchorSized _anchored;
	public AnchorSized Anchored {
		get {
			if (_anchored == null) _anchored = GetComponent<AnchorSized>();
			return _anchored;
		}
	}

	public MeshColorAnimator _meshColorAnimator;
	public MeshColorAnimator MeshColorAnimator {
		get {
			if (_meshColorAnimator == null) _meshColorAnimator = GetComponent<MeshColorAnimator>();
			return _meshColorAnimator;
		}
	}

	private Bouncer _bouncer;
	public Bouncer Bouncer {
		get {
			if (_bouncer == null) _bouncer = GetComponent<Bouncer>();
			return _bouncer;
		}
	}

	public void Enable() {
		// A hard-mode button is enabled only once hard mode is unlocked. Otherwise its enabled
		// state is left as it was.
		if (!IsHardMode || Globals.IsHardModeUnlocked) {
			Button.Enable ();
		}
	}

	public void MakeLocked() {
		IsLocked = true;
		LockIcon.enabled = true;

		// Color is a struct, so setting the alpha changes only this copy and not the table entry.
		// For example, episode 1 in hard mode reads slot 1 + 4 = 5 and is drawn at 0.6 alpha.
		var lockedColor = ResourceManager.EpisodeDownColors[EpisodeIndex + (IsHardMode ? 4 : 0)];
		lockedColor.a = 0.6f;
		GetComponent<Renderer> ().material.SetColor ("_Color", lockedColor);

		Border.color = ResourceManager.GreyBorder;
		Icon.color = new Color(1, 1, 1, 0.4f);
	}

	public void MakeUnlocked() {
		IsLocked = false;
		StateNormal ();
		Border.color = new Color(1, 1, 1, 1);
		Icon.color = new Color(1, 1, 1, 1);
		LockIcon.enabled = false;
	}
	
	public override void OnLeftClick() {
		if (IsLocked) return;

		// The global flag is set before the level menu is asked to open.
		Globals.IsHardMode = IsHardMode;
		Get.MM ().TransitionOpenLevelMenu (EpisodeIndex, IsHardMode);
		// GetComponent returns null when no Bouncer is attached, hence the check.
		if(Bouncer != null) Bouncer.Stop();
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}

	
	/// <summary>
	/// Down, hover and normal are skipped while locked, so the locked tint stays; MakeUnlocked
	/// clears IsLocked before it calls StateNormal.
	/// </summary>
	public override void StateDown() {
		if (IsLocked) return;
		GetComponent<Renderer>().material.SetColor("_Color", ResourceManager.EpisodeDownColors[EpisodeIndex + (IsHardMode ? 4 : 0)]);
	}
	
	public override void StateHover() {
		if (IsLocked) return;
		GetComponent<Renderer>().material.SetColor("_Color", ResourceManager.EpisodeOverColors[EpisodeIndex + (IsHardMode ? 4 : 0)]);
	}
	
	public override void StateNormal() {
		if (IsLocked) return;
		GetComponent<Renderer>().material.SetColor("_Color", ResourceManager.EpisodeColors[EpisodeIndex + (IsHardMode ? 4 : 0)]);
	}
}
