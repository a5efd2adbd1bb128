/*
 * Swings an object along a circular arc around a center point by a given number of degrees while
 * keeping its orientation. Rotation is applied in increments: each frame turns by the change in
 * Multiplier since the last frame, so the total angle turned follows the easing curve.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public class ArcPositionAnimator : AbstractEasingAnimator {
		public Vector3 CenterPos = Vector3.zero;
		public float StartDegree = 0;
		public float DestinationDegree = 0;
		public float DiffDegree = 0;
		public float TempAdder = 0;
		public float LastMultiplier = 0;
		
		public void Play(float duration, Vector3 center, float degrees) {
			Play(duration, center, degrees, null, 0, null);
		}
		public void Play(float duration, Vector3 center, float degrees, Easing easing) {
			Play(duration, center, degrees, easing, 0, null);
		}
		public void Play(float duration, Vector3 center, float degrees, DoneCallback onDone) {
			Play(duration, center, degrees, null, 0, onDone);
		}
		public void Play(float duration, Vector3 center, float degrees, float delay) {
			Play(duration, center, degrees, null, delay, null);
		}
		public void Play(float duration, Vector3 center, float degrees, Easing easing, float delay) {
			Play(duration, center, degrees, easing, delay, null);
		}
		public void Play(float duration, Vector3 center, float degrees, Easing easing, DoneCallback onDone) {
			Play(duration, center, degrees, easing, 0, onDone);
		}
		public void Play(float duration, Vector3 center, float degrees, float delay, DoneCallback onDone) {
			Play(duration, center, degrees, null, delay, onDone);
		}
		public void Play(float duration, Vector3 center, float degrees, Easing easing, float delay, DoneCallback onDone) {
			if (easing == null) easing = new Easing(Easings.Linear);

			Delay = delay;
			if (delay > 0) {
				IsWaiting = true;
			}

			CenterPos = center;

			DoneCallbackFunction = onDone;

			EasingFunction = easing;
			Duration = duration;
			// The start is zero because the arc is measured from wherever the object is when the
			// run begins.
			StartDegree = 0;
			DestinationDegree = degrees;
			DiffDegree = DestinationDegree-StartDegree;
			CurrentTime = 0;

			IsActive = true;
			// Reset so the first step of a new run is measured from zero, not from the previous
			// run's last Multiplier.
			TempAdder = 0;
			LastMultiplier = 0;
		}
		
		protected override void UpdateState() {

			// With 90 degrees and multipliers 0.25 then 0.6, the steps are 22.5 and 31.5 degrees.
			TempAdder = DiffDegree*(Multiplier-LastMultiplier);
		
			transform.RotateAround(CenterPos, Vector3.back, TempAdder);
			// Turning back around its own position by the same angle on the opposite axis keeps
			// the position from the first call and cancels its change to rotation.
			transform.RotateAround(transform.position, Vector3.forward, TempAdder);

			LastMultiplier = Multiplier;
		}

		protected override void FinalState() {
			// No absolute target is stored, so the end is one more increment from LastMultiplier
			// to the current Multiplier.
			UpdateState();
		}
	}
}
