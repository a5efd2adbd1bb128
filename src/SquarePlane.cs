using System;
using System.Collections.Generic;
using Assets.Torvavan.Seldelio;
using Torvavan.Animators;
using Torvavan.Hex;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;
using UnityEngine;


public class SquarePlane : Grid
{
    public const float DEFAULT_ANIMATE_SPEED = 0.6f;

	public int WrongPlaces = 0;
	public float StartTime = 0;
    public float IdleTime = 0;
    public float? EndTime = null;
    public bool IsActive = false;
    public int Moves;
    public int Rotations;
    public int SquareRadius = 32;
    public int SquareSpacing = 1;
    public int SquareZ = 100;
    public float AnimateSpeed = DEFAULT_ANIMATE_SPEED;

	public BoardSetup LoadedBoard {
        get; set;
    }

    public float SolvedRatio {
        // Zero loaded pieces gives a division by zero.
        get { return 1f - (float)this.WrongPlaces/this.LoadedBoard.Pieces; }
    }

    public SquarePlane() : base(0, 0, false){}

	public bool IsWin()
	{
	    // WrongPlaces is counted again on every check, and cells marked None in the layout are
	    // skipped.
	    this.WrongPlaces = 0;
		for(int y = 0; y < this.LoadedBoard.Height; y++)
		{
		    for(int x = 0; x < this.LoadedBoard.Width; x++)
			{
				if (this.LoadedBoard.PieceList[x, y] != PieceType._None)
				{
				    Piece p = (Piece) this.Get(x, y);
                    if (p.Type != LoadedBoard.PieceList[x, y])
                    {
                        this.WrongPlaces++;
                    }
				}
			}
		}

		if (this.WrongPlaces > 0)
		{
		    return false;
		}

        // EndTime holds the elapsed solve time in seconds, not a timestamp.
        this.EndTime = Time.time - this.StartTime;
        this.IsActive = false;

        return true;
	}

	///<summary>
	///	Loads in a board and saves it. Adjust things accordingly.
	///</summary>
	public void LoadBoard(BoardSetup board)
	{
		Clear();
		LoadedBoard = board;
		this.Height = board.Height;
		this.Width = board.Width;
		this.Init(false);

    	// Piece names count up from character code 65; after 90 the second letter restarts at 65
    	// and the first moves on by one, giving two-letter names.
    	int ch1 = 65;
        int ch2 = 65;

		for(int y = 0; y < board.Height; y++)
		{
            for(int x = 0; x < board.Width; x++)
			{
				if (board.PieceList[x, y] != PieceType._None)
				{
				    GameObject s = (GameObject) Instantiate(Torvavan.Seldelio.Get.GM().PrefabElement, CalcPos(x, y), Quaternion.identity);
					s.transform.parent = transform;

					Piece p = Torvavan.Seldelio.Get.Piece(s);
                    p.Type = board.PieceList[x, y];
                    // A piece is an axis when its type has the _Axis flag bit set.
                    p.IsAxis = ((board.PieceList[x, y] & PieceType._Axis) == PieceType._Axis);

                    p.name = string.Format("{0}{1}", char.ConvertFromUtf32(ch2), char.ConvertFromUtf32(ch1++));

					if (p.IsAxis) {
					    p.HexSprite.sprite = Torvavan.Seldelio.Get.Res().AxisSprite;
					    p.ShadowSprite.sprite = Torvavan.Seldelio.Get.Res().AxisSpriteShadow;
                    }

					p.SetColor(ResourceManager.PieceColors[(int)board.PieceList[x, y]]);

                    if (Globals.IsColorBlindMode) {
                        p.CbIcon.sprite = Torvavan.Seldelio.Get.Res().ColorBlindSprites[(int)board.PieceList[x, y]];
                        p.CbIcon.enabled = true;
					}

			        Set(x,y,p);

				    if (ch1 > 90)
				    {
				        ch1 = 65;
				        ch2++;
				    }
				}
			}
		}
	}

	///<summary>
	///	This syncs the positions of the pieces of the board to their proper spots.
	///	So if you have a square move a centimeter to the left, calling SyncPositions will sync
	///	a puzzle to that new position. But if you are messing around with different centers of rotations
	///	expect the pieces to look lopsided or do funny wobbles.
	///</summary>
	public void SyncPositions()
	{
		for(int y = 0; y < this.Height; y++)
		{
            for(int x = 0; x < this.Width; x++)
			{
                if (!this.IsEmpty(x, y))
                {
                    Piece p = (Piece) ObjectList[x, y];

                    // Pieces copy their world position from the matching cell of the current
                    // board, then sit SquareZ units in front of this plane.
                    Vector3 sp = Torvavan.Seldelio.Get.GM().CurrentBoard.Get(x, y).transform.position;
                    sp.z = transform.position.z - SquareZ;
                    p.transform.position = sp;
                    p.transform.parent = transform;
                    // Loops is reduced modulo 6 so rotation is rebuilt from whole 60 degree steps;
                    // a negative count stays negative and turns the other way.
                    p.Loops = p.Loops%6;
                    p.transform.localRotation = new Quaternion(0, 0, 0, 1);
                    p.transform.Rotate(new Vector3(0, 0, p.Loops*60));
                }
			}
		}

	}

	///<summary>
	///	Calculates the position of the square at (x,y)
	///	If you are messing around with different centers of rotations this algorthim
	///	will no longer be valid.
	///</summary>
	public Vector3 CalcPos(XY xy)
	{
	    return CalcPos(xy.X, xy.Y);
	}

    public Vector3 CalcPos(int x, int y)
    {
        // Hex columns are 1.5 radii apart and odd columns drop half a hex height (0.866 radius).
        // With radius 32 and spacing 1, cell (1,0) sits at x 49, y about 28.7, before the
        // transform offset.
        var px = x*(1.5f*SquareRadius + SquareSpacing) + SquareSpacing + transform.position.x;
        var py = y*(Utils.HEIGHT_RATIO*SquareRadius + SquareSpacing) + x%2*(Utils.OMEGA*SquareRadius + SquareSpacing/2f) +
               SquareSpacing + transform.position.y;
        var pz = transform.position.z - SquareZ;

        return new Vector3(px, py, pz);
    }

	///<summary>
	///	Sets the square at the x and y position
	///</summary>
	public bool Set(int x, int y, Piece obj)
	{
	    return Set(new XY(x, y), obj);
	}

    public bool Set(XY xy, Piece obj)
    {
        // Pieces go to the world position of the current board's cell, not to the result of
        // CalcPos.
        Vector3 sp = Torvavan.Seldelio.Get.GM().CurrentBoard.Get(xy).transform.position;
        sp.z = transform.position.z - SquareZ;

        obj.transform.position = sp;
        return base.Set(xy, obj);
    }

	public void RandomRotate(int loops = 20)
	{
        List<Piece> axis = new List<Piece>();

        foreach(Piece obj in ObjectList)
        {
            if (obj != null && obj.IsAxis)
            {
                axis.Add(obj);
            }
        }

        int axisCount = axis.Count;

        int scrambleCount = 0;
        float scrambleSpeed = 0.1f;
        bool counterClockwise = false;
        // Random.Range on ints excludes the upper bound, so indices stay within the axis list; an
        // empty list makes the indexing below throw.
        int lastAxisIndex = UnityEngine.Random.Range(0, axisCount);
        int axisIndex = -1;
        while (loops-- > 0)
        {
            axisIndex = UnityEngine.Random.Range(0, axisCount);

            if (scrambleSpeed > 1) scrambleSpeed = 1;

            if (axisIndex != lastAxisIndex)
            {
                // A coin toss: Range on ints leaves out its maximum, so (0, 2) gives 0 or 1.
                counterClockwise = UnityEngine.Random.Range(0, 2) == 0;
            }

            {
                Torvavan.Seldelio.Get.GM().QueueClick(axis[axisIndex], counterClockwise, scrambleSpeed);
                scrambleCount++;

                // Each queued scramble turn is 0.1 slower than the last, capped at 1.
                scrambleSpeed += 0.1f;
                lastAxisIndex = axisIndex;
            }
        }
	}

	public void DoneScrambling()
	{
        //Reset vars.

        this.EndTime = null;
        this.IsActive = true;
        this.StartTime = Time.time;
        this.Moves = 0;
        this.Rotations = 0;

        // Running the win check here fills WrongPlaces for the fresh scramble.
        IsWin();
	}

    /// <summary>
    /// Animate to preview. This is to animate to a "before" shot for tutorials, etc.
    /// Set speed <= 0 for no animations.
    /// </summary>
    public void ToPreview(float speed = 0.4f, float delay = 0)
    {
        for(int y = 0; y < Height; y++)
        {
            for(int x = 0; x < Width; x++)
            {
                if (!IsEmpty(x, y))
                {
                    Piece obj = (Piece) ObjectList[x, y];

                    if (!obj.IsAxis)
                    {
                        // Target colours come from the global board setup, not from each piece's
                        // own type.
                        Color destColor = ResourceManager.PieceColors[(int)Globals.CurrentBoardSetup.PieceList[x, y]];

                        float rDelay = UnityEngine.Random.Range(0, DEFAULT_ANIMATE_SPEED);
							// Range(0, 1) on ints always returns 0, so the scale always flattens
							// on x.
							int scaleDirection = UnityEngine.Random.Range(0, 1);

                        // With a positive speed every piece animates together with no random
                        // delay.
                        if (speed > 0) {
                            rDelay = 0;
                            scaleDirection = 0;
                        }

                        obj.ToWhiteThenColor(destColor, speed, rDelay);

                        //OSX is weird like this.
                        Vector3 bs = obj.transform.localScale;
                        if (scaleDirection == 0) {
                            bs.x = 0.0001f;
                        } else {
                            bs.y = 0.0001f;
                        }

                        obj.ScaleAnimator.Effect(speed*1.6f, bs, new Easing(Effects.BellCurve), rDelay);

                        if (Globals.IsColorBlindMode) {
                            obj.CbIcon.sprite = Torvavan.Seldelio.Get.Res().ColorBlindSprites[(int)Globals.CurrentBoardSetup.PieceList[x, y]];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Animate to color from preview. Speed only.
    /// Set speed <= if you do this after the blur to end effect or it messes up the animation.
    /// </summary>
    public void ToColor(float speed = 0.2f, float delay = 0)
    {
        for(int y = 0; y < Height; y++)
        {
            for(int x = 0; x < Width; x++)
            {
                if (!IsEmpty(x, y))
                {
                    Piece obj = (Piece) ObjectList[x, y];

                    if (!obj.IsAxis)
                    {
                        float rDelay = UnityEngine.Random.Range(0, 0.2f);
							int scaleDirection = UnityEngine.Random.Range(0, 1);

                        if (speed > 0) {
                            rDelay = 0;
                            scaleDirection = 0;
                        }

                        obj.ToWhiteThenColor(ResourceManager.PieceColors[(int)obj.Type], speed, rDelay);

                        //OSX is weird like this.
                        Vector3 bs = obj.transform.localScale;
                        if (scaleDirection == 0) {
                            bs.x = 0.0001f;
                        } else {
                            bs.y = 0.0001f;
                        }

                        // Scale is reset to one first so the bell curve starts from full size.
                        obj.ScaleAnimator.transform.localScale = Vector3.one;
                        obj.ScaleAnimator.Effect(speed, bs, new Easing(Effects.BellCurve), rDelay);

                        if (Globals.IsColorBlindMode) {
                            obj.CbIcon.sprite = Torvavan.Seldelio.Get.Res().ColorBlindSprites[(int)obj.Type];
                        }
                    }
                }
            }
        }
    }

}
