using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The level_editor scene: the 19x13 board of paintable squares, its manager holding the square
	/// prefab, and the toolbar drawn by EditorGui.
	/// </summary>
	public static class LevelEditorScene
	{
		public static void Build()
		{
			GameObject camera = new GameObject("main_camera", typeof(Camera));
			camera.GetComponent<Camera>().orthographicSize = 360;
			camera.transform.position = new Vector3(0, 0, -10);

			// The board comes first, so its Start fills the grid before the manager loads a level into it.
			GameObject board = new GameObject("hex_board", typeof(LevelEditorBoard));
			board.transform.position = new Vector3(-344, -274, 100);

			GameObject manager = new GameObject("editor_manager", typeof(LevelEditorManager), typeof(EditorGui));
			manager.GetComponent<LevelEditorManager>().PrefabBoardSquare = Engine.BuildAsset(Square);
		}

		// One hex of radius 24, flat top.
		static GameObject Square() {
			GameObject square = new GameObject("hexsquare", typeof(MeshRenderer), typeof(LevelEditorSquare));
			square.AddComponent<BoxCollider>().size = new Vector3(48, 41.6f, 1);
			return square;
		}

		public static Object SquareMaterial() {
			return new Material { name = "EditorSquare", color = Color.black };
		}
	}
}
