/*
 * Plain class rather than a component, so its owner must call Update every frame. Each call
 * advances TimeNow by Time.deltaTime and applies the eased colour, then snaps to ToColor and stops
 * once Duration is reached.
 */
using Torvavan.Animators;
using UnityEngine;
namespace Torvavan.Seldelio.Animators
{
	/// <summary>
	/// Tweens a target colour with an easing over Duration seconds; subclasses decide which
	/// component gets the colour.
	/// </summary>
	public abstract class AbstractColorAnimator
	{
		public bool IsActive;
		public float Duration;
		public float TimeNow;
		public Color FromColor = Color.white;
		public Color ToColor = Color.white;
		public GameObject TargetGameObject;
		public Easing UseEasing;
		
		public void Update()
		{
			if (IsActive)
			{
				TimeNow += Time.deltaTime;
				if (TimeNow >= Duration)
				{
					UpdateColor(ToColor);
					IsActive = false;
				}
				else
				{
					// For example, Duration 2 and TimeNow 0.5 with linear easing give a colour a
					// quarter of the way from FromColor.
					UpdateColor(Color.Lerp(FromColor, ToColor, UseEasing(TimeNow / Duration)));
				}
				
			}
		}
		
		public abstract void UpdateColor(Color color);
		public abstract Color GetCurrentColor();
		
		public void ColorTo(GameObject gameObject, Color color, float duration = 0f, Easing easing = null, float delay = 0f)
		{
			TargetGameObject = gameObject;
			
			// A zero or negative duration applies the colour at once and stops any running tween.
			if (duration <= 0)
			{
				UpdateColor(color);
				IsActive = false;
				Duration = 0f;
				return;
			}
			
			if (easing == null) {
				easing = new Easing(Easings.Linear);
			}

			IsActive = true;
			// Starting from the target's present colour lets a new ColorTo continue from wherever
			// a running tween stands.
			FromColor = GetCurrentColor();
			ToColor = color;
			Duration = duration;
			UseEasing = easing;
			TimeNow = 0f;
		}
	}
}
