/*
 * Applies the platform's main-menu scale to this object in Awake.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;

public class MainMenuScaler : MonoBehaviour {
	
	void Awake () {
        gameObject.transform.localScale = PlatformManager.MainMenuScale;
	}
}
