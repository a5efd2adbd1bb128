/*
 * Records its starting local scale and registers itself with the camera manager on Start.
 */
using Assets.Torvavan.Seldelio;
using Torvavan.Seldelio;
using UnityEngine;

public class Zoomable : MonoBehaviour {

	public bool IsImmuneToCameraZoom = false;
	public Vector3 OriginalScale = Vector3.zero;
	public int CurrentAnimatorIndex = -1;

	void Start() {
		OriginalScale = transform.localScale;
		Get.CameraManager().RegisterZoomable(this);
	}

}
