/*
 * Drives a counter widget that shows a value against a goal, as a plain number or as minutes and
 * seconds, and moves it between the Init, Expanded, Contracted and Win states. Tick and DrawText
 * refresh the text, while Contract, Expand and the mode setters start animator calls whose
 * callbacks and Delayer calls chain the follow-up steps, such as _DoneContracting, _PlayBlink and
 * _FinishBreaking. Clicks cycle the display mode through Count, CountDown and Hidden, and in a
 * contracted count-down, reaching the goal starts the star-break sequence. Enable and Disable gate
 * input by setting the Enabled flag read by the mouse handlers and by choosing which of the two
 * colliders is active. Most sequences disable input at their start and re-enable it from a
 * callback, and a Type of None makes most methods return at once.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class TrackerWidget : MonoBehaviour {
    /// <summary>
    /// Local x of the value text while expanded; contracting moves it back to zero.
    /// </summary>
    private const float ValueExpandedPosition = 7; 

    /// <summary>
    /// Set from code rather than the inspector; UpdateText derives _diff from them and Tick
    /// advances Value by one.
    /// </summary>
    [HideInInspector]
    public int Value, Goal;

    public float ExpansionWidth, MaxExpandedWidth;
    public TrackerType Type;
    public TrackerMode Mode;
    public TrackerState State;
    public ExpandableHex Inner, Outer;
    public ScaleAnimator HexScaleAnimator, IconScaleAnimator;
    public RotationAnimator2D IconRotationAnimator;
    public ScaleAnimator DividerScaleAnimator;
    public ScaleAnimator GoalScaleAnimator;
    public PositionAnimator GoalPositionAnimator;
    public ScaleAnimator ValueScaleAnimator;
    public PositionAnimator ValuePositionAnimator;
    public MeshColorAnimator ValueColorAnimator, GoalColorAnimator, DividerColorAnimator;
    public SpriteColorAnimator IconColorAnimator;
    public ScaleAnimator EyeIconScaleAnimator;
    public Animator EyeIconAnimator;
    public SpriteColorAnimator EyeIconColorAnimator;
    public ScaleAnimator StarBreakIconScaleAnimator;
    public Animator StarBreakIconAnimator;

    ScaleAnimator _scaleAnimator;

    /// <summary>
    /// Fetched from this object on first use and cached; Delayer and PositionAnimator below follow
    /// the same pattern.
    /// </summary>
    public ScaleAnimator ScaleAnimator {
        get {
            return _scaleAnimator = _scaleAnimator ?? GetComponent<ScaleAnimator>();
        }
    }

    private Delayer _delayer;

    public Delayer Delayer {
        get {
            return _delayer = _delayer ?? GetComponent<Delayer>();
        }
    }

    /// <summary>
    /// Its active anchor setting picks the widget's placement: the code uses 1 for a contracted
    /// hidden tracker, 0 for other modes after unpausing, and 2 while paused.
    /// </summary>
    public AnchorSized AnchorSized;

    private PositionAnimator _positionAnimator;

    public PositionAnimator PositionAnimator {
        get {
            return _positionAnimator = _positionAnimator ?? GetComponent<PositionAnimator>();
        }
    }

    /// <summary>
    /// Collider used only in the Contracted state; the object's own Collider2D serves the Expanded
    /// state.
    /// </summary>
    public Collider2D ContractedCollider;

    public TextMesh ValueMesh, GoalMesh;
    /// <summary>
    /// Inner hex colours: HoverColor under the pointer, NormalColor while under the goal,
    /// NoStarColor at or past it, HiddenColor in Hidden mode; NoStarColor is also the colour the
    /// star break leaves on the inner hex.
    /// </summary>
    public Color NormalColor, HoverColor, HiddenColor, NoStarColor;

    /// <summary>
    /// Resting local position of the goal text, restored by _PlayQuickBlink.
    /// </summary>
    public static readonly Vector3 GoalLocalPos = new Vector3(17.4f, 0, 0);

    public bool Enabled;
    /// <summary>
    /// Value minus Goal as of the last UpdateText. Starting at -1 makes a widget whose text was
    /// never updated count as under its goal for hover colour and click routing.
    /// </summary>
    int _diff = -1;

    int _absDiff, _min, _sec;
    /// <summary>
    /// Length of ValueMesh.text at the last DrawText outside Init, so the contracted text is
    /// rescaled only when its length changes.
    /// </summary>
    int _lastTextLength;

    /// <summary>
    /// Near-zero scale used as the hidden target for shrink animations; z stays 1.
    /// </summary>
    public static readonly Vector3 HiddenScale = new Vector3(0.001f, 0.001f, 1);

    /// <summary>
    /// In a contracted count-down, the tick on which Value reaches Goal is the one that starts the
    /// star break, through DrawText.
    /// </summary>
    public void Tick() {
        Value++;
        DrawText();
    }

    /// <summary>
    /// Never re-enables once State is Win. At most one collider is active: the contracted one when
    /// contracted, the object's own when expanded, and neither in Init.
    /// </summary>
    public void Enable() {
        if (State == TrackerState.Win) return;
        Enabled = true;

        if (State == TrackerState.Contracted) {
            ContractedCollider.enabled = true;
            GetComponent<Collider2D>().enabled = false;
        }
        else if (State == TrackerState.Expanded) {
            ContractedCollider.enabled = false;
            GetComponent<Collider2D>().enabled = true;
        }
        else {
            GetComponent<Collider2D>().enabled = false;
            ContractedCollider.enabled = false;
        }
    }

    /// <summary>
    /// Turns off both colliders and the Enabled flag so no hover or click handler reacts; sequences
    /// call this first and come back through Enable when they finish.
    /// </summary>
    public void Disable() {
        Enabled = false;
        GetComponent<Collider2D>().enabled = false;
        ContractedCollider.enabled = false;
    }

	/// <summary>
	/// Writes ValueMesh, and GoalMesh only in Init, without animating anything; DrawText calls this
	/// and adds the animations.
	/// </summary>
	public void UpdateText() {
        if (Type == TrackerType.None) return;

		// _diff is the distance to the goal: negative while under it, zero on it, positive past it.
		// Click handling and hover colours read it, so it is only current after UpdateText has
		// run.
		_diff = Value - Goal;

		if (Type == TrackerType.Time) {
			if (Mode == TrackerMode.CountDown) {
				// Uses the absolute value because integer division and % keep the sign. With _diff
				// = -75 that gives "-1:15"; splitting -75 directly would give -1 and -15.
				if (_diff < 0) {
					_absDiff = System.Math.Abs(_diff);
					_min = _absDiff / 60;
					_sec = _absDiff % 60;
					
					ValueMesh.text = string.Format ("-{0}:{1:00}", _min, _sec);
				}
				else {
					_min = _diff / 60;
					_sec = _diff % 60;
					
					ValueMesh.text = string.Format ("{0}:{1:00}", _min, _sec);
				}
			}
			else {
				// Count and Hidden show Value itself, e.g. 125 gives "2:05"; the {1:00} format
				// pads seconds to two digits.
				_min = Value / 60;
				_sec = Value % 60;
				ValueMesh.text = string.Format ("{0}:{1:00}", _min, _sec);
			}

			// Goal text is written only in Init; later states leave GoalMesh as it is, and Expand
			// reuses that text in Win.
			if (State == TrackerState.Init) {
				_min = Goal / 60;
				_sec = Goal % 60;

				GoalMesh.text = string.Format ("{0}:{1:00}", _min, _sec);
			}
		}
		else {
			if (Mode == TrackerMode.CountDown) {
				// Numeric count-down shows the signed difference, e.g. Value 7 and Goal 10 give
				// "-3".
				ValueMesh.text = string.Format ("{0}", _diff);
			}
			else {
				ValueMesh.text = string.Format ("{0}", Value);
			}

			if (State == TrackerState.Init) {
				GoalMesh.text = string.Format ("{0}", Goal);
			}
		}
    }

    /// <summary>
    /// Refreshes the text, then outside Init handles what follows from it: rescaling on a length
    /// change and, in a contracted count-down, the closing pulses and the goal hit.
    /// </summary>
    public void DrawText() {
        if (Type == TrackerType.None) return;

        UpdateText();

        if (State != TrackerState.Init) {
            // E.g. "-9" becoming "-10" changes length from 2 to 3, so GetTextScale gives 1 instead
            // of 1.1. The stored length updates in every non-Init state, but the scale animates
            // only when contracted.
            if (ValueMesh.text.Length != _lastTextLength) {
                if (State == TrackerState.Contracted) {
                    ValueScaleAnimator.Play(0.6f, GetTextScale(), new Easing(Easings.Smooth));
                }

                _lastTextLength = ValueMesh.text.Length;
            }

            if (State == TrackerState.Contracted && Mode == TrackerMode.CountDown) {
                // During the last ten steps before the goal (_diff from -9 to 0) the widget pulses
                // on every tick. The scale is reset to one first so pulses cannot stack.
                if (_diff > -10 && _diff < 1) {
                    transform.localScale = new Vector3(1, 1, 1);
                    ScaleAnimator.Effect(0.3f, new Vector3(1.1f, 1.1f, 1f), new Easing(Effects.BellCurve));
                }

                // BreakStar switches Mode to Count, so later ticks skip this block and the break
                // runs once per count-down.
                if (_diff == 0) {
                    BreakStar();
                }
            }
        }
    }

    /// <summary>
    /// Disables input, shrinks the goal, divider and icon, and narrows both hexes to zero width;
    /// _DoneContracting is handed to the outer width animation.
    /// </summary>
    public void Contract() {
        if (Type == TrackerType.None) return;

        Disable();

        GoalScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.RunningStart2));
        DividerScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.RunningStart2), 0.1f);
        IconScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.RunningStart2), 0.2f);

        // Hidden mode shrinks the value away; other modes slide it to the centre and size it by
        // its text length.
        if (Mode == TrackerMode.Hidden) {
            ValueScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.Smooth), 0.2f);
        }
        else {
            ValuePositionAnimator.PlayLocal (0.6f, Vector3.zero, new Easing (Easings.RunningStart2), 0.1f);
            ValueScaleAnimator.Play(0.6f, GetTextScale(), new Easing(Easings.Smooth), 0.2f);
        }

        Inner.WidthAnimator.Play(0.8f, 0f, new Easing(Easings.RunningStart2));
        Outer.WidthAnimator.Play(0.8f, 0f, new Easing(Easings.RunningStart2), _DoneContracting);
        Outer.ColorAnimator.Play(0.8f, new Color(1, 1, 1, 0.625f));

        // Keeps the current RGB, black in count-down and white otherwise, and dims only alpha to
        // 0.625, the same resting alpha OnMouseExit restores.
        Color c = ValueColorAnimator.Renderer.material.color;
        c.a = 0.625f;

        ValueColorAnimator.Play(0.8f, c);

        // Set after the animations start; _DoneContracting checks it, so an Expand that arrives
        // before contraction ends turns that callback into a no-op.
        State = TrackerState.Contracted;
    }

    public void Expand() {
        Expand(0);
	}

    /// <summary>
    /// Disables input even when deferring, so the widget stays inert through the delay; the Delayer
    /// later calls Expand, which runs the body.
    /// </summary>
    public void Expand(float delay) {
        if (Type == TrackerType.None) return;

        Disable();

        if (delay > 0) {
            Delayer.DelayedCall(delay, Expand);
            return;
        }

        if (Mode != TrackerMode.Hidden) {
            IconScaleAnimator.GetComponent<Renderer>().enabled = true;
        }

        // Turns back on the renderers that _DoneContracting hid, before anything grows.
        GoalScaleAnimator.GetComponent<Renderer>().enabled = true; 
        DividerScaleAnimator.GetComponent<Renderer>().enabled = true;

        Inner.WidthAnimator.Play(0.8f, 192f, new Easing(Easings.Bounce));
        Outer.WidthAnimator.Play(0.8f, 192f, new Easing(Easings.Bounce));
        // Enable is the callback of this colour animation, restoring input once expansion ends; in
        // Win, Enable returns at once.
        Outer.ColorAnimator.Play(0.8f, new Color(1, 1, 1, 1), Enable);

        // Outside Init the value returns to full alpha. In Init, State is left as Init, so a later
        // Expand still takes the first-appearance branch.
        if (State != TrackerState.Init) {
            Color c = ValueColorAnimator.Renderer.material.color;
            c.a = 1;

            ValueColorAnimator.Play(0.8f, c);

            if (Mode != TrackerMode.Hidden) {
                ValuePositionAnimator.PlayLocal(0.4f, new Vector3(ValueExpandedPosition, 0, 0), new Easing(Easings.RunningStart2));
                ValueScaleAnimator.Play(0.4f, Vector3.one, new Easing(Easings.Bounce));
            }
            else if (State != TrackerState.Win) {
                ValueScaleAnimator.transform.localScale = HiddenScale;
                ValuePositionAnimator.transform.localPosition = new Vector3(ValueExpandedPosition, 0, 0); 
                ValueScaleAnimator.GetComponent<Renderer>().enabled = true; 
                ValueScaleAnimator.Play(0.4f, Vector3.one, new Easing(Easings.Bounce), 1f);
            }

            if (Mode != TrackerMode.Hidden && State != TrackerState.Win) {
                IconScaleAnimator.Play(0.4f, new Vector3(0.34f, 0.34f, 1), new Easing(Easings.Bounce), 0.3f);
            }

            // Win keeps its state so Enable stays blocked.
            if (State != TrackerState.Win) {
                State = TrackerState.Expanded;
            }
        }
        else {
            // First appearance from Init: the value starts at HiddenScale, black for count-down
            // and white otherwise, then grows in.
            ValueScaleAnimator.transform.localScale = HiddenScale;

            if (Mode == TrackerMode.CountDown) {
                ValueColorAnimator.Renderer.material.color = new Color(0, 0, 0, 1.0f);
            }
            else {
				ValueColorAnimator.Renderer.material.color = new Color(1, 1, 1, 1.0f);
            }

            ValueScaleAnimator.GetComponent<Renderer>().enabled = true;
            ValueScaleAnimator.Play(0.6f, Vector3.one, new Easing(Easings.Bounce), 1f);
        }

        // In Win the goal mesh becomes "value / goal" from both current texts, e.g. "12 / 15"; the
        // separate value shrinks and _HideValue then turns its renderer off, and the divider is
        // hidden.
        if (State == TrackerState.Win) {
            GoalMesh.text = string.Format ("{0} / {1}", ValueMesh.text, GoalMesh.text);
            GoalColorAnimator.Play (0.5f, Color.white);
            ValueScaleAnimator.Play (0.4f, HiddenScale, new Easing (Easings.RunningStart2), _HideValue);
            DividerColorAnimator.GetComponent<Renderer> ().enabled = false;
        }
        else {
            DividerScaleAnimator.Play(0.5f, Vector3.one, new Easing(Easings.Bounce), 0.1f);
        }

        GoalScaleAnimator.Play(0.5f, Vector3.one, new Easing(Easings.Bounce), 0.2f);
    }

    public void _HideValue() {
        ValueMesh.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Leaving Hidden takes two passes: the first sets Mode to Count, reveals the value and icon,
    /// and passes SetCountMode as the animation callback; the second, now in Count, takes the else
    /// branch and fades the colours to white.
    /// </summary>
    public void SetCountMode() {
        if (Type == TrackerType.None) return;

        if (Mode == TrackerMode.Hidden) {
            EyeIconColorAnimator.Play(0.4f, Color.white);
            EyeIconAnimator.Play("eye_opening");

            Mode = TrackerMode.Count;
            UpdateText();

            if (State == TrackerState.Expanded) {
                ValueScaleAnimator.GetComponent<Renderer>().enabled = true; 
                EyeIconScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.Bounce), 0.6f);
                IconScaleAnimator.GetComponent<Renderer>().enabled = true; 
                IconScaleAnimator.Play(0.6f, new Vector3(0.34f, 0.34f, 1), new Easing(Easings.Bounce), 0.8f, SetCountMode);
            }
            else {
                ValueScaleAnimator.transform.localScale = HiddenScale;
                ValueScaleAnimator.GetComponent<Renderer>().enabled = true; 
                EyeIconScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.Bounce), 0.4f);
                ValueScaleAnimator.Play(0.4f, GetTextScale(), new Easing(Easings.Bounce), 0.6f, SetCountMode);
            }
        }
        else {
            // Colour targets keep each part's current alpha and switch only RGB to white; DrawText
            // runs after the value fade.
            Mode = TrackerMode.Count;
            UpdateText();

            EyeIconScaleAnimator.GetComponent<Renderer>().enabled = false; 
            IconColorAnimator.Play(0.4f, new Color(1, 1, 1, IconColorAnimator.Renderer.color.a));
            
            Color c = Inner.Color;
            c.a = 1;

            Inner.ColorAnimator.Play(0.4f, c);
            DividerColorAnimator.Play(0.4f, new Color(1, 1, 1, DividerColorAnimator.Renderer.material.color.a));
            GoalColorAnimator.Play(0.4f, new Color(1, 1, 1, GoalColorAnimator.Renderer.material.color.a));
            ValueScaleAnimator.GetComponent<Renderer>().enabled = true; 
            ValueColorAnimator.Play(0.4f, new Color(1, 1, 1, ValueColorAnimator.Renderer.material.color.a), DrawText);
        }
    }

    /// <summary>
    /// Mirrors SetCountMode with black targets and a transparent inner hex. DrawText waits 0.4, the
    /// length of the colour fades, and the goal colour is left alone in Init.
    /// </summary>
    public void SetCountDownMode() {
        if (Type == TrackerType.None) return;

        Mode = TrackerMode.CountDown;

        IconColorAnimator.Play(0.4f, new Color(0, 0, 0, IconColorAnimator.Renderer.color.a));

        Color c = Inner.Color;
        c.a = 0;

        Inner.ColorAnimator.Play(0.4f, c);
        DividerColorAnimator.Play(0.4f, new Color(0, 0, 0, DividerColorAnimator.Renderer.material.color.a));

        if (State != TrackerState.Init) {
            GoalColorAnimator.Play(0.4f, new Color(0, 0, 0, GoalColorAnimator.Renderer.material.color.a));  
        }

        ValueScaleAnimator.GetComponent<Renderer>().enabled = true; 
        ValueColorAnimator.Play(0.4f, new Color(0, 0, 0, ValueColorAnimator.Renderer.material.color.a));
        Delayer.DelayedCall(0.4f, DrawText);
    }

    /// <summary>
    /// Reached from clicks in Count at or past the goal and in CountDown. Every branch ends with
    /// the eye icon growing in and Inner fading to HiddenColor.
    /// </summary>
    public void SetHiddenMode() {
        if (Type == TrackerType.None) return;

        if (State == TrackerState.Expanded) {
            // The text is rendered in count form before Mode becomes Hidden.
            Mode = TrackerMode.Count;
            UpdateText();
            
            Mode = TrackerMode.Hidden;
            IconColorAnimator.Play(0.4f, new Color(1, 1, 1, IconColorAnimator.Renderer.color.a));
            IconScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.RunningStart2));
            DividerColorAnimator.Play(0.4f, new Color(1, 1, 1, DividerColorAnimator.Renderer.material.color.a));
            GoalColorAnimator.Play(0.4f, new Color(1, 1, 1, GoalColorAnimator.Renderer.material.color.a));
            ValueColorAnimator.Play(0.4f, new Color(1, 1, 1, ValueColorAnimator.Renderer.material.color.a), DrawText);
            Delayer.DelayedCall(2f, _PlayQuickBlink);
        }
        else if (State == TrackerState.Init) {
            Contract();

            Mode = TrackerMode.Hidden;
            ValueColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.625f));
            Delayer.DelayedCall(0.8f, _PlayQuickBlink);
        }
        else {
            // Other states: SetCountMode restores white colours, then the value shrinks, and
            // _DoneHidingValue hides its renderer only if Mode is still Hidden by then.
            SetCountMode();

            Mode = TrackerMode.Hidden;
            ValueScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.RunningStart2), _DoneHidingValue);

            Delayer.DelayedCall(2f, _PlayBlink);
        }
            
        Outer.ColorAnimator.Play(0.4f, new Color(1, 1, 1, 1)); 
        EyeIconColorAnimator.Play(0.4f, Color.white);
        Inner.ColorAnimator.Play(0.4f, HiddenColor);

        EyeIconScaleAnimator.GetComponent<Renderer>().enabled = true; 
        EyeIconScaleAnimator.Play(0.4f, new Vector3(0.36f, 0.36f, 1), new Easing(Easings.Bounce), 0.6f);
    }

    /// <summary>
    /// Entered from DrawText when a contracted count-down hits zero: input goes off, Mode becomes
    /// Count and the value shrinks away. _PlayBreakStar follows after 1.6 and _FinishBreaking 3
    /// after that.
    /// </summary>
    public void BreakStar() {
        if (Type == TrackerType.None) return;

        Disable();

        Mode = TrackerMode.Count;

        EyeIconScaleAnimator.GetComponent<Renderer>().enabled = false; 
        IconColorAnimator.Play(0.4f, new Color(1, 1, 1, IconColorAnimator.Renderer.color.a));

        Color c = Inner.Color;
        c.a = 1;

        Inner.ColorAnimator.Play(0.4f, c);
        DividerColorAnimator.Play(0.4f, new Color(1, 1, 1, DividerColorAnimator.Renderer.material.color.a));
        GoalColorAnimator.Play(0.4f, new Color(1, 1, 1, GoalColorAnimator.Renderer.material.color.a));
        ValueColorAnimator.Play(0.4f, new Color(1, 1, 1, ValueColorAnimator.Renderer.material.color.a));
        ValueScaleAnimator.Play(0.4f, HiddenScale, new Easing(Easings.RunningStart2), _DoneHidingValueForBreak);
        Outer.ColorAnimator.Play(0.4f, new Color(1, 1, 1, 1)); 

        StarBreakIconScaleAnimator.GetComponent<Renderer>().enabled = true; 
        StarBreakIconScaleAnimator.Play(0.4f, new Vector3(0.48f, 0.48f, 1), new Easing(Easings.Bounce), 0.4f);

        Inner.ColorAnimator.Play(0.4f, NoStarColor);

        Delayer.DelayedCall(1.6f, _PlayBreakStar);
    }

    public void _PlayBreakStar() {
        if (Type == TrackerType.None) return;

        StarBreakIconAnimator.SetTrigger("break");
        Delayer.DelayedCall(3f, _FinishBreaking);
    }

    /// <summary>
    /// Redraws in Count mode, so DrawText does not reach BreakStar again, regrows the value to its
    /// length-based scale and re-enables input once the outer hex dims back to 0.625.
    /// </summary>
    public void _FinishBreaking() {
        if (Type == TrackerType.None) return;

        DrawText();

        ValueScaleAnimator.GetComponent<Renderer>().enabled = true; 
        ValueScaleAnimator.Play(0.4f, GetTextScale(), new Easing(Easings.Bounce));
        StarBreakIconScaleAnimator.GetComponent<Renderer>().enabled = false; 
        Outer.ColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.625f), Enable);
    }

	/// <summary>
	/// Acts only if Mode is still Hidden when the delay ends, so switching to another mode in the
	/// meantime cancels the blink; _FinishHiding follows 1.8 later.
	/// </summary>
	public void _PlayBlink() {
        if (Type == TrackerType.None) return;

		if (Mode == TrackerMode.Hidden) {
			IconScaleAnimator.GetComponent<Renderer>().enabled = false; 
			EyeIconAnimator.Play("eye_closing");
			Delayer.DelayedCall(1.8f, _FinishHiding);

			EyeIconColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.4f));
			Outer.ColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.7f));
		}
	}

	/// <summary>
	/// Same as _PlayBlink with a 0.8 wait, and also resets the goal text to GoalLocalPos whatever
	/// the mode.
	/// </summary>
	public void _PlayQuickBlink() {
        if (Type == TrackerType.None) return;

		if (Mode == TrackerMode.Hidden) {
			IconScaleAnimator.GetComponent<Renderer>().enabled = false; 
			EyeIconAnimator.Play("eye_closing");
			Delayer.DelayedCall(0.8f, _FinishHiding);

			EyeIconColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.4f));
			Outer.ColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.7f));
		}

		GoalPositionAnimator.transform.localPosition = GoalLocalPos;
	}

	/// <summary>
	/// Skips hiding when the mode changed during the shrink.
	/// </summary>
	public void _DoneHidingValue() {
        if (Type == TrackerType.None) return;

		if (Mode == TrackerMode.Hidden) {
			ValueScaleAnimator.GetComponent<Renderer>().enabled = false; 
		}
	}

	/// <summary>
	/// Unconditional: the break keeps the value hidden until _FinishBreaking turns it back on.
	/// </summary>
	public void _DoneHidingValueForBreak() {
        if (Type == TrackerType.None) return;

		ValueScaleAnimator.GetComponent<Renderer>().enabled = false; 
	}

    /// <summary>
    /// Does its work only if the widget is still Contracted when the outer hex reaches zero width.
    /// A hidden tracker also drops its value, recentres it and moves to its hidden anchor.
    /// </summary>
    public void _DoneContracting() {
        if (Type == TrackerType.None) return;

        if (State == TrackerState.Contracted) {
            Enable();
    
            IconScaleAnimator.GetComponent<Renderer>().enabled = false;
            GoalScaleAnimator.GetComponent<Renderer>().enabled = false; 
            DividerScaleAnimator.GetComponent<Renderer>().enabled = false;

            ContractedCollider.enabled = true;

            if (Mode == TrackerMode.Hidden) {
                ValuePositionAnimator.GetComponent<Renderer>().enabled = false;
                ValuePositionAnimator.transform.localPosition = Vector3.zero;
                _FinishHiding();
            }
        }
    }

	/// <summary>
	/// Both conditions are checked because blinks and _DoneContracting reach this at different
	/// times, and the widget may have changed mode or state by then.
	/// </summary>
	public void _FinishHiding() {
        if (Type == TrackerType.None) return;

		if (Mode == TrackerMode.Hidden && State == TrackerState.Contracted) {
			AnchorSized.SetActiveAnchorSettings (1);
			PositionAnimator.Play (0.4f, AnchorSized.GetReposition (), new Easing (Easings.RunningStart2));
		}
	}

    /// <summary>
    /// Moves to anchor setting 2 and expands at the same time.
    /// </summary>
    public void PauseMode() {
        if (Type == TrackerType.None) return;

        AnchorSized.SetActiveAnchorSettings(2);
        PositionAnimator.Play(0.6f, AnchorSized.GetReposition(), new Easing(Easings.Bounce));
        Expand();
    }

    /// <summary>
    /// Contracts, then repositions to anchor 1 for Hidden mode or to anchor 0 otherwise.
    /// </summary>
    public void UnpauseMode() {
        if (Type == TrackerType.None) return;

        Contract();

		if (Mode == TrackerMode.Hidden) {
			AnchorSized.SetActiveAnchorSettings (1);
			PositionAnimator.Play (0.4f, AnchorSized.GetReposition (), new Easing (Easings.RunningStart2), 0.4f);
		}
		else {
	        AnchorSized.SetActiveAnchorSettings(0);
	        PositionAnimator.Play(0.6f, AnchorSized.GetReposition(), new Easing(Easings.Bounce), 0.8f);
		}
    }

    public void WinMode() {
        WinMode(0);
    }

    /// <summary>
    /// State becomes Win before the delay check, so during the wait Enable is already blocked and
    /// Expand cannot set Expanded. A None tracker skips expansion but still shrinks its hexes and
    /// shows the white icon.
    /// </summary>
    public void WinMode(float delay) {
        State = TrackerState.Win;

        if (delay > 0) {
            Delayer.DelayedCall(delay, WinMode);
            return;
        }

        if (Type != TrackerType.None) {
            Expand(0.2f);
        }

        HexScaleAnimator.Play(0.6f, HiddenScale, new Easing(Easings.RunningStart2), _DoneHidingHexes);
        IconScaleAnimator.GetComponent<Renderer>().enabled = true; 
        IconScaleAnimator.Play(0.4f, new Vector3(0.48f, 0.48f, 1), new Easing(Easings.RunningStart2));
        IconColorAnimator.Play(0.4f, Color.white, new Easing(Easings.Smooth));
    }

    public void _DoneHidingHexes() {
        Inner.Hide(); 
        Outer.Hide();
    }

    public enum TrackerType {Number, Time, None}
    public enum TrackerMode {Count, CountDown, Hidden}
    public enum TrackerState {Init, Expanded, Contracted, Win}

    /// <summary>
    /// Scale by the length of the value text: 3 characters give 1, 4 give 0.9, 5 give 0.77 (e.g.
    /// "-1:15") and 6 give 0.7; any other length, including 1, 2 or 7 and more, gets 1.1.
    /// </summary>
    public Vector3 GetTextScale() {
        int textLength = ValueMesh.text.Length;

        if (textLength == 3) {
            return new Vector3(1, 1, 1);
        }
        else if (textLength == 4) {
            return new Vector3(0.9f, 0.9f, 1);
        }
        else if (textLength == 5) {
            return new Vector3(0.77f, 0.77f, 1);
        }
        else if (textLength == 6) {
            return new Vector3(0.7f, 0.7f, 1);
        }

        return new Vector3(1.1f, 1.1f, 1);
    }

    /// <summary>
    /// Acts only while Enabled. A contracted widget brightens the value and outer hex to full alpha
    /// and pulses once after resetting its scale; the inner hex takes HoverColor except in
    /// count-down, where it is transparent.
    /// </summary>
    public void OnMouseEnter() {
        if (Type == TrackerType.None) return;

        if (Enabled) {
            if (State == TrackerState.Contracted) {
                if (Mode == TrackerMode.CountDown) {
                    ValueColorAnimator.Play(0.2f, new Color(0, 0, 0, 1));
                }
                else {
                    ValueColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));
                }

                Outer.ColorAnimator.Play(0.2f, new Color(1, 1, 1, 1));

                transform.localScale = Vector3.one;
                ScaleAnimator.Effect(0.2f, new Vector3(1.1f, 1.1f, 1f), new Easing(Effects.BellCurve));
            }

            if (Mode != TrackerMode.CountDown) {
                Inner.ColorAnimator.Play(0.2f, HoverColor);
            }
        }
    }

    /// <summary>
    /// Contracted parts return to 0.625 alpha, though the outer hex stays opaque when Hidden. Inner
    /// returns to HiddenColor, to NormalColor while _diff is below zero, or to NoStarColor at or
    /// past the goal.
    /// </summary>
    public void OnMouseExit() {
        if (Type == TrackerType.None) return;

        if (Enabled) {
            if (State == TrackerState.Contracted) {
                if (Mode == TrackerMode.CountDown) {
                    ValueColorAnimator.Play(0.2f, new Color(0, 0, 0, 0.625f));
                }
                else {
                    ValueColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.625f));
                }

                if (Mode != TrackerMode.Hidden) {
                    Outer.ColorAnimator.Play(0.2f, new Color(1, 1, 1, 0.625f));
                }

                transform.localScale = Vector3.one;
            }

            if (Mode != TrackerMode.CountDown) {
                if (Mode == TrackerMode.Hidden) {
                    Inner.ColorAnimator.Play(0.2f, HiddenColor);
                }
                else if (_diff < 0) {
                    Inner.ColorAnimator.Play(0.2f, NormalColor);
                }
                else {
                    Inner.ColorAnimator.Play(0.2f, NoStarColor);
                }
            }
        }
    }

    public void OnMouseDown() {
        if (Type == TrackerType.None) return;
    }

    public void OnMouseUp() {
        if (Type == TrackerType.None) return;
    }

    /// <summary>
    /// Click cycle outside Init: Count under the goal goes to CountDown, Count at or past the goal
    /// and CountDown go to Hidden, and Hidden goes back to Count.
    /// </summary>
    public void OnMouseUpAsButton() {
        if (Type == TrackerType.None) return;

        if (Enabled) {
            if (State != TrackerState.Init) {
                if (Mode == TrackerMode.Count) {
                    if (_diff < 0) {
                        SetCountDownMode();
                    }
                    else {
                        SetHiddenMode();
                    }
                }
                else if (Mode == TrackerMode.CountDown) {
                    SetHiddenMode();
                }
                else if (Mode == TrackerMode.Hidden) {
                    SetCountMode();
                }
            }
        }
    }
}
