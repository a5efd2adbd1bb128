using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The level_editor scene: the 19x13 board of paintable squares, its manager holding the square
	/// prefab, and the toolbar drawn by EditorGui. The board comes first, so its Start fills the grid
	/// before the manager's or the toolbar's Start loads a level into it.
	/// </summary>
	public static class LevelEditorScene
	{
		public static void Build()
		{
			Boot.Build.Camera(Color.black);
			Boot.Build.Make("hex_board", null, new Vector3(-344, -274, 100), typeof(LevelEditorBoard));
			var manager = Boot.Build.Make("editor_manager", null, typeof(LevelEditorManager), typeof(EditorGui));
			manager.GetComponent<LevelEditorManager>().PrefabBoardSquare = Engine.BuildAsset(Square);
		}

		/// <summary>
		/// One hex square of radius 24, flat top.
		/// </summary>
		static GameObject Square()
		{
			var square = Boot.Build.Make("hexsquare", null, typeof(MeshRenderer), typeof(BoxCollider), typeof(LevelEditorSquare));
			square.GetComponent<BoxCollider>().size = new Vector3(48, 41.6f, 1);
			return square;
		}

		public static Object SquareMaterial()
		{
			return new Material { name = "EditorSquare", color = Color.black };
		}
	}
}
