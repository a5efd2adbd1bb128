/*
 * Static locator for scene objects, assets and shared constants. Each accessor finds its object by
 * scene name, by type or from Resources on its first call, keeps it in a static field, and returns
 * that field afterwards; a cached Unity object that was destroyed compares equal to null, so the
 * next call searches again. The component helpers instead read the component from a given object
 * on every call. Static tables hold menu colours, episode and level names, and per-level custom
 * rotations.
 */
using UnityEngine;
using System.Collections.Generic;
using Torvavan.Hex;

namespace Torvavan.Seldelio {
	public static class Get {

		/// <summary>
		/// Caches for the accessors below, null until the first lookup succeeds.
		/// </summary>
		private static GameManager _gameManager = null;
		private static LevelEditorManager _levelEditorManager = null;
		private static MenuManager _menuManager = null;
		private static AnchorManager _anchorman = null;
		public static AudioClip _clickDownClip = null;
		public static AudioClip _clickUpClip = null;
		/// <summary>
		/// Play button colours, one per state by the suffixes Norm, Over and Down; each episode
		/// button below has the same three.
		/// </summary>
		public static Color BtnPlayNorm = new Color(0.557f, 0.569f, 0.816f);
		public static Color BtnPlayOver = new Color(0.733f, 0.741f, 0.89f);
		public static Color BtnPlayDown = new Color(0.388f, 0.396f, 0.569f);
		public static GameObject _btnPlay = null;
		public static GameObject _btnSettings = null;
		public static GameObject _btnI = null;
		public static GameObject _btnII = null;
		public static GameObject _btnIII = null;
		public static GameObject _btnIV = null;
		public static GameObject _btnMusic = null;
		public static GameObject _btnSound = null;
		public static GameObject _btnAbout = null;
		public static GameObject _btnQuit = null;

		// Episode colors
		public static Color BtnINorm = new Color(0.098f, 0.824f, 0.886f); // Blue
		public static Color BtnIOver = new Color(0.459f, 0.894f, 0.933f);
		public static Color BtnIDown = new Color(0.067f, 0.576f, 0.62f);
		public static Color BtnIINorm = new Color(0.424f, 0.875f, 0.169f); // Green
		public static Color BtnIIOver = new Color(0.655f, 0.925f, 0.502f);
		public static Color BtnIIDown = new Color(0.294f, 0.612f, 0.118f);
		public static Color BtnIIINorm = new Color(0.961f, 0.859f, 0.043f); // Yellow
		public static Color BtnIIIOver = new Color(0.976f, 0.914f, 0.427f);
		public static Color BtnIIIDown = new Color(0.671f, 0.6f, 0.031f);
		public static Color BtnIVNorm = new Color(0.898f, 0.353f, 0.141f); // Orange 
		public static Color BtnIVOver = new Color(0.937f, 0.612f, 0.486f);
		public static Color BtnIVDown = new Color(0.627f, 0.247f, 0.098f);

		public static Color Background50 = new Color(0.169f, 0.173f, 0.251f);  // Dark Purple
		public static Color Background75 = new Color(0.722f, 0.631f, 0.125f);
		public static Color Background100 = new Color(0.349f, 0.569f, 0.718f);
		public static Color BackgroundWin = new Color(0.49f, 0.816f, 0.153f);

		public static float DEFAULT_RADIUS = 34;
		/// <summary>
		/// sin 60°, √3/2 to seven places.
		/// </summary>
		public static float SIN_60 = 0.8660254f;

		// VERSION
		public static string APP_VERSION = "1.2.2";
		public static string APP_NAME = "prismatica";
		public static string APP_KEY = "YOUR_APP_KEY";
		public static string HADES_URL = "http://hades.example/submit/"; // HADES Admin Server URL 

		public static GameObject _debugUI = null;
		private static HandCursor _cursor = null;
		private static ResourceManager _resourceManager = null; 
		private static MusicManager _musicManager = null; 
		private static TutorialManager _tutorialman = null;

		public static CameraManager _cameraManager = null;
		public static Camera _camera = null;
		public static Zoomable _interfaceManager = null;
		public static MessageBox _messageBox = null;


		private static AudioClip _sfxWin = null;
		private static AudioClip _sfxTurn = null;
		
		private static BackgroundGlow _backgroundGlow = null;

		/// <summary>
		/// Labels for the four episodes, indexed like the first dimension of Levels.
		/// </summary>
		public static string[] EpisodeName = {
			"I",
			"II",
			"III",
			"IV"
		};

		/// <summary>
		/// Filled lazily by CustomRotations; entries it never fills stay null.
		/// </summary>
		public static List<XY>[, ] _customRotations = new List<XY>[12, 12]; // (episodeIndex, levelIndex)
		public static bool _customRotationsLoaded = false;

		/// <summary>
		/// Level names by [episode, level], four rows of twelve; the first two digits give the
		/// episode and the last two the level, both counted from 01, so Levels[2, 4] is "0305".
		/// </summary>
		public static string[, ] Levels = {
			{ "0101", "0102", "0103", "0104", "0105", "0106", "0107", "0108", "0109", "0110", "0111", "0112" },
			{ "0201", "0202", "0203", "0204", "0205", "0206", "0207", "0208", "0209", "0210", "0211", "0212" },
			{ "0301", "0302", "0303", "0304", "0305", "0306", "0307", "0308", "0309", "0310", "0311", "0312" },
			{ "0401", "0402", "0403", "0404", "0405", "0406", "0407", "0408", "0409", "0410", "0411", "0412" }
		};

		/// <summary>
		/// Not cached: reads Camera.main on each call.
		/// </summary>
		public static Camera Camera() {
			return UnityEngine.Camera.main;
		}
			
		public static GameObject DebugUI() {
			
			if (_debugUI == null) {
				_debugUI = GameObject.Find("gui_temp");
			}

			return _debugUI;
		}

		/// <summary>
		/// Looks up by type, so the first active HandCursor found is used, whatever its name.
		/// </summary>
		public static HandCursor Cursor() {
			if (_cursor == null) {
				_cursor = GameObject.FindObjectOfType<HandCursor>();
			}

			return _cursor;
		}

		public static ResourceManager Res() {

			if (_resourceManager == null) {
				// The static Object.FindObjectOfType, reached through ResourceManager; it returns
				// null when no active instance exists, and the next call then searches again.
				_resourceManager = ResourceManager.FindObjectOfType<ResourceManager>();
			}
				
			return _resourceManager;
		}

		public static MusicManager MusicMan() {

			if (_musicManager == null) {
				_musicManager = ResourceManager.FindObjectOfType<MusicManager>();
			}
				
			return _musicManager;
		}
				

		// Get GameManager Script
		public static GameManager GM() {

			if (_gameManager == null) {
				// GameObject.Find returns null when no active object has this name, and the
				// GetComponent call on it then throws; the same holds for the other manager
				// lookups that chain GetComponent onto Find. The string form of GetComponent with
				// as gives null if the component is missing.
				GameObject go = GameObject.Find("game_manager");	
				_gameManager = go.GetComponent("GameManager") as GameManager;
			}
				
			return _gameManager;
		}

		public static AnchorManager AnchorManager() {
			if (_anchorman == null) {
				_anchorman = GameObject.Find("anchor_manager").GetComponent<AnchorManager>();
			}

			return _anchorman;
		}


		public static TutorialManager TM() {
			if (_tutorialman == null) {
				_tutorialman = GameObject.Find("tutorial_manager").GetComponent<TutorialManager>();
			}

			return _tutorialman;
		}

		public static LevelEditorManager LEM() {
			if (_levelEditorManager == null) {
				GameObject go = GameObject.Find("editor_manager");	
				_levelEditorManager = go.GetComponent("LevelEditorManager") as LevelEditorManager; 
			}

			return _levelEditorManager;
		}

		public static MenuManager MM() {
			if (_menuManager == null) {
				GameObject go = GameObject.Find("menu_manager");

				// Here a missing menu_manager yields null instead of an exception, so callers must
				// check the result.
				if (go != null) {
					_menuManager = go.GetComponent("MenuManager") as MenuManager;
				}

			}

			return _menuManager;
		}

		public static CameraManager CameraManager() {

			if (_cameraManager == null) {
				_cameraManager = GameObject.Find("camera_manager").GetComponent<CameraManager>();
			}

			return _cameraManager;
		}


		public static Zoomable InterfaceManager() {
			
			if (_interfaceManager == null) {
				_interfaceManager = GameObject.Find("interface_manager").GetComponent<Zoomable>();
			}
			
			return _interfaceManager;
		}

		public static MessageBox MsgBox() {
			
			if (_messageBox == null) {
				_messageBox = GameObject.Find("message_box").GetComponent<MessageBox>();
			}
			
			return _messageBox;
		}

		// Get components on GameObject
		public static Piece Piece(GameObject gameObject) {
			// Component helpers return null when the component is absent; each Component overload
			// goes through its owner GameObject.
			return gameObject.GetComponent<Piece>();
		}

		// Get Piece from surrounding GameObject
		public static Piece Piece(Component gameObjectComponent) {
			return Piece(gameObjectComponent.gameObject);
		}

		public static BoardSquare BoardSquare(GameObject gameObject) {
			return gameObject.GetComponent<BoardSquare>();
		}

		// Get Square from surrounding GameObject
		public static BoardSquare BoardSquare(Component gameObjectComponent) {
			return BoardSquare(gameObjectComponent.gameObject);
		}

		public static LevelEditorSquare LevelEditorSquare(GameObject gameObject) {
			return gameObject.GetComponent("LevelEditorSquare") as LevelEditorSquare;
		}

		public static LevelEditorSquare LevelEditorSquare(Component gameObjectComponent) {
			return LevelEditorSquare(gameObjectComponent.gameObject);
		}

		public static LevelEditorBoard LevelEditorBoard(GameObject gameObject) {
			return gameObject.GetComponent("LevelEditorBoard") as LevelEditorBoard;
		}

		public static LevelEditorBoard LevelEditorBoard(Component gameObjectComponent) {
			return LevelEditorBoard(gameObjectComponent.gameObject);
		}



		public static GridObject GridObject(GameObject gameObject) {
			return gameObject.GetComponent("GridObject") as GridObject;
		}

		public static GridObject GridObject(Component gameObjectComponent) {
			return GridObject(gameObjectComponent.gameObject);
		}

		public static XY XY(GameObject gameObject, XY defaultValue) {
			GridObject gObj = GridObject(gameObject);
			// Unity's bool conversion is false for a missing or destroyed GridObject, so the
			// caller's default comes back instead.
			return (gObj) ? gObj.XY : defaultValue;
		}

		public static XY XY(GameObject gameObject, int x, int y) {
			GridObject gObj = GridObject(gameObject);
			return (gObj) ? gObj.XY : new XY(x, y);
		}

		public static XY XY(Component gameObjectComponent, XY defaultValue) {
			return XY(gameObjectComponent.gameObject, defaultValue);
		}

		public static XY XY(Component gameObjectComponent, int x, int y) {
			return XY(gameObjectComponent.gameObject, x, y);
		}

		public static XY XY(GameObject gameObject) {
			// Passing null as the default makes these one-argument forms return null for objects
			// without a GridObject.
			return XY(gameObject, null);
		}

		public static XY XY(Component gameObjectComponent) {
			return XY(gameObjectComponent, null);
		}


		/// <summary>
		/// Declared with this, so it can also be called as gameObject.SquarePlane(); the Component
		/// overload is an ordinary method.
		/// </summary>
		public static SquarePlane SquarePlane(this GameObject gameObject) {
			return gameObject.GetComponent("SquarePlane") as SquarePlane;
		}

		public static SquarePlane SquarePlane(Component gameObjectComponent) {
			return SquarePlane(gameObjectComponent.gameObject);
		}

		public static Board Board(this GameObject gameObject) {
			return gameObject.GetComponent("Board") as Board;
		}

		public static Board Board(Component gameObjectComponent) {
			return Board(gameObjectComponent.gameObject);
		}

	

		public static AudioClip SfxClickDown() {
			if (_clickDownClip == null) {
				// Resources.Load returns null when no asset exists at the path, and each later
				// call then tries again.
				_clickDownClip = Resources.Load("Audio/click_down", typeof(AudioClip)) as AudioClip;
			}

			return _clickDownClip;

		}

		public static AudioClip SfxClickUp() {
			if (_clickUpClip == null) {
				_clickUpClip = Resources.Load("Audio/click_up", typeof(AudioClip)) as AudioClip;
			}
			
			return _clickUpClip;
			
		}

		/// <summary>
		/// Loaded on first read like the click sounds, but exposed as a property.
		/// </summary>
		public static AudioClip SfxWin {

			get {
				if (_sfxWin == null) {
					_sfxWin = Resources.Load("Audio/win", typeof(AudioClip)) as AudioClip;
				}

				return _sfxWin;
			}

		}


		public static AudioClip SfxTurn {
			
			get {
				if (_sfxTurn == null) {
					_sfxTurn = Resources.Load("Audio/turn", typeof(AudioClip)) as AudioClip;
				}
				
				return _sfxTurn;
			}
		}

		// Find Button
		public static GameObject BtnI() {
			// Button lookups by scene name; each returns null without throwing when the button is
			// absent and searches again on the next call.
			if (_btnI == null) {
				_btnI = GameObject.Find("btn_episode_i");
			}
			
			return _btnI;
		}

		// Find Button
		public static GameObject BtnII() {
			if (_btnII == null) {
				_btnII = GameObject.Find("btn_episode_ii");
			}
			
			return _btnII;
		}

		// Find Button
		public static GameObject BtnIII() {
			if (_btnIII == null) {
				_btnIII = GameObject.Find("btn_episode_iii");
			}
			
			return _btnIII;
		}

		// Find Button
		public static GameObject BtnIV() {
			if (_btnIV == null) {
				_btnIV = GameObject.Find("btn_episode_iv");
			}
			
			return _btnIV;
		}


		// Find Button
		public static GameObject BtnMusic() {
			if (_btnMusic == null) {
				_btnMusic = GameObject.Find("btn_music_container");
			}
			
			return _btnMusic;
		}

		// Find Button
		public static GameObject BtnSound() {
			if (_btnSound == null) {
				_btnSound = GameObject.Find("btn_sound_container");
			}
			
			return _btnSound;
		}

		// Find Button
		public static GameObject BtnAbout() {
			if (_btnAbout == null) {
				_btnAbout = GameObject.Find("btn_about_container");
			}
			
			return _btnAbout;
		}

		// Find Button
		public static GameObject BtnPlay() {
			if (_btnPlay == null) {
				_btnPlay = GameObject.Find("btn_play");
			}
			
			return _btnPlay;
		}

		// Find Button
		public static GameObject BtnSettings() {
			if (_btnSettings == null) {
				_btnSettings = GameObject.Find("btn_settings");
			}
			
			return _btnSettings;
		}

		// Find Button
		public static GameObject BtnQuit() {
			if (_btnQuit == null) {
				_btnQuit = GameObject.Find("btn_quit");
			}
			
			return _btnQuit;
		}


		public static BackgroundGlow BackgroundGlow {
			get {
				// Unity's == also sees a glow destroyed with its scene, so it is looked up again.
				if (_backgroundGlow == null) {
					_backgroundGlow = GameObject.Find("background_glow").GetComponent<BackgroundGlow>();
				}
				return _backgroundGlow;
			}
		}

		public static Vector3 MouseWorldPos() {
			// Depth 1 places the point one unit in front of the main camera, under the cursor.
			return UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));
		}

		/// <summary>
		/// Fills its table on the first call only. After that it returns the stored list, which is
		/// null for any pair not filled below, and an index outside 0–11 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static List<XY> CustomRotations(int episodeIndex, int levelIndex) {
			
			// Load custom rotations
			if(!_customRotationsLoaded)
			{
				// Episode I
				_customRotations[0, 0] = new List<XY>();
				// Each of [0, 0] and [0, 1] gets two offsets in order; CustomRotations(0, 1)
				// returns (-3, -2) then (1, 1).
				_customRotations[0, 0].Add(new XY(-1, -3)); 
				_customRotations[0, 0].Add(new XY(-1, -3));

				_customRotations[0, 1] = new List<XY>();
				_customRotations[0, 1].Add(new XY(-3, -2)); 
				_customRotations[0, 1].Add(new XY(1, 1));

				// Set only after the lists are stored, so the fill runs once and every call
				// returns the same list objects; a caller that changes a returned list changes it
				// for later calls.
				_customRotationsLoaded = true;

			}

			return _customRotations[episodeIndex, levelIndex];

		}
					
	}
}
