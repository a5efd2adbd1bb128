using UnityEngine;
using Torvavan.Seldelio.Models;

namespace Assets.Torvavan.Seldelio {
	/// <summary>
	/// Process-wide state that survives scene loads; the editor and game scenes pass the chosen
	/// level through it.
	/// </summary>
	public static class Globals {

		// Currently played level data
		public static LevelScore CurrentLevelScore;
		public static BoardSetup CurrentBoardSetup;

		/// <summary>
		/// -1 means no episode or level is selected yet.
		/// </summary>
		public static int CurrentEpisodeIndex = -1;
		public static int CurrentLevelIndex = -1;

		// Current level name (ie: 0101)
		public static string CurrentLevel = string.Empty;

		// Runtime Options
		public static bool IsSoundMute = false;
		public static bool IsMusicMute = false;
		public static bool IsTesting = false; // Flag to go to testing level from editor
		public static bool IsScreenshot = false; // Flag to snap screen shot of current game
		public static bool UnlockAllLevels = false;
		public static bool ShowBugButton = false;
		public static bool ShowBetaLabel = false; // Shows beta symbol
		public static bool IsColorBlindMode = false;
		public static bool IsHardMode = false;
		public static bool IsHardModeUnlocked = false; // Flag to unlock hard mode in options
		public static bool IsQuickTutorialSolved = false; // Player can see level before attempting
		public static bool IsSmartTutorialSolved = false; // Player can see level before attempting

		public static string LicenseKey = string.Empty;

		// Show startup
		public static bool Startup = true;
		public static bool ShowTutorials = true;

		// Settings version
		public static int SettingsVersion = 1;
	}
}
