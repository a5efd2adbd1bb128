/*
 * Opens the hard-mode unlock modal from an on-screen button. DoTest loads the prefab from
 * Resources, instantiates it, lays out its anchors and shows it, and does nothing if the prefab is
 * not found.
 */
using UnityEngine;


public class TestModal : MonoBehaviour
{
    public HardModeUnlockModal HardModeUnlockModal;

    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
    public void DoTest()
    {
        Object prefab = Resources.Load("Prefabs/PModalHardMode");
        if (prefab != null)
        {
            // Each press creates a new instance at z -10000 and replaces the stored reference.
            this.HardModeUnlockModal = ((GameObject)Instantiate(prefab, new Vector3(0,0,-10000), transform.rotation)).GetComponent<HardModeUnlockModal>();
            // Resizing comes before repositioning, so the positions use the new child sizes.
            this.HardModeUnlockModal.AnchorContainer.ResizeChildren();
            this.HardModeUnlockModal.AnchorContainer.Reposition();
            this.HardModeUnlockModal.Show();
        }
    }
#region OnGUI
    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 100, 40), "DoTest"))
        {
           DoTest();
        }        
    }
#endregion
}
