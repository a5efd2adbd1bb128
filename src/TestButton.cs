/*
 * Immediate-mode debug GUI: after the L key is released it draws, on every OnGUI pass, a
 * 40-character text field and an Ok button near y 400.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestButton : MonoBehaviour
{
	bool getFileName = false;
	string muteText = "Mute";
	string levelName = string.Empty;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	 void OnGUI ()
    {
      if (getFileName == true) {
         levelName = GUI.TextField (new Rect (5, 400, 100, 25), levelName, 40);
         if(GUI.Button(new Rect (105, 400, 50, 24),"Ok"))
         {
         }
      } else if(Input.GetKeyUp(KeyCode.L))
         getFileName = true;
          
    }
}
