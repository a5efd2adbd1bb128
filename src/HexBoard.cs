/*
 * A board component that requires a HexGrid on the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(HexGrid))]
public class HexBoard : MonoBehaviour{

    public HexBoard() {
    }

}
