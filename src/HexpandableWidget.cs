/*
 * Builds an expanding button from three Hexpandable layers: frame, background and shadow. Expand
 * and Contract tween all three widths and colours together. The frame's width animation completion
 * callback swaps between the contracted and expanded colliders and sets Expanded. Mouse messages
 * reach it directly or through HexpandableEventForwarder. When Enabled is true they are passed to
 * the WidgetController in a parent and also drive hover tinting that depends on the expanded
 * state.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class HexpandableWidget : MonoBehaviour
{
    public Hexpandable Background;
    public Hexpandable Frame;
    public Hexpandable Shadow;

    public Color MainColor;
    public Color HoverColor;
    public Color DownColor;

    public WidgetController _widgetController;
    /// <summary>
    /// The public field can be assigned by hand; otherwise the first parent WidgetController is
    /// found and cached.
    /// </summary>
    public WidgetController WidgetController { get { return _widgetController ?? (_widgetController = GetComponentInParent<WidgetController>()); } }

    public bool Expanded = false;
    public Collider2D ContractedCollider;

    public bool Enabled = false;

    public float ExpandedWidth = 336;
    /// <summary>
    /// The background is drawn wider than frame and shadow: the default 336 becomes 420.
    /// </summary>
    public float BackgroundScaleRatio = 1.25f;

    public void SetExpandedWidth(float newWidth)
    {
        Frame.ExpandedWidth = newWidth;
        Frame.Draw();

        Background.ExpandedWidth = newWidth * BackgroundScaleRatio;
        Background.Draw();

        Shadow.ExpandedWidth = newWidth;
        Shadow.Draw();
    }


    public void Expand(float speed = 0.4f, Easing easing = null)
    {
        if (easing == null)
        {
            easing = new Easing(Easings.Bounce);
        }

        // Only the frame animation carries the completion callback, so the collider swap happens
        // once, after the frame finishes.
        Frame.WidthAnimator.Play(speed, ExpandedWidth, easing, _DoneExpanding);
        Background.WidthAnimator.Play(speed, ExpandedWidth * BackgroundScaleRatio, easing);
        Shadow.WidthAnimator.Play(speed, ExpandedWidth, easing);

        Frame.ColorAnimator.Play(speed, Color.white);

        Background.Show();
        Background.ColorAnimator.Play(speed, MainColor);

        Shadow.Show();
        Shadow.ColorAnimator.Play(speed, Color.black);
    }


    public void _DoneExpanding()
    {
        Expanded = true;
        ContractedCollider.enabled = false;
        GetComponent<Collider2D>().enabled = true;
    }


    public void Contract(float speed = 0.4f, Easing easing = null, float delay = 0)
    {
        if (easing == null)
        {
            easing = new Easing(Easings.RunningStart2);
        }

        // Widths return to zero after the optional delay. The colliders swap back only when the
        // frame's animation completes, so the expanded collider stays active during the animation.
        Frame.WidthAnimator.Play(speed, 0, easing, delay, _DoneContracting);
        Background.WidthAnimator.Play(speed, 0, easing, delay);
        Shadow.WidthAnimator.Play(speed, 0, easing, delay);

        Color FrameColor = Color.white;
        FrameColor.a = 0.5f;
        // Half-alpha white is the contracted frame look, the same colour OnMouseExit restores.
        Frame.ColorAnimator.Play(speed, FrameColor);

        Color BackgroundColor = MainColor;
        BackgroundColor.a = 0;
        // Background and shadow fade to transparent and are then disabled by their colour
        // animation callbacks.
        Background.ColorAnimator.Play(speed, BackgroundColor, Background.Hide);

        Color ShadowColor = Color.black;
        ShadowColor.a = 0;
        Shadow.ColorAnimator.Play(speed, ShadowColor, Shadow.Hide);
    }


    public void _DoneContracting()
    {
        Expanded = false;
        ContractedCollider.enabled = true;
        GetComponent<Collider2D>().enabled = false;
    }



    /// <summary>
    /// When expanded, hover tints the background; when contracted, it turns the frame fully opaque.
    /// </summary>
    public void OnMouseEnter()
    {
        if (!Enabled) { return; }

        WidgetController.OnMouseEnter();

        if (Expanded)
        {
            Background.Color = HoverColor;
            Background.DrawColor();
        }
        else
        {
            Frame.Color = Color.white;
            Frame.DrawColor();
        }
    }

    public void OnMouseExit()
    {
        if (!Enabled) { return; }

        WidgetController.OnMouseExit();

        if (Expanded)
        {
            Background.Color = MainColor;
            Background.DrawColor();
        }
        else
        {
            Color NewColor = Color.white;
            NewColor.a = 0.5f;

            Frame.Color = NewColor;
            Frame.DrawColor();
        }
    }

    public void OnMouseDown()
    {
        if (!Enabled) { return; }

        WidgetController.OnMouseDown();
    }

    public void OnMouseUp()
    {
        if (!Enabled) { return; }

        WidgetController.OnMouseUp();
    }

    public void OnMouseUpAsButton()
    {
        if (!Enabled) { return; }

        WidgetController.OnMouseUpAsButton();
    }
}
