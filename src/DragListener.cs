/*
 * Turns mouse presses on this object's collider into drag calls on DragHandler. OnMouseOver starts
 * a drag, and Update then sends OnDrag each frame until the button is released, which sends
 * OnDragEnd. GetCoords gives the position in the chosen coordinate system.
 */
using UnityEngine;

public class DragListener : MonoBehaviour
{
	public enum CoordSystem
	{
		ScreenPixel,
		Viewport,
		WorldPoint,
	};

	protected bool IsDragging = false;
	protected Vector2 DragStart = Vector2.zero;
	public AbstractDragHandler DragHandler;
	public CoordSystem UseCoordSystem;

	// Use this for initialization
	void Start ()
	{
	
	}

	Vector2 GetCoords ()
	{
		if (UseCoordSystem == CoordSystem.WorldPoint)
		{
			return Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		else if (UseCoordSystem == CoordSystem.Viewport)
		{
			return Camera.main.ScreenToViewportPoint(Input.mousePosition);
		}

		// ScreenPixel, or any other value, gets raw screen pixels.
		return Input.mousePosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsDragging)
		{
			// A release is checked before the drag update, so the last frame reports OnDragEnd and
			// not one more OnDrag.
			if (Input.GetMouseButtonUp(0))
			{ // first priority
				DragHandler.OnDragEnd( GetCoords() );
				IsDragging = false;
			}
			else
			{
				DragHandler.OnDrag( GetCoords() );
			}
		}
	}

	public void OnMouseOver ()
	{
		// Presses made with two or more touches don't start a drag.
		if (Input.GetMouseButtonDown(0) && Input.touchCount < 2)
		{
			DragHandler.OnDragStart( GetCoords() );
			IsDragging = true;
		}
	}
}
