/*
 * Holds settings for a hex grid: counts, square radius, spacing, prefab and a 2D object array. It
 * also holds two static tables of six coordinate offsets, one for even parity and one for odd.
 */
using UnityEngine;

public class HexGrid : MonoBehaviour {

    private const float OMEGA = 0.8660254f;
    private const float HEIGHT_RATIO = 1.7320508f;
    private const int Z_DIFF = -100;

    /// <summary>
    /// Both tables share (0,1) and (0,-1) and differ in the other four entries, so callers must
    /// pick the table that matches their parity.
    /// </summary>
    public static Torvavan.Hex.XY[] COORDS_EVEN = new Torvavan.Hex.XY[]{
        new Torvavan.Hex.XY(0, 1), new Torvavan.Hex.XY(1, 0),   new Torvavan.Hex.XY(1, -1), 
        new Torvavan.Hex.XY(0, -1), new Torvavan.Hex.XY(-1, -1), new Torvavan.Hex.XY(-1, 0)
    };

    public static Torvavan.Hex.XY[] COORDS_ODD = new Torvavan.Hex.XY[]{
        new Torvavan.Hex.XY(0, 1), new Torvavan.Hex.XY(1, 1),   new Torvavan.Hex.XY(1, 0), 
        new Torvavan.Hex.XY(0, -1), new Torvavan.Hex.XY(-1, 0), new Torvavan.Hex.XY(-1, 1)
    };

    public GameObject[,] objects;
    public GameObject prefabHexSquare;
    public int x_count = 5;
    public int y_count = 5;
    public int square_radius = 34;
    public int spacing = 1; 

}
