/*
 * Names the menu screens and level loading, with _None as default.
 */
using Assets.Torvavan.Seldelio;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;

public enum MenuState {
	_None,
	MainMenu,
	SettingsMenu,
	EpisodeMenu,
	LevelMenu,
	LoadingLevel,
	AboutMenu
}
