/*
 * Drives one piece on the hex board: it holds the piece's sprites and animators, finds several
 * components on first access and caches them, and handles hover, shadow, color and scale effects.
 * An axis piece turns its neighbors around itself in RotateRoundMe. It shifts each neighbor one
 * slot along the parent grid and parents their transforms to the axis so they turn with it, then
 * either animates a 60-degree turn or applies it at once. Both paths end in DoneRotating, which
 * hides the shadow, plays the click sound, restores scale and depth and tells the game manager the
 * animation finished.
 */
using System.Collections.Generic;
using Assets.Torvavan.Seldelio;
using Torvavan.Animators;
using Torvavan.Hex;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(AudioSource))]
public class Piece : GridObject
{
    public bool IsAxis = true;
    public PieceType Type;

    public SpriteRenderer CbIcon;
    public SpriteRenderer HexSprite;
    public SpriteRenderer ShadowSprite;
    private AxisShadow _shadow;
    public ScrambleRotationAnimator2D _rotationAnimator;
    public RotationAnimator2D _selfRotationAnimator;

    /// <summary>
    /// Net count of sixth-turns this piece has made: RotateRoundMe adds 1 per counterclockwise turn
    /// and subtracts 1 per clockwise turn, for the axis and for each moved neighbor;
    /// SquarePlane.SyncPositions rebuilds the rotation from it as Loops*60 degrees.
    /// </summary>
    public int Loops = 0;

    /// <summary>
    /// ColorChangeDelay, NextColor and ColorChangeSpeed carry the second stage of ToWhiteThenColor
    /// until its callback runs.
    /// </summary>
    public float ColorChangeDelay = 0;
    public SpriteColorAnimator ColorAnimator;
    public ScaleAnimator HexScaleAnimator;
    public PositionAnimator HexPositionAnimator;
    public ScaleAnimator ShadowScaleAnimator;
    public PositionAnimator ShadowPositionAnimator;
    public Color NextColor = Color.clear;
    public float ColorChangeSpeed = 0.4f;
    private ScaleAnimator _scaleAnimator;
    private Collider2D _collider;
    public Piece[] MyRotationChildren = new Piece[6];
    /// <summary>
    /// True from the start of the hover grow until the shrink started by AxisStateNormal completes.
    /// </summary>
    public bool IsAxisStateHover;
    /// <summary>
    /// -1 marks the scale as not read yet; see BoardScale.
    /// </summary>
    private float _boardScale = -1;

    public SquarePlane PieceParent
    {
        // The cast throws InvalidCastException if this piece sits in any other kind of grid.
        get { return (SquarePlane) Parent; }
    }

    public AxisShadow Shadow
    {
        // Cached on first use; the shadow comes from the game manager rather than from this
        // piece's own objects.
        get { return _shadow ?? (_shadow = Get.GM().Shadow); }
    }

    public ScrambleRotationAnimator2D RotationAnimator
    {
        get
        {
            // Searches this object and its children and caches the first match.
            return _rotationAnimator ??
                   (_rotationAnimator = GetComponentInChildren<ScrambleRotationAnimator2D>());
        }
    }

    public RotationAnimator2D SelfRotationAnimator
    {
        get
        {
            return _selfRotationAnimator ??
                   (_selfRotationAnimator = GetComponentInChildren<RotationAnimator2D>());
        }
    }

    public ScaleAnimator ScaleAnimator
    {
        get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
    }

    public Collider2D Collider
    {
        get { return _collider ?? (_collider = GetComponent<Collider2D>()); }
    }

    ///<summary>
    ///	Gets the board scale from scene's manager exactly once cause
    ///	board scale never changes except to zoom levels.
    ///</summary>
    public float BoardScale
    {
        get
        {
            if (_boardScale < 0)
            {
                _boardScale = Get.GM().InterfaceManager.BoardController.transform.localScale.y;
            }
             return _boardScale;
        }
    }

    public void SetColor(Color color)
    {
        ColorAnimator.Renderer.color = color;
    }

    ///<summary>
    /// Does the pop out and back effect without changing color.
    ///</summary>
    public void ScaleEffect(Vector3 scale, float speed = 0, Easing effect = null, DoneCallback onDone = null)
    {
        // A running scale animation is finished before the new one starts, so the two never
        // overlap.
        if (ScaleAnimator.IsActive)
        {
            ScaleAnimator.Finish();
        }

        // Without an easing the bell curve is used, so the scale goes out to the target and back.
        if (effect == null) effect = new Easing(Effects.BellCurve);
            ScaleAnimator.Effect(speed, scale, effect, onDone);
    }

    ///<summary>
    /// Plays a set scale without a bell curve.
    ///</summary>
    public void SetScale(Vector3 scale, float speed = 0, Easing easing = null, DoneCallback onDone = null)
    {
        if (ScaleAnimator.IsActive)
        {
            ScaleAnimator.Finish();
        }

        // A speed of 0 or less skips the animation and sets the scale at once; otherwise linear
        // easing is the default.
        if (speed > 0)
        {
            if (easing == null) easing = new Easing(Easings.Linear);
            ScaleAnimator.Play(speed, scale, easing, onDone);
        } else transform.localScale = scale;
    }

    public void AxisStateHover()
    {
        // The first hover grows the hex sprite. While already hovering, only a hex animation that
        // is still running gets stopped and restarted toward the hover scale, which also takes
        // over a shrink begun by AxisStateNormal.
        if (!IsAxisStateHover)
        {
            HexScaleAnimator.Play(0.14f, ResourceManager.HexSpriteHoverScale,
                                  new Easing(Easings.OutQuintic));
            IsAxisStateHover = true;
        }
        else
        {
            if (HexScaleAnimator.IsActive)
            {
                HexScaleAnimator.Stop();
                HexScaleAnimator.Play(0.14f, ResourceManager.HexSpriteHoverScale,
                                      new Easing(Easings.OutQuintic));
            }
        }
    }

    public void AxisStateNormal(bool force = false)
    {
        // force replays the shrink even when the hover flag is off; the flag is cleared only in
        // the completion callback.
        if (IsAxisStateHover || force)
        {
            HexScaleAnimator.Play(0.14f, ResourceManager.HexSpriteNormalScale,
                                  new Easing(Easings.OutQuintic),
                                  AxisStateNormalDone);
        }
    }

    public void AxisStateNormalDone()
    {
        IsAxisStateHover = false;
    }

    public void SetOffset(Vector3 offset)
    {
        // Adds the offset to the current local position, e.g. local (10, 5, -100) plus (0, 0, -50)
        // gives (10, 5, -150).
        offset.x += transform.localPosition.x;
        offset.y += transform.localPosition.y;
        offset.z += transform.localPosition.z;
        transform.localPosition = offset;
    }

    public void FixZ()
    {
        // Puts depth back to a fixed -100, whatever offset RotateRoundMe added.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -100f);
    }

    public void Hide()
    {
        ColorAnimator.Renderer.enabled = false;
        CbIcon.enabled = false;
    }

    public void Show()
    {
        ColorAnimator.Renderer.enabled = true;
        // The color-blind icon comes back only in color-blind mode, while Hide turns it off either
        // way.
        CbIcon.enabled = Globals.IsColorBlindMode;
    }

    public void _HideShadow()
    {
        ShadowSprite.enabled = false;
    }

    public void _ShowShadow()
    {
        ShadowSprite.enabled = true;
    }

    /// <summary>
    /// Shadow presets: dragging shows it larger and 10 units lower, hovering shows it at full size
    /// 4 units lower, and NoShadow hides it at a smaller, centered size.
    /// </summary>
    public void DragShadow()
    {
        _ShowShadow();
        ShadowSprite.transform.localScale = new Vector3(1.1f, 1.1f, 1);
        ShadowSprite.transform.localPosition = new Vector3(0, -10, 1);
    }

    public void NoShadow()
    {
        _HideShadow();
        ShadowSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        ShadowSprite.transform.localPosition = new Vector3(0, 0, 1);
    }

    public void HoverShadow()
    {
        _ShowShadow();
        ShadowSprite.transform.localScale = new Vector3(1, 1, 1);
        ShadowSprite.transform.localPosition = new Vector3(0, -4, 1);
    }

    public void RotateRoundMe(bool counterClockwise = false, float speed = 0.2f)
    {
        // Only axis pieces rotate; for any other piece the call does nothing and no move is
        // counted.
        if (IsAxis)
        {
            List<GridObject> neighbors = Parent.NeighborList(XY);
            int loop = 1;

            if (!counterClockwise)
            {
                // Clockwise walks the neighbor list backwards, so pieces shift the other way round
                // the ring.
                neighbors.Reverse();
                loop = -1;
            }

            Loops += loop;

            Piece held = null;
            XY previousXY = null;
            XY lastXY = null;

            // Each neighbor takes the slot of the one before it and the first goes to the last
            // slot: for A, B, C in slots 1, 2, 3, A is held, B moves to 1, C to 2, then A to 3.
            foreach (Piece p in neighbors)
            {
                XY xy = p.XY;
                if (held == null)
                {
                    held = (Piece) Parent.Pop(p.XY);
                    previousXY = xy;
                }
                else
                {
                    Parent.Pop(p.XY);
                    Parent.Set(previousXY, p);
                    previousXY = xy;
                }

                lastXY = xy;
                // Parenting each neighbor to the axis makes the axis rotation carry it around;
                // SquarePlane.SyncPositions later parents pieces back to the board.
                p.transform.parent = transform;
                p.Loops += loop;
            }

            if (held != null)
            {
                Parent.Set(lastXY, held);
            }

            float step = ((counterClockwise) ? 1 : -1)*60;

            // Quaternion.Angle from identity only gives 0 to 180 degrees; when z and w differ in
            // sign the turn is past 180, so tz becomes the angle in 0 to 360. For a 270-degree z
            // rotation Angle returns 90, the signs differ and tz is 270; a clockwise step then
            // targets 210.
            float tz = Quaternion.Angle(new Quaternion(0, 0, 0, 1), transform.rotation);
            if ((transform.rotation.z < 0) != (transform.rotation.w < 0))
            {
                tz = 360 - tz;
            }

            if (speed > 0)
            {
                // The turning axis is moved 50 units down in z, and the shadow is placed at its x
                // and y and animated to an offset below it, while piece and shadow scale to their
                // selected sizes.
                SetOffset(new Vector3(0, 0, -50f));

                RotationAnimator.Play(speed, tz + step, new Easing(Easings.Smooth), DoneRotating);

                Shadow.transform.localPosition = new Vector3(transform.localPosition.x,
                                                                transform.localPosition.y,
                                                                -99f);

                Shadow.PositionEffect(new Vector3(0, -3 * BoardScale, -140f), speed, null, null);
                Shadow.ScaleEffect(ResourceManager.ShadowSelectedScale, speed, null, null);
                ScaleEffect(ResourceManager.PieceSelectedScale, speed, null, null);
                Shadow.Show();
            } else
            {
                // Without animation the turn is applied at once and DoneRotating runs immediately,
                // so both paths end the same way.
                transform.rotation = Quaternion.AngleAxis(tz + step, new Vector3(0, 0, 1));
                DoneRotating();
            }

            // Counted once per axis turn, whether it is animated or not.
            PieceParent.Moves++;
        }
    }

    public void DoneRotating()
    {
        Shadow.Hide();

        // The click sound is skipped when muted or while a scramble is fast-forwarded; otherwise
        // its pitch varies between 1.4 and 1.6.
        if (!Globals.IsSoundMute && !Get.GM().ScrambleFastForward)
        {
            GetComponent<AudioSource>().pitch = 1.5f + Random.Range(-0.1f, 0.1f);
            GetComponent<AudioSource>().Play();
        }

        // Scale and depth go back to rest before the game manager is told the animation is done.
        SetScale(ResourceManager.PieceNormalScale, 0, null, null);
        FixZ();

        Get.GM().AnimationDone();
    }

    public void OnMiddleClick()
    {
    }

	public void OnMouseOver()
    {
        // Button 2 is the middle mouse button; GetMouseButtonUp is true only in the frame it is
        // released.
        if (Input.GetMouseButtonUp(2))
        {
			OnMiddleClick();
        }
    }

    public void ToWhiteThenColor(Color color, float speed = 0.4f, float delay = 0, float secondDelay = 0)
    {
        if (speed > 0)
        {
            // The target, speed and second delay are kept in fields because the callback takes no
            // arguments; a new call before the first stage ends replaces them.
            NextColor = color;
            ColorChangeSpeed = speed;
            ColorChangeDelay = secondDelay;
            // The colour passes through white first; the second half then fades to NextColor after
            // secondDelay.
            ColorAnimator.Play(speed, Color.white, delay, _ToWhiteThenColor2);
        } else
        {
            // A speed of 0 or less sets the final color on the material at once, with no white
            // stage.
            ColorAnimator.Renderer.material.color = color;
        }
    }

    /// <summary>
    /// The second stage reads the fields stored by ToWhiteThenColor.
    /// </summary>
    public void _ToWhiteThenColor2()
    {
        ColorAnimator.Play(ColorChangeSpeed, NextColor, ColorChangeDelay);
    }
}
