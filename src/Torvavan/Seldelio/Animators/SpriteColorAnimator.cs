using Torvavan.Animators;
using UnityEngine;
namespace Torvavan.Seldelio.Animators
{
	public class SpriteColorAnimator : AbstractColorAnimator
	{
		public override void UpdateColor(Color color)
		{
			// The cast throws if the Renderer is not a SpriteRenderer.
			var mr = (SpriteRenderer)TargetGameObject.GetComponent<Renderer>();
			mr.color = color;
		}
		
		public override Color GetCurrentColor()
		{
			var mr = (SpriteRenderer)TargetGameObject.GetComponent<Renderer>();
			return mr.color;
		}
	}
}
