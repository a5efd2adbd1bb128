/*
 * Sprite element that fades a white overlay in and out and places it next to an anchor object.
 * Position scales the sprite by the board scale and offsets it from the anchor using Center and
 * the sprite's extents; Display then fades it to 0.8 alpha.
 */
using UnityEngine;
using Torvavan.Animators;
using Torvavan.Hex;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Tutorials.Elements;

public class TutorialSpritePre0104 : TutorialElement {

	public    Vector2                       Center;

	private   SpriteColorAnimator           _animator        = null;
    public GameObject AnchoredToObject;

	private SpriteColorAnimator             SpriteColorAnimator
	{
		get
		{
        return _animator ?? (_animator = GetComponent<SpriteColorAnimator>());
		}
	}

	public override void Display()
	{
        SpriteColorAnimator.Renderer.color = new Color(1f,1f,1f,0f);
        GetComponent<Renderer>().enabled = true;
        SpriteColorAnimator.Play(0.4f, new Color(1f, 1f, 1f, 0.8f));
	}
	
    public override void Position(GameObject obj)
    {
        AnchoredToObject = obj;
        // The scale is multiplied, not assigned, so each Position call compounds it by the board's
        // scale.
        var gridSize = Get.GM().CurrentBoard.transform.localScale;

        transform.localScale = new Vector3(transform.localScale.x * gridSize.x, transform.localScale.y * gridSize.y, 1);

        var spriteSize = SpriteColorAnimator.Renderer.sprite.bounds.extents;

        // With extents (0.5, 0.5) and scale 2, Center (0, 0) offsets by (1, 1), Center (1, 1) by
        // zero and Center (2, 2) by (-1, -1).
        var finalVec = obj.transform.position + new Vector3((spriteSize.x - Center.x * spriteSize.x) * transform.localScale.x, (spriteSize.y - Center.y * spriteSize.y) * transform.localScale.y, 0);
        finalVec.z = transform.position.z;
        transform.position = finalVec;
    }

    public override void Hide()
    {
        // Hide only fades the colour out; the renderer stays enabled.
        SpriteColorAnimator.Play(0.4f, new Color(1f, 1f, 1f, 0f));
    }
}
