/*
 * A click-test behaviour: a left click finds the "message_box" object and shows a fixed message
 * through its MessageBox.
 */
using UnityEngine;

public class TestClickShowMessage : MenuClickBehaviour
{
    public override void OnLeftClick()
    {
        GameObject o = GameObject.Find("message_box");
        MessageBox m = o.GetComponent<MessageBox>();

        // The object must exist and carry a MessageBox, or the lines above fail with a null
        // reference.
        m.Show("Bacon is GOOD!", 4);

    }
    public override void OnMiddleClick()
    {
        
    }
    public override void OnRightClick()
    {

    }
}
