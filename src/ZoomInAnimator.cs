/*
 * Scales the transform linearly from its current scale to a target over a set time. ZoomIn
 * captures the start scale and difference and arms the animator; each active Update advances time
 * and sets start plus difference times elapsed fraction, then snaps to the exact target once time
 * reaches Duration.
 */
using UnityEngine;

public class ZoomInAnimator : MonoBehaviour {

	public bool IsVisible = true;
	public bool IsActive = false;
	public float Duration = 0;
	public float CurrentTime = 0;
	public float TimeFraction = 0;
	public float TimeSquare = 0;
	public float TimeQube = 0;
	public float Multiplier = 0;
	public Vector3 StartScale = Vector3.zero;
	public Vector3 DestinationScale = Vector3.zero;
	public Vector3 DiffScale = Vector3.zero;
	public Vector3 TempAdder = Vector3.zero;

	public ZoomInAnimator() {
	}

	void Start() {

	}

	void Update() {
		if (IsActive) {
			CurrentTime += Time.deltaTime;
			// A Duration of 0 or less ends on the first active frame, so the division below never
			// sees zero.
			if (CurrentTime >= Duration) {
				IsActive = false;
				transform.localScale = DestinationScale;
			} else {
				TimeFraction = CurrentTime / Duration;
				Multiplier = TimeFraction;
				transform.localScale = NewScale();
			}
		}
	}

	public void ZoomIn(Vector3 destinationScale, float duration) {
		StartScale = transform.localScale;
		DestinationScale = destinationScale;
		DiffScale = DestinationScale - StartScale;
		Duration = duration;
		CurrentTime = 0;
		IsActive = true;
	}

	public Vector3 NewScale() {
		TempAdder.x = DiffScale.x * Multiplier;
		TempAdder.y = DiffScale.y * Multiplier;
		TempAdder.z = DiffScale.z * Multiplier;
		return StartScale + TempAdder;
	}

}
