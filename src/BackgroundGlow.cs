using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class BackgroundGlow : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    
	}

    /// <summary>
    /// Sync has an empty body, so calling it has no effect.
    /// </summary>
    public void Sync()
    {
    }
}
