using UnityEngine;
using Torvavan.Animators;

/// <summary>
/// Start and Update are empty, so attaching this changes no behaviour.
/// </summary>
public class NewTutorials : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        
    }
	
    // Update is called once per frame
    void Update()
    {
        
    }
}
