/*
 * Applies named or indexed presets of colour, scale, position, font size and renderer visibility
 * to a text object. The sibling components are looked up once on first access and then cached.
 * Each of the three ApplySetting overloads ends in the TextSettings version, which changes only
 * the properties whose Set flag is true.
 */
using UnityEngine;
using Torvavan.Animators;

public class TextController : MonoBehaviour {

    private ScaleAnimator _scaleAnimator;
    /// <summary>
    /// The ?? pattern runs GetComponent once and reuses the result on later calls.
    /// </summary>
    public ScaleAnimator ScaleAnimator {get {return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>());}}

    private PositionAnimator _positionAnimator;
    public PositionAnimator PositionAnimator {get {return _positionAnimator ?? (_positionAnimator = GetComponent<PositionAnimator>());}}

    private MeshColorAnimator _colorAnimator;
    public MeshColorAnimator ColorAnimator {get {return _colorAnimator ?? (_colorAnimator = GetComponent<MeshColorAnimator>());}}

    private TextMesh _textMesh;
    public TextMesh TextMesh { get { return _textMesh ?? (_textMesh = GetComponent<TextMesh>()); } }

    public TextSettings[] Settings;

    #region Handle Settings
    /// <summary>
    /// The scan stops at the first preset whose Name matches, so with duplicate names the earlier
    /// one wins. An unknown name changes nothing.
    /// </summary>
    public void ApplySetting(string settingsName)
    {
        foreach(TextSettings settings in Settings)
        {
            if(settings.Name == settingsName)
            {
                this.ApplySetting(settings);
                break;
            }
        }
    }
    public void ApplySetting(int index)
    {
        // An index outside Settings throws IndexOutOfRangeException.
        this.ApplySetting(Settings[index]);
    }
    public void ApplySetting(TextSettings settings)
    {
        if (settings.SetColor)
        {
            // Reading renderer.material gives this renderer its own material instance, so the
            // colour change doesn't touch other objects. This line needs a MeshColorAnimator on
            // the object.
            this.ColorAnimator.Renderer.material.color = settings.Color;
        }
        if (settings.SetScale)
        {
            this.transform.localScale = settings.Scale;
        }
        if (settings.SetPosition)
        {
            // IsPositionLocal decides whether the preset position is relative to the parent or in
            // world space.
            if (settings.IsPositionLocal) {
                this.transform.localPosition = settings.Postition;
            }
            else {
                this.transform.position = settings.Postition;
            }
        }
        if (settings.SetFontSize)
        {
            this.TextMesh.fontSize = settings.FontSize;
        }
        if (settings.SetRenderedEnabled)
        {
            this.TextMesh.GetComponent<Renderer>().enabled = settings.IsRenderedEnabled;
        }
    }
    #endregion
}
