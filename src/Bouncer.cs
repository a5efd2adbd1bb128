/*
 * Makes an object pulse on a timer. While IsActive, Update triggers Bounce whenever Time.time
 * reaches BounceTime, first after the initial delay given to Play and then every Interval. Each
 * pulse is three ScaleAnimator effects chained by completion callbacks, with the growth ratio
 * halving at each stage: 0.4, 0.2 and 0.1 by default. The object's z is lowered by 10 for the
 * first stage and restored from preBounceZ when the last stage starts.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class Bouncer : MonoBehaviour
{
    /// <summary>
    /// Speed is split across the three stages in the ratio 4:2:1, and the three fractions add up to
    /// about 1.
    /// </summary>
    private const float T1 = 0.571428f;
    private const float T2 = 0.285714f;
    private const float T3 = 0.142857f;
    private ScaleAnimator _scaleAnimator;

    public ScaleAnimator ScaleAnimator
    {
        get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
    }

    public bool IsActive = false;

    public float BounceTime = 0;
    public float ScaleRatioAddition = 0.4f;
    public float Speed = 0.6f;
    public float Interval = 5f;
    public float preBounceZ = 0;

    public void Update()
    {
        if (IsActive)
        {
            if (Time.time >= BounceTime)
            {
                // The next time is counted from now, not from the previous BounceTime, so a late
                // frame pushes later pulses back instead of catching up.
                BounceTime = Time.time + Interval;
                Bounce();
            }
        }
    }

    public void Play(float interval, float initialDelay)
    {
        IsActive = true;
        Interval = interval;
        // An initialDelay of 0 makes the first pulse fire on the next Update.
        BounceTime = Time.time + initialDelay;
    }

    public void Stop()
    {
        IsActive = false;
    }

    public void Bounce()
    {
        // The target is taken from the current scale at the moment of the call, and Bounce2 runs
        // when this effect completes.
        ScaleAnimator.Effect(Speed * T1, new Vector3(transform.localScale.x * (1 + ScaleRatioAddition), transform.localScale.y * (1 + ScaleRatioAddition), 1), new Easing(Effects.BellCurve), Bounce2);
        preBounceZ = transform.position.z;
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10);
    }

    public void Bounce2()
    {
        ScaleAnimator.Effect(Speed * T2, new Vector3(transform.localScale.x * (1 + ScaleRatioAddition / 2), transform.localScale.y * (1 + ScaleRatioAddition / 2), 1), new Easing(Effects.BellCurve), Bounce3);
    }

    public void Bounce3()
    {
        ScaleAnimator.Effect(Speed * T3, new Vector3(transform.localScale.x * (1 + ScaleRatioAddition / 4), transform.localScale.y * (1 + ScaleRatioAddition / 4), 1), new Easing(Effects.BellCurve));
        // Set it back to the default position
        transform.position = new Vector3(transform.position.x, transform.position.y, preBounceZ);
    }
}
