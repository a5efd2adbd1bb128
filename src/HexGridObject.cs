using UnityEngine;

public class HexGridObject : MonoBehaviour {

    public Torvavan.Hex.XY coords = new Torvavan.Hex.XY(0, 0);
    

    public HexGridObject() {
    }

    
    /// <summary>
    /// Copies this object's coords onto the given object's HexGridObject; a missing component gives
    /// a null reference.
    /// </summary>
    void SyncCoords(GameObject gameObject) {
        HexGridObject dest_obj = (HexGridObject) gameObject.GetComponent("HexGridObject");
        dest_obj.coords = this.coords;
    }
    
    // Use this for initialization
    void Start () {
	}


	// Update is called once per frame
    void Update () {
    }
}
