/*
 * Runs the board's intro, its win sequence and its zoom levels. Init records the normal square and
 * piece scales, shrinks and hides every square and piece, and sorts axis pieces into red, yellow
 * and blue lists by their type flags. It then starts the intro. The intro is a chain of stages
 * driven by Delayer: squares pop in, then RedIntro, YellowIntro and BlueIntro each grow their axis
 * pieces and neighbours, and IntroDone flattens depths and opens the pre-scramble menu. A colour
 * with an empty list passes straight to the next stage. FastForward cancels the pending stages and
 * snaps everything to its end state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Torvavan;
using Seldelio = Torvavan.Seldelio;
using Torvavan.Hex;
using Torvavan.Animators;

public class BoardController : MonoBehaviour
{
    private AnchorContainer _anchorContainer;
    private Delayer _delayer;
    private ScaleAnimator _scaleAnimator;

    public Board Board;
    public SquarePlane SquarePlane;

    public ScaleAnimator PiecePlaneScaleAnimator;


    /// <summary>
    /// Each component is fetched from this GameObject on first use and then cached.
    /// </summary>
    public AnchorContainer AnchorContainer { get { return _anchorContainer ?? (_anchorContainer = GetComponent<AnchorContainer>()); } }
    public Delayer Delayer { get { return _delayer ?? (_delayer = GetComponent<Delayer>()); } }
    public ScaleAnimator ScaleAnimator { get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); } }


    /// <summary>
    /// NormalScale, PanoramaScale and PauseScale are the three board zoom targets. Init derives the
    /// last two from the first.
    /// </summary>
    public float NormalScale;
    public float PanoramaScale;
    public float PauseScale;

    public float SquareNormalScale;
    public float PieceNormalScale;
 
    public float IntroSpeed = 3;
    public float FirstAxisDelay = 1.3f;

    public float AxisDelay = 0.1f;
    public float FirstSquareDelay = 0.4f;
    public float SquareDelay = 1f;
    
    private System.Collections.Generic.List<Piece> redAxisList = new System.Collections.Generic.List<Piece>();
    private System.Collections.Generic.List<Piece> yellowAxisList = new System.Collections.Generic.List<Piece>();
    private System.Collections.Generic.List<Piece> blueAxisList = new System.Collections.Generic.List<Piece>();

    // Use this for initialization
    public void Init(float normalScale)
    {
        NormalScale = normalScale;
        // PanoramaScale leaves 68 units of the anchor height free. For example, with Size.y 768
        // and NormalScale 1 it is 700/768 ≈ 0.911, and PauseScale becomes ≈ 0.729.
        PanoramaScale = (Seldelio.Get.AnchorManager().Size.y - 68f)/Seldelio.Get.AnchorManager().Size.y*NormalScale;
        PauseScale = PanoramaScale*0.8f;

        // Hide all
        GridObject square;
        GridObject[,] grid = Board.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                square = grid[row, column];

                if (square != null)
                {
                    // This is overwritten for every square, so the last non-null square's x scale
                    // is the value kept for all of them.
                    SquareNormalScale = square.transform.localScale.x;
                    square.transform.localScale = new Vector3(0.001f, 0.001f, 1);
                    square.GetComponent<Renderer>().enabled = false;
                }
            }
        }

        Piece piece;
        grid = SquarePlane.ObjectList;
        rows = grid.GetLength(0);
        columns = grid.GetLength(1);
        
        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                // The cast throws if any cell of SquarePlane holds a GridObject that is not a
                // Piece.
                piece = (Piece)grid[row, column];

                if (piece != null)
                {
                    // As with squares, the last piece visited sets PieceNormalScale for every
                    // piece.
                    PieceNormalScale = piece.transform.localScale.x;
                    piece.transform.localScale = new Vector3(0.001f, 0.001f, 1);
                    piece.Hide();
                    // Type is tested as flags, and the else-if order means a piece carrying
                    // several axis flags joins only the first matching list: red, then yellow,
                    // then blue.
                    if ((piece.Type & Seldelio.PieceType.RedAxis) == Seldelio.PieceType.RedAxis)
                    {
                        redAxisList.Add(piece);
                    }
                    else if ((piece.Type & Seldelio.PieceType.YellowAxis) == Seldelio.PieceType.YellowAxis)
                    {
                        yellowAxisList.Add(piece);
                    }
                    else if ((piece.Type & Seldelio.PieceType.BlueAxis) == Seldelio.PieceType.BlueAxis)
                    {
                        blueAxisList.Add(piece);
                    }
                }
            }
        }

        // The board starts at panorama zoom while the intro plays.
        transform.localScale = new Vector3(PanoramaScale, PanoramaScale, 1);
        BoardIntroSequence();
    }

    public void BoardIntroSequence()
    {
        BoardSquare square;
        GridObject[,] grid = Board.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                square = (BoardSquare)grid[row, column];

                if (square != null)
                {
                    square.GetComponent<Renderer>().enabled = true;
                    // The fourth argument delays each square by a random 0.6 to 1, so the squares
                    // pop in unevenly rather than all at once.
                    square.ScaleAnimator.Play(IntroSpeed, new Vector3(SquareNormalScale, SquareNormalScale, 1), new Easing(Easings.Bounce), UnityEngine.Random.Range(0.6f, 1f));
                }
            }
        }

        // With the defaults, red starts 3 + 1.3 = 4.3 after the squares begin.
        Delayer.DelayedCall(IntroSpeed + FirstAxisDelay, RedIntro);
    }

    public void RedIntro()
    {
        if (redAxisList.Count > 0)
        {
            foreach (Piece pRed in redAxisList)
            {
                pRed.Show();
                // accum restarts for each axis piece, so all axes of one colour grow together and
                // their neighbours are staggered in step. Each axis starts at 0, its first
                // neighbour at 0.4, and later neighbours at 1.4, 2.4 and so on.
                float accum = 0;
                pRed.ScaleAnimator.Play(IntroSpeed, new Vector3(PieceNormalScale, PieceNormalScale, 1), new Easing(Easings.Bounce), accum);
                accum += FirstSquareDelay;
                int inc = 1;

                foreach (Piece piece in SquarePlane.NeighborList(pRed.XY))
                {
                    // Each neighbour gets its own z below -100 so that later ones draw distinctly.
                    // inc restarts per axis at 1 here, 7 for yellow and 14 for blue; with six
                    // neighbours, red uses -101 to -106. IntroDone puts every piece back at -100.
                    piece.transform.localPosition = new Vector3(piece.transform.localPosition.x, piece.transform.localPosition.y, -100 - (inc++));
                    piece.SetColor(ResourceManager.PieceColors[1]);
                    piece.Show();
                    piece.ScaleAnimator.Play(IntroSpeed, new Vector3(PieceNormalScale, PieceNormalScale, 1), new Easing(Easings.Bounce), accum);
                    accum += SquareDelay;
                }
            }

            // This wait is sized for six neighbours: the last one starts at 0.4 + 5 × 1 = 5.4, and
            // with defaults the next colour comes at 3 + 0.4 + 5 + 0.1 = 8.5. Any further
            // neighbours would still be starting when the next colour begins.
            Delayer.DelayedCall(IntroSpeed + FirstSquareDelay + SquareDelay * 5 + AxisDelay, YellowIntro);
        }
        else
        {
            YellowIntro();
        }
    }

    public void YellowIntro()
    {
        if (yellowAxisList.Count > 0)
        {
            foreach (Piece pYellow in yellowAxisList)
            {
                pYellow.Show();
                float accum = 0;
                pYellow.ScaleAnimator.Play(IntroSpeed, new Vector3(PieceNormalScale, PieceNormalScale, 1), new Easing(Easings.Bounce), accum);
                accum += FirstSquareDelay;
                int inc = 7;

                foreach (Piece piece in SquarePlane.NeighborList(pYellow.XY))
                {
                    piece.transform.localPosition = new Vector3(piece.transform.localPosition.x, piece.transform.localPosition.y, -100 - (inc++));

                    // Neighbours carrying the Red flag are not popped in again. They pulse to 1.3×
                    // their normal scale and fade to PieceColors[3]; with IntroSpeed 3 the pulse
                    // starts 0.3 after the slot and the colour 0.6 after.
                    if ((piece.Type & Seldelio.PieceType.Red) == Seldelio.PieceType.Red)
                    {
                        piece.ScaleAnimator.Effect(IntroSpeed * 0.8f, new Vector3(PieceNormalScale * 1.3f, PieceNormalScale * 1.3f, 1), new Easing(Effects.Bounce), accum + IntroSpeed * 0.1f);
                        piece.ColorAnimator.Play(IntroSpeed * 0.4f, ResourceManager.PieceColors[3], accum + IntroSpeed * 0.2f);
                    }
                    else
                    {
                        piece.SetColor(ResourceManager.PieceColors[2]);
                        piece.Show();
                        piece.ScaleAnimator.Play(IntroSpeed, new Vector3(PieceNormalScale, PieceNormalScale, 1), new Easing(Easings.Bounce), accum);
                    }
                    accum += SquareDelay;
                }
            }
            Delayer.DelayedCall(IntroSpeed + FirstSquareDelay + SquareDelay * 5 + AxisDelay, BlueIntro);
        }
        else
        {
            BlueIntro();
        }
    }

    public void BlueIntro()
    {
        if (blueAxisList.Count > 0)
        {
            foreach (Piece pBlue in blueAxisList)
            {
                pBlue.Show();
                float accum = 0;
                pBlue.ScaleAnimator.Play(IntroSpeed, new Vector3(PieceNormalScale, PieceNormalScale, 1), new Easing(Easings.Bounce), accum);
                accum += FirstSquareDelay;
                int inc = 14;

                foreach (Piece piece in SquarePlane.NeighborList(pBlue.XY))
                {
                    piece.transform.localPosition = new Vector3(piece.transform.localPosition.x, piece.transform.localPosition.y, -100 - (inc++));

                    // Unlike the yellow stage's flag test, this is an exact match. Only pure Blue
                    // pieces pop in; every other neighbour pulses and fades to the colour indexed
                    // by its whole Type value.
                    if (piece.Type == Seldelio.PieceType.Blue)
                    {
                        piece.SetColor(ResourceManager.PieceColors[4]);
                        piece.Show();
                        piece.ScaleAnimator.Play(IntroSpeed, new Vector3(PieceNormalScale, PieceNormalScale, 1), new Easing(Easings.Bounce), accum);
                    }
                    else
                    {
                        piece.ScaleAnimator.Effect(IntroSpeed * 0.8f, new Vector3(PieceNormalScale * 1.3f, PieceNormalScale * 1.3f, 1), new Easing(Effects.Bounce), accum + IntroSpeed * 0.1f);
                        piece.ColorAnimator.Play(IntroSpeed * 0.4f, ResourceManager.PieceColors[(int)piece.Type], accum + IntroSpeed * 0.2f);
                    }
                    accum += SquareDelay;
                }
            }
            // This uses the same six-neighbour timing as the earlier colours, so IntroDone runs
            // once the last blue neighbour has had time to finish.
            Delayer.DelayedCall(IntroSpeed + FirstSquareDelay + SquareDelay * 5 + AxisDelay, IntroDone);
        }
        else
        {
            IntroDone();
        }
    }

    public void IntroDone()
    {
        Piece piece;
        GridObject[,] grid = SquarePlane.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                piece = (Piece)grid[row, column];

                if (piece != null)
                {
                    // This drops the staggered intro depths so every piece shares one layer for
                    // play.
                    piece.transform.localPosition = new Vector3(piece.transform.localPosition.x, piece.transform.localPosition.y, -100);
                }
            }
        }

        // Hands over to the interface. FastForward also ends here, so the menu transition runs
        // whether the intro finished or was skipped.
        Seldelio.Get.GM().InterfaceManager.TransitionPreScrambleMenu();
    }

    public void FastForward()
    {
        // This cancels the pending colour stages so they cannot fire after everything has been
        // snapped into place.
        Delayer.Cancel(false);

        BoardSquare square;
        GridObject[,] grid = Board.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                square = (BoardSquare)grid[row, column];

                if (square != null)
                {
                    square.ScaleAnimator.Stop();
                    square.GetComponent<Renderer>().enabled = true;
                    square.transform.localScale = new Vector3(SquareNormalScale, SquareNormalScale, 1);
                }
            }
        }

        Piece piece;
        grid = SquarePlane.ObjectList;
        rows = grid.GetLength(0);
        columns = grid.GetLength(1);
        
        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                piece = (Piece)grid[row, column];

                if (piece != null)
                {
                    piece.ScaleAnimator.Stop();
                    piece.ColorAnimator.Stop();
                    // The colour is indexed by the piece's Type, the same lookup the win animation
                    // uses.
                    piece.SetColor(ResourceManager.PieceColors[(int)piece.Type]);
                    piece.transform.localScale = Vector3.one;
                    piece.Show();
                }
            }
        }

        IntroDone();
    }

    public void WinAnimation()
    {
        // The board and the piece plane both animate over 3, but only the piece plane's completion
        // callback continues the sequence, into _WinAnimation2.
        ScaleAnimator.Play(3, new Vector3(PanoramaScale, PanoramaScale, 1), new Easing(Easings.InQuadric));
        PiecePlaneScaleAnimator.Play(3, new Vector3(1.4f, 1.4f, 1), new Easing(Easings.InQuadric), _WinAnimation2);

        // The piece plane is moved to z 330 for the win build-up, and _FixZ later moves it to 555.
        SquarePlane.transform.position = new Vector3(SquarePlane.transform.position.x,
                                                     SquarePlane.transform.position.y, 330);

        // Resources.Load needs Prefabs/PSingleStarburst in a Resources folder; if it is missing,
        // the Instantiate below fails.
        UnityEngine.Object prefab = Resources.Load("Prefabs/PSingleStarburst");
        bool first = true;
        Piece piece;
        GridObject[,] grid = SquarePlane.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                piece = (Piece)grid[row, column];

                if (piece != null)
                {
                    piece.ScaleAnimator.Play(2.9f, new Vector3(0.9f, 0.9f, 1), new Easing(Easings.InQuadric));
                    // The rotation by 120 starts 1.4 in, partway through the 2.9 scale and colour
                    // change.
                    piece.SelfRotationAnimator.PlayBy(1.5f, 120, new Easing(Easings.InQuadric), 1.4f);
                    // Each piece moves 20% of the way from its type colour toward white.
                    piece.ColorAnimator.Play(2.9f, Color.Lerp(ResourceManager.PieceColors[(int)piece.Type], Color.white, 0.2f), new Easing(Easings.InQuadric));
                    
                    if (piece.IsAxis)
                    {
                        piece.AxisStateNormal(true);

                        GameObject 	go = (GameObject)Instantiate(prefab, piece.transform.position, Quaternion.Euler(345, 180, 180));
                        SingleStarburst controller = go.GetComponent<SingleStarburst>();
                        // The starburst's x and y scale are multiplied by the board's, so it
                        // matches the current board size.
                        controller.transform.localScale = new Vector3(controller.transform.localScale.x * Board.transform.localScale.x,
                                                                      controller.transform.localScale.y * Board.transform.localScale.y,
                                                                      controller.transform.localScale.z);
                        // The first axis bursts at once, and the others follow at random delays of
                        // up to 0.6.
                        if (first)
                        {
                            controller.Burst(0);
                            first = false;
                        }
                        else
                        {
                            controller.Burst(UnityEngine.Random.Range(0, 0.6f));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is the second win stage, run when the piece plane reaches 1.4. It snaps the plane and
    /// each piece back to scale 1 and their type colours in 0.3, flashes white and zooms to
    /// panorama.
    /// </summary>
    public void _WinAnimation2()
    {
        PiecePlaneScaleAnimator.Play(0.3f, new Vector3(1f, 1f, 1), new Easing(Easings.RunningStart2));

        Piece piece;
        GridObject[,] grid = SquarePlane.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                piece = (Piece)grid[row, column];

                if (piece != null)
                {
                    piece.ScaleAnimator.Play(0.3f, new Vector3(1f, 1f, 1), new Easing(Easings.RunningStart2));
                    piece.ColorAnimator.Play(0.3f, ResourceManager.PieceColors[(int)piece.Type], new Easing(Easings.RunningStart2));
                }
            }
        }

        // The 0.2 delay lets most of the 0.3 snap-back play before the plane's depth changes.
        Delayer.DelayedCall(0.2f, _FixZ);

        Seldelio.Get.GM().InterfaceManager._WhiteFlash();
        PanoramaZoom(0.3f);
    }

    public void _FixZ()
    {
        SquarePlane.transform.position = new Vector3(SquarePlane.transform.position.x,
                                                     SquarePlane.transform.position.y, 555);
    }

    /// <summary>
    /// Without an easing, the pause and panorama zooms use RunningStart and the normal zoom Bounce.
    /// </summary>
    public void PauseZoom(float speed = 0.4f, Easing easing = null)
    {
        if (easing == null)
        {
            easing = new Easing(Easings.RunningStart);
        }
        // PauseScale is 0.8 × PanoramaScale as set in Init, so this zooms the board out further
        // than panorama.
        ScaleAnimator.Play(speed, new Vector3(PauseScale, PauseScale, 1), easing);
    }

    public void PanoramaZoom(float speed = 0.4f, Easing easing = null)
    {
        if (easing == null)
        {
            easing = new Easing(Easings.RunningStart);
        }
        ScaleAnimator.Play(speed, new Vector3(PanoramaScale, PanoramaScale, 1), easing);
    }

    public void NormalZoom(float speed = 0.4f, Easing easing = null)
    {
        if (easing == null)
        {
            easing = new Easing(Easings.Bounce);
        }
        ScaleAnimator.Play(speed, new Vector3(NormalScale, NormalScale, 1), easing);
    }

    /// <summary>
    /// Only renderers are switched off. Scales, running animators and pending Delayer calls are
    /// left as they are.
    /// </summary>
    public void HideAll()
    {
        BoardSquare square;
        GridObject[,] grid = Board.ObjectList;
        int rows = grid.GetLength(0);
        int columns = grid.GetLength(1);

        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                square = (BoardSquare)grid[row, column];

                if (square != null)
                {
                    square.GetComponent<Renderer>().enabled = false;
                }
            }
        }

        Piece piece;
        grid = SquarePlane.ObjectList;
        rows = grid.GetLength(0);
        columns = grid.GetLength(1);
        
        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
            {
                piece = (Piece)grid[row, column];

                if (piece != null)
                {
                    piece.Hide();
                }
            }
        }
    }
}
