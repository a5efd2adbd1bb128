/*
 * Drives one star slot and its tracker widget through a pre-scramble preview, an introduction
 * chosen by the tracker's starting mode, and the win layout. The introduction chains through
 * animation completion callbacks and Delayer calls: InitWidget leads to _InitWidgetHidden,
 * _InitWidgetCount or _InitWidgetCountDown, and within this class only the two count paths
 * schedule _InitDone.
 */
using Torvavan;
using Assets.Torvavan.Seldelio;
using UnityEngine;
using Torvavan.Animators;
using Torvavan.Seldelio;
using System;
using Torvavan.Seldelio.Models;

public class StarController : MonoBehaviour
{
	public PreScrambleStar	PreScrambleStar;
	public TrackerWidget		TrackerWidget;
	public Star					Star;
	
	
	private AnchorSized				_anchorSized;
	public AnchorSized				AnchorSized
	{
		get { return _anchorSized ?? (_anchorSized = GetComponent<AnchorSized>()); }
	}
	
	private Delayer					_delayer;
	public Delayer					Delayer
	{
		get { return _delayer ?? (_delayer = GetComponent<Delayer>()); }
	}
	
	
	private PositionAnimator		_positionAnimator;
	public PositionAnimator			PositionAnimator
	{
		get { return _positionAnimator ?? (_positionAnimator = GetComponent<PositionAnimator>()); }
	}
	
	private ScaleAnimator			_scaleAnimator;
	public ScaleAnimator			ScaleAnimator
	{
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
	}
	
	public Vector3					GoalLocalPosPreScramble = new Vector3(0, -8, 0);

	
	public TrackerWidget.TrackerMode StartInMode;
	/// <summary>
	/// Set in DisplayPreScrambleStar and read by InitWidget to decide whether the icon colour is
	/// animated.
	/// </summary>
	public bool StarIsFull;
	
//
// PRE - SCRAMBLE  PRE - SCRAMBLE  PRE - SCRAMBLE  PRE - SCRAMBLE  PRE - SCRAMBLE  
//
	
	public void									DisplayPreScrambleStar(int goal, bool isFull, float delay = 0)
	{	
		TrackerWidget.Goal = goal;
		TrackerWidget.DrawText();
		
		StarIsFull = isFull;
		
		if (StarIsFull)
			PreScrambleStar.SetFull();
		else
			PreScrambleStar.SetEmpty();
		
		
		// Three bounces are staggered: the star at delay, the icon 0.1 later and the text 0.2
		// later, e.g. delay 0.4 starts them at 0.4, 0.5 and 0.6.
		PreScrambleStar.ScaleAnimator.Play(0.6f, new Vector3(0.50f, 0.50f, 1), new Easing(Easings.Bounce), delay);
		
		PreScrambleStar.IconScaleAnimator.Play(0.5f, new Vector3(0.34f, 0.34f, 1), new Easing(Easings.Bounce), delay + 0.1f);

		PreScrambleStar.TextScaleAnimator.Play(0.4f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), delay + 0.2f);
	}
	
	public void									InitWidget(float delay = 0)
	{

		// The preview star always shrinks away first; with no tracker type the icon shrinks too
		// and no further steps or _InitDone follow.
		PreScrambleStar.ScaleAnimator.Play(0.4f, new Vector3(0.001f, 0.001f, 1), new Easing(Easings.RunningStart2), delay);
		
		
		if (TrackerWidget.Type == TrackerWidget.TrackerType.None)
		{
			TrackerWidget.IconScaleAnimator.Play(0.4f, new Vector3(0.001f, 0.001f, 1), new Easing(Easings.RunningStart2), delay);
			return;
		}
		
		// Hidden mode moves the goal to its local origin with a 1.6 bell pulse, whose end runs
		// _InitWidgetHidden; the icon shrinks and the hex bounces in 0.4 after delay.
		if (StartInMode == TrackerWidget.TrackerMode.Hidden)
		{
			if (StarIsFull)
				TrackerWidget.IconColorAnimator.Play(0.4f, new Color(1, 1, 1, 1), delay);
			
			TrackerWidget.GoalPositionAnimator.PlayLocal(0.6f, Vector3.zero, new Easing(Easings.Smooth), delay + 0.2f);
			TrackerWidget.GoalScaleAnimator.Effect(0.6f, new Vector3(1.6f, 1.6f, 1), new Easing(Effects.BellCurve), _InitWidgetHidden, delay + 0.2f);
			
			TrackerWidget.IconScaleAnimator.Play(0.4f, new Vector3(.001f, .001f, 1), new Easing(Easings.RunningStart2), delay + .4f);
			
			TrackerWidget.HexScaleAnimator.Play(0.6f, Vector3.one, new Easing(Easings.Bounce), delay + 0.4f );
		}
		else if (StartInMode == TrackerWidget.TrackerMode.CountDown)
		{
			if (StarIsFull)
				TrackerWidget.IconColorAnimator.Play(0.4f, new Color(0, 0, 0, 1), delay);
			
			
			// Countdown mode switches the widget first and snaps the goal to opaque white before
			// the hex bounce, whose completion runs _InitWidgetCountDown.
			TrackerWidget.SetCountDownMode();
			
			TrackerWidget.GoalColorAnimator.Play(0.01f, new Color(1, 1, 1, 1), 0.01f);
			
			TrackerWidget.HexScaleAnimator.Play(0.6f, Vector3.one, new Easing(Easings.Bounce), delay + 0.4f, _InitWidgetCountDown );
		}
		else
		{
			if (StarIsFull)
				TrackerWidget.IconColorAnimator.Play(0.4f, new Color(1, 1, 1, 1), delay);
			
			TrackerWidget.HexScaleAnimator.Play(0.6f, Vector3.one, new Easing(Easings.Bounce), delay + 0.4f, _InitWidgetCount );
		}
		
		

	}
	
	/// <summary>
	/// Expands the tracker, moves the goal to its expanded local position with a bell pulse, fades
	/// goal and icon to black at 0.625 alpha, and schedules _InitDone 2.0 later.
	/// </summary>
	public void									_InitWidgetCountDown()
	{
		TrackerWidget.Expand();
			
		TrackerWidget.GoalPositionAnimator.PlayLocal(0.8f, TrackerWidget.GoalLocalPos, new Easing(Easings.Smooth) );
		TrackerWidget.GoalScaleAnimator.Effect(0.8f, new Vector3(1.6f, 1.6f, 1), new Easing(Effects.BellCurve) );
		
		TrackerWidget.GoalColorAnimator.Play(0.3f, new Color(0, 0, 0, 0.625f), 0.5f);
	
		TrackerWidget.IconColorAnimator.Play(0.8f, new Color(0, 0, 0, 0.625f));
		
		Delayer.DelayedCall(2.0f, _InitDone);
	}
	
	/// <summary>
	/// Same as the countdown path but fades goal and icon to white at 0.625 alpha, both starting at
	/// once.
	/// </summary>
	public void 								_InitWidgetCount()
	{
		TrackerWidget.Expand();
		
		TrackerWidget.GoalPositionAnimator.PlayLocal(0.8f, TrackerWidget.GoalLocalPos, new Easing(Easings.Smooth) );
		TrackerWidget.GoalScaleAnimator.Effect(0.8f, new Vector3(1.6f, 1.6f, 1), new Easing(Effects.BellCurve) );
		
		TrackerWidget.GoalColorAnimator.Play(0.8f, new Color(1, 1, 1, 0.625f) );
		TrackerWidget.IconColorAnimator.Play(0.8f, new Color(1, 1, 1, 0.625f) );
		
		Delayer.DelayedCall(2.0f, _InitDone);
	}
	
	
	
	/// <summary>
	/// Runs after the hidden-mode pulse finishes, shrinking the goal to near zero and switching the
	/// widget to hidden mode.
	/// </summary>
	public void									_InitWidgetHidden()
	{
		TrackerWidget.GoalScaleAnimator.Play(0.4f, new Vector3(.001f, .001f, 1), new Easing(Easings.OutQuintic) );
		
		TrackerWidget.SetHiddenMode();
	}
	
	
	public void									_InitDone()
	{
					
		TrackerWidget.State = TrackerWidget.TrackerState.Expanded;
			
		TrackerWidget.Contract();
			
		// Anchor setting 0 is selected before GetReposition is read, and both the move and the 1.2
		// bell pulse wait 0.6.
		AnchorSized.SetActiveAnchorSettings(0);
		
		PositionAnimator.Play(0.8f, AnchorSized.GetReposition(), new Easing(Easings.Smooth), 0.6f);
		ScaleAnimator.Effect(0.8f, new Vector3(1.2f, 1.2f, 1), new Easing(Effects.BellCurve), 0.6f);
	}
	
	
//
// WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  
//

	public void									WinMode()
	{
		WinMode(0);
	}

	/// <summary>
	/// Selects anchor setting 4, moves the star to its win position (instantly when there is no
	/// tracker), turns the tracker icon and goal mesh to the star's angle, then hands over to the
	/// tracker's own WinMode.
	/// </summary>
	public void 								WinMode(float delay)
	{
		TrackerWidget.Disable();

		AnchorSized.SetActiveAnchorSettings(4);
		
		if (TrackerWidget.Type == TrackerWidget.TrackerType.None)
		{
			this.PositionAnimator.transform.position = AnchorSized.GetReposition();
		}
		else
		{
			if (TrackerWidget.Mode == TrackerWidget.TrackerMode.Hidden)
			{
				// In hidden mode the tracker slides back to its local origin and the eye icon is
				// hidden.
				TrackerWidget.PositionAnimator.PlayLocal(0.6f, new Vector3(0, 0,  1), new Easing(Easings.Smooth), delay);
				
				TrackerWidget.EyeIconColorAnimator.GetComponent<Renderer>().enabled = false;
			}

			this.PositionAnimator.Play(0.6f, AnchorSized.GetReposition(), new Easing(Easings.Smooth), delay);
		}

		TrackerWidget.IconRotationAnimator.Play(0.6f, this.Star.transform.eulerAngles.z, new Easing(Easings.SuperDuperMegaBounce), delay);
		
		// The goal mesh sits 2.3 right of a star left of world x 0 and 2.3 left otherwise, always
		// 12.4 below.
		if ( this.Star.transform.position.x < 0)
		{
			TrackerWidget.GoalMesh.transform.localPosition = new Vector3(2.3f, -12.4f, 0);
		}
		else
		{
			TrackerWidget.GoalMesh.transform.localPosition = new Vector3(-2.3f, -12.4f, 0);
		}
		
		TrackerWidget.GoalMesh.transform.localRotation = Quaternion.AngleAxis(this.Star.transform.eulerAngles.z, new Vector3(0, 0, 1));
		
		TrackerWidget.WinMode(delay);
	}
	
}
