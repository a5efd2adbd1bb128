using UnityEngine;

using Torvavan;
using Torvavan.Seldelio;
using Assets.Torvavan.Seldelio;
using Torvavan.Seldelio.Models;
using Torvavan.Hex;

public class LevelEditorManager : MonoBehaviour {

	public GameObject PrefabElement;
	public GameObject PrefabBoardSquare; 

	private LevelEditorBoard _currentBoard;
	
	public LevelEditorBoard CurrentBoard {
		get {
			if (_currentBoard == null) {
				_currentBoard = Get.LevelEditorBoard(GameObject.Find("hex_board"));
			}
			
			return _currentBoard;
		}
		
		set {
			_currentBoard = value;
		}
	}

	// Use this for initialization
	void Start () {
		if (Globals.CurrentLevel != string.Empty) {
			LoadBoard(Globals.CurrentLevel);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}



	// Save Current Level (assets only)
	public void SaveBoard(string levelName, bool overWrite = false) {

		// Moves the design to the corner first, so the saved size and piece indexes start at (0,
		// 0). The shift of a design starting in an odd column leaves an empty last column and may
		// move a row, so a second pass measures it again.
		NormalizePosition();
		XY normalizedXY = NormalizePosition();

		// With nothing painted there is no size, and no level to write.
		if (normalizedXY.X < 1) {
			Common.P("ERROR: Nothing painted to save as {0}", levelName);
			return;
		}

		BoardSetup board = new BoardSetup(normalizedXY.X, normalizedXY.Y, 1f, 0);
		board.Name = levelName;

		// Copies the whole 19x13 grid; once normalised, every piece lies within width by height.
		for (int x = 0; x < CurrentBoard.Width; x++) {
			for (int y = 0; y < CurrentBoard.Height; y++) {
				PieceType type = ((LevelEditorSquare)CurrentBoard.ObjectList[x, y]).Type;
				
				if (type != PieceType._None) {
					board.PieceList[x, y] = type;
				}
				
			}
		}


		// Write to asset files
		string fileName = string.Format("Assets/Resources/Levels/{0}.json.bytes", levelName);
		
		// Without overwrite, an existing file is left as is and only a message is logged.
		if (ResourceManager.FileExists(fileName) && !overWrite) {
			Common.P("ERROR: File already exists {0}... use 'Overwrite Level' to overwrite", fileName);

		} else {
			ResourceManager.WriteToAsset(board.ToJSON(), string.Format("Levels/{0}.json", levelName), true);
			Common.P("OK: File writter: {0}", fileName);
		}


	}

	// Load Current Level (assets only)
	public void LoadBoard(string levelName) {
		CurrentBoard.LoadBoard(ResourceManager.LoadLevelFile(levelName));
	}

	// Normalize level position, return to upper left
	public XY NormalizePosition() {

		// Find mins and maxes
		int xMin = 9999, yMin = 9999, xMax = -1, yMax = -1;
		for (int x = 0; x < CurrentBoard.Width; x++) {
			for (int y = 0; y < CurrentBoard.Height; y++) {

				if (((LevelEditorSquare)CurrentBoard.ObjectList[x, y]).Type != PieceType._None) {
					if(x < xMin) xMin = x;
					if(y < yMin) yMin = y;
					if(x > xMax) xMax = x;
					if(y > yMax) yMax = y;
				}
			}
		}

		// Column parity decides the half-row offset, so the shift starts from an even column to
		// keep hex neighbours aligned; e.g. xMin 3 becomes 2.
		bool oddXMod = (xMin % 2 > 0);
		if (oddXMod) {
			xMin--;
		}


		// Output widths
		int lvlWidth = (xMax - xMin + 1);
		int lvlHeight = (yMax - yMin + 1);

		Common.P("first=({0}, {1})", xMin, yMin);
		Common.P("last=({0}, {1})", xMax, yMax);
		Common.P("width={0}, height={1})", lvlWidth, lvlHeight);

		// Starting position is not (0, 0)
		if ((xMin + yMin) > 0) {
			// Move objects
			for (int x = 0; x < lvlWidth; x++) {
				for (int y = 0; y < lvlHeight; y++) {
					LevelEditorSquare inactive = (LevelEditorSquare)CurrentBoard.ObjectList[x + xMin, y + yMin];
					LevelEditorSquare active = (LevelEditorSquare)CurrentBoard.ObjectList[x, y];
		
					// Swap Objects
					PieceType tmp = inactive.Type;
					inactive.Type = active.Type;
					active.Type = tmp;
					
					Common.P("Relocating ({0}, {1}) to ({2}, {3})", x + xMin, y + yMin, x, y);
				}
			}
		}


		// Shifts odd columns up one row to redo the alignment that moving from an odd column
		// broke.
		if (oddXMod && lvlHeight < CurrentBoard.Height) {
			int xMod = 0;
			for (int x = 1; x < lvlWidth; x++) {
				
				if (x % 2 > 0 ) {
					xMod = 1;
				} else {
					xMod = 0;
				}
				
				for (int y = 0; y < lvlHeight; y++) {
					LevelEditorSquare inactive = (LevelEditorSquare)CurrentBoard.ObjectList[x, y];
					LevelEditorSquare active = (LevelEditorSquare)CurrentBoard.ObjectList[x - 1, y + xMod];
					
					// Swap Objects
					PieceType tmp = inactive.Type;
					inactive.Type = active.Type;
					active.Type = tmp;
					
					Common.P("Relocating ({0}, {1}) to ({2}, {3})", x, y, x , y + xMod);
				}
			}
		}


		// Derived colours are rebuilt for the new axis positions.
		CurrentBoard.RedrawBoard();
		
		return new XY(lvlWidth, lvlHeight);
	}
}
