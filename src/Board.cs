/*
 * LoadBoard builds the hex board from a BoardSetup. It clears the inherited grid and gives it the
 * setup's size, then visits every cell that is not _None. For each one it instantiates the
 * Get.GM() square prefab at GetPiecePosition, parents the copy to this board, names it by its
 * coordinates and stores it through Set. Set converts the object with Get.BoardSquare before the
 * base grid keeps it.
 */
using UnityEngine;

using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

public class Board : Torvavan.Hex.Grid {

    public int SquareRadius = 34;
    public int SquareSpacing = 1;
    public int SquareZ = 100;

    public Board ()
        : base (0, 0, false)
    {
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadBoard(BoardSetup board)
    {
        this.Clear();
        this.Height = board.Height;
        this.Width = board.Width;
        this.Init(false);
        for (int y = 0; y < board.Height; ++y) {
            for (int x = 0; x < board.Width; ++x) {
				// _None cells get no instantiated square and no Set call.
				if (board.PieceList[x, y] != PieceType._None) {
					GameObject boardSquare = Torvavan.Seldelio.Get.GM().PrefabBoardSquare;
					GameObject newSquare = (GameObject)Instantiate(boardSquare,
						this.GetPiecePosition(x, y), Quaternion.identity);
					newSquare.transform.parent = this.transform;
					newSquare.name = string.Format("hexsquare_x{0}_y{1}", x, y);
					this.Set(x, y, newSquare);
				}
            }
        }
    }

    /// <summary>
    /// Columns are 1.5*R+S apart and rows are sqrt(3)*R+S apart, and odd columns are raised half a
    /// row. With R=34 and S=1, cell (1,0) sits at about (53, 30.9) from the board's position. Every
    /// square sits SquareZ (100) below the board's z.
    /// </summary>
    public Vector3 GetPiecePosition(int x, int y)
    {
        return new Vector3(x * (1.5f * SquareRadius + SquareSpacing) + SquareSpacing + transform.position.x,
            y * (Mathf.Sqrt(3f) * SquareRadius + SquareSpacing) + (x % 2) * (Mathf.Sqrt(3f) / 2f * SquareRadius + SquareSpacing / 2f) + SquareSpacing + transform.position.y,
            transform.position.z - SquareZ);
    }

    public bool Set(int x, int y, GameObject gameObj)
    {
        return this.Set(new Torvavan.Hex.XY(x, y), gameObj);
    }

    public bool Set(Torvavan.Hex.XY xy, GameObject gameObj)
    {
        return base.Set(xy, Torvavan.Seldelio.Get.BoardSquare(gameObj));
    }
}
