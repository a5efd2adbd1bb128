/*
 * Centres the fader at x and y 0, keeping z, and, once an episode index above -1 is set, tints its
 * material with that episode's colour.
 */
using UnityEngine;
using Torvavan.Animators;

public class GamePlayFader : Fader {
	// Use this for initialization
	void Awake () {
		this.transform.position = new Vector3(0, 0, this.transform.position.z);
		if(Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex > -1) {
			MainColor = ResourceManager.EpisodeColors[Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex];
			GetComponent<Renderer>().material.color = MainColor;
		}
	}
}
