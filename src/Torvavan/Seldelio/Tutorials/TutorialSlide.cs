/*
 * Base for tutorial slides: subclasses define how their content is displayed and hidden.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Tutorials.Elements;

namespace Torvavan.Seldelio.Tutorials
{
	public abstract class TutorialSlide : MonoBehaviour {
		
		public abstract void Display();
        public abstract void Hide();
	}
}
