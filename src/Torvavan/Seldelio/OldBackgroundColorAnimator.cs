/*
 * Fades Camera.main's background colour linearly, without easing; its owner must call Update every
 * frame.
 */
using UnityEngine;
namespace Torvavan.Seldelio
{
	public class OldBackgroundColorAnimator
	{
		public bool IsActive;
		public float Duration;
		public float TimeNow;
		public Color FromColor = Color.white;
		public Color ToColor = Color.white;
		
		public void Update()
		{
			if (IsActive)
			{
				TimeNow += Time.deltaTime;
				if (TimeNow >= Duration)
				{
					Camera.main.backgroundColor = ToColor;
					IsActive = false;
				}
				else
				{
					Camera.main.backgroundColor = Color.Lerp(FromColor, ToColor, TimeNow / Duration);
				}
				
			}
		}
		
		public void ColorTo(Color color, float duration)
		{
			// With a zero duration, the next Update snaps straight to the colour, since TimeNow 0
			// already reaches Duration.
			IsActive = true;
			FromColor = Camera.main.backgroundColor;
			ToColor = color;
			Duration = duration;
			TimeNow = 0f;
		}
	}
}
