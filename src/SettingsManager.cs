/*
 * Packs option and progress flags from Globals into one PlayerPrefs integer with a version number,
 * unpacks them on load, and migrates old saves by recounting stars across levels.
 */
using UnityEngine;
using Assets.Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

public class SettingsManager : MonoBehaviour
{
	public static void SaveSettings()
	{
		// Bits: 1 music mute, 2 sound mute, 4 colour-blind, 8 hard mode, 16 quick tutorial, 32
		// smart tutorial; music mute plus colour-blind saves 5.
		int save = 0;
		
		if (Globals.IsMusicMute)
		{
			save |= 1;
		}
		
		if (Globals.IsSoundMute)
		{
			save |= 2;
		}
		
		if (Globals.IsColorBlindMode)
		{
			save |= 4;
		}
		
		if (Globals.IsHardModeUnlocked)
		{
			save |= 8;
		}
		
		if (Globals.IsQuickTutorialSolved)
		{
			save |= 16;
		}
		
		if (Globals.IsSmartTutorialSolved)
		{
			save |= 32;
		}
		
		PlayerPrefs.SetInt("sound_settings", save);
		
		PlayerPrefs.SetInt("settings_version", Globals.SettingsVersion);
	}
	
	public static void LoadSettings()
	{
		// A missing key reads as 0; the bit tests below only ever set flags to true, and the
		// tutorial bits count only alongside bit 8.
		int load = PlayerPrefs.GetInt("sound_settings");
		
		Globals.SettingsVersion = PlayerPrefs.GetInt("settings_version", 0);
		
		if ((load & 0x1) > 0)
		{
			Globals.IsMusicMute = true;
		}
		
		if ((load & 0x2) > 0)
		{
			Globals.IsSoundMute = true;
		}
		
		if ((load & 0x4) > 0)
		{
			Globals.IsColorBlindMode = true;
		}
		
		
		if ((load & 0x8) > 0)
		{
			Globals.IsHardModeUnlocked = true;
			
			if ((load & 0x10) > 0)
			{
				Globals.IsQuickTutorialSolved = true;
			}
			
			
			if ((load & 0x20) > 0)
			{
				Globals.IsSmartTutorialSolved = true;
			}
		}
		else if (Globals.SettingsVersion < 1 && Globals.Startup)
		{
			// Upgrade to version 1
			
			Globals.IsHardModeUnlocked = HardModeUnlockCheck();
			
			// Saves without bit 8 are recounted at startup when older than version 1; an unlock
			// marks both tutorials solved, and version 1 stays in memory until SaveSettings writes
			// it.
			if (Globals.IsHardModeUnlocked)
			{
				Globals.IsQuickTutorialSolved = true;
				Globals.IsSmartTutorialSolved = true;
			}
			
			Globals.SettingsVersion = 1;
		}
		
		LevelScore score = new LevelScore(0,0);
		
		if (score.Stars == 0)
		{
			Globals.ShowTutorials = true;
		}
		else
		{
			Globals.ShowTutorials = false;
		}
	}
	
	public static bool HardModeUnlockCheck()
	{
		int stars = 0;
	
		LevelScore score = null;
		
		// Counts zen, quick and smart stars over levels 0-3 by 0-11, returning true once the count
		// reaches 6, e.g. two fully starred levels.
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 12; j++)
			{
				score = new LevelScore(i, j);

				if (score.HasZen())
					++stars;
				
				if (score.HasQuick())
					++stars;
				
				if (score.HasSmart())
					++stars;
				
				if (stars > 5)
					return true;
			}
		}
		
		return false;
	}

}
