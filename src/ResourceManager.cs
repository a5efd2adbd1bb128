/*
 * Holds shared visual constants and static asset helpers. Instance fields hold inspector-assigned
 * sprites. Static fields hold per-episode colour sets, UI colours, hover and selection scales, and
 * piece colours. The static methods read previews and level files from Resources, map sprite names
 * to array slots, and write objects to .bytes files under Assets/Resources, either as text or with
 * BinaryFormatter.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Torvavan.Seldelio.Models;
using UnityEngine;
using Torvavan.Seldelio;
using Object = UnityEngine.Object;

// This class loads and holds all of the images
// And loads all of the level preferences

public class ResourceManager : MonoBehaviour
{
    public Sprite StarFull;
    public Sprite StarEmpty;
    public Sprite AxisSprite;
    public Sprite AxisSpriteShadow;

    public Sprite[] EpisodeSprites = new Sprite[4];

    public Sprite[] NumberSprites = new Sprite[12];
    public Sprite[] ColorBlindSprites = new Sprite[13];

	//light blue, sea green, yellow, orange
	public static Color[] EpisodeColors = new Color[]
	{
		new Color(0.098f, 0.824f, 0.886f),
		new Color(0.47059f, 0.63529f, 0.11765f),
		new Color(0.90196f, 0.6902f, 0.12549f),
		new Color(0.898f, 0.353f, 0.141f),
		new Color(0.067f, 0.576f, 0.62f),
		new Color(0.18824f, 0.36078f, 0.047059f),
		new Color(0.68235f, 0.42745f, 0.05098f),
		new Color(0.627f, 0.247f, 0.098f)

	};

	/// <summary>
	/// Same order as EpisodeColors, in lighter tints.
	/// </summary>
	public static Color[] EpisodeOverColors = new Color[]
	{
		new Color(0.459f, 0.894f, 0.933f),
		new Color(0.76471f, 0.8549f, 0.34118f),
		new Color(0.96078f, 0.87843f, 0.34902f),
		new Color(0.937f, 0.612f, 0.486f),
		new Color(0.28235f, 0.83137f, 0.85098f),
		new Color(0.42745f, 0.63137f, 0.2549f),
		new Color(0.87059f, 0.7098f, 0.2549f),
		new Color(0.85098f, 0.4902f, 0.31373f)

	};
	
	/// <summary>
	/// Darker tints in the same order; the first four entries are the same colours as EpisodeColors
	/// entries 4 to 7.
	/// </summary>
	public static Color[] EpisodeDownColors = new Color[]
	{
		new Color(0.067f, 0.576f, 0.62f),
		new Color(0.18824f, 0.36078f, 0.047059f),
		new Color(0.68235f, 0.42745f, 0.05098f),
		new Color(0.627f, 0.247f, 0.098f),
		new Color(0.023529f, 0.28627f, 0.34118f),
		new Color(0.07451f, 0.1451f, 0.019608f),
		new Color(0.41569f, 0.16863f, 0.019608f),
		new Color(0.34902f, 0.098039f, 0.039216f)
	};

	public static Color LightBlue = new Color (0.5529f, 0.5608f, 0.698f); //#8d8fb2
	public static Color LighterBlue = new Color(0.6902f, 0.698f, 0.8314f); //#b0b2d4
	public static Color BackgroundBlue = new Color(0.169f, 0.173f, 0.251f); //#2b2c40
	public static Color DarkBackgroundBlue = new Color(0.1094f, 0.1119f, 0.1617f);
    /// <summary>
    /// 204/255 gives about 0.8 on each channel, a light grey.
    /// </summary>
    public static Color GreyBorder = new Color(204 / 255f, 204 / 255f, 204 / 255f);
	/// <summary>
	/// Shadow and piece scales grow from Normal to Hover to Selected, e.g. pieces go 1 → 1.04 →
	/// 1.08. Hex sprites have only Normal and Hover, and z stays 1 throughout.
	/// </summary>
	public static Vector3 ShadowNormalScale = new Vector3(0.245f, 0.245f, 1);
	public static Vector3 ShadowHoverScale = new Vector3(0.25f, 0.25f, 1);
	public static Vector3 ShadowSelectedScale = new Vector3(0.274f, 0.274f, 1);
	public static Vector3 PieceNormalScale = new Vector3(1f, 1f, 1);
	public static Vector3 PieceHoverScale = new Vector3(1.04f, 1.04f, 1);
	public static Vector3 PieceSelectedScale = new Vector3(1.08f, 1.08f, 1f);
	public static Vector3 HexSpriteNormalScale = new Vector3(0.21f, 0.21f, 1f);
	public static Vector3 HexSpriteHoverScale = new Vector3(0.2348f, 0.2348f, 1f);



	/// <summary>
	/// Index 0 is black and indices 1 to 7 are distinct colours. Indices 8 to 12 reuse black, red,
	/// yellow, black and blue.
	/// </summary>
	public static Color[] PieceColors = new Color[]
	{
		Color.black, // default
        new Color(239/255f, 24/255f, 30/255f), //red
        new Color(254/255f, 218/255f, 0/255f), // yellow
        new Color(255/255f, 140/255f, 35/255f), // orange
        new Color(0/255f, 84/255f, 170/255f), // blue
        new Color(164/255f, 0/255f, 165/255f), // magenta
        new Color(104/255f, 181/255f, 0/255f), // green
        new Color(84/255f, 78/255f, 75/255f), // gray
            
        Color.black, // default
        new Color(239/255f, 24/255f, 30/255f), //red
        new Color(254/255f, 218/255f, 0/255f), // yellow
        Color.black, // default
        new Color(0/255f, 84/255f, 170/255f), // blue
    };

    public static bool FileExists(string fileName)
    {
        return File.Exists(fileName);
    }

    public static void WriteToAsset(object objectToSave, string fileName, bool text = false)
    {
        // A relative path, resolved against the process working directory.
        var path = string.Format("Assets/Resources/{0}.bytes", fileName);

        var mode = FileMode.Create;

        if (File.Exists(path))
        {
            // An existing file is truncated and rewritten; a missing one is created.
            mode = FileMode.Truncate;
        }
            
        using (var file = File.Open(path, mode))
        {
            if (text)
            {
                // Text mode requires objectToSave to be a string, or the cast throws. Closing the
                // writer flushes the text before the using block disposes the file.
                StreamWriter sw = new StreamWriter(file);
                sw.Write((string)objectToSave);
                sw.Close();
            }
            else
            {
                // Binary mode needs a serializable object graph, or BinaryFormatter throws
                // SerializationException.
                var formatter = new BinaryFormatter();
                formatter.Serialize(file, objectToSave);
            }
        }
    }
    
    public static Sprite[] GetEpisodePreviews(int episodeIndex)
    {
        var i = 0;
        var previews = new Sprite[12];
        // The folder number is 1-based: episodeIndex 0 reads Levels/e1previews.
        var assets = Resources.LoadAll<Sprite>(string.Format("Levels/e{0}previews", episodeIndex + 1));

        if (assets == null)
        { 
            return previews;
        }
            
        foreach (var sprite in assets)
        {
            // The characters after the first seven are a 1-based level number, so a suffix of "03"
            // fills slot 2. A non-numeric suffix throws FormatException, and a number above 12
            // throws IndexOutOfRangeException.
            var s = int.Parse(sprite.name.Substring(7)) - 1;
            previews[s] = sprite;
            i++;
        }

        return previews;
    }
    
    public static Sprite[,] GetLevelPreviews()
    {
        Sprite[,] texs = new Sprite[4, 12];
        // Loads every sprite under Levels/Thumb/ into a 4 by 12 grid; unmatched cells stay null.
        var assets = Resources.LoadAll("Levels/Thumb/", typeof(Sprite));

        if (assets == null)
        {
            return texs;
        }

        var i = 0;
            
        foreach (var tex in assets)
        {
            // Name digits 1–2 give the episode and digits 3–4 the level, both 1-based, so "0305"
            // lands in cell [2, 4].
            var e = int.Parse(tex.name.Substring(0, 2)) - 1;
            var l = int.Parse(tex.name.Substring(2, 2)) - 1;
            texs[e, l] = (Sprite)tex;
            i++;
        }
        return texs;
    }
    
    public static object ReadFromAsset(string name, bool text = false)
    {
        var file = (TextAsset)Resources.Load(name, typeof(TextAsset));

        // A missing asset leaves file null, and reading .text then throws NullReferenceException.
        return file.text;
    }
    
    public static BoardSetup LoadLevelFile(string levelName)
    {
		// Resources paths omit the file extension, so ".json" here is part of the asset's own
		// name.
		var boardString = (string)ReadFromAsset(string.Format("Levels/{0}.json", levelName), true);

		return BoardSetup.FromJSON(boardString);
    }
}
