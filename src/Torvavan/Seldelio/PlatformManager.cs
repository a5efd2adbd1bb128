/*
 * Holds fixed platform settings. A Platform value picks display names from two arrays kept in enum
 * order, while the device-class flags and the UI scale vectors are constants. A coroutine
 * re-enters full screen once on very wide displays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torvavan.Seldelio
{
    public static class PlatformManager
    {
        public enum PlatformType {
            Unknown,
            Development,
            WebPlayer,
            Windows,
            OSX,
            Linux,
            iOS,
            Android,
            WindowsPhone8,
            BlackBerry,
            Wii,
            PlayStation3,
            Xbox360,
            WindowsApp,
            XboxOne,
            PlayStation4,
            WebGL,
        }

        /// <summary>
        /// Both name arrays are indexed by this enum value: Android is 7, so PlatformName gives
        /// "Android" and PlatformShortName gives "AND".
        /// </summary>
        public static PlatformType Platform = PlatformType.Android;

        /// <summary>
        /// One entry per PlatformType member, 17 in all, in the same order; a member added without
        /// an entry here and in PlatformShortNames makes the name properties throw
        /// IndexOutOfRangeException when Platform is set to it.
        /// </summary>
        public static string[] PlatformNames = new string[] {
            "Unknown",
            "Unity Development Editor",
            "Unity Web Player",
            "Windows",
            "OSX",
            "Linux",
            "iOS",
            "Android",
            "WindowsPhone8",
            "BlackBerry",
            "Wii",
            "PlayStation3",
            "Xbox360",
            "WindowsApp",
            "XboxOne",
            "PlayStation4",
            "WebGL"
        };

        public static string[] PlatformShortNames = new string[] {
            "NEW",
            "DEV",
            "WEB",
            "WIN",
            "MAC",
            "NUX",
            "IOS",
            "AND",
            "WP8",
            "BBY",
            "WII",
            "PS3",
            "XBX",
            "WSA",
            "XB1",
            "PS4",
            "WGL"
        };

        public static string PlatformName
        {
            get { return PlatformNames[(int)PlatformManager.Platform]; }
        }

        public static string PlatformShortName
        {
            get { return PlatformShortNames[(int)PlatformManager.Platform]; }
        }

        /// <summary>
        /// These device-class answers are constants and do not follow Platform.
        /// </summary>
        public static bool IsDesktop
        {
            get
            {
                return false;
            }
        }

        public static bool IsMobile
        {
            get
            {
                return true;
            }
        }

        public static bool IsConsole
        {
            get
            {
                return false;
            }
        }

        public static bool ShowQuitButton
        {
            get { return false; }
        }

        /// <summary>
        /// Fixed scale vectors for menu and interface elements, with z kept at 1.
        /// </summary>
        public static Vector3 MainMenuScale
        {
            get { return new Vector3(0.9f, 0.9f, 1); }
        }

        public static Vector3 LevelMenuScale
        {
            get { return new Vector3(0.7f, 0.7f, 1); }
        }

        public static Vector3 ButtonFullSizeScale
        {
            get { return new Vector3(0.48f, 0.48f, 1); }
        }

        public static Vector3 PauseButtonScale
        {
            get { return new Vector3(0.4f, 0.4f, 1); }
        }

        public static Vector2 PauseButtonMargin
        {
            get { return new Vector2(0f, 4f); }
        }

        public static Vector3 TrackerScale
        {
            get { return new Vector3(0.74f, 0.74f, 1); }
        }

        public static Vector3 TrackerZenScale
        {
            get { return new Vector3(0.8f, 0.8f, 1); }
        }

        /// <summary>
        /// Set after the full-screen toggle is done, so later calls skip it while full screen stays
        /// on.
        /// </summary>
        public static bool OSX_RetinaFixDone = false;
        /// <summary>
        /// Must run as a coroutine. When full screen is on and the last entry of Screen.resolutions
        /// is wider than 2048, it switches full screen off and back on, yielding a frame after each
        /// change. Being out of full screen clears the flag when it is called, so a later call in
        /// full screen toggles again.
        /// </summary>
        public static IEnumerator OSX_RetinaFix()
        {
            if (Screen.fullScreen && !OSX_RetinaFixDone) {
                Resolution[] resolutions = Screen.resolutions;
                if (resolutions.Length > 0 && resolutions[resolutions.Length-1].width > 2048) {
                    //Assume we are on a retina-dipslay Mac!
                    Screen.fullScreen = false;
                    // Each yield waits one frame so each mode change applies before the next.
                    yield return null;
                    Screen.fullScreen = true;
                    yield return null;
                    OSX_RetinaFixDone = true;
                }
            } else if (!Screen.fullScreen && OSX_RetinaFixDone) {
                OSX_RetinaFixDone = false;
            }
        }
    }
}
