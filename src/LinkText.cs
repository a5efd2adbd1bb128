/*
 * Makes a TextMesh act as a clickable link: it tints on hover, shifts down while pressed and opens
 * Url on click.
 */
using UnityEngine;

public class LinkText : MonoBehaviour
{
    public string Url;

    public Color MainColor;
    public Color HoverColor;

    public void OnMouseEnter()
    {
        GetComponent<TextMesh>().color = HoverColor;
    }

    public void OnMouseExit()
    {
        GetComponent<TextMesh>().color = MainColor;
    }


    public void OnMouseDown()
    {
        // The text drops one unit while its first child, used as a shadow, rises one unit, so the
        // two appear to close together while the link is pressed.
        transform.position = transform.position + new Vector3(0, -1, 0);

        Transform shadow = transform.GetChild(0);
        if (shadow)
        {
            shadow.transform.position = shadow.transform.position + new Vector3(0, 1, 0);
        }
    }

    public void OnMouseUp()
    {
        // Subtracting the negative offset moves the text back up, undoing OnMouseDown.
        transform.position = transform.position - new Vector3(0, -1, 0);

        Transform shadow = transform.GetChild(0);
        if (shadow)
        {
            shadow.transform.position = shadow.transform.position - new Vector3(0, 1, 0);
        }

    }

    public void OnMouseUpAsButton()
    {
        // OnMouseUpAsButton fires only if the press ends over the same collider, so dragging off
        // cancels the link.
        Application.OpenURL(Url);
    }
}
