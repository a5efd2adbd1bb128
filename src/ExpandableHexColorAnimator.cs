/*
 * Fades an ExpandableHex's color from its value when Play is called to a destination color,
 * redrawing the hex each frame. Every Play overload forwards to the five-argument one, which fills
 * in linear easing, zero delay and no callback where they are left out. The base class Update then
 * calls UpdateState each frame and FinalState once at the end.
 */
using Torvavan.Animators;
using UnityEngine;

public class ExpandableHexColorAnimator : AbstractEasingAnimator {
	public Color StartColor = Color.white;
	public Color DestinationColor = Color.white;
	public Color DiffColor = Color.white;
	public Color TempAdder = Color.white;

	private ExpandableHex _hex;
	public ExpandableHex Hex {
		// Looked up on first access and cached.
		get { return _hex ?? (_hex = GetComponent<ExpandableHex>()); }
	}

	public void Play(float duration, Color destination) {
		Play(duration, destination, null, 0, null);
	}
	public void Play(float duration, Color destination, Easing easing) {
		Play(duration, destination, easing, 0, null);
	}
	public void Play(float duration, Color destination, DoneCallback onDone) {
		Play(duration, destination, null, 0, onDone);
	}
	public void Play(float duration, Color destination, float delay) {
		Play(duration, destination, null, delay, null);
	}
	public void Play(float duration, Color destination, Easing easing, float delay) {
		Play(duration, destination, easing, delay, null);
	}
	public void Play(float duration, Color destination, Easing easing, DoneCallback onDone) {
		Play(duration, destination, easing, 0, onDone);
	}
	public void Play(float duration, Color destination, float delay, DoneCallback onDone) {
		Play(duration, destination, null, delay, onDone);
	}
	public void Play(float duration, Color destination, Easing easing, float delay, DoneCallback onDone) {
		if (easing == null) easing = new Easing(Easings.Linear);
		
		Delay = delay;
		if (delay > 0) {
			IsWaiting = true;
		}
		
		DoneCallbackFunction = onDone;
		
		EasingFunction = easing;
		Duration = duration;
		// The start is sampled here, not when any delay ends.
		StartColor = Hex.Color;
		DestinationColor = destination;
		DiffColor = DestinationColor - StartColor;
		CurrentTime = 0;
		
		IsActive = true;
	}
	
	protected override void UpdateState() {
		// Each channel, alpha included, moves by the eased share of the difference: white to black
		// at Multiplier 0.25 gives (0.75, 0.75, 0.75, 1).
		TempAdder.r = DiffColor.r * Multiplier;
		TempAdder.g = DiffColor.g * Multiplier;
		TempAdder.b = DiffColor.b * Multiplier;
		TempAdder.a = DiffColor.a * Multiplier;
		
		Hex.Color = StartColor + TempAdder;
		Hex.Draw();
	}

	protected override void FinalState() {
		// Ends exactly on the destination, whatever the easing returned on the last frame.
		Hex.Color = DestinationColor;
		Hex.Draw();
	}
}
