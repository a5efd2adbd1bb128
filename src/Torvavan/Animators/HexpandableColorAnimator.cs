/*
 * Fades a Hexpandable's color toward a destination and calls its DrawColor after each change. Play
 * samples the current color as the start, and every overload falls back to linear easing, zero
 * delay and no callback. The base class drives timing through Update.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public class HexpandableColorAnimator : AbstractEasingAnimator {
		public Color StartColor = Color.white;
		public Color DestinationColor = Color.white;
		public Color DiffColor = Color.white;
		public Color TempAdder = Color.white;

		private Hexpandable _hex;
		public Hexpandable Hex {
			// Found on the same GameObject on first use and cached.
			get { return _hex ?? (_hex = GetComponent<Hexpandable>()); }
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
			// Start and difference are fixed here; each frame adds the eased share of the
			// difference to this start rather than to the current color.
			StartColor = Hex.Color;
			DestinationColor = destination;
			DiffColor = DestinationColor - StartColor;
			CurrentTime = 0;
			
			IsActive = true;
		}
		
		protected override void UpdateState() {
			// Red (1,0,0,1) to blue (0,0,1,1) at Multiplier 0.5 gives (0.5, 0, 0.5, 1).
			TempAdder.r = DiffColor.r * Multiplier;
			TempAdder.g = DiffColor.g * Multiplier;
			TempAdder.b = DiffColor.b * Multiplier;
			TempAdder.a = DiffColor.a * Multiplier;
			
			Hex.Color = StartColor + TempAdder;
			Hex.DrawColor();
		}

		protected override void FinalState() {
			// The last frame sets the destination exactly, independent of the easing's final
			// value.
			Hex.Color = DestinationColor;
			Hex.DrawColor();
		}
	}
}
