/*
 * Applies named presets to a HexpandableWidget and its transform. Each preset touches only the
 * parts whose Set flag is on and leaves everything else as it was. Presets are chosen by name, by
 * array index or passed directly. Colour changes are pushed to the sprites right away. Width
 * changes use SetExpandedWidth, which redraws without animation.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;

public class HexpandableController : MonoBehaviour
{

    private HexpandableWidget _hexpandableWidget;
    public HexpandableWidget HexpandableWidget { get { return _hexpandableWidget ?? (_hexpandableWidget = GetComponent<HexpandableWidget>()); } }


    public HexpandableSettings[] Settings;

   

    /// <summary>
    /// The first preset with a matching name wins. An unknown name applies nothing.
    /// </summary>
    public void ApplySetting(string settingsName)
    {

        foreach (HexpandableSettings settings in Settings)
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

    public void ApplySetting(HexpandableSettings settings)
    {
        // body
        if (settings.SetBodyRendered)
        {
            if (settings.IsBodyRenderedEnabled)
            {
                HexpandableWidget.Background.Show();
            }
            else
            {
                HexpandableWidget.Background.Hide();
            }
        }

        if (settings.SetBodyColor)
        {
            // Assigning Color alone would not repaint, so DrawColor follows each colour change.
            HexpandableWidget.Background.Color = settings.BodyColor;
            HexpandableWidget.Background.DrawColor();
        }

        // frame
        if (settings.SetFrameRendered)
        {
            if (settings.IsFrameRenderedEnabled)
            {
                HexpandableWidget.Frame.Show();
            }
            else
            {
                HexpandableWidget.Frame.Hide();
            }
        }

        if (settings.SetFrameColor)
        {
            HexpandableWidget.Frame.Color = settings.FrameColor;
            HexpandableWidget.Frame.DrawColor();
        }

        // shadow
        if (settings.SetShadowRendered)
        {
            if (settings.IsShadowRenderedEnabled)
            {
                HexpandableWidget.Shadow.Show();
            }
            else
            {
                HexpandableWidget.Shadow.Hide();
            }
        }

        if (settings.SetShadowColor)
        {
            HexpandableWidget.Shadow.Color = settings.ShadowColor;
            HexpandableWidget.Shadow.DrawColor();
        }


        // Transform 
        if (settings.SetScale)
        {
            transform.localScale = settings.Scale;
        }


        if (settings.SetPosition)
        {
            if (settings.IsPositionLocal)
            {
                // Postition is read into localPosition or world position depending on
                // IsPositionLocal.
                transform.localPosition = settings.Postition;
            }
            else
            {
                transform.position = settings.Postition;
            }
        }


        // Widget

        if (settings.SetExpandedWidth)
        {
            HexpandableWidget.SetExpandedWidth(settings.ExpandedWidth);
        }

        if (settings.SetContractedCollider)
        {
            HexpandableWidget.ContractedCollider.enabled = settings.IsContractedColliderEnabled;
        }

        if (settings.SetExpandedCollider)
        {
            // The expanded collider is the Collider2D on the widget's own object; the contracted
            // one is a separate reference.
            HexpandableWidget.GetComponent<Collider2D>().enabled = settings.IsExpandedColliderEnabled;
        }
    }
}
