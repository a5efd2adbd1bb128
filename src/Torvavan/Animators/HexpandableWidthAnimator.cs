/*
 * Animates a Hexpandable's ExpandedWidth from its current value to a target, calling Draw after
 * each change. Every Play overload ends in the five-argument one, which defaults to linear easing,
 * no delay and no callback. The base class Update supplies the eased Multiplier each frame.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public class HexpandableWidthAnimator : AbstractEasingAnimator {
		public float StartWidth = 0f;
		public float DestinationWidth = 0f;
		public float DiffWidth = 0f;

		private Hexpandable _hex;
		public Hexpandable Hex {
			get { return _hex ?? (_hex = GetComponent<Hexpandable>()); }
		}

		public void Play(float duration, float destination) {
			Play(duration, destination, null, 0, null);
		}
		public void Play(float duration, float destination, Easing easing) {
			Play(duration, destination, easing, 0, null);
		}
		public void Play(float duration, float destination, DoneCallback onDone) {
			Play(duration, destination, null, 0, onDone);
		}
		public void Play(float duration, float destination, float delay) {
			Play(duration, destination, null, delay, null);
		}
		public void Play(float duration, float destination, Easing easing, float delay) {
			Play(duration, destination, easing, delay, null);
		}
		public void Play(float duration, float destination, Easing easing, DoneCallback onDone) {
			Play(duration, destination, easing, 0, onDone);
		}
		public void Play(float duration, float destination, float delay, DoneCallback onDone) {
			Play(duration, destination, null, delay, onDone);
		}
		public void Play(float duration, float destination, Easing easing, float delay, DoneCallback onDone) {
			if (easing == null) easing = new Easing(Easings.Linear);
			
			Delay = delay;
			if (delay > 0) {
				IsWaiting = true;
			}
			
			DoneCallbackFunction = onDone;
			
			EasingFunction = easing;
			Duration = duration;
			// Captured when Play runs, not when a delay ends.
			StartWidth = Hex.ExpandedWidth; 
			DestinationWidth = destination;
			DiffWidth = DestinationWidth - StartWidth;
			CurrentTime = 0;
			
			IsActive = true;
		}
		
		protected override void UpdateState() {
			// Width 2 to 6 at Multiplier 0.25 gives 2 + 4*0.25 = 3; an easing below 0 or above 1
			// pushes the width past either end.
			Hex.ExpandedWidth = StartWidth + DiffWidth * Multiplier;
			Hex.Draw();
		}

		protected override void FinalState() {
			Hex.ExpandedWidth = DestinationWidth;
			// Finishes on the exact target width.
			Hex.Draw();
		}
	}
}
