/*
 * Loads tutorial slide prefabs for a level and shows or hides them at the pre-game, in-game and
 * post-game stages. LoadTutorials has to run first: it instantiates whichever prefabs exist into
 * the slide fields, and the Display and Hide methods then act only on fields that hold a slide, so
 * a missing prefab just means no slide for that stage. In hard mode the quick and smart tutorials
 * are offered in turn, each until its Globals flag says it is solved.
 */
using UnityEngine;
using Torvavan.Seldelio.Tutorials;
using Assets.Torvavan.Seldelio;

public class TutorialManager : MonoBehaviour {

	public TutorialSlide PreGameSlide;
	public TutorialSlide PreGameSlideTwo;
	public TutorialSlide InGameSlide;
	public TutorialSlide InGameSlideTwo;
	public TutorialSlide PostGameSlide;

	public TutorialManager() {
	}
		
	/// <summary>
	/// Slides are instantiated at this object's position and rotation. Fields are only ever
	/// assigned, never cleared, so a second call keeps earlier slides wherever no new prefab is
	/// found.
	/// </summary>
	public void LoadTutorials(int episode, int level) {

		if (Globals.IsHardMode) {

			// At most one hard-mode pair loads: the quick one while unsolved, otherwise the smart
			// one into the Two fields; once both are solved nothing loads.
			if (!Globals.IsQuickTutorialSolved) {
				Object resourceObjectPreGameSlide = Resources.Load("Prefabs/Tutorials/PTutorialQuickPre");
				if (resourceObjectPreGameSlide != null) {
					PreGameSlide = ((GameObject) Instantiate(resourceObjectPreGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
				}
				Object resourceObjectInGameSlide = Resources.Load("Prefabs/Tutorials/PTutorialQuick");
				if (resourceObjectInGameSlide != null) {
					InGameSlide = ((GameObject) Instantiate(resourceObjectInGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
				}
			} else if (!Globals.IsSmartTutorialSolved) {
				Object resourceObjectPreGameSlide = Resources.Load("Prefabs/Tutorials/PTutorialSmartPre");
				if (resourceObjectPreGameSlide != null) {
					PreGameSlideTwo = ((GameObject) Instantiate(resourceObjectPreGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
				}
				Object resourceObjectInGameSlide = Resources.Load("Prefabs/Tutorials/PTutorialSmart");
				if (resourceObjectInGameSlide != null) {
					InGameSlideTwo = ((GameObject) Instantiate(resourceObjectInGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
				}
			}

		} else {

			// Episode and level are zero-padded to two digits, so episode 1 level 3 loads
			// Prefabs/Tutorials/PTutorialPre0103.
			Object resourceObjectPreGameSlide = Resources.Load(string.Format("Prefabs/Tutorials/PTutorialPre{0:00}{1:00}", episode, level));
			if (resourceObjectPreGameSlide != null) {
				PreGameSlide = ((GameObject) Instantiate(resourceObjectPreGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
			}
		
			Object resourceObjectInGameSlide = Resources.Load(string.Format("Prefabs/Tutorials/PTutorial{0:00}{1:00}", episode, level));
			if (resourceObjectInGameSlide != null) {
				InGameSlide = ((GameObject) Instantiate(resourceObjectInGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
			}

			Object resourceObjectPostGameSlide = Resources.Load(string.Format("Prefabs/Tutorials/PTutorialPost{0:00}{1:00}", episode, level));
			if (resourceObjectPostGameSlide != null) {
				PostGameSlide = ((GameObject) Instantiate(resourceObjectPostGameSlide, transform.position, transform.rotation)).GetComponent<TutorialSlide>();
			}

		}

	}

	public void DisplayPreGame() {
		if (PreGameSlide != null) {
			PreGameSlide.Display();
		}
		if (PreGameSlideTwo != null) {
			PreGameSlideTwo.Display();
		}
	}

	public void DisplayInGame() {
		if (InGameSlide != null) {
			InGameSlide.Display();
		}
		if (InGameSlideTwo != null) {
			InGameSlideTwo.Display();
		}
	}

	/// <summary>
	/// There is no second post-game slide, since hard mode loads no post-game prefab.
	/// </summary>
	public void DisplayPostGame() {
		if (PostGameSlide != null) {
			PostGameSlide.Display();
		}
	}

	public void HidePreGame() {
		if (PreGameSlide != null) {
			PreGameSlide.Hide();
		}
		if (PreGameSlideTwo != null) {
			PreGameSlideTwo.Hide();
		}
	}

	public void HideInGame() {
		if (InGameSlide != null) {
			InGameSlide.Hide();
		}
		if (InGameSlideTwo != null) {
			InGameSlideTwo.Hide();
		}
	}

	public void HidePostGame() {
		if (PostGameSlide != null) {
			PostGameSlide.Hide();
		}
	}

}
