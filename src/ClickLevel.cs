/*
 * A level-select tile that fills itself from a saved score, shows up to three star icons, and
 * switches between a greyed locked look and a colored active look. LoadButton sets the indices,
 * preview, number sprite and State, then leaves the tile in the locked look. The look that matches
 * State is applied only when Show runs, which PopIn schedules after its delay. A left click copies
 * the tile's level into Globals, starts the menu transition and loads the game scene one second
 * later.
 */
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;
using Assets.Torvavan.Seldelio;
using UnityEngine;
using System.Collections;

public class ClickLevel : MenuClickBehaviour {
	public int EpisodeIndex;
	public int LevelIndex;
	public LevelScore LevelScore;
	public SmallStar StarZen;
	public SmallStar StarQuick;
	public SmallStar StarSmart;
	public SpriteRenderer LevelPreview;
	public SpriteRenderer LevelNumber;
	public SpriteRenderer LevelLockIcon;
	public SpriteRenderer LevelShadow;
	public SpriteRenderer Border;
	public Color NormColor = GreyNorm;
	public Color OverColor = GreyOver;
	public Color DownColor = GreyDown;
	public string LevelName = string.Empty;
	public Shader ColorShader;
	public Shader GreyShader;
	public LevelButtonState State;
	/// <summary>
	/// Static fields are set before any instance exists, so the instance color fields above can
	/// start from these values.
	/// </summary>
	public static readonly Color GreyNorm = new Color(.6941f, .6941f, .6941f, .5f);
	public static readonly Color GreyOver = new Color(.6941f, .6941f, .6941f, .5f);
	public static readonly Color GreyDown = new Color(.6941f, .6941f, .6941f, .5f);
	public enum LevelButtonState { Locked, ZenStar, ZenAndQuickStars, ZenAndSmartStart, AllStars }
	
	
	AnchorSized _anchorSized;
	public AnchorSized AnchorSized {
		get { return _anchorSized ?? (_anchorSized = GetComponent<AnchorSized>()); }
	}
	
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	public Torvavan.Delayer _delayer;
	public Torvavan.Delayer Delayer {
		get { return _delayer ?? (_delayer = GetComponent<Torvavan.Delayer>()); }
	}
	
	Bouncer _bouncer;
	public Bouncer Bouncer {
		get { return _bouncer ?? (_bouncer = GetComponent<Bouncer>()); }
	}
	
	/// <summary>
	/// levelIndex must be valid for both NumberSprites and the episode's preview array, since each
	/// is indexed without a check.
	/// </summary>
	public void LoadButton(int episodeIndex, int levelIndex, string levelName) {
		EpisodeIndex = episodeIndex;
		LevelIndex = levelIndex;
		LevelName = levelName;
		LevelScore = new LevelScore(episodeIndex, levelIndex);
		LoadPreview();
		LevelNumber.sprite = Get.Res().NumberSprites[levelIndex];
		
		// Any star at all marks the tile as AllStars, and zero stars marks it Locked. This value
		// later decides both Show's look and whether PopIn enables the button.
		if (LevelScore.Stars > 0) {
			State = LevelButtonState.AllStars;
		} else {
			State = LevelButtonState.Locked;
		}
		
		// Each star checks its own flag in the score. For example, a score holding only Zen and
		// Smart turns StarZen and StarSmart on and StarQuick off.
		if ((LevelScore.Stars & Stars.Zen) > 0) {
			StarZen.SetOn();
		} else {
			StarZen.SetOff();
		}
		
		if ((LevelScore.Stars & Stars.Quick) > 0) {
			StarQuick.SetOn();
		} else {
			StarQuick.SetOff();
		}
		
		if ((LevelScore.Stars & Stars.Smart) > 0) {
			StarSmart.SetOn();
		} else {
			StarSmart.SetOff();
		}
		
		// Every tile leaves LoadButton in the locked look and disabled, whatever State is. Show
		// switches it to the active look later.
		MakeLocked();
		
		// PopIn likewise animates only the Zen star when hard mode is off.
		if (!Globals.IsHardMode) {
			StarQuick.Hide();
			StarSmart.Hide();
		}
	}
	
	private void LoadPreview() {
		LevelPreview.sprite = Torvavan.Seldelio.Get.MM().GetLevelPreviews(EpisodeIndex)[LevelIndex];
	}
	
	public Vector3 FullSizeScale = new Vector3(.9f, .9f, 1f);
	
	public void DropOut(float delay = 0) {
		float duration = .3f;
		Vector3 dropScale = new Vector3(0.0001f, 0.0001f, 1);
		// Shrinks to 0.0001 rather than zero over 0.3 seconds after the given delay, then calls
		// Hide.
		ScaleAnimator.Play(duration, dropScale, new Easing(Easings.RunningStart2), delay, Hide);
	}
	
	public void QuickDropOut() {
		// The same shrink and Hide as DropOut, but with no delay and OutQuintic easing instead of
		// RunningStart2.
		ScaleAnimator.Play(.3f, new Vector3(0.0001f, 0.0001f, 1), Easings.OutQuintic, Hide);
	}
	
	public void PopIn(float delay = 0) {
		// Show runs when the delay ends, so the tile's visibility and look follow State only from
		// then on. The scale animation below starts on the same delay.
		Delayer.DelayedCall(delay, Show);
		if (State != LevelButtonState.Locked) {
			// Stars are first set almost to zero so they can bounce in one after another. With
			// delay 0.5, Zen starts at 0.7, Quick at 0.8 and Smart at 0.9, each lasting 0.4
			// seconds.
			StarZen.transform.localScale = new Vector3(.0001f, 0.0001f, 1);
			StarQuick.transform.localScale = new Vector3(.0001f, 0.0001f, 1);
			StarSmart.transform.localScale = new Vector3(.0001f, 0.0001f, 1);
			StarZen.ScaleAnimator.Play(.4f, new Vector3(1, 1, 1), Easings.Bounce, delay + .2f);
			if (Globals.IsHardMode) {
				StarQuick.ScaleAnimator.Play(.4f, new Vector3(1, 1, 1), Easings.Bounce, delay + .3f);
				StarSmart.ScaleAnimator.Play(.4f, new Vector3(1, 1, 1), Easings.Bounce, delay + .4f);
			}
			// Only unlocked tiles get Button.Enable when their 0.6-second bounce ends. Locked
			// tiles stay disabled from MakeLocked.
			ScaleAnimator.Play(.6f, FullSizeScale, Easings.Bounce, delay, Button.Enable);
		} else {
			ScaleAnimator.Play(.6f, FullSizeScale, Easings.Bounce, delay);
		}
	}
	
	public override void OnLeftClick() {
		// These are the same Globals that ClickNextLevel advances after a level.
		Globals.CurrentLevel = LevelName;
		Globals.CurrentLevelIndex = LevelIndex;
		Globals.CurrentEpisodeIndex = EpisodeIndex;
		Globals.CurrentLevelScore = LevelScore;
		// The button is disabled before the transition starts, so further clicks during the wait
		// do not start it again.
		Button.Disable();
		Get.MM().TransitionLoadLevel(LevelIndex);
		if (Bouncer != null)
			Bouncer.Stop();
		StartCoroutine(FinishLoading());
	}
	
	public IEnumerator FinishLoading() {
		// The scene load comes one second after the click, so the menu transition started above
		// runs for that second first.
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("main_scene");
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
	
	public override void StateDown() {
		// Uses whichever NormColor, OverColor and DownColor were last stored by MakeLocked or
		// MakeActive.
		GetComponent<Renderer>().material.SetColor("_Color", DownColor);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", OverColor);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", NormColor);
	}
	
	public void MakeLocked() {
		// MakeLocked and MakeActive set the same group of properties, each to its own values, so
		// either one can undo the other.
		LevelShadow.transform.localScale = new Vector3(.98f, .98f, 1);
		LevelShadow.transform.localPosition = new Vector3(0, -2, 1);
		LevelShadow.color = new Color(1, 1, 1, .8f);
		LevelPreview.material.shader = GreyShader;
		LevelPreview.material.color = new Color(1, 1, 1, .6f);
		var levelPreviewPos = LevelPreview.transform.localPosition;
		// The preview is moved to z 1 here, the same z as the shadow, and to -1 in MakeActive.
		levelPreviewPos.z = 1;
		LevelPreview.transform.localPosition = levelPreviewPos;
		LevelNumber.enabled = false;
		LevelLockIcon.enabled = true;
		StarZen.Hide();
		StarQuick.Hide();
		StarSmart.Hide();
		Button.Disable();
		NormColor = GreyNorm;
		OverColor = GreyOver;
		DownColor = GreyDown;
		// StateNormal is called after the colors change, so the tile repaints with the grey at
		// once.
		StateNormal();
		Border.color = ResourceManager.GreyBorder;
	}
	
	public void MakeActive() {
		LevelShadow.transform.localScale = new Vector3(1, 1, 1);
		LevelShadow.transform.localPosition = new Vector3(0, -8, 1);
		LevelShadow.color = new Color(1, 1, 1, 1);
		LevelPreview.material.shader = ColorShader;
		LevelPreview.material.color = new Color(1, 1, 1, .75f);
		var levelPreviewPos = LevelPreview.transform.localPosition;
		levelPreviewPos.z = -1;
		LevelPreview.transform.localPosition = levelPreviewPos;
		LevelNumber.enabled = true;
		LevelLockIcon.enabled = false;
		StarZen.Show();
		StarQuick.Show();
		StarSmart.Show();
		Button.Enable();
		NormColor = Torvavan.Seldelio.Get.BtnPlayNorm;
		OverColor = Torvavan.Seldelio.Get.BtnPlayOver;
		DownColor = Torvavan.Seldelio.Get.BtnPlayDown;
		StateNormal();
		Border.color = Color.white;
	}
	
	public void Hide() {
		Button.Hide();
	}
	
	public void Show() {
		Button.Show();
		// Button.Show comes first, then State picks the look. Any State other than Locked gets the
		// active one.
		if (State == LevelButtonState.Locked) {
			MakeLocked();
		} else {
			MakeActive();
		}
	}
	
}
