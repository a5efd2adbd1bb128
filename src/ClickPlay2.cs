/*
 * The main play button, which drives the menu's state machine. Each left click stops its bounce
 * and asks MenuManager for the transition that fits the current menu state. It also holds eight
 * episode buttons, exposed by index through named getters, and four sound clips set from outside.
 * AnimateToNewPos moves it to the spot its AnchorSized component gives while a short scale effect
 * plays, and enables the button when the move ends.
 */
using Torvavan;
using Torvavan.Seldelio;
using Torvavan.Animators;
using UnityEngine;

public class ClickPlay2 : MenuClickBehaviour {
	/// <summary>
	/// Slots 0 to 3 back ClickI to ClickIV, and slots 4 to 7 back the Hard getters. The getters
	/// index without a check, so the array must keep at least eight entries.
	/// </summary>
	public ClickEpisode[] ClickEpisode = new ClickEpisode[8];
	public ClickEpisode ClickI { get { return ClickEpisode[0]; } }
	public ClickEpisode ClickII { get { return ClickEpisode[1]; } }
	public ClickEpisode ClickIII { get { return ClickEpisode[2]; } }
	public ClickEpisode ClickIV { get { return ClickEpisode[3]; } }
	public ClickEpisode ClickIHard { get { return ClickEpisode[4]; } }
	public ClickEpisode ClickIIHard { get { return ClickEpisode[5]; } }
	public ClickEpisode ClickIIIHard { get { return ClickEpisode[6]; } }
	public ClickEpisode ClickIVHard { get { return ClickEpisode[7]; } }
	
	public AudioClip DownSound;
	public AudioClip UpSound;
	public AudioClip ExpandedDownSound;
	public AudioClip ExpandedUpSound;
	
	AnchorSized _anchored;
	public AnchorSized Anchored {
		get { return _anchored ?? (_anchored = GetComponent<AnchorSized>()); }
	}
	
	Torvavan.Delayer _delayer;
	public Torvavan.Delayer Delayer {
		get { return _delayer ?? (_delayer = GetComponent<Torvavan.Delayer>()); }
	}
	
	Torvavan.Animators.PositionAnimator _positionAnimator;
	public Torvavan.Animators.PositionAnimator PositionAnimator {
		get { return _positionAnimator ?? (_positionAnimator = GetComponent<Torvavan.Animators.PositionAnimator>()); }
	}
	
	Torvavan.Animators.RotationAnimator2D _iconRotationAnimator;
	public Torvavan.Animators.RotationAnimator2D IconRotationAnimator {
		get { return _iconRotationAnimator ?? (_iconRotationAnimator = GetComponentInChildren<Torvavan.Animators.RotationAnimator2D>()); }
	}
	
	Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	Bouncer _bouncer;
	public Bouncer Bouncer {
		get { return _bouncer ?? (_bouncer = GetComponent<Bouncer>()); }
	}
	
	public override void OnLeftClick() {
		// Bouncer is optional, and the null check lets the button work without one.
		if (Bouncer != null)
			Bouncer.Stop();
		MenuManager mm = Get.MM();
		// MainMenu opens the episodes, EpisodeMenu closes them, and LevelMenu closes the level
		// menu. In any other state the click does nothing beyond stopping the bounce.
		if (mm.State == MenuState.MainMenu) {
			mm.TransitionOpenEpisodes();
		} else if (mm.State == MenuState.EpisodeMenu) {
			mm.TransitionCloseEpisodes();
		} else if (mm.State == MenuState.LevelMenu) {
			mm.TransitionCloseLevelMenu();
		}
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
	
	public override void StateDown() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayDown;
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayOver;
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.color = Torvavan.Seldelio.Get.BtnPlayNorm;
	}
	
	public void AnimateToNewPos() {
		// Move and scale start together. The 0.6-second OutQuintic move enables the button at its
		// end, while the 0.4-second BellCurve effect toward 0.8 scale runs on its own.
		PositionAnimator.Play(.6f, Anchored.GetReposition(), Easings.OutQuintic,Button.Enable);
		ScaleAnimator.Effect(.4f, new Vector3(.8f, .8f, 1), Effects.BellCurve);
	}
	
}
