/*
 * Fades the main camera's background color from its value at Play to a destination, using the
 * shared easing loop in the base class. The Play overloads all forward to the five-argument one,
 * which defaults to linear easing, no delay and no callback.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public class BackgroundColorAnimator : AbstractEasingAnimator {
		public Color StartColor = Color.white;
		public Color DestinationColor = Color.white;
		public Color DiffColor = Color.white;
		public Color TempAdder = Color.white;
		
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
			// Sampled at Play, so the fade starts from the color shown when it is set up, not when
			// any delay ends.
			StartColor = Camera.main.backgroundColor;
			DestinationColor = destination;
			DiffColor = DestinationColor - StartColor;
			CurrentTime = 0;
			
			IsActive = true;
		}
		
		protected override void UpdateState() {
			// Camera.main is looked up again on each write. Each channel, alpha included, gets the
			// start plus the eased share of the difference: black to white at Multiplier 0.5 gives
			// 0.5 in r, g and b.
			TempAdder.r = DiffColor.r * Multiplier;
			TempAdder.g = DiffColor.g * Multiplier;
			TempAdder.b = DiffColor.b * Multiplier;
			TempAdder.a = DiffColor.a * Multiplier;
			
			Camera.main.backgroundColor = StartColor + TempAdder;
		}

		protected override void FinalState() {
			// Snaps to the exact destination at the end.
			Camera.main.backgroundColor = DestinationColor;
		}
	}
}
