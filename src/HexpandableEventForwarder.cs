/*
 * Relays the five mouse messages from a collider on this object to a HexpandableWidget elsewhere,
 * where its Enabled check still applies.
 */
using UnityEngine;

public class HexpandableEventForwarder : MonoBehaviour
{
    public HexpandableWidget Destination;

    public void OnMouseEnter()
    {
        Destination.OnMouseEnter();
    }

    public void OnMouseExit()
    {
        Destination.OnMouseExit();
    }

    public void OnMouseDown()
    {
        Destination.OnMouseDown();
    }

    public void OnMouseUp()
    {
        Destination.OnMouseUp();
    }

    public void OnMouseUpAsButton()
    {
        Destination.OnMouseUpAsButton();
    }
}
