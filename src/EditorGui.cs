using UnityEngine;
using Torvavan.Seldelio;
using Assets.Torvavan.Seldelio;

/// <summary>
/// Immediate-mode toolbar for naming, saving, loading and testing editor levels.
/// </summary>
public class EditorGui : MonoBehaviour {

	string levelName = "temp"; // fname for loading/saving

	// Use this for initialization
	void Start () {
		// Opened directly, the editor has chosen no episode: the game scene that Test and Screenshot
		// open colours by one and keeps this score, which a win saves unless Test opened it.
		Globals.CurrentEpisodeIndex = 0;
		Globals.CurrentLevelScore = new Torvavan.Seldelio.Models.LevelScore(0, Globals.CurrentLevelIndex);
		// Load previous test level 
		if (Globals.CurrentLevel != string.Empty) {
			// Keeps the name of the level just tested so it reappears in the text field.
			levelName = Globals.CurrentLevel;
			Get.LEM().LoadBoard (levelName);
			// Cleared so LevelEditorManager.Start and later scene loads do not load it again.
			Globals.CurrentLevel = string.Empty;
		}
	}

	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		// Level names are limited to 40 characters.
		levelName = GUI.TextField(new Rect(5, 5, 100, 25), levelName, 40);

		if (GUI.Button(new Rect(110, 5, 80, 25), "Save Level")) {
			Get.LEM().SaveBoard(levelName);
		}

		if (GUI.Button(new Rect(200, 5, 120, 25), "Overwrite Level")) {
			Get.LEM().SaveBoard(levelName, true);
		}


		if (GUI.Button(new Rect(330, 5, 80, 25), "Load Level")) {
			// Cleared so a stale test level does not override this load.
			Globals.CurrentLevel = string.Empty;
			Get.LEM().LoadBoard(levelName);
		}

		// UI testing for screenshot
		if (GUI.Button(new Rect(600, 5, 80, 25), "Screenshot")) {
			Globals.CurrentLevel = levelName;
			Globals.IsScreenshot = true;
			// The main scene reads CurrentLevel and the flag set just above, so both must be set
			// before loading.
			Application.LoadLevel("main_scene");
		}
		
		if (GUI.Button(new Rect(720, 5, 40, 25), "Test")) {
			Globals.CurrentLevel = levelName;
			Globals.IsTesting = true;
			Application.LoadLevel("main_scene");
		}


	}
}
