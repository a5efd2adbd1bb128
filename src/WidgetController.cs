/*
 * Drives a widget made of an icon, a value text, a star-break icon and an expandable hex body
 * through the states in WidgetState. Each state has an Animate method that tweens there and a Set
 * method that snaps there; both write State, which SetValue and the mouse handlers read. Child
 * controllers are addressed by casting the nested enums to int, so their Settings arrays must
 * follow enum order. A star break runs as a timed chain through the Delayer: break after 2 s, back
 * to in play 3 s later. Bounce kicks the widget briefly and restores the resting position it
 * recorded.
 */
using Assets.Torvavan.Seldelio;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;

public class WidgetController : MonoBehaviour {

	/// <summary>
	/// Cast to int as indices into the icon controllers' Settings, so Settings[0] is the shown look
	/// used for pop-in scales.
	/// </summary>
	public enum IconSetting {
		Shown,
		Hidden,
		AnimationReady
	}

	/// <summary>
	/// Also used as indices: Settings[0] expanded, Settings[1] contracted (in play), Settings[2]
	/// hidden.
	/// </summary>
	public enum ValueSetting {
		Expanded,
		Contracted,
		Hidden,
		AnimationReady
	}

	/// <summary>
	/// Indices into HexpandableController.Settings; StarBreak (3), Win (4) and Loose (5) are read
	/// by number in AnimateStarBreak, Bounce and AnimateWin.
	/// </summary>
	public enum HexpandableSetting {
		Expanded,
		Contracted,
		Hidden,
		StarBreak,
		Win,
		Loose
	}

	public enum WidgetState {
		Hidden,
		PreScramble,
		InPlay,
		Paused,
		StarBreak,
		Win
	}

	public IconController IconController;
	public IconController StarBreakIconController;
	public Animator StarBreakIconAnimator;
	public TextController ValueController;
	public HexpandableController HexpandableController;
	private Delayer _delayer;
	private ScaleAnimator _scaleAnimator;
	private PositionAnimator _positionAnimator;
	/// <summary>
	/// Resting anchor; each placement adds one offset, e.g. hidden sits at OriginalLocalPos + (105,
	/// 0, 0) and in play at + (84, 0, 0).
	/// </summary>
	public Vector3 OriginalLocalPos = new Vector3(0, 0, 0);
	private Vector3 _hiddenLocalOffset = new Vector3(105, 0, 0);
	public Vector3 _expandedLocalOffset = new Vector3(0, 0, 0);
	private Vector3 _contractedLocalOffset = new Vector3(84, 0, 0);
	/// <summary>
	/// Vector3.zero serves as the marker for no bounce in progress.
	/// </summary>
	public Vector3 _PreBouncePos = Vector3.zero;

	public AudioSource BoingSound;
	public AudioSource BlingSound;
	public AudioSource BreakSound;

	public WidgetState State;
	/// <summary>
	/// Starts at 0, so the first SetValue with a non-empty string recomputes the text scale.
	/// </summary>
	private int _LastStringLength;
	/// <summary>
	/// Cleared by both star-break methods; AnimateWin picks the Win or Loose body colour from it.
	/// </summary>
	public bool GotStar = true;
	public bool NoBounce = false;

	/// <summary>
	/// Lazily fetched sibling component, looked up again only while the cached value is null.
	/// </summary>
	public Delayer Delayer {
		get {
			if (_delayer == null) {
				_delayer = GetComponent<Delayer>();
			}
			return _delayer;
		}
	}

	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) {
				_scaleAnimator = GetComponent<ScaleAnimator>();
			}
			return _scaleAnimator;
		}
	}

	public PositionAnimator PositionAnimator {
		get {
			if (_positionAnimator == null) {
				_positionAnimator = GetComponent<PositionAnimator>();
			}
			return _positionAnimator;
		}
	}

	public void SetHidden(bool leaveState = false) {
		if (!leaveState) {
			State = WidgetState.Hidden;
		}
		transform.localPosition = OriginalLocalPos + _hiddenLocalOffset;
		transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
		ValueController.ApplySetting((int) ValueSetting.Hidden);
		IconController.ApplySetting((int) IconSetting.Hidden);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		HexpandableController.ApplySetting((int) HexpandableSetting.Hidden);
	}

	/// <summary>
	/// State changes at once, but the children are only switched to their hidden settings by the
	/// done callback, after the 0.4 s shrink plus delay.
	/// </summary>
	public void AnimateHidden(float delay = 0, bool leaveState = false) {
		Torvavan.Animators.DoneCallback doneCallback = _AnimateHiddenDoneNoStateChange;
		if (!leaveState) {
			State = WidgetState.Hidden;
			doneCallback = _AnimateHiddenDone;
		}
		ScaleAnimator.Play(0.4f, new Vector3(0.0001f, 0.0001f, 1), Easings.RunningStart2, delay, doneCallback);
		PositionAnimator.PlayLocal(0.4f, OriginalLocalPos + _hiddenLocalOffset, Easings.RunningStart2, delay);
	}

	public void _AnimateHiddenDone() {
		SetHidden();
	}

	public void _AnimateHiddenDoneNoStateChange() {
		SetHidden(true);
	}

	/// <summary>
	/// Children start in AnimationReady and scale up to their shown size, the icon 0.4 s and the
	/// value 0.5 s after the widget itself starts, so they pop in as it grows.
	/// </summary>
	public void AnimatePreScramble(float delay = 0) {
		State = WidgetState.PreScramble;
		HexpandableController.ApplySetting((int) HexpandableSetting.Expanded);
		ScaleAnimator.Play(0.6f, Vector3.one, Easings.Bounce, delay);
		PositionAnimator.PlayLocal(0.6f, OriginalLocalPos + _expandedLocalOffset, Easings.Bounce, delay);
		IconController.ApplySetting((int) IconSetting.AnimationReady);
		ValueController.ApplySetting((int) ValueSetting.AnimationReady);
		IconController.ScaleAnimator.Play(0.4f, IconController.Settings[0].Scale, Easings.Bounce, delay + 0.4f);
		ValueController.ScaleAnimator.Play(0.4f, ValueController.Settings[0].Scale, Easings.Bounce, delay + 0.5f);

	}

	public void SetPreScramble() {
		State = WidgetState.PreScramble;
		transform.localPosition = OriginalLocalPos + _expandedLocalOffset;
		transform.localScale = Vector3.one;
		ValueController.ApplySetting((int) ValueSetting.Expanded);
		IconController.ApplySetting((int) IconSetting.Shown);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		HexpandableController.ApplySetting((int) HexpandableSetting.Expanded);
	}

	/// <summary>
	/// Also reached from _BreakStar. The icon shrinks at once while body, position and value start
	/// 0.2 s later; the icon is hidden only when the value's position tween ends.
	/// </summary>
	public void AnimateInPlay() {
		State = WidgetState.InPlay;
		IconController.ScaleAnimator.Play(0.4f, IconController.Settings[1].Scale, Easings.RunningStart);
		HexpandableController.HexpandableWidget.Contract(0.6f, Easings.RunningStart, 0.2f);
		PositionAnimator.PlayLocal(0.6f, OriginalLocalPos + _contractedLocalOffset, Easings.RunningStart, 0.2f);
		ValueController.GetComponent<Renderer>().enabled = true;
		ValueController.ScaleAnimator.Play(0.4f, ValueController.Settings[1].Scale, Easings.Smooth, 0.2f);
		ValueController.ColorAnimator.Play(0.4f, ValueController.Settings[1].Color, Easings.Linear, 0.2f);
		ValueController.PositionAnimator.PlayLocal(0.6f, ValueController.Settings[1].Postition, Easings.RunningStart, 0.2f, _AnimateInPlayDone);
	}

	public void _AnimateInPlayDone() {
		IconController.ApplySetting((int) IconSetting.Hidden);
		// Bounce stays disabled from a pause until the in-play animation has finished, or SetInPlay.
		NoBounce = false;
	}

	/// <summary>
	/// Re-enables bouncing immediately, matching the end of the animated path.
	/// </summary>
	public void SetInPlay() {
		State = WidgetState.InPlay;
		NoBounce = false;
		transform.localPosition = OriginalLocalPos + _contractedLocalOffset;
		transform.localScale = Vector3.one;
		ValueController.ApplySetting((int) ValueSetting.Contracted);
		IconController.ApplySetting((int) IconSetting.Hidden);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		HexpandableController.ApplySetting((int) HexpandableSetting.Contracted);
	}

	/// <summary>
	/// Value shrinks to its hidden scale, the star-break icon pops in 0.4 s later with the bling,
	/// and the body takes the StarBreak colours; _BreakStar follows after 2 s and AnimateInPlay 3 s
	/// after that, about 5 s in all.
	/// </summary>
	public void AnimateStarBreak() {
		State = WidgetState.StarBreak;
		ValueController.ScaleAnimator.Play(0.4f, ValueController.Settings[2].Scale, Easings.RunningStart);
		StarBreakIconController.ApplySetting((int) IconSetting.AnimationReady);
		StarBreakIconController.ScaleAnimator.Play(0.4f, StarBreakIconController.Settings[0].Scale, Easings.Bounce, 0.4f);
		if (!Globals.IsSoundMute) {
			BlingSound.PlayDelayed(0.4f);
		}
		HexpandableController.HexpandableWidget.Background.Show();
		HexpandableController.HexpandableWidget.Background.ColorAnimator.Play(0.4f, HexpandableController.Settings[3].BodyColor);
		HexpandableController.HexpandableWidget.Frame.ColorAnimator.Play(0.4f, HexpandableController.Settings[3].FrameColor);
		Delayer.DelayedCall(2, _BreakStar);
		GotStar = false;
	}

	/// <summary>
	/// Snap variant that still schedules the same 2 s break and return to play.
	/// </summary>
	public void SetStarBreak() {
		State = WidgetState.StarBreak;
		transform.localPosition = OriginalLocalPos + _contractedLocalOffset;
		transform.localScale = Vector3.one;
		StarBreakIconController.ApplySetting((int) IconSetting.Shown);
		IconController.ApplySetting((int) IconSetting.Hidden);
		ValueController.ApplySetting((int) ValueSetting.Hidden);
		HexpandableController.ApplySetting((int) HexpandableSetting.StarBreak);
		Delayer.DelayedCall(2, _BreakStar);
		GotStar = false;
	}

	/// <summary>
	/// Fires the Animator's "break" trigger and queues the return to play 3 s later.
	/// </summary>
	public void _BreakStar() {
		StarBreakIconAnimator.SetTrigger("break");
		if (!Globals.IsSoundMute) {
			BreakSound.Play();
		}
		Delayer.DelayedCall(3, AnimateInPlay);
	}

	/// <summary>
	/// Any running bounce is snapped back to rest first so the expand tween starts from the true
	/// position; NoBounce stays set until the in-play animation finishes or SetInPlay runs.
	/// </summary>
	public void AnimatePause() {
		NoBounce = true;
		_FixBouncePos();
		State = WidgetState.Paused;
		Delayer.Cancel(false);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		HexpandableController.HexpandableWidget.Expand(0.4f, Easings.Bounce);
		PositionAnimator.PlayLocal(0.4f, OriginalLocalPos + _expandedLocalOffset, Easings.Bounce);
		IconController.ApplySetting((int) IconSetting.AnimationReady);
		IconController.ScaleAnimator.Play(0.4f, IconController.Settings[0].Scale, Easings.Bounce, 0.4f);
		ValueController.ScaleAnimator.Play(0.4f, ValueController.Settings[0].Scale, Easings.Bounce);
		ValueController.ColorAnimator.Play(0.4f, ValueController.Settings[0].Color);
		ValueController.PositionAnimator.PlayLocal(0.4f, ValueController.Settings[0].Postition, Easings.Bounce);
	}

	public void SetPause() {
		State = WidgetState.Paused;
		NoBounce = true;
		Delayer.Cancel(false);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		transform.localPosition = OriginalLocalPos + _expandedLocalOffset;
		transform.localScale = Vector3.one;
		ValueController.ApplySetting((int) ValueSetting.Expanded);
		IconController.ApplySetting((int) IconSetting.Shown);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		HexpandableController.ApplySetting((int) HexpandableSetting.Expanded);
	}

	/// <summary>
	/// Body colour comes from Settings[4] when the star was kept and Settings[5] after a star
	/// break. The icon is forced to white on both the ColorAnimator's renderer and the Renderer
	/// material before it scales in.
	/// </summary>
	public void AnimateWin() {
		State = WidgetState.Win;
		Delayer.Cancel(false);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		if (GotStar) {
			HexpandableController.HexpandableWidget.MainColor = HexpandableController.Settings[4].BodyColor;
		} else {
			HexpandableController.HexpandableWidget.MainColor = HexpandableController.Settings[5].BodyColor;
		}
		HexpandableController.HexpandableWidget.Background.Show();
		HexpandableController.HexpandableWidget.Shadow.Show();
		HexpandableController.HexpandableWidget.Frame.Show();
		HexpandableController.HexpandableWidget.Expand(0.4f, Easings.Bounce);
		PositionAnimator.PlayLocal(0.4f, OriginalLocalPos + _expandedLocalOffset, Easings.Bounce);
		IconController.ApplySetting((int) IconSetting.AnimationReady);
		IconController.ColorAnimator.Renderer.color = Color.white;
		IconController.GetComponent<Renderer>().material.color = Color.white;
		IconController.ScaleAnimator.Play(0.4f, IconController.Settings[0].Scale, Easings.Bounce, 0.4f);
		ValueController.ScaleAnimator.Play(0.4f, ValueController.Settings[0].Scale, Easings.Bounce);
		ValueController.ColorAnimator.Play(0.4f, ValueController.Settings[0].Color);
		ValueController.PositionAnimator.PlayLocal(0.4f, ValueController.Settings[0].Postition, Easings.Bounce);
	}

	public void SetWin() {
		State = WidgetState.Win;
		Delayer.Cancel(false);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		transform.localPosition = OriginalLocalPos + _expandedLocalOffset;
		transform.localScale = Vector3.one;
		ValueController.ApplySetting((int) ValueSetting.Expanded);
		IconController.ApplySetting((int) IconSetting.Shown);
		StarBreakIconController.ApplySetting((int) IconSetting.Hidden);
		HexpandableController.ApplySetting((int) HexpandableSetting.Expanded);
	}

	/// <summary>
	/// newValue must not be null, as its Length is read. Scale changes only when the length does: 9
	/// to 10 moves from 1 to 0.92, 10 to 11 keeps it. The scale is written into Settings[1], so
	/// later in-play tweens and SetInPlay use it, and is tweened now only in InPlay. noScaling also
	/// skips updating _LastStringLength, so the next call compares against the older length.
	/// </summary>
	public void SetValue(string newValue, bool noScaling = false) {
		ValueController.TextMesh.text = newValue;
		int stringLength = newValue.Length;
		if (!noScaling && (stringLength != _LastStringLength)) {
			_LastStringLength = stringLength;
			ValueController.Settings[1].Scale = GetTextScale(stringLength);
			if (State == WidgetState.InPlay) {
				ValueController.ScaleAnimator.Play(0.3f, ValueController.Settings[1].Scale, Easings.Smooth);
			}
		}


	}

	/// <summary>
	/// pitchSub lowers the boing from 1.8, e.g. 0.3 gives 1.5. Only the first bounce records the
	/// resting position, so a bounce started mid-bounce still kicks relative to rest: a 0.3 s swell
	/// to 1.6x and about 5.79 units left, then _Bounce2.
	/// </summary>
	public void Bounce(float pitchSub = 0) {
		if (NoBounce) return;

		if (_PreBouncePos == Vector3.zero) {
			_PreBouncePos = transform.localPosition;
		}
		ScaleAnimator.Effect(0.3f, new Vector3(1.6f, 1.6f, 1), Effects.BellCurve, _Bounce2);
		if (!Globals.IsSoundMute) {
			BoingSound.pitch = 1.8f - pitchSub;
			BoingSound.Play();
		}
		PositionAnimator.Effect(0.3f, _PreBouncePos + new Vector3(-5.793103f, 0, 0), Effects.BellCurve);
		HexpandableController.HexpandableWidget.Background.Show();
		HexpandableController.HexpandableWidget.Background.ColorAnimator.Play(0.4f, HexpandableController.Settings[3].BodyColor);
		HexpandableController.HexpandableWidget.Frame.ColorAnimator.Play(0.4f, HexpandableController.Settings[3].FrameColor);
		ValueController.ColorAnimator.Play(0.2f, ValueController.Settings[0].Color);
	}

	/// <summary>
	/// Smaller 0.1 s settle (1.03x, 0.63 left) while the background eases to the StarBreak body
	/// colour at 60% alpha; the position effect ends in _FixBouncePos.
	/// </summary>
	public void _Bounce2() {
		ScaleAnimator.Effect(0.1f, new Vector3(1.03f, 1.03f, 1), Effects.BellCurve);
		PositionAnimator.Effect(0.1f, _PreBouncePos + new Vector3(-0.630F, 0, 0), Effects.BellCurve, _FixBouncePos);
		Color newColor = HexpandableController.Settings[3].BodyColor;
		newColor.a = 0.6f;
		HexpandableController.HexpandableWidget.Background.ColorAnimator.Play(0.4f, newColor);
	}

	/// <summary>
	/// Restores rest and clears the marker; when no bounce is recorded, only the scale resets.
	/// </summary>
	public void _FixBouncePos() {
		if (_PreBouncePos != Vector3.zero) {
			transform.localPosition = _PreBouncePos;
		}
		transform.localScale = Vector3.one;
		_PreBouncePos = Vector3.zero;
	}

	/// <summary>
	/// Shorter than 2 characters, including empty, keeps full size; 6 or more all share 0.5.
	/// </summary>
	public Vector3 GetTextScale(int stringLength) {
		if (stringLength < 2) {
			return new Vector3(1, 1, 1);
		} else if (stringLength == 2) {
			return new Vector3(0.920F, 0.920F, 1);
		} else if (stringLength == 3) {
			return new Vector3(0.750F, 0.750F, 1);
		} else if (stringLength == 4) {
			return new Vector3(0.700F, 0.700F, 1);
		} else if (stringLength == 5) {
			return new Vector3(0.5800F, 0.5800F, 1);
		} else {
			return new Vector3(0.500F, 0.500F, 1);
		}
	}

	/// <summary>
	/// Hover highlight only while in play; OnMouseExit restores the contracted Settings[1] colour.
	/// </summary>
	public void OnMouseEnter() {
		if (State == WidgetState.InPlay) {
			ValueController.GetComponent<Renderer>().material.color = Color.white;
		}
	}

	public void OnMouseExit() {
		if (State == WidgetState.InPlay) {
			ValueController.GetComponent<Renderer>().material.color = ValueController.Settings[1].Color;
		}
	}

	public void OnMouseDown() {
	}

	public void OnMouseUp() {
	}

	public void OnMouseUpAsButton() {
	}

}
