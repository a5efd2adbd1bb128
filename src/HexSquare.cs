using UnityEngine;

/// <summary>
/// Unity adds a HexGridObject automatically when this component is attached.
/// </summary>
[RequireComponent (typeof (HexGridObject))]
public class HexSquare : MonoBehaviour {

    public HexSquare() {
    }

	// Use this for initialization
	void Start () {
	} 
	
	// Update is called once per frame
	void Update () {
	
	}
}
