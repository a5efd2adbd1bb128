using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The registry of what Unity's scene and prefab files would create: each scene name and prefab
	/// path is tied to the builder that makes its objects.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("main_menu", MainMenuScene.Build);
			Engine.RegisterScene("main_scene", MainScene.Build);
			Resources.Register("Prefabs/PSingleStarburst", MainScene.Starburst);
			Engine.RegisterScene("level_editor", LevelEditorScene.Build);
			Resources.Register("Materials/EditorSquare", LevelEditorScene.SquareMaterial);
			Resources.Register("Prefabs/PModalCanvas", ResetModalPrefab.Build);
			Resources.Register("Prefabs/Tutorials/PTutorial0101", TutorialPrefabs.Tutorial0101);
			Resources.Register("Prefabs/Tutorials/PTutorialPre0102", TutorialPrefabs.TutorialPre0102);
			Resources.Register("Prefabs/Tutorials/PTutorial0103", TutorialPrefabs.Tutorial0103);
			Resources.Register("Prefabs/Tutorials/PTutorialPre0103", TutorialPrefabs.TutorialPre0103);
			Resources.Register("Prefabs/Tutorials/PTutorial0104", TutorialPrefabs.Tutorial0104);
			Resources.Register("Prefabs/Tutorials/PTutorialPre0104", TutorialPrefabs.TutorialPre0104);
			Resources.Register("Prefabs/Tutorials/PTutorial0105", TutorialPrefabs.Tutorial0105);
			Resources.Register("Prefabs/PModalHardMode", HardModeModalPrefab.Build);
		}
	}
}
