using UnityEngine;
using System.Collections;
using System.Collections.Generic;
// This script allows one to zoom in and zoom out using a camera without worrying about having to change the
// position of the camera or its properties much. Just plop it on the camera and you're all set! 

// Utilizes the fact that Orthographic cameras zoom by manipulating their 'orthographicSize' rather than using FOV.
// Properly resizes the camera viewport to maintain apsect and set a new orthographic size when zooming, so the 
// rest of your game doesn't have to change when you change the zoom. 

// note: this could probably be made much simpler if I just fix up my internal math a bit, and some things are probably
// kind of a roundabout way of doing things, because it wasn't like this at first. Oh well. It works. Hooray.

public class CameraManager : MonoBehaviour 
{
	#region Outside-Settable Settings
	public float CurrentZoom = 1.0f;
	public float MaxZoom = 3.0f;
	public float MinZoom = 0.25f;
	// Mug around with this a bit until you can see what's all onscreen. Don't change the value after game start.
	public Rect CameraBounding = new Rect(-600.0f, -500.0f, 1200.0f, 1000.0f);
	public bool UseMouseWheel = true;
	public bool AutoSetMinZoom = true;

	// For extra control.
	public KeyCode ZoomInKey = KeyCode.KeypadPlus;
	public KeyCode ZoomOutKey = KeyCode.KeypadMinus;
	public KeyCode ZoomResetKey = KeyCode.Keypad0;
	public KeyCode PanUpKey = KeyCode.UpArrow;
	public KeyCode PanDownKey = KeyCode.DownArrow;
	public KeyCode PanRightKey = KeyCode.RightArrow;
	public KeyCode PanLeftKey = KeyCode.LeftArrow;
	public float PanSpeed = 100.0f;

	public float CameraDepth = -10.0f;
	#endregion

	#region Internal Variables
	public Vector3 OriginalPosition;
	public float OriginalSize;
	public bool IsLandscape;

	private bool IsAnimating = false;
	private bool IsPanAnimating = false;
	public bool IsZoomDisabled = false;
	private float IgnorePlusUntil = 0;
	private float IgnoreMinusUntil = 0;
	private float CameraHeight;
	private float CameraWidth;

	private bool IsPinching = false;
	private Vector2 LastPinchDelta = Vector2.zero;

	private BoxCollider2D DragCollider;
	public bool AutoInitCameraBoundingToCameraSize = true;
	private bool AutoAdjustColliderSize = true;
	private bool AutoAdjustAnchorManager = true;

	public List<Zoomable> ZoomableList;
	#endregion
	#region Core Methods
	void Awake()
	{
		ZoomableList = new List<Zoomable>();
		if (Screen.width > Screen.height)
		{
			IsLandscape = true;
		}
		else
		{
			IsLandscape = false;
		}
	}
	
	public void RegisterZoomable(Zoomable zoomable)
	{
		ZoomableList.Add(zoomable);
	}
	
	
	// Use this for initialization
	void Start() 
	{
		OriginalPosition = Camera.main.transform.position;
		OriginalSize = Camera.main.orthographicSize;

		// Full world height and width seen at zoom 1, e.g. orthographicSize 5 at aspect 1.6 gives
		// 10 by 16.
		CameraHeight = OriginalSize*2;
		CameraWidth = CameraHeight*Camera.main.aspect;

		if (AutoInitCameraBoundingToCameraSize)
		{
			// Replaces any Inspector value with a rect exactly the size of the starting view,
			// centred on the origin.
			CameraBounding = new Rect(-CameraWidth/2, -OriginalSize, CameraWidth, CameraHeight);
		}
	
		// Init bounds.
		if (AutoSetMinZoom)
		{ // Set min zoom such that the camera can't zoom out past the bounds of the frame.
			// Zoom at which the view just fits the bounding rect on each axis; taking the larger
			// keeps both axes inside, e.g. 10/20 = 0.5 and 16/24 ≈ 0.67 gives 0.67.
			float MinHeightZoom = CameraHeight / CameraBounding.height;
			float MinWidthZoom = CameraWidth / CameraBounding.width;
			MinZoom = System.Math.Max(MinHeightZoom, MinWidthZoom);
		}

		if (AutoAdjustColliderSize)
		{
			// Throws if the collider on this object is not a BoxCollider2D, and fails if there is
			// none.
			DragCollider = (BoxCollider2D) GetComponent<Collider2D>();
			DragCollider.size = new Vector2( CameraBounding.width, CameraBounding.height );
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (IsZoomDisabled)
		{
			return;
		}

		float zoomDuration = 0.2f;
		if (Input.GetKey(ZoomInKey) ) 
		{ // Allow simple zoom in and out buttons too.
			// Holding the key repeats the 0.5 step at most once every 0.2 seconds rather than
			// every frame.
			if (Time.time > IgnorePlusUntil)
			{
				ZoomBy(0.5f, zoomDuration);
				IgnorePlusUntil = Time.time + 0.2f;
			}
		}
		else if (Input.GetKey(ZoomOutKey) ) 
		{
			if (Time.time > IgnoreMinusUntil)
			{
				ZoomBy(-0.5f, zoomDuration);
				IgnoreMinusUntil = Time.time + 0.2f;
			}
		}
		else if (Input.GetKeyUp(ZoomResetKey) ) 
		{
			Reset();
		}

		if (UseMouseWheel)
		{ // over multiple platforms, such as web
			// The axis is small per notch, so it is scaled by 10 and then by 0.25; a reading of
			// 0.1 becomes a 0.25 step.
			float ScrollAmt = Input.GetAxis("Mouse ScrollWheel");

			if (ScrollAmt > 0)
			{
				ZoomBy(0.25f*ScrollAmt*10.0f,
				        Camera.main.transform.position, 
				       zoomDuration);
			}
			else if (ScrollAmt < 0)
			{
				ZoomBy(0.25f*ScrollAmt*10.0f, 
				         Camera.main.transform.position, zoomDuration);
			}
		}
		
		// Only one of up and down counts per frame, and down wins; the same holds for right over
		// left below.
		if (Input.GetKey(PanDownKey)) {
			PanBy(new Vector2(0, -PanSpeed*Time.deltaTime));
		}
		else if (Input.GetKey(PanUpKey)) {
			PanBy(new Vector2(0, PanSpeed*Time.deltaTime));
		}

		if (Input.GetKey(PanRightKey)) {
			PanBy(new Vector2(PanSpeed*Time.deltaTime, 0));	
		}
		else if (Input.GetKey(PanLeftKey)) {
			PanBy(new Vector2(-PanSpeed*Time.deltaTime, 0));
		}
		
		// Look for pinch zooms.
		if (Input.touchCount == 2)
		{
			Touch touchZero = Input.touches[0];
			Touch touchOne = Input.touches[1];
			Debug.DrawLine(Camera.main.ScreenToWorldPoint(touchZero.position),
			               Camera.main.ScreenToWorldPoint(touchOne.position),
			               Color.magenta, 2f);

			if (IsPinching)
			{
				Vector2 PinchDelta = new Vector2(touchZero.position.x - touchOne.position.x,
				                                 touchZero.position.y - touchOne.position.y);
				// Ratio of finger spread to last frame's, so spreading from 100 to 150 pixels
				// scales the zoom by 1.5. If the fingers started at the same point the previous
				// spread is zero and the ratio is not finite.
				float Scale = (float) System.Math.Sqrt(PinchDelta.sqrMagnitude / LastPinchDelta.sqrMagnitude);
				LastPinchDelta = PinchDelta;
				
				ZoomTo(CurrentZoom*Scale);
			}
			else // first frame of pinch-zooming
			{
				// The first two-finger frame only records the spread, so the first ratio has a
				// real baseline.
				LastPinchDelta.x = touchZero.position.x - touchOne.position.x;
				LastPinchDelta.y = touchZero.position.y - touchOne.position.y;
				IsPinching = true;
			}
		}
		else // reset on touch release
		{
			IsPinching = false;
			LastPinchDelta = Vector2.zero;
		}
	}
	#endregion

	#region Camera Movement
	public void PanBy( Vector2 displacement, float duration = 0.0f, float delay = 0.0f )
	{
		PanTo( Camera.main.transform.position + new Vector3( displacement.x, displacement.y, 0 ), duration, delay );
	}
	
	public void PanTo( Vector2 center, float duration = 0.0f, float delay = 0.0f )
	{
		if (IsPanAnimating) { IsPanAnimating = false; }
		
		// Half the visible width; orthographicSize is already half the height.
		float HorizontalSize = Camera.main.orthographicSize * Camera.main.aspect;
		// constrict center to bounds before sending off to either animate or direct update
		if (center.x - HorizontalSize < CameraBounding.x)
		{
			center.x = CameraBounding.x + HorizontalSize;
		}
		else if (center.x + HorizontalSize > CameraBounding.x + CameraBounding.width)
		{
			center.x = CameraBounding.x + CameraBounding.width - HorizontalSize;
		}
		
		// Same clamp vertically, with the bottom edge winning when the view is taller than the
		// bounds.
		if (center.y - Camera.main.orthographicSize < CameraBounding.y)
		{
			center.y = CameraBounding.y + Camera.main.orthographicSize;
		}
		else if (center.y + Camera.main.orthographicSize > CameraBounding.y + CameraBounding.height)
		{
			center.y = CameraBounding.y + CameraBounding.height - Camera.main.orthographicSize;
		}
		
		// A positive duration or delay only raises IsPanAnimating and leaves the camera where it
		// is.
		if (duration > 0 || delay > 0)
		{
			IsPanAnimating = true;
		}
		else
		{
			PanAnimUpdate(center);
		}
		
		return;
	}
	
	public void PanAnimUpdate (Vector2 newPos)
	{
		// Z is always forced to CameraDepth, so the camera stays in front of the 2D scene whatever
		// position is given.
		Camera.main.transform.position = new Vector3( newPos.x, newPos.y, this.CameraDepth );
	}
	
	public void PanAnimDone ()
	{
		IsPanAnimating = false;
	}
	
	#endregion

	#region Zoom
	public void ZoomBy(float zoomBy, float duration = 0.0f, float delay = 0.0f)
	{
		ZoomBy(zoomBy, Vector2.zero, duration, delay);
	}
	
	public void ZoomBy(float zoomBy, Vector2 center, float duration = 0.0f, float delay = 0.0f)
	{
		// CurrentZoom is changed before the clamp in ZoomTo, so it can sit outside the range if
		// ZoomTo returns early.
		CurrentZoom += zoomBy;
		ZoomTo(CurrentZoom, center, duration, delay);
	}
	
	// This function is what it's all about. zoomBy is the percentage you want to zoom by. 0.1f is the equivalent of 
	// 10% of the original size, 1.0f is the equivalent of 100% of the original size, etc. Either zooms to the center 
	// of the screen or the specified center of zooming, and can zoom either gradually for 'duration' seconds or instantly.
	public void ZoomTo(float zoom, float duration = 0.0f, float delay = 0.0f)
	{ // Zooming to center by default
		ZoomTo(zoom, Vector2.zero, duration, delay);
	}
	
	public void ZoomTo(float zoom, Vector2 center, float duration = 0.0f, float delay = 0.0f)
	{
		if (zoom > MaxZoom)
		{
			// Compares to two decimals by truncation, e.g. 2.999 and 3.0 give 299 and 300, which
			// do not count as equal.
			if ( (int)(CurrentZoom*100) == (int)(MaxZoom*100) )
			{ // close enough, stop right here to avoid annoying flicker. 
				return;
			}
			zoom = MaxZoom;
		}
		if (zoom < MinZoom)
		{
			if ( (int)(CurrentZoom*100) == (int)(MinZoom*100) )
			{ // close enough, stop right here to avoid annoying flicker. 
				return;
			}
			zoom = MinZoom;
		}
		CurrentZoom = zoom;

		foreach (Zoomable z in ZoomableList)
		{
		}
		if (duration > 0 || delay > 0)
		{
			// The animation starts from the zoom the camera shows now.
			CurrentZoom = OriginalSize / Camera.main.orthographicSize;
			StartCoroutine(SmoothZoomTo(zoom, center, duration, delay));
		}
		else
		{
			SetToCurrentZoom();
		}
	}
	#endregion

	public void Reset(float duration = 0.0f, float delay = 0.0f)
	{
		PanAnimUpdate(OriginalPosition);
		ZoomTo(1.0f);
	}
	
	private void SetToCurrentZoom()
	{ // just to ease the reading of this code...
		SetToZoom(CurrentZoom);
	}
	
	private void SetToZoom(float zoom)
	{ // just to ease the reading of this code...
		// Higher zoom means a smaller orthographic size, e.g. zoom 2 halves it.
		Camera.main.orthographicSize = OriginalSize/zoom;
		if (AutoAdjustAnchorManager)
		{
			Torvavan.Seldelio.Get.AnchorManager().Resize();
			Torvavan.Seldelio.Get.AnchorManager().Reposition();
		}
	}

	private float deltaZoom;
	private float endTimeZoom;
	private float endZoom;
	private float accelerationZoom;
	IEnumerator SmoothZoomTo(float zoom, Vector2? center, float duration, float delay = 0.0f)
	{
		IsAnimating = true;
		if (delay > 0.0f)
		{
			yield return new WaitForSeconds(delay);
		}
		endZoom = zoom;
		deltaZoom = endZoom - CurrentZoom;
		endTimeZoom = Time.time + duration;
		// A constant rate per second, so the step is linear over the duration; a duration of zero
		// divides by zero.
		accelerationZoom = deltaZoom / duration;
		while (Time.time < endTimeZoom)
		{
			CurrentZoom += accelerationZoom * Time.deltaTime;
			
			SetToCurrentZoom(); // where the magic happens they said

			if (accelerationZoom < 0)
			{ // Zooming out, so we need to slide the camera towards the center, wherever that is as we go.
				// A zero pan re-clamps the camera, pulling it back inside the bounds as the view
				// grows.
				PanBy(new Vector2(0, 0));
			}
			else if (center.HasValue) {
				PanTo(center.Value);
			}

			yield return null;
		}
		CurrentZoom = endZoom;
		SetToCurrentZoom();

		if (accelerationZoom < 0)
		{ // Zooming out, so we need to slide the camera towards the center, wherever that is as we go.
			PanBy(new Vector2(0, 0));
		}
		else if (center.HasValue) {
			PanTo(center.Value);
		}
		else {
			// Without a centre, re-panning to the current spot applies the clamp at the final
			// zoom.
			PanTo(Camera.main.transform.position);
		}

		IsAnimating = false;
	}
}
