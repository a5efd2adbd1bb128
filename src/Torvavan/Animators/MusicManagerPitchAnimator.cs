/*
 * Eases the pitch of every audio player held by a MusicManager on the same GameObject, from the
 * current player's pitch to a target pitch. The base class Update drives timing. Each frame writes
 * one shared pitch to all players, so players that started at other pitches jump to the common
 * value on the first update.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public class MusicManagerPitchAnimator : AbstractEasingAnimator {
		/// <summary>
		/// Loop counter kept as a field and shared by both loops.
		/// </summary>
		private int _tempI;
		public MusicManager MusicManager;
		public float StartPitch = 0f;
		public float DestinationPitch = 0f;
		public float DiffPitch = 0f;
		public float TempAdder;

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
			// Fetched on every Play, replacing any value set in the inspector.
			MusicManager = GetComponent<MusicManager>();
			
			if (easing == null) easing = new Easing(Easings.Linear);
			
			Delay = delay;
			if (delay > 0) {
				IsWaiting = true;
			}
			
			DoneCallbackFunction = onDone;
			
			EasingFunction = easing;
			Duration = duration;
			// The start comes from the player at CurrentPlayer only.
			StartPitch = MusicManager.Players[MusicManager.CurrentPlayer].pitch;
			DestinationPitch = destination;
			DiffPitch = DestinationPitch - StartPitch;
			CurrentTime = 0;
			
			IsActive = true;
		}
		
		protected override void UpdateState() {
			for (_tempI = 0; _tempI < MusicManager.Players.Length; _tempI++) {
				// Pitch 1 to 0.5 at Multiplier 0.5 gives 0.75.
				MusicManager.Players[_tempI].pitch = StartPitch + DiffPitch*Multiplier;
			}
		}

		protected override void FinalState() {
			for (_tempI = 0; _tempI < MusicManager.Players.Length; _tempI++) {
				MusicManager.Players[_tempI].pitch = DestinationPitch;
			}
		}
	}
}
