/*
 * Applies named presets to an icon's colour, scale and renderer visibility, changing only the
 * parts whose Set flags are on. The renderer is reached through the SpriteColorAnimator found on
 * the same object.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;

public class IconController : MonoBehaviour
{

    private ScaleAnimator _scaleAnimator;
    public ScaleAnimator ScaleAnimator { get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); } }

    private SpriteColorAnimator _colorAnimator;
    public SpriteColorAnimator ColorAnimator { get { return _colorAnimator ?? (_colorAnimator = GetComponent<SpriteColorAnimator>()); } }

    public IconSettings[] Settings;

    
    
    /// <summary>
    /// The first preset with a matching name wins. An unknown name changes nothing.
    /// </summary>
    public void ApplySetting(string settingsName)
    {

        foreach (IconSettings settings in Settings)
        {
            if (settings.Name == settingsName)
            {
                this.ApplySetting(settings);
                return;
            }
        }
    }

    public void ApplySetting(int index)
    {
        this.ApplySetting(Settings[index]);
    }

    public void ApplySetting(IconSettings settings)
    {

        if (settings.SetColor)
        {
            // The colour is written to the renderer's material rather than to a sprite colour
            // property.
            ColorAnimator.Renderer.material.color = settings.Color;
        }

        if (settings.SetScale)
        {
            transform.localScale = settings.Scale;
        }


        if (settings.SetRenderedEnabled)
        {
            ColorAnimator.Renderer.enabled = settings.IsRenderedEnabled;
        }
    }
}
