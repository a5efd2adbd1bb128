/*
 * Drives one tracker (a star frame plus a value widget) through pre-game, scramble, play, pause,
 * win and hide. SetValue formats Value by TrackerType as a count, a minutes:seconds time or a
 * percentage. It also bounces the widget near zero and breaks the star when the value reaches -1.
 * The phase methods pick an AnchorSized setting, then move and pulse the widget with WidgetMover
 * and WidgetScaler, and time later steps through Delayer. HideWidget and HidePreStar skip the
 * visuals but still advance WidgetController.State, and Percentage trackers keep their widget out
 * of view during play and show it only when paused or won.
 */
using System;
using UnityEngine;
using Torvavan.Animators;

public class TrackerController : MonoBehaviour
{
    /// <summary>
    /// This nested enum is separate from Tracker.TrackerType and chooses how SetValue formats the
    /// number.
    /// </summary>
    public TrackerType Type;

    private AnchorSized _anchorSized;
    public AnchorSized AnchorSized
    { get { return _anchorSized ?? (_anchorSized = GetComponent<AnchorSized>()); } }
    private Torvavan.Delayer _delayer;
    public Torvavan.Delayer Delayer
    { get { return _delayer ?? (_delayer = GetComponent<Torvavan.Delayer>()); } }

    #region Accesor
    private StarFrameController _starFrameController;
    public StarFrameController StarFrameController
    { get { return _starFrameController ?? (_starFrameController = GetComponentInChildren<StarFrameController>()); } }
    /// <summary>
    /// The field is public, so a WidgetController assigned in the inspector takes priority over the
    /// child lookup in the getter.
    /// </summary>
    public WidgetController _widgetController;
    public WidgetController WidgetController
    { get { return _widgetController ?? (_widgetController = GetComponentInChildren<WidgetController>()); } }
    #endregion

    public PositionAnimator WidgetMover;
    public ScaleAnimator WidgetScaler;

    #region Instance Public
    public bool OldStar = false;
    /// <summary>
    /// GotStar starts true and is only cleared by SetValue on a star break. Win and the animation
    /// methods pass it on to the star frame and the widget.
    /// </summary>
    public bool GotStar = true;
    public bool HideWidget = false;
    public bool HidePreStar = false;
   
    /// <summary>
    /// Values from 0 to BounceValue - 1 make the widget bounce harder as they approach the limit.
    /// </summary>
    public int BounceValue = 10;

    public int Value;
    public int StartValue;
    private int _min;
    private int _sec;
    /// <summary>
    /// The member order must match the AnchorSized.AnchorSettings indices, because each member is
    /// cast to int to select a setting.
    /// </summary>
    public enum AnchorSetting
    {
        PreScramble,
        InPlay,
        Pause,
        Win
    }
    public enum TrackerType
    {
        Number,
        Time,
        Percentage
    }
    #endregion


    public TrackerController()
    {
    }

    private void Start()
    {
        // Every tracker takes the platform scale here, which overrides any scale set before Start
        // runs, such as Zen's in SuperController.Init.
        transform.localScale = Torvavan.Seldelio.PlatformManager.TrackerScale;
    }

    #region Set Values
    /// <summary>
    /// Value is always stored, even when HideWidget skips every display update below.
    /// </summary>
    public void SetValue(int value, bool isWinMove = false)
    {
        Value = value;
	    if (!HideWidget)
	    {
	        if (Type == TrackerType.Number)
	        {
	            // A negative value means the par has been exceeded and shows as a plus: -3 gives
	            // "+3".
	            if (value < 0)
                    WidgetController.SetValue(string.Format("+{0}", Math.Abs(value)));
	            else
                    WidgetController.SetValue(string.Format("{0}", value));
	        }
	        else if (Type == TrackerType.Time)
	        {
	            // Integer division truncates toward zero. For -75 this gives _min -1 and _sec -15,
	            // and their absolute values produce "+1:15". For 75 the text is "1:15".
	            _min = value / 60;
	            _sec = value % 60;
	            if (value < 0)
                    WidgetController.SetValue(
                        string.Format("+{0}:{1:00}", Math.Abs(_min), Math.Abs(_sec)));
	            else
                    WidgetController.SetValue(
                        string.Format("{0}:{1:00}", _min, _sec));
	        }
	        else if (Type == TrackerType.Percentage && WidgetController.State != WidgetController.WidgetState.Hidden &&
	                 WidgetController.State != WidgetController.WidgetState.PreScramble)
	        {
	            WidgetController.SetValue(string.Format("{0}%", value), true);
	        }
	        // Example with BounceValue 10: value 0 bounces at 0 and value 9 at 1.0. The bounce
	        // only happens while the current piece plane is active.
	        if (value < BounceValue && value > -1)
	        {
                if (Torvavan.Seldelio.Get.GM().CurrentPiecePlane.IsActive) {
                    this.WidgetController.Bounce((float)value/(BounceValue-1));
                }
	        }
	        else if(value == -1 && Type != TrackerType.Percentage && !isWinMove)
	        {
                WidgetController.AnimateStarBreak();
                GotStar = false;
	        }
	    }
    }
    #endregion

    /// <summary>
    /// Resets the tracker to its start state. The star frame and widget are set hidden unless the
    /// matching Hide flags are set, then StartValue is pushed through SetValue.
    /// </summary>
    public void PreGameHidden()
    {
		if (!HidePreStar)
		{
			StarFrameController.SetHidden();

			if (!HideWidget)
			{
                WidgetController.SetHidden(false);
			}
		}

        Value = StartValue;
        SetValue(Value);

        // A star earned earlier shows as full before play begins.
        if (OldStar)
        {
            StarFrameController.SpriteRenderer.sprite = Torvavan.Seldelio.Get.Res().StarFull;
        }
    }

    public void PreScramble(float delay = 0f)
    {
        if (!HidePreStar)
        {
            StarFrameController.AnimatePreScramble(delay);

            if (!HideWidget)
            {
                WidgetController.AnimatePreScramble(delay);
            }
            else {
                // With the widget hidden, only State moves on, so later Percentage SetValue calls
                // pass the state check.
                this.WidgetController.State = WidgetController.WidgetState.PreScramble;
            }
        }
    }

    public void InPlay()
    {
        if (!HidePreStar)
        {
            StarFrameController.AnimateInPlay();

            if (!HideWidget)
            {
                if (Type == TrackerType.Percentage) {
                    
                    // During play a Percentage widget is hidden, but marking it InPlay keeps
                    // SetValue updating its text.
                    WidgetController.AnimateHidden(0.2f, true);
                    WidgetController.State = WidgetController.WidgetState.InPlay;
                }
                else
                {
                    WidgetController.AnimateInPlay();

                    // The InPlay anchor is selected first, so GetReposition returns that layout's
                    // position for WidgetMover to move to.
                    AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.InPlay);
                    WidgetMover.Play(1f, AnchorSized.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth), 0.2f );
                    WidgetScaler.Effect(0.8f, new Vector3(1.3f, 1.3f, 1), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve), 0.2f );
                }
            }
            else {
                WidgetController.State = WidgetController.WidgetState.InPlay;
            }
        }
    }

    public void Pause()
    {
        // When the widget is hidden, only State is changed to Paused.
        if (!HideWidget)
        {
            if (Type == TrackerType.Percentage)
            {

                // A Percentage widget is snapped to the Pause anchor and refreshed, then scaled up
                // from near zero with a bounce so the current percentage appears.
                SetValue(Value);
                AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.Pause);
                WidgetMover.transform.position = AnchorSized.GetReposition();
                WidgetController.SetPause();
                WidgetController.HexpandableController.ApplySetting(0);
                WidgetScaler.transform.localScale = new Vector3(0.0001f, 0.0001f, 1) ;
                WidgetScaler.Play(0.8f, Vector3.one, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce));
            }
            else
            {
                // AnimatePause waits 0.3 while the widget moves to the Pause anchor over 0.4 with
                // a 1.1 pulse.
                Delayer.DelayedCall(0.3f, WidgetController.AnimatePause);
                AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.Pause);
                WidgetMover.Play(0.4f, AnchorSized.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth));
                WidgetScaler.Effect(0.3f, new Vector3(1.1f, 1.1f, 1), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve));
            }
        }
        else {
            this.WidgetController.State = WidgetController.WidgetState.Paused;
        }
        
        
    }
    public void UnPause()
    {
        if(!HideWidget)
        {
            if (Type == TrackerType.Percentage)
            {
                // A Percentage widget goes back into hiding, and State is set to InPlay afterwards
                // so SetValue keeps updating its text.
                WidgetController.AnimateHidden(0.2f, true);
                this.WidgetController.State = WidgetController.WidgetState.InPlay;
            }
            else {
                WidgetController.AnimateInPlay();

                AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.InPlay);
                // Other trackers move back to the InPlay anchor, and the move and pulse get 0.6 as
                // their trailing argument.
                WidgetMover.Play(0.4f, AnchorSized.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth), 0.6f);
                WidgetScaler.Effect(0.3f, new Vector3(1.1f, 1.1f, 1), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve), 0.6f);
            }

        }
        else {
            this.WidgetController.State = WidgetController.WidgetState.InPlay;
        }

    }

    public void AnimShowStarFrame(float speed = 0.4f, float delay = 0f)
    {
        // A hidden widget never moved to the InPlay anchor during play, so it is placed there
        // before the star frame animates.
        if (HideWidget)
        {
            AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.InPlay);
            WidgetMover.transform.position = AnchorSized.GetReposition();
        }
        StarFrameController.GotStar = GotStar;
        StarFrameController.AnimShowStarFrame(speed, delay);
    }

    public void AnimShowStar(float speed = 0.6f, float delay = 0f, float pitch = 1.0f)
    {
        StarFrameController.AnimShowStar(speed, delay, pitch);
    }

    /// <summary>
    /// Plays only the widget side of the win; Win does this together with the star frame. Both
    /// select the Win anchor whether or not the widget is hidden.
    /// </summary>
    public void AnimWidgetWin(float speed = 0.6f, float delay = 0f)
    {
        WidgetController.GotStar = GotStar;

        AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.Win);

        if (!HideWidget)
        {
            if (Type == TrackerType.Percentage)
            {
                SetValue(Value);
                WidgetMover.transform.position = AnchorSized.GetReposition();
                WidgetController.SetPause();
				WidgetController.HexpandableController.ApplySetting(0);
			    WidgetScaler.transform.localScale = new Vector3(0.0001f, 0.0001f, 1) ;
				// With the defaults speed 0.6 and delay 0, the bounce's trailing argument is 0.6 +
				// 0.3 = 0.9, the same figure Win uses.
				WidgetScaler.Play(speed, Vector3.one, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce), delay+speed+0.3f);
            }
            else
            {
                WidgetMover.Play(speed+0.3f, AnchorSized.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth), delay);
                WidgetScaler.Effect(speed, new Vector3(1.3f, 1.3f, 1), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve), delay);
            }
            // AnimateWin runs 0.3 after delay, for Percentage and other trackers alike.
            Delayer.DelayedCall(delay+0.3f, WidgetController.AnimateWin);
        }

    }
 
	/// <summary>
	/// Snaps a hidden widget to the InPlay anchor, animates the star frame with delay and
	/// starDelay, then moves the widget to the Win anchor and plays its win animation.
	/// </summary>
	public void Win(float delay = 0f, float starDelay = 0f)
	{
        if (HideWidget)
        {
            AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.InPlay);
            WidgetMover.transform.position = AnchorSized.GetReposition();
        }

        StarFrameController.GotStar = GotStar;
        // GotStar is copied just before the animation starts, so a star broken during play shows
        // here.
        StarFrameController.AnimateWin(delay, starDelay);

        AnchorSized.SetActiveAnchorSettings((int)AnchorSetting.Win);
	    WidgetController.GotStar = GotStar;
        
	    if (!HideWidget)
	    {
	        if (Type == TrackerType.Percentage)
	        {
	            SetValue(Value);
	            WidgetMover.transform.position = AnchorSized.GetReposition();
	            WidgetController.SetPause();
				WidgetController.HexpandableController.ApplySetting(0);
			    WidgetScaler.transform.localScale = new Vector3(0.0001f, 0.0001f, 1) ;
				// Example: SuperController passes delay 1.4 for Quick, so this bounce gets 1.4 +
				// 0.9 = 2.3.
				WidgetScaler.Play(0.6f, Vector3.one, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce), delay+0.9f);
	        }
	        else
	        {
	            // Other trackers move to the Win anchor over 0.9 and pulse to 1.3 over 0.6, both
	            // starting from delay.
	            WidgetMover.Play(0.9f, AnchorSized.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Smooth), delay);
	            WidgetScaler.Effect(0.6f, new Vector3(1.3f, 1.3f, 1), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve), delay);
	        }
	        Delayer.DelayedCall(delay+0.3f, WidgetController.AnimateWin);
	    }
	}

    /// <summary>
    /// Hides the star frame and the widget, both with the same delay, whatever the Hide flags are.
    /// </summary>
    public void Hidden(float delay = 0f)
    {
        StarFrameController.AnimateHidden(delay);
        WidgetController.AnimateHidden(delay);
    }

}
