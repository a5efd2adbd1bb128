/*
 * Acts as the root container, sized to the orthographic camera's visible area and centred on the
 * camera. It measures the camera once in Start, and again whenever the screen size changes while
 * IsLiveUpdate is on. Each measurement is followed by a resize and reposition of the whole anchor
 * tree below it. It also records how many world units 100 pixels span, so callers can turn pixel
 * offsets into world offsets. The enums here define the anchoring and scaling options used by
 * anchored objects and AnchorSettings.
 */
using System;
using Torvavan;
using Torvavan.Seldelio;
using UnityEngine;


public class AnchorManager : AnchorContainer
{
    [Flags]
    public enum SizeType
    {
        Static = 0,
        Proportional = 1
    }

    [Flags]
    public enum Anchor
    {
        _None = 0 << 0,
        Left = 1 << 0,
        Center = 1 << 1,
        Right = 1 << 2,
        Top = 1 << 3,
        Middle = 1 << 4,
        Bottom = 1 << 5,

        NW = (1 << 0) + (1 << 3),
        N = (1 << 1) + (1 << 3),
        NE = (1 << 2) + (1 << 3),
        W = (1 << 0) + (1 << 4),
        MiddleCenter = (1 << 1) + (1 << 4),
        E = (1 << 2) + (1 << 4),
        SW = (1 << 0) + (1 << 5),
        S = (1 << 1) + (1 << 5),
        SE = (1 << 2) + (1 << 5),

        _Horizontal = (1 << 0) + (1 << 1) + (1 << 2),
        _Vertical = (1 << 3) + (1 << 4) + (1 << 5),
    }

    

    public enum MarginType
    {
        None = 0 << 0,
        Absolute = 1 << 0,
        Percentage = 1 << 1
    }


    public enum AnchorAlign
    {
        Center = 0,
        Inside = 1,
        Outside = 2
    }


    [Flags]
    public enum ScalingType
    {
        None = 0,
        Proportional = 1,
        ProportionalInitOnly = 2,
        ProportionalToOtherAxis = 3
    }


    public bool IsDebug = true;
    public bool IsLiveUpdate = false;

    /// <summary>
    /// World-space distance covered by 100 screen pixels on each axis, refreshed by Resize.
    /// </summary>
    public Vector2 WorldUnitsPerPixelCent;

    private int lastScreenWidth;
    private int lastScreenHeight;


    /// <summary>
    /// This empty Awake replaces the inherited one, so the root does not register itself with any
    /// container.
    /// </summary>
    void Awake()
    {
    }

    void Start()
    {
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;

        // Resize runs before Reposition so positions are computed from the freshly measured Size.
        Resize();
        Reposition();
    }

    void Update()
    {
        if (IsLiveUpdate)
        {
            if (Screen.width != lastScreenWidth || Screen.height != lastScreenHeight)
            {
                Resize();
                Reposition();
                // The cached size is updated only after a change has been handled, so each screen
                // size triggers one pass.
                lastScreenWidth = Screen.width;
                lastScreenHeight = Screen.height;

                if (Get.Cursor() != null)
                {
                    // The hand cursor's pixel size depends on screen height, so it is recomputed
                    // with the layout.
                    Get.Cursor().SetCursorSize();
                }
            }
        }
    }
    
    public new void OnGUI()
    {
        base.OnGUI();
    }


    /// <summary>
    /// Scales pixels by the per-100-pixel unit size. For example, with WorldUnitsPerPixelCent
    /// (2,2), 50 pixels gives a shift of (1,1,0).
    /// </summary>
    public Vector3 GetWorldShiftByPixels(Vector2 pixels)
    {
        return new Vector3(
            WorldUnitsPerPixelCent.x * pixels.x / 100.0f,
            WorldUnitsPerPixelCent.y * pixels.y / 100.0f,
            0
        );
    }


    public void Resize()
    {
        // The difference between the screen points (100,100) and (0,0) converted to world space
        // gives the world span of 100 pixels.
        WorldUnitsPerPixelCent = Camera.main.ScreenToWorldPoint(new Vector3(100, 100, 0)) - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));

        float CameraSize = Camera.main.orthographicSize * 2;
        // An orthographic camera shows 2×orthographicSize units vertically, and aspect times that
        // horizontally. Size 5 at aspect 1.6 gives (16,10).
        Size = new Vector2(CameraSize * Camera.main.aspect, CameraSize);


        // OriginalSize is captured only before initialization. Later resizes then give children a
        // ratio against the first measured screen.
        if (!Initalized)
        {
            OriginalSize = Size;
        }

        ResizeChildren();

        if (PlatformManager.Platform == PlatformManager.PlatformType.OSX)
        {
            PlatformManager.OSX_RetinaFix();
        }
    }


    /// <summary>
    /// The root follows the camera in x and y but keeps its own depth.
    /// </summary>
    public override Vector3 GetReposition()
    {
        Vector3 Repositon = Camera.main.transform.position;
        Repositon.z = transform.position.z;

        return Repositon;
    }
}
