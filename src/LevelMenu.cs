/*
 * Fills an episode's level menu from an array of ClickLevel buttons. LoadLevelMenu is a coroutine
 * that loads one button per frame and adds up the stars earned across all buttons. It then records
 * the episode and calls PopIn, which staggers each button's entry and sets State to AllStars while
 * the button's index does not exceed that total. DropOut sends buttons out and can single one out
 * for a bounce first.
 */
using UnityEngine;
using System.Collections;

using Assets.Torvavan.Seldelio;
using Torvavan.Animators;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

public class LevelMenu : MonoBehaviour {

	public ClickLevel[] LevelButtonList;
	public int LoadedEpisode;
	public int TotalStars;
	public bool IsAnimating;
	public int MoveBuffer;
	public AnchorContainer _anchorContainer;

    public AnchorContainer AnchorContainer {
        get
        {
            if (this._anchorContainer == null)
            {
                this._anchorContainer = GetComponent<AnchorContainer>();
            }
            return this._anchorContainer;
        }
    }

	void Awake() {
		// The menu scale is taken from PlatformManager in Awake.
		this.transform.localScale = PlatformManager.LevelMenuScale;
	}

	public IEnumerator LoadLevelMenu(int episodeIndex, bool right = false) {
		for (int i = 0; i < this.LevelButtonList.Length; ++i) {
			string levelName = Get.Levels[episodeIndex, i];
			this.LevelButtonList[i].LoadButton(episodeIndex, i, levelName);
			// Yielding after each button spreads the loading across frames, one button per frame.
			yield return null;
		}
		// The total is reset before counting. Each level adds one for each of its First, Second
		// and Third flags, so it contributes at most three.
		TotalStars = 0;
		for (int i = 0; i < this.LevelButtonList.Length; ++i) {
			if ((this.LevelButtonList[i].LevelScore.Stars & Stars.First) > 0) {
				++TotalStars;
			}
			if ((this.LevelButtonList[i].LevelScore.Stars & Stars.Second) > 0) {
				++TotalStars;
			}
			if ((this.LevelButtonList[i].LevelScore.Stars & Stars.Third) > 0) {
				++TotalStars;
			}
		}
		LoadedEpisode = episodeIndex;
		PopIn();
	}

	public void PopIn() {
		float delay = 0;
		Vector3 yOffset = new Vector3(0.0f, 3.0f, 0.0f);
		for (int i = 0; i < LevelButtonList.Length; ++i) {
			// Delay grows 0.05 per index, so the button at index 9 waits 0.45.
			delay = i * 0.05f;
            // With 0 stars only index 0 passes, and with 4 stars indices 0 to 4 pass. Passing
            // buttons start 3 units above their anchored position and the rest start 3 units below
            // it.
            if (i <= this.TotalStars || Globals.UnlockAllLevels)
    		{
    			LevelButtonList[i].State = ClickLevel.LevelButtonState.AllStars;
    			LevelButtonList[i].transform.position = LevelButtonList[i].AnchorSized.GetReposition() + yOffset;
    		} else {
    			LevelButtonList[i].transform.position = LevelButtonList[i].AnchorSized.GetReposition() - yOffset;
    		}
			LevelButtonList[i].PopIn(delay);
		}
	}

	public void DropOut(int bounceIndex = -1) {
		for (int i = 0; i < LevelButtonList.Length; ++i) {
			// The default bounceIndex of -1 matches no index, so every button drops out.
			if (i == bounceIndex) { continue; }
			LevelButtonList[i].DropOut(0.0f);
		}
		if (bounceIndex > -1) {
			// The chosen button's three stars shrink toward zero scale over 0.3 and pass their
			// Hide as the callback. The button itself grows to 1.2 over 0.6 and then runs
			// QuickDropOut.
			LevelButtonList[bounceIndex].StarZen.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1f), Easings.RunningStart2, LevelButtonList[bounceIndex].StarZen.Hide);
			LevelButtonList[bounceIndex].StarQuick.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1f), Easings.RunningStart2, 0.1f, LevelButtonList[bounceIndex].StarQuick.Hide);
			LevelButtonList[bounceIndex].StarSmart.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1f), Easings.RunningStart2, 0.2f, LevelButtonList[bounceIndex].StarSmart.Hide);
			LevelButtonList[bounceIndex].ScaleAnimator.Play(0.6f, new Vector3(1.2f, 1.2f, 1.2f), Easings.OutQuintic, LevelButtonList[bounceIndex].QuickDropOut);
		}
	}
}
