/*
 * Draws one layer of a horizontally stretchable shape from three sprites: left cap, middle and
 * right cap. Width is driven by ExpandedWidth, the extra width beyond BaseMiddleWidth. Draw moves
 * the right cap and stretches the middle to match. Colour is set by assigning Color and then
 * calling DrawColor. Animator components on the same object are looked up lazily for width and
 * colour tweens.
 */
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;

public class Hexpandable : MonoBehaviour
{
    public float ExpandedWidth;
    public float BaseMiddleWidth = 84;
    public Color Color = Color.white;

    private HexpandableWidthAnimator _widthAnimator;
    public HexpandableWidthAnimator WidthAnimator { get { return _widthAnimator ?? (_widthAnimator = GetComponent<HexpandableWidthAnimator>()); } }

    private HexpandableColorAnimator _colorAnimator;
    public HexpandableColorAnimator ColorAnimator { get { return _colorAnimator ?? (_colorAnimator = GetComponent<HexpandableColorAnimator>()); } }

    public SpriteRenderer Right;
    public SpriteRenderer Middle;
    public SpriteRenderer Left;




    public void DrawColor()
    {
        Left.color = Color;
        Middle.color = Color;
        Right.color = Color;
    }

    /// <summary>
    /// Draw must be called after changing ExpandedWidth for the new width to appear.
    /// </summary>
    public void Draw()
    {
        Middle.transform.localScale = new Vector3(GetCenterScale(), 1, 1);
        Right.transform.localPosition = new Vector3(GetRightPosition(), 0, 0);
    }

    public void Hide()
    {
        Left.enabled = false;
        Middle.enabled = false;
        Right.enabled = false;
    }


    public void Show()
    {
        Left.enabled = true;
        Middle.enabled = true;
        Right.enabled = true;
    }

    /// <summary>
    /// The middle sprite is BaseMiddleWidth wide at scale 1. With the default base of 84 and
    /// ExpandedWidth 336, the right cap sits at 420 and the middle scale is 5; with ExpandedWidth 0
    /// the scale is 1.
    /// </summary>
    private float GetCenterScale()
    {
        return GetRightPosition() / BaseMiddleWidth;
    }

    private float GetRightPosition()
    {
        return BaseMiddleWidth + ExpandedWidth;
    }
}
