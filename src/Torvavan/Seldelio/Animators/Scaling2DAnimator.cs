/*
 * Tweens a GameObject's x and y scale over Duration seconds with an easing while keeping z. Like
 * the colour animators, it is a plain class whose Update the owner calls each frame.
 */
using Torvavan.Animators;
using UnityEngine;
namespace Torvavan.Seldelio.Animators
{
	public class Scaling2DAnimator
	{
		public bool IsActive;
		public GameObject TargetGameObject;
		public float Duration;
		public float TimeNow;
		public float Progress;
		public Vector3 FromScale = Vector3.one;
		public Vector3 ToScale = Vector3.one;
		public Vector2 ScaleDiff = Vector2.zero;
		
		public Easing UseEasing;
		
		public void Update()
		{
			//// SCALE ANIMATOR
			if (IsActive)
			{
				TimeNow += Time.deltaTime;
				if (TimeNow >= Duration)
				{
					TargetGameObject.transform.localScale = ToScale;
					IsActive = false;
				}
				else
				{
					Progress = TimeNow / Duration;
					var easedProgress = UseEasing(Progress);
					
					// For example, going from (1,1) to (2,3) over 1 s with linear easing, the
					// scale at 0.5 s is (1.5, 2).
					TargetGameObject.transform.localScale = new Vector3(
						FromScale.x + ScaleDiff.x * easedProgress, 
						FromScale.y + ScaleDiff.y * easedProgress, 
						FromScale.z
					);
				}
				
			}
		}
		
		public void ScaleTo(GameObject gameObject, Vector3 scale, float duration = 0f, Easing easing = null, float delay = 0f)
		{
			if (duration <= 0)
			{
				// A zero or negative duration sets the scale directly on the given object and
				// stops any running tween.
				gameObject.transform.localScale = new Vector3(scale.x, scale.y, gameObject.transform.localScale.z);
				IsActive = false;
				Duration = 0f;
				return;
			}
			
			if (easing == null) {
				easing = new Easing(Easings.Linear);
			}
			
			// This is animating!
			if(IsActive)
			{
				// Retargeting mid-animation starts again from the current scale, so it continues
				// without a jump.
				FromScale = TargetGameObject.transform.localScale;
				// This branch keeps the current TargetGameObject and UseEasing, so the gameObject
				// and easing arguments only take effect when the animator is at rest.
				TimeNow = 0f;
				Duration = duration;
				ScaleDiff = new Vector2(scale.x - FromScale.x, scale.y - FromScale.y);
				Progress = TimeNow / Duration;
				ToScale = new Vector3(scale.x, scale.y, FromScale.z);
			}
			else // This is resting!
			{
				TargetGameObject = gameObject;
				IsActive = true;
				FromScale = gameObject.transform.localScale;
				ToScale = new Vector3(scale.x, scale.y, FromScale.z);
				ScaleDiff = new Vector2(ToScale.x - FromScale.x, ToScale.y - FromScale.y);
				Duration = duration;
				TimeNow = 0f;
				UseEasing = easing;
			}
		}
	}
}
