/*
 * Represents one level entry on a selection screen. LoadButton stores the episode and level
 * indices, builds a LevelScore, puts a thumbnail on a sibling icon mesh and picks lit or unlit
 * star tiles from the score's flags. Each OnGUI pass then projects the object's position to the
 * screen and draws the two-digit level number above it and three stars below it.
 */
using System;
using UnityEngine;
using Torvavan;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;
using Object = UnityEngine.Object;

public class LevelButton : MonoBehaviour
{
    public int EpisodeIndex;
    public string LevelName = string.Empty;
    public int LevelIndex;

	public GameObject icon;
    public GUIStyle style;
    public LevelScore LevelScore;

    private void Start()
    {

    }

	private void Update()
	{
		
	}

	public Texture guiStarTexture;
	private Rect guiStarPos_1;
	private Rect guiStarPos_2;
	private Rect guiStarPos_3;
	/// <summary>
	/// These are normalized coordinates into the stars texture. The unlit tile is its upper half (y
	/// from 0.5) and the lit tile its lower half (y from 0), because texture y grows upward.
	/// </summary>
	private Rect guiNoStarTexCoords =  new Rect(0, 0.5f, 1, 0.5f);
	private Rect guiStarTexCoords =  new Rect(0, 0, 1, 0.5f);
	private Rect guiTextPos;
	/// <summary>
	/// Per-star tile choice, set by LoadButton and reused on every OnGUI call.
	/// </summary>
	private Rect star1, star2, star3;

	public string guiText;
	
	private void OnGUI()
	{
		if (guiStarTexture == null)
		{
			guiStarTexture = (Texture)Resources.Load("Textures/stars", typeof(Texture));
		}
		
        if (guiText == null)
        {
            // Rebuilt from LevelIndex whenever LoadButton clears it; LevelIndex 4 gives "05".
            guiText = string.Format("{0:00}", (LevelIndex + 1));
        }
        // Anchor points 50 world units above and below the button. Screen points have y growing
        // upward, so the rects below use Screen.height - y for GUI space.
        Vector3 textPos = Get.Camera().WorldToScreenPoint(transform.position + new Vector3(0, 50, 0));
        Vector3 pos = Get.Camera().WorldToScreenPoint(transform.position - new Vector3(0, 50, 0));
		// A 100x20 label centred on the upper point, with its bottom edge on that point.
		guiTextPos = new Rect(textPos.x - 50, Screen.height - (textPos.y + 20), 100, 20);
        GUI.Label(guiTextPos, guiText, style);

		// Three 24-pixel stars 26 pixels apart, with left edges at x-38, x-12 and x+14. The middle
		// star is centred on the lower point, and all tops sit 4 pixels below it.
		guiStarPos_1 = new Rect(pos.x - 12 - 26, Screen.height - pos.y + 4, 24, 24);
		guiStarPos_2 = new Rect(pos.x - 12, Screen.height - pos.y + 4, 24, 24);
		guiStarPos_3 = new Rect(pos.x - 12 + 26, Screen.height - pos.y + 4, 24, 24);

		GUI.DrawTextureWithTexCoords(guiStarPos_1, guiStarTexture, star1, true);
		GUI.DrawTextureWithTexCoords(guiStarPos_2, guiStarTexture, star2, true);
		GUI.DrawTextureWithTexCoords(guiStarPos_3, guiStarTexture, star3, true);
    }

    public void FindIcon()
    {
        if (icon == null)
        {
            // Finds the sibling named after the 1-based level, e.g. LevelIndex 0 gives
            // btn_lvl_icon_01. If there is no such sibling, reading .gameObject on the null result
            // throws.
            icon = transform.parent.FindChild(string.Format("btn_lvl_icon_{0:00}", (LevelIndex + 1))).gameObject;
        }
    }

	public void LoadButton(int episodeIndex, int levelIndex, string levelName)
    {
        EpisodeIndex = episodeIndex;
        guiText = null;
        LevelIndex = levelIndex;
        // Must be set before LoadLevelImage, which builds the thumbnail path from it.
        LevelName = levelName;
        LevelScore = new LevelScore(episodeIndex, levelIndex);
        LoadLevelImage();
		// Each slot tests one flag bit: Quick lights the first star, Smart the second and Zen the
		// third.
		if ((LevelScore.Stars & Stars.Quick) > 0)
			star1 = guiStarTexCoords;
		else
			star1 = guiNoStarTexCoords;
		if ((LevelScore.Stars & Stars.Smart) > 0)
			star2 = guiStarTexCoords;
		else
			star2 = guiNoStarTexCoords;
		if ((LevelScore.Stars & Stars.Zen) > 0)
			star3 = guiStarTexCoords;
		else
			star3 = guiNoStarTexCoords;
    }
    
    private void LoadLevelImage()
    {
        string path = string.Format("Levels/Thumb/{0}", LevelName);
		// The thumbnail is stored as image bytes in a TextAsset. When it is absent, the icon keeps
		// its current texture.
		TextAsset file = (TextAsset)Resources.Load(path, typeof(TextAsset));
        if (file != null)
        {
            Texture2D texture = new Texture2D(128, 96);
            texture.LoadImage(file.bytes);
            FindIcon();
			// Reading .material gives this renderer its own material instance, so the texture,
			// scale and offset affect only this icon.
			icon.GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
			icon.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(0.8659091f, 1));
			icon.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.066f, 0));
        }
    }
}
