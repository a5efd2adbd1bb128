/*
 * Two drag handlers: one pans the CameraManager on the same GameObject as the pointer moves, the
 * other passes every drag event and its world coordinates to Torvavan.Common.P.
 */
using UnityEngine;

public class CameraManagerBackgroundDragHandler : AbstractDragHandler {
	Vector2 dragStart;
	Vector2 lastPos;
	CameraManager cameraManager;
	
	public override void OnDragStart (Vector2 worldPos) {
		dragStart = worldPos;
		lastPos = worldPos;
		// The CameraManager is fetched only here, so OnDrag relies on OnDragStart having run
		// first.
		cameraManager = gameObject.GetComponent<CameraManager>();
	}
	
	public override void OnDrag (Vector2 worldPos) {
		// The offset is lastPos minus the pointer, and only OnDragStart sets lastPos: a drag from
		// (2, 0) to (3, 0) gives (-1, 0).
		Vector2 offset = lastPos - worldPos;
		cameraManager.PanBy(offset, 0, 0);
	}
	
	public override void OnDragEnd (Vector2 worldPos) {
		Vector2 offset = lastPos - worldPos;
		cameraManager.PanBy(offset, 0, 0);
	}
}

public class DebugDragHandler : AbstractDragHandler {
	public override void OnDragStart (Vector2 worldPos) {
		Torvavan.Common.P("{0}.OnDragStart(x={1}, y={2})", gameObject, worldPos.x, worldPos.y);
	}
	
	public override void OnDrag (Vector2 worldPos) {
		Torvavan.Common.P("{0}.OnDrag(x={1}, y={2})", gameObject, worldPos.x, worldPos.y);
	}
	
	public override void OnDragEnd (Vector2 worldPos) {
		Torvavan.Common.P("{0}.OnDragEnd(x={1}, y={2})", gameObject, worldPos.x, worldPos.y);
	}
}
