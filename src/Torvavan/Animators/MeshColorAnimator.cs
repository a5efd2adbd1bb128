/*
 * Fades the color of this object's renderer material toward a destination, using the base class's
 * eased timing. Play samples the current material color as the start, and the overloads fall back
 * to linear easing, zero delay and no callback.
 */
using UnityEngine;

namespace Torvavan.Animators {
	public class MeshColorAnimator : AbstractEasingAnimator {
		public Color StartColor = Color.white;
		public Color DestinationColor = Color.white;
		public Color DiffColor = Color.white;
		public Color TempAdder = Color.white;

		/// <summary>
		/// Can be assigned in the inspector; if left empty, the Renderer property fills it from the
		/// GameObject on first use. The cast throws InvalidCastException if that renderer is not a
		/// MeshRenderer.
		/// </summary>
		public MeshRenderer _renderer;
		public MeshRenderer Renderer {
			get {
				if (_renderer == null) {
					_renderer = (MeshRenderer)GetComponent<Renderer>();
				}
				return _renderer;
			}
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
			// Reading material gives this renderer its own material instance, so the fade does not
			// change other objects that share the asset.
			StartColor = Renderer.material.color;
			DestinationColor = destination;
			DiffColor = DestinationColor - StartColor;
			CurrentTime = 0;
			
			IsActive = true;
		}
		
		protected override void UpdateState() {
			// Start plus the eased share of the difference per channel: alpha 1 to 0 at Multiplier
			// 0.75 gives alpha 0.25.
			TempAdder.r = DiffColor.r * Multiplier;
			TempAdder.g = DiffColor.g * Multiplier;
			TempAdder.b = DiffColor.b * Multiplier;
			TempAdder.a = DiffColor.a * Multiplier;
			
			Renderer.material.color = StartColor + TempAdder;
		}

		protected override void FinalState() {
			// Ends on the exact destination.
			Renderer.material.color = DestinationColor;
		}
	}
}
