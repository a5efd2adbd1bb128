/*
 * Base for tutorial overlays that anchor to an object and show or hide.
 */
using UnityEngine;

namespace Torvavan.Seldelio.Tutorials.Elements
{
    public abstract class TutorialElement : MonoBehaviour
    {
        public abstract void Position(GameObject obj);

        public abstract void Display();

        public abstract void Hide();
    }
}
