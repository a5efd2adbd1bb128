/*
 * Forwards Unity's OnMouse events from this object, such as a collider on the contracted tracker,
 * to the Target TrackerWidget, so clicks and hovers here act as if they landed on it.
 */
using UnityEngine;

public class TrackerContractedClickHandler : MonoBehaviour {
    public TrackerWidget Target;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnMouseEnter()
    {
        Target.OnMouseEnter();
    }

    public void OnMouseExit()
    {
        Target.OnMouseExit();
    }

    public void OnMouseDown()
    {
        Target.OnMouseDown();
    }

    public void OnMouseUp()
    {
        Target.OnMouseUp();
    }
    public void OnMouseUpAsButton()
    {
        Target.OnMouseUpAsButton();
    }
}
