using Torvavan.Animators;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Tutorials.Elements;
using UnityEngine;

public class TutorialSprite0103 : TutorialElement
{
	public Vector2 Center;

	private SpriteColorAnimator _animator;
	private SpriteColorAnimator SpriteColorAnimator {
		get { return _animator ?? (_animator =  GetComponent<SpriteColorAnimator>()); }
	}

	public GameObject AnchoredToObject;

	public override void Display() {
		SpriteColorAnimator.Renderer.color = new Color(1, 1, 1, 0f);
		GetComponent<Renderer>().enabled = true;
		SpriteColorAnimator.Play(0.4f, new Color(1, 1, 1, 0.8f));
	}

	public override void Position(GameObject obj) {
		AnchoredToObject = obj;

		//Scale the square to match the board.
		transform.localScale = new Vector3(transform.localScale.x * Get.GM().CurrentBoard.transform.localScale.x,
			transform.localScale.y * Get.GM().CurrentBoard.transform.localScale.y,
			1);

		//Position the square to the correct spot.
		//The actual width (from bottom edge, to top edge) of the image's sprite
		Vector3 extents = SpriteColorAnimator.Renderer.sprite.bounds.extents;

		Vector3 pos = obj.transform.position + new Vector3(
												   (extents.x - Center.x*extents.x)*transform.localScale.x,
												   (extents.y - Center.y*extents.y)*transform.localScale.y,
												   0);

		pos.z = transform.position.z;

		transform.position = pos;
	}

	public override void Hide() {
		// Only the alpha is faded; the renderer stays enabled.
		SpriteColorAnimator.Play(0.4f, new Color(1, 1, 1, 0));
	}
}
