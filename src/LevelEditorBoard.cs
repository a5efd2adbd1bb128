/*
 * Builds the level editor's hex canvas and repaints it. LoadBoard fills a fixed grid with one
 * square per cell, copying piece types from a BoardSetup wherever that board covers the cell.
 * RedrawBoard recomputes which plain squares take colour from adjacent axis squares, and squares
 * call it after each click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Torvavan;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;
using Torvavan.Hex;

public class LevelEditorBoard : Grid {

	/// <summary>
	/// With SquareSpacing this sets the column step: 1.5 × 24 + 2 = 38 units.
	/// </summary>
	public int SquareRadius = 24;
	public int SquareSpacing = 2;
	public int SquareZ = 100;

	public LevelEditorBoard() : base(0, 0, false) {
	}

	// Use this for initialization
	void Start () {
		LoadBoard(Torvavan.Seldelio.BoardFactory.LevelEditorTemplate());
	}

	// Update is called once per frame
	void Update () {
	}

	/*************
	 * LoadBoard
	 *************/
	public void LoadBoard(BoardSetup board) {
		
		// The canvas is 19 by 13 whatever the loaded board's size, so a smaller board fills only
		// its top-left cells.
		Height = 13;
		Width = 19;
		
		Clear();
		Init(false);
		
		Material tempSquareMaterial = (Material)Resources.Load("Materials/EditorSquare", typeof(Material));
		LevelEditorManager gm = Torvavan.Seldelio.Get.LEM();
		
		// Iterate by row first (y coordinate)
		for (int y = 0; y < Height; y++) {
			// Each row has Width squares
			for (int x = 0; x < Width; x++) {

				Common.P("gm={0}", gm);	
				GameObject prefab = gm.PrefabBoardSquare;
				Common.P("(prefab={0}", prefab);	
				
				// Odd columns get an extra OMEGA × radius + spacing/2 on y, and column 3 sits 3 ×
				// 38 + 2 = 116 units right of the board origin.
				GameObject squareGameObject = (GameObject)Instantiate(
					prefab, new Vector3(
						x * (1.5f * SquareRadius + SquareSpacing) + SquareSpacing + this.transform.position.x,
						y * (Utils.HEIGHT_RATIO * SquareRadius + SquareSpacing) + ((x % 2) * (Utils.OMEGA * SquareRadius + SquareSpacing / 2f)) + SquareSpacing + this.transform.position.y, 
						this.transform.position.z - SquareZ), 
					Quaternion.identity);
				
				squareGameObject.transform.parent = this.transform;
				squareGameObject.transform.localScale = new Vector3(0.95f, 0.95f);
				squareGameObject.GetComponent<Renderer>().material = tempSquareMaterial;
				squareGameObject.name = "hexsquare_x" + x + "_y" + y;
				
				LevelEditorSquare component = Torvavan.Seldelio.Get.LevelEditorSquare(squareGameObject);
				
				if (y < board.Height && x < board.Width) {
					Common.P("(x={0}, y={1}, PieceType={2})", x, y, board.PieceList[x, y]);
					component.Type = board.PieceList[x, y];
					component.GetComponent<Renderer>().material.color = ResourceManager.PieceColors[(int)board.PieceList[x, y]];
				}
				
				Set(x, y, component);
			}
		}
	
	}

	public bool Set(int x, int y, GameObject gameObj) {
		return Set(new XY(x, y), gameObj);
	}

	/// <summary>
	/// Turns a GameObject into its LevelEditorSquare and hands it to the Grid's own Set.
	/// </summary>
	public bool Set(XY xy, GameObject gameObj) {
		return Set(xy, Torvavan.Seldelio.Get.LevelEditorSquare(gameObj));
	}

	// Show axises as crossed lines
	public void RedrawBoard() {

		// Remove all axis from squares
		for (int y = 0; y < Height; y++) {
			for (int x = 0; x < Width; x++) {
				
				// The first pass clears every non-axis square, so colour spread from an axis that
				// has since moved or gone does not linger.
				LevelEditorSquare square = (LevelEditorSquare)Get(x, y);
				
				if (square != null && (square.Type & PieceType._Axis) == 0 ) {
					square.Type = PieceType._None;
				}
			}
		}
		
		// Connect adjacent cells
		for (int y = 0; y < Height; y++) {
			for (int x = 0; x < Width; x++) {
				
				LevelEditorSquare square = (LevelEditorSquare)Get(x, y);

				// Detect lit axises
				if (square != null && ((int)square.Type & (int)PieceType._Axis) > 0) {
					
					List<GridObject> neighbors = NeighborList(square.XY);
					
					foreach (LevelEditorSquare gridObj in neighbors) {
						Common.P("gridObj = {0}", gridObj);

						// Set neighbors and self; an axis beside it keeps its own colour
						if (gridObj != null && (gridObj.Type & PieceType._Axis) == 0) {
							// XOR drops the _Axis bits the test above found and OR adds the rest,
							// so a square beside axes of two colours keeps both sets of bits.
							gridObj.Type |= (square.Type ^ PieceType._Axis);
						}
					}
				}
			}
		}
		
	}
}
