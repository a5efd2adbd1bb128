using System;
using UnityEngine;

using Assets.Torvavan.Seldelio;
using Torvavan;
using Torvavan.Seldelio;
using Torvavan.Animators;
using Torvavan.Hex;

public class DragRotation : MonoBehaviour
{
    public Piece Piece { get { return _piece ?? (_piece = GetComponent<Piece>()); } }
    public AxisShadow Shadow { get { return _shadow ?? (_shadow = Get.GM().Shadow); } }

    /// <summary>
    /// mouse pressed down flag
    /// </summary>
    public bool IsDown = false;
    /// <summary>
    /// toggled in OnMouseOver() and OnMouseExit()
    /// </summary>
    public bool IsOver = false;
    /// <summary>
    /// toggled in StartDragging() and EndDragging()
    /// </summary>
    public bool IsDragging = false;
    /// <summary>
    /// @class used to convert mouse x, y to the vector2 below
    /// </summary>
    public Vector2 DragStart = Vector2.zero;
    /// <summary>
    /// @class used to convert angle below to quaternion and check for clockwise vs. counter clockwise rotation
    /// </summary>
    public Piece Axis;
    public float AngleStart = 0;
    public float OldAngle = 0;
    public float DragAngle = 0;
    public Quaternion BoardRotation;

    private int _tmpI = 0;
    private float _tmpDist = 0f;
    private Vector2 _tempMousePos;
    private Piece _piece;
    private AxisShadow _shadow;

    /// <summary>
    /// defaults to -1 to know if this one has been calculated
    /// </summary>
    public int AxisNeighborCount = -1;
    /// <summary>
    /// up to three neighbors that are axis pieces
    /// </summary>
    public Piece[] AxisNeighbors = new Piece[3];
    private float _tmpMinDist = Single.MaxValue;
    private int _tmpClosest = -1;
    private int _lastClosest = -1;

    /// <summary>
    /// returns the 1-3 neighbor axis pieces, calculating them on the first call
    /// </summary>
    /// <returns></returns>
    public Piece[] GetAxisNeighbors()
    {
        // -1 marks the cache as unfilled. An axis piece lists only itself; any other piece
        // collects the axis pieces among its neighbors, assumed to be at most three.
        if (AxisNeighborCount == -1) {
            AxisNeighborCount = 0;
            if (Piece.IsAxis)
            {
                AxisNeighbors[AxisNeighborCount++] = Piece;
                return AxisNeighbors;
            }
            var neighbors = Piece.Parent.NeighborList(Piece.XY);
            foreach (Piece p in neighbors)
                if (p == null) continue;
                else if (p.IsAxis)
                    AxisNeighbors[AxisNeighborCount++] = p;
        }

        return AxisNeighbors;
    }

    /// <summary>
    /// resets the neighbors found, for re-search when a new piece needs it
    /// </summary>
    public void ClearAxisNeighbors() {
        if (AxisNeighborCount != -1)
        {
            AxisNeighborCount = -1;
            AxisNeighbors[0] = null;
            AxisNeighbors[1] = null;
            AxisNeighbors[2] = null;
        }
    }

    /// <summary>
    /// returns index of the closest neighbor to the mouse XY
    /// </summary>
    /// <returns></returns>
    public int GetClosestAxisIndex() {
        GetAxisNeighbors();
        // With a single candidate there is no distance to compare. If the count is 0, the loop
        // does not run and the previous _tmpClosest is returned.
        if (AxisNeighborCount == 1) return 0;
        _tmpMinDist = Single.MaxValue;
        for (_tmpI = 0; _tmpI < AxisNeighborCount; _tmpI++)
        {
            _tmpDist = Common.Distance2DNoSqrt(
                Get.MouseWorldPos(),
                AxisNeighbors[_tmpI].transform.position
            );
            if (_tmpDist < _tmpMinDist)
            {
                _tmpClosest = _tmpI;
                _tmpMinDist = _tmpDist;
            }
        }
        return _tmpClosest;
    }

#region UNITY_CORE
    void Start () { }
	
	void Update()
    {
        if (IsDragging)
        {
            if (Input.GetMouseButtonUp(0)) EndDragging();
            else Drag();
        }
    }

    /// <summary>
    /// unity callback while the mouse is over
    /// </summary>
    public void OnMouseOver()
    {
        if (IsOver == false) IsOver = true;
        // Don't let the piece get moved until the user has pressed play
        if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.Playing)
        {
            // Fewer than two touches are required so that a multi-touch gesture does not start a
            // rotation.
            if (Input.GetMouseButtonDown(0) && Input.touchCount < 2) StartDragging();
            // in order to show scale on the grid pieces/tiles where they will be if they drag
            if (
                PlatformManager.IsDesktop && 
                !IsDragging && 
                !Input.GetMouseButton(0)
            ) {
                _tmpClosest = GetClosestAxisIndex();
                // The highlight is redrawn only when the nearest axis changes, not every frame the
                // pointer is over the piece.
                if (_lastClosest != _tmpClosest)
                {
                    FixHexScaleSize();
                    AxisNeighbors[_tmpClosest].AxisStateHover();
                    _lastClosest = _tmpClosest;
                }
            }
        }
    }

    /// <summary>
    /// needs to be its own method because it's called from more than one place
    /// </summary>
    public void FixHexScaleSize()
    {
        if (AxisNeighbors[0]!=null) AxisNeighbors[0].AxisStateNormal(false);
        if (AxisNeighbors[1]!=null) AxisNeighbors[1].AxisStateNormal(false);
        if (AxisNeighbors[2]!=null) AxisNeighbors[2].AxisStateNormal(false);
    }

    public void OnMouseEnter()
    {
        // cache the axis points when we enter because we don't really care after that unless a new
        // piece is being moused over
        if (PlatformManager.IsDesktop)
        {
            GetAxisNeighbors();
            _lastClosest = -1;
        }
    }

    /// <summary>
    /// show drag debug info
    /// </summary>
    public void OnDrawGizmos()
    {
        if (IsDragging)
        {
            Gizmos.color = Color.magenta;
            var dsPos = Axis.transform.position + new Vector3(DragStart.x, DragStart.y);
            Gizmos.DrawWireSphere(dsPos, 10f);
            Gizmos.DrawWireSphere(Axis.transform.position, 30f);
            Gizmos.DrawWireSphere(Get.MouseWorldPos(), 20f);
            Gizmos.DrawLine(Axis.transform.position, dsPos);
        }
    }

    public void OnMouseExit()
    {
        IsOver = false;
        // While dragging, the highlight and cached neighbors are kept; EndDragging clears them, as
        // the ring may have moved this piece to new neighbors.
        if (PlatformManager.IsDesktop && !IsDragging)
        {
            FixHexScaleSize();
            _lastClosest = -1;
            ClearAxisNeighbors();
        }
    }
#endregion

    public void DrawX(Vector3 pos, float duration, Color color)
    {
        var one = pos + new Vector3(-10, 10);
        var two = pos + new Vector3(10, -10);
        var thr = pos + new Vector3(-10, -10);
        var fou = pos + new Vector3(10, 10);
        Debug.DrawLine(one, two, color, duration);
        Debug.DrawLine(thr, fou, color, duration);
    }

    public void StartDragging()
    {
        // A new drag is refused while the previous snap animation is running. GM().IsRotating is
        // set in EndDragging and is expected to be cleared by DragAnimationDone.
        if (Get.GM().IsRotating) return;

        if (Piece != null)
        {
            float min = Single.MaxValue;
            this.Axis = null;

            var mouse = Get.MouseWorldPos();
            if (Piece.IsAxis)
            {
                Axis = Piece;
            }
            else
            {
                var neighbors = Piece.Parent.NeighborList(Piece.XY);
                foreach (Piece p in neighbors)
                {
                    if (p == null || !p.IsAxis) continue;
                    var dist = Common.Distance2DNoSqrt(mouse, p.transform.position);
                    if (dist < min)
                    {
                        Axis = p;
                        min = dist;
                    }
                }
            }

            // No axis neighbor means the piece has nothing to rotate around, so dragging never
            // starts.
            if (Axis == null) return;

            IsDragging = true;
            DragStart = new Vector2(
                mouse.x - Axis.transform.position.x,
                mouse.y - Axis.transform.position.y
            );

            // Vector2.Angle is unsigned (0..180). Points right of the axis are mirrored to 360 -
            // angle, so the value runs 0..360 counterclockwise from up, matching the sign of
            // Quaternion.AngleAxis about +z.
            AngleStart = Vector2.Angle(new Vector2(0, 1), DragStart);
            BoardRotation = Piece.Parent.transform.parent.localRotation;
            if (mouse.x > Axis.transform.position.x)
            {
                // mouse is past the centered pos in the negative 90-180 degree calculation quadrant
                AngleStart = 360 - AngleStart;
            }
            
            // Quaternion.Angle gives only 0..180. When z and w have opposite signs the rotation
            // about z is past 180, so it is mirrored to 360 - angle. This keeps a second drag
            // continuing from the axis's current heading.
            OldAngle = Quaternion.Angle(new Quaternion(0, 0, 0, 1), Axis.transform.rotation);
            bool z = Axis.transform.rotation.z < 0;
            bool w = Axis.transform.rotation.w < 0;
            if (z != w)
            {
                OldAngle = 360 - OldAngle;
            }

            // The ring pieces are reparented under the axis so that rotating the axis transform in
            // Drag carries all of them along.
            foreach (Piece p in Axis.Parent.NeighborList(Axis.XY))
            {
                p.transform.parent = Axis.transform;
            }
            Axis.SetOffset(new Vector3(0, 0, -50));
            
            Shadow.SetPosition(new Vector3(
                Axis.transform.position.x,
                Axis.transform.position.y - 3 * Piece.BoardScale,
                Axis.transform.position.z + 10),
                0.2f,
                new Easing(Easings.OutQuintic)
            );
            Shadow.Show();
            Shadow.SetScale(
                ResourceManager.ShadowSelectedScale,
                0.14f,
                new Easing(Easings.OutQuintic)
            );
            Axis.SetScale(
                ResourceManager.PieceSelectedScale,
                0.14f,
                new Easing(Easings.OutQuintic)
            );
        }
    }

    public void EndDragging()
    {
        // we want to use the piece that's highlighted in the raycast (not the axis)
        Piece p = Piece;
        // When the drag began on the axis itself, the first neighbor stands in as the tracked
        // piece, because the axis never leaves its slot and so cannot show how far the ring
        // turned.
        if (Axis == Piece)
            p = (Piece)Piece.Parent.NeighborList(Piece.XY)[0];

        // The dragged piece's own collider is switched off so the ray passes through it to the
        // board square underneath; it must be switched back on afterwards or the piece stops
        // getting mouse events.
        p.Collider.enabled = false;
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(p.transform.position));
        RaycastHit hit;
        int dir = 0;
        BoardSquare sq = null;
        if (Physics.Raycast(ray, out hit, 1000))
        {
            sq = Get.BoardSquare(hit.collider);
            Direction pHitDir = Utils.GetNeighborDirection(Axis.XY, Get.XY(p));
            Direction sqHitDir = Utils.GetNeighborDirection(Axis.XY, Get.XY(sq));
            dir = (int)sqHitDir - (int)pHitDir;
            // Folds a negative step difference into 0..5, so it counts clockwise steps around the
            // axis from the dragged piece's start slot to the slot it landed over. Example: piece
            // started in direction 4 and the ray hit direction 1, so 1 - 4 = -3 becomes 3.
            if (dir < 0) dir = 6 - Mathf.Abs(dir); // Mathf.Abs is quick here because I don't ever want to descend below -6
            Axis.Loops -= dir;
        }
        p.Collider.enabled = true;

        if (dir > 0)
        {
            Get.GM().CurrentPiecePlane.Moves++;
            Get.GM().InterfaceManager.SuperController.TickMoves(Get.GM().CurrentPiecePlane.Moves);
            // A step count above 3 is nearer going the other way, so it counts as 6 - dir
            // rotations. Example: dir 5 adds 1 rotation, not 5.
            if (dir > 3) Get.GM().CurrentPiecePlane.Rotations += (6 - dir);
            else Get.GM().CurrentPiecePlane.Rotations += dir;
            if (!Globals.IsSoundMute)
                GetComponent<AudioSource>().Play();
        }
        if (sq != null)
        {
            var nbrs = Utils.GetNeighborXYMap(Axis.XY);
            var pcs = new Piece[nbrs.Length];
            var grid = Piece.Parent;
            // Every ring piece is popped out of the grid before any is written back, so a piece
            // set into its new slot is never popped again as if it were still in its old one.
            // Popping and setting in the same loop would lose pieces.
            for (int i = 0; i < nbrs.Length; i++)
            {
                pcs[i] = (Piece)grid.Pop(nbrs[i]);
                pcs[i].Loops -= dir;
            }

            var ppos = p.transform.position - Axis.transform.position;
            var sqpos = sq.transform.position - Axis.transform.position;
            ppos.z = 0;
            sqpos.z = 0;
            // Vector3.Angle is always 0..180; the z sign of the cross product gives the turn
            // direction, so the snap animation goes the short way toward the hit square.
            var angle = Vector3.Angle(ppos, sqpos);
            var cross = Vector3.Cross(ppos, sqpos);
            if (cross.z < 0) angle = -angle;

            Get.GM().IsRotating = true;

            Axis.SetScale(
                ResourceManager.PieceNormalScale,
                0.15f,
                new Easing(Easings.OutQuintic),
                new Torvavan.Animators.DoneCallback(Axis.FixZ)
            );
            Shadow.SetPosition(new Vector3(
                    Axis.transform.position.x,
                    Axis.transform.position.y,
                    Axis.transform.position.z + 51),
                0.2f,
                new Easing(Easings.OutQuintic)
            );
            Shadow.SetScale(
                ResourceManager.ShadowNormalScale,
                0.14f,
                new Easing(Easings.OutQuintic),
                new Torvavan.Animators.DoneCallback(Shadow.Hide)
            );
            
            Axis.RotationAnimator.PlayBy(
                0.16f,
                angle,
                new Easing(Easings.OutQuintic),
                new Torvavan.Animators.DoneCallback(Get.GM().DragAnimationDone)
            );

            for (int i = 0; i < nbrs.Length; i++)
            {
                // Each popped piece goes to its old direction turned by dir steps, keeping the
                // grid in step with the snapped rotation.
                grid.Set(Utils.GetNeighborXY(Axis.XY, Utils.RotateDirection(
                    Utils.GetNeighborDirection(Axis.XY, nbrs[i]), dir)), pcs[i]);
            }
        }
        // The drag state is reset even when the ray hits nothing and the ring does not snap.
        IsDragging = false;
        Axis = null;
        DragStart = Vector2.zero;
        AngleStart = 0f;
        OldAngle = 0f;
        if (PlatformManager.IsDesktop)
        {
            FixHexScaleSize();
            _lastClosest = -1;
            ClearAxisNeighbors();
        }
    }

    public void Drag()
    {
        _tempMousePos = Get.MouseWorldPos();

        Debug.DrawLine(
            Axis.transform.position,
            _tempMousePos,
            Color.cyan);

        DragAngle = Vector2.Angle(new Vector2(0, 1), new Vector2(
                _tempMousePos.x - Axis.transform.position.x,
                _tempMousePos.y - Axis.transform.position.y
        ));
        if (_tempMousePos.x > Axis.transform.position.x)
        {
            // mouse is past the centered pos in the negative 90-180 degree calculation quadrant
            DragAngle = 360 - DragAngle;
        }

        // Only the change since the press is applied on top of OldAngle. Example: pressed at 30,
        // now at 90, axis at 120 gives a rotation of 180.
        DragAngle = DragAngle - AngleStart;
        Axis.transform.rotation = Quaternion.AngleAxis(DragAngle + OldAngle, new Vector3(0, 0, 1));
        Shadow.transform.rotation = Axis.transform.rotation;
        Shadow.transform.position = new Vector3(
            Axis.transform.position.x,
            Axis.transform.position.y - 3 * Piece.BoardScale,
            Shadow.transform.position.z);
    }
}
