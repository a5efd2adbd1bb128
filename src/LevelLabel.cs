/*
 * Shows an episode and level marker as two sprites looked up by index. It pops in with a bounce to
 * TargetScale and shrinks out before its renderers are disabled. The episode index chooses the
 * sprite, the colour and a horizontal offset. The level index chooses the sprite and one of two
 * offsets.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Seldelio;
using Torvavan.Animators;

public class LevelLabel : MonoBehaviour
{
    public SpriteRenderer EpisodeRenderer;
    public SpriteRenderer LevelRenderer;

    private ScaleAnimator _scaleAnimator;
    public ScaleAnimator ScaleAnimator { get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); } }

    public float TargetScale = 1.0f;

    /// <summary>
    /// One x offset per episode index, so episodeIndex must be 0–3.
    /// </summary>
    private float[] _episodeMargin = new float[]{ -20, -34, -46, -46 };
    private float _levelSingleDigetMargin = 34;
    private float _levelDoubleDigetMargin = 60;


    public void Show(int episodeIndex, int levelIndex)
    {
        EpisodeRenderer.sprite = Get.Res().EpisodeSprites[episodeIndex];
        EpisodeRenderer.color = ResourceManager.EpisodeColors[episodeIndex];
        EpisodeRenderer.transform.localPosition = new Vector3(_episodeMargin[episodeIndex], 21, 0);
        EpisodeRenderer.enabled = true;

        LevelRenderer.sprite = Get.Res().NumberSprites[levelIndex];
        LevelRenderer.enabled = true;

        // Indices 0–8 use the single-digit offset of 34; 9 and above use 60.
        if (levelIndex < 9)
        {
            LevelRenderer.transform.localPosition = new Vector3(_levelSingleDigetMargin, 0, 0);
        } else {
            LevelRenderer.transform.localPosition = new Vector3(_levelDoubleDigetMargin, 0, 0);
        }
        ScaleAnimator.Play(0.6f, new Vector3(TargetScale, TargetScale, 1.0f), new Easing(Easings.Bounce));
    }

    public void Hide()
    {
        // The label shrinks to nearly zero and is then hidden via DoneHiding once the animation
        // completes.
        ScaleAnimator.Play(0.6f, new Vector3(0.001f, 0.001f, 1.0f), new Easing(Easings.RunningStart), DoneHiding);
    }

    public void DoneHiding()
    {
        EpisodeRenderer.enabled = false;
        LevelRenderer.enabled = false;
    }


}
