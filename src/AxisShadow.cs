/*
 * Drives an object's scale, position and visibility through the ScaleAnimator, PositionAnimator
 * and Renderer on its own GameObject, each looked up on first use and then cached. The *Effect
 * methods run an animator's Effect, defaulting to a BellCurve effect and passing on an optional
 * completion callback. The Set* methods either Play a tween, defaulting to Linear easing, or
 * assign the transform at once when speed is zero or less. Each of the four first finishes any
 * animation still running on the same animator, so a new request never runs on top of an old one.
 */
using UnityEngine;
using Torvavan.Animators;

public class AxisShadow : MonoBehaviour
{
    private ScaleAnimator _scaleAnimator = null;
    private PositionAnimator _positionAnimator = null;
    private Renderer _renderer;

    public ScaleAnimator ScaleAnimator
    {
        get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
    }

    public PositionAnimator PositionAnimator
    {
        get { return _positionAnimator ?? (_positionAnimator = GetComponent<PositionAnimator>()); }
    }

    public Renderer Renderer
    {
        get { return _renderer ?? (_renderer = GetComponent<Renderer>()); }
    }

    public void ScaleEffect(Vector3 scale, float speed = 0, Easing effect = null, DoneCallback onDone = null)
    {
        if (ScaleAnimator.IsActive)
        {
            ScaleAnimator.Finish();
        }

        if (effect == null)
        {
            effect = new Easing(Effects.BellCurve);
        }

        ScaleAnimator.Effect(speed, scale, effect, onDone);
    }

    public void PositionEffect(Vector3 position, float speed = 0, Easing effect = null, DoneCallback onDone = null)
    {
        if (PositionAnimator.IsActive)
        {
            PositionAnimator.Finish();
        }

        if (effect == null)
        {
            effect = new Easing(Effects.BellCurve);
        }

        PositionAnimator.Effect(speed, position, effect, onDone);
    }

    public void SetScale(Vector3 scale, float speed = 0, Easing easing = null, DoneCallback onDone = null)
    {
        if (ScaleAnimator.IsActive)
        {
            ScaleAnimator.Finish();
        }

        if (speed > 0)
        {
            if (easing == null)
            {
                easing = new Easing(Easings.Linear);
            }

            ScaleAnimator.Play(speed, scale, easing, onDone);
        }
        else
        {
            // The default speed of 0 takes this branch: the scale changes at once and onDone is
            // never called.
            transform.localScale = scale;
        }
    }

    public void SetPosition(Vector3 position, float speed = 0, Easing easing = null)
    {
        if (PositionAnimator.IsActive)
        {
            PositionAnimator.Finish();
        }

        if (speed > 0)
        {
            if (easing == null)
            {
                easing = new Easing(Easings.Linear);
            }

            PositionAnimator.Play(speed, position, easing);
        }
        else
        {
            // This writes the world position, while the speed > 0 branch leaves the move to
            // PositionAnimator.
            transform.position = position;
        }
    }

    public void Hide()
    {
        Renderer.enabled = false;
    }

    public void Show()
    {
        Renderer.enabled = true;
    }
}
