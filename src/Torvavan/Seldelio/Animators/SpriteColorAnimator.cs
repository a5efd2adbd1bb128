/*
 * Colour animator for sprites: it reads and writes SpriteRenderer.color by casting the target's
 * Renderer to SpriteRenderer.
 */
using Torvavan.Animators;
using UnityEngine;
namespace Torvavan.Seldelio.Animators
{
	public class SpriteColorAnimator : AbstractColorAnimator
	{
		public override void UpdateColor(Color color)
		{
			var spriteRenderer = (SpriteRenderer)TargetGameObject.GetComponent<Renderer>();
			spriteRenderer.color = color;
		}
		
		public override Color GetCurrentColor()
		{
			var spriteRenderer = (SpriteRenderer)TargetGameObject.GetComponent<Renderer>();
			return spriteRenderer.color;
		}
	}
}
