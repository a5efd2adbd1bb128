/*
 * Base for drag handlers: Start registers this component as the DragHandler of the DragListener on
 * its GameObject, and subclasses implement the three drag callbacks.
 */
using UnityEngine;

public abstract class AbstractDragHandler : MonoBehaviour
{
	public DragListener Listener;
	
	
	public void Start()
	{
		Listener = this.gameObject.GetComponent<DragListener>();
		Listener.DragHandler = this;
	}
	
	public abstract void OnDragStart(Vector2 worldPos);
	public abstract void OnDrag(Vector2 worldPos);
	public abstract void OnDragEnd(Vector2 worldPos);
}
