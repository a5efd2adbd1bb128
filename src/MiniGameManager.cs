using UnityEngine;

/// <summary>
/// Component stub with no behaviour yet; Start runs once when the object becomes active.
/// </summary>
public class MiniGameManager : MonoBehaviour {

    public MiniGameManager() {
    }

    // Use this for initialization
    public void Start () {
	
	}
	
}
