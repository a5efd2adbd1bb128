/*
 * Scrolls this renderer's main texture offset over time while IsAnimating is true.
 */
using UnityEngine;

public class FogMover : MonoBehaviour
{
    public Vector2 Speed = new Vector2(0.008f, 0.016f);
    private Vector2 addVector2 = Vector2.zero;

    public bool IsAnimating;

    void Update()
    {
        if (IsAnimating)
        {
            // The offset keeps growing, at Speed texture units per second.
            addVector2.x += Time.deltaTime*Speed.x;
            addVector2.y += Time.deltaTime*Speed.y;
            GetComponent<Renderer>().material.mainTextureOffset = addVector2;
       }
    }
}
