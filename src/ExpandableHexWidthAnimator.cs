/*
 * Animates an ExpandableHex's ExpansionWidth from its current value to a target, redrawing the hex
 * on each step. The base class drives timing and calls UpdateState on each step and FinalState at
 * the end.
 */
using UnityEngine;

using Torvavan.Animators;

public class ExpandableHexWidthAnimator : AbstractEasingAnimator
{
	public float StartWidth;
	public float DestinationWidth;
	public float DiffWidth;
	private ExpandableHex _hex;

	public ExpandableHex Hex { get { return _hex ?? (_hex = GetComponent<ExpandableHex>()); } }

	/// <summary>
	/// Each short overload passes defaults on to the full Play: no easing, no delay and no
	/// callback.
	/// </summary>
	public void Play(float duration, float destination) { Play(duration, destination, null, 0, null); }
	public void Play(float duration, float destination, Easing easing) { Play(duration, destination, easing, 0, null); }
	public void Play(float duration, float destination, DoneCallback onDone) { Play(duration, destination, null, 0, onDone); }
	public void Play(float duration, float destination, float delay) { Play(duration, destination, null, delay, null); }
	public void Play(float duration, float destination, Easing easing, float delay) { Play(duration, destination, easing, delay, null); }
	public void Play(float duration, float destination, Easing easing, DoneCallback onDone) { Play(duration, destination, easing, 0, onDone); }
	public void Play(float duration, float destination, float delay, DoneCallback onDone) { Play(duration, destination, null, delay, onDone); }
	
	public void Play(float duration, float destination, Easing easing, float delay, DoneCallback onDone)
	{
		// A null easing becomes Linear.
		if (easing == null) { easing = new Easing(Easings.Linear); }
		Delay = delay;
		if (delay > 0) { IsWaiting = true; }
		DoneCallbackFunction = onDone;
		
		EasingFunction = easing;
		Duration = duration;
		// The start width is read from the hex at call time, so a new Play while another is
		// running starts from the width already shown.
		StartWidth = Hex.ExpansionWidth;
		DestinationWidth = destination;
		DiffWidth = DestinationWidth - StartWidth;
		CurrentTime = 0.0f;
		IsActive = true;
	}



	protected override void UpdateState()
	{
		// With a start width of 0, a target of 10 and the base class's Multiplier at 0.5, the
		// width becomes 5.
		Hex.ExpansionWidth = StartWidth + DiffWidth * Multiplier;
		Hex.Draw();
	}
	
	protected override void FinalState() 
	{
		// At the end the width is set to the target itself, not the eased value.
		Hex.ExpansionWidth = DestinationWidth;
		Hex.Draw();
	}
}
