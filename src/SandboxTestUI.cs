/*
 * Draws a test button on the immediate-mode GUI. Each click loads the modal canvas prefab from
 * Resources, instantiates it, lays out its anchored children and shows it.
 */
using UnityEngine;


public class SandboxTestUI : MonoBehaviour {

    public SandboxTestUI() {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnGUI() {
        if (GUI.Button(new Rect(10, 10, 100, 30), "Test Modal")) {
            Object modalCanvas = Resources.Load("Prefabs/PModalCanvas");
            // Resources.Load returns null when no asset exists at that path, and then the click
            // does nothing.
            if (modalCanvas != null) {
                GameObject instance = (GameObject)Instantiate(modalCanvas, 
                                                              new Vector3(0, 0, -10000), 
                                                              this.transform.rotation);
                ResetModal modal = instance.GetComponent<ResetModal>();
                modal.AnchorContainer.ResizeChildren();
                modal.AnchorContainer.Reposition();

                modal.Show();
            }
        }
    }
}
