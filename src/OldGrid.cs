/*
 * Builds a grid of prefab copies on start, placing them row by row from this object's position and
 * parenting each one to it so the grid moves with it.
 */
using UnityEngine;
using System;

public class OldGrid : MonoBehaviour {

    private const int Z_DIFF = -100;
    public GameObject[,] objects;
    public GameObject prefab_square;
    public int x_count = 5;
    public int y_count = 5;
    public int square_size = 64;
    public int spacing = 1;
    
	// Use this for initialization
	void Start ()
    {
        objects = new GameObject[x_count, y_count];
        for (int y = 0; y < y_count; y++)
        {
            for (int x = 0; x < x_count; x++)
            {
                // With square_size 64 and spacing 1, square (2,3) lands 130 right and 195 up from
                // this object, at its z minus 100.
                objects[x, y] = (GameObject) Instantiate(prefab_square,
                    new Vector3(x * (square_size + spacing) + transform.position.x,
                        y * (square_size + spacing) + transform.position.y,
                        transform.position.z + Z_DIFF),
                    Quaternion.identity);
                objects[x, y].transform.parent = transform;
                objects[x, y].name =
                String.Format("square_x{0}_y{1}", x, y);
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
