/*
 * Plays a modal popup that announces unlocked content. Show pops the modal in from a near-zero
 * scale with a bounce and fades in the background. It then unlocks four episode previews in turn
 * through chained delayed calls: E1 at 0.8 s, then E2, E3 and E4 at 0.2 s intervals. Hide shrinks
 * the modal and, once that animation completes, pushes it back in depth and destroys its
 * GameObject.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class HardModeUnlockModal : MonoBehaviour
{

    public Delayer Delayer;

    public ClickEpisodePreview E1;
    public ClickEpisodePreview E2;
    public ClickEpisodePreview E3;
    public ClickEpisodePreview E4;


    private ScaleAnimator _scaleAnimator;
    public ScaleAnimator ScaleAnimator { get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); } }

    private AnchorContainer _anchorContainer;
    public AnchorContainer AnchorContainer { get { return _anchorContainer ?? (_anchorContainer = GetComponent<AnchorContainer>()); } }

    public Fader BackgroundFader;



    public void Show()
    {
        BackgroundFader.Hide(null);

        Vector3 TempPos = transform.position;
        TempPos.z = 10;

        // The modal starts almost invisible so the scale animation can grow it to full size.
        transform.localScale = new Vector3(0.00001f, 0.00001f, 1);
        transform.position = TempPos;
        ScaleAnimator.Play(0.6f, Vector3.one, new Easing(Easings.Bounce));
        BackgroundFader.Show(2.0f);

        // Each step schedules the next, so all four unlocks run in order from this one call.
        Delayer.DelayedCall(0.8f, new Torvavan.DoneCallback(Animate1));
    }


    public void Animate1()
    {
        E1.AnimateUnlock();

        Delayer.DelayedCall(0.2f, new Torvavan.DoneCallback(Animate2));
    }


    public void Animate2()
    {
        E2.AnimateUnlock();

        Delayer.DelayedCall(0.2f, new Torvavan.DoneCallback(Animate3));
    }


    public void Animate3()
    {
        E3.AnimateUnlock();

        Delayer.DelayedCall(0.2f, new Torvavan.DoneCallback(Animate4));
    }


    public void Animate4()
    {
        E4.AnimateUnlock();
    }
    

    public void Hide()
    {
        BackgroundFader.Hide(0.2f);

        // _Hide2 runs as the completion callback, so destruction waits for the shrink animation to
        // finish.
        ScaleAnimator.Play(0.4f, new Vector3(0.00001f, 0.00001f, 1.0f), new Easing(Easings.RunningStart), new Torvavan.Animators.DoneCallback(_Hide2));
    }

    public void _Hide2()
    {
        Vector3 TempPos = transform.position;
        TempPos.z = -20;
        transform.position = TempPos;
        GameObject.Destroy(gameObject);
    }


}
