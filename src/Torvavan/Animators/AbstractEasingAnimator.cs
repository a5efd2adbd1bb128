/*
 * Base for time-driven tweens. Update advances CurrentTime by frame time and maps
 * CurrentTime/Duration through EasingFunction into Multiplier, which subclasses apply in
 * UpdateState. Once time reaches Duration, it calls FinalState and then the done callback.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public abstract class AbstractEasingAnimator : MonoBehaviour {
		public bool IsActive = false;
		public bool IsWaiting = false;
		public float Delay = 0;
		public float Duration = 0;
		public float CurrentTime = 0;
		public float Multiplier = 0;
		public Easing EasingFunction = new Easing(Easings.Linear);
		public DoneCallback DoneCallbackFunction;
		
		public void Update() {
			// If not just skip.
			if (IsActive) {
				CurrentTime += Time.deltaTime;
				
				// During delay phase
				if (IsWaiting) {
					if (CurrentTime >= Delay) {
						IsWaiting = false;
						// Leftover time carries into the run: with Delay 0.5 and 0.2-second
						// frames, the time reaches 0.6, so the run starts at 0.1.
						CurrentTime -= Delay;
						
						Multiplier = EasingFunction(CurrentTime / Duration);
						
						UpdateState();
					}
				} else {
					Multiplier = EasingFunction(CurrentTime / Duration);
					
					if (CurrentTime >= Duration) {
						// Cleared before FinalState and the callback, so a callback can call Play
						// again to start a new run.
						IsActive = false;
						FinalState();
						
						// Invoke done callback if set
						if (DoneCallbackFunction != null) {
							DoneCallbackFunction();
						}
					} else {
						// Update state with new multiplier
						UpdateState();
					}
				}
			}
		}

		public void Stop() {
			IsActive = false;
		}
		/// <summary>
		/// Runs FinalState and the callback even when no run is active; Stop halts without either.
		/// </summary>
		public void Finish() {
			IsActive = false;
			FinalState();

			// Invoke done callback if set
			if (DoneCallbackFunction != null) {
				DoneCallbackFunction();
			}
		}
		
		protected abstract void UpdateState();
		protected abstract void FinalState();
	}
}
