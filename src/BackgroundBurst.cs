/*
 * Shows a background sprite by growing it from a tiny scale to a captured full size while spinning
 * it about the z axis. It hides the sprite by shrinking it and then switching the renderer off.
 * Display and Hide form a cycle through the ScaleAnimator's completion callback _HideDone.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class BackgroundBurst : MonoBehaviour
{
    public float Speed = -8;
    public Vector3 FullSize = Vector3.one;
    public bool IsAnimating = false;
    public float Adder = 0;
    public AnchorSized _anchored;
    private ScaleAnimator _scaleAnimator;

    public AnchorSized Anchored
    {
        get { return _anchored ?? (_anchored = GetComponent<AnchorSized>()); }
    }

    public ScaleAnimator ScaleAnimator
    {
        get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
    }

    void Update()
    {
        if (IsAnimating)
        {
            // Adder is the total angle in degrees. At the default Speed of -8 it falls by 8 per
            // second, and it is not reset between displays.
            Adder += Time.deltaTime * Speed;
            transform.rotation = Quaternion.AngleAxis(Adder, new Vector3(0, 0, 1));
        }
    }

    public void Display(float speed = 0.6f, float delay = 0.01f)
    {
        // This must run before Play because it reads the current scale as FullSize. Calling
        // Display while the sprite is still shrunk would capture a near-zero size.
        ResizeMe();
        IsAnimating = true;
        GetComponent<Renderer>().enabled = true;

        ScaleAnimator.Play(speed, FullSize, new Easing(Easings.OutQuintic), delay);
    }

    public void Hide()
    {
        ScaleAnimator.Play(0.4f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.OutQuintic), _HideDone);
    }

    public void _HideDone()
    {
        IsAnimating = false;
        GetComponent<Renderer>().enabled = false;
        // Back to the authored scale while hidden, so the next Display captures it as FullSize.
        transform.localScale = FullSize;
    }

    public void ResizeMe()
    {
        FullSize = new Vector3(transform.localScale.x, transform.localScale.y, 1);
        transform.localScale = new Vector3(0.001f, 0.001f, 1);
    }
}
