/*
 * Draggable objects carry drag and rotation state and react to mouse input over their required
 * collider. Releasing the middle button while hovering calls OnMiddleClick.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Collider))]
public class Draggable : MonoBehaviour {

    public const int Z_DIFF = 10;
    public float rel_x, rel_y, rel_z;
    public static int animationLock;
    public int rotationQueue;
    public Transform source_square;
    public Boolean isDragging;

    public static bool busyRotating = false;
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnMiddleClick() {

    }

    public void OnRotateDone() {
        // animationLock is static, so each finished rotation lowers one count shared by every
        // Draggable instance.
        animationLock--;
    }

    private void RotateRoundMe() {
        RotateRoundMe(false);
    }

    private void RotateRoundMe(bool counterClockwise) {

    }
    
    void OnMouseDrag() {

    }

    public void OnMouseOver() {
        if (Input.GetMouseButtonUp(1)) {

        }
        if (Input.GetMouseButtonUp(2)) {
            OnMiddleClick();
        }
    }
}
