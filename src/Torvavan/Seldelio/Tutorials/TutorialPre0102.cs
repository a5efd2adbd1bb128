/*
 * Tutorial slide that anchors its element to the star of the zen controller's star frame and shows
 * it.
 */
using UnityEngine;
using Torvavan.Hex;
using Torvavan.Seldelio.Tutorials.Elements;

namespace Torvavan.Seldelio.Tutorials
{
	public class TutorialPre0102 : TutorialSlide {

        public GameObject AnchorObject;
        public TutorialElement Element;
		
        public override void Display()
        {
            AnchorObject = Get.GM().InterfaceManager.SuperController.ZenController.StarFrameController.Star.gameObject;
            Element.Position(AnchorObject);
       
            // Unlike the numbered slides, there is no game-state check here, so the element shows
            // in any state.
            Element.Display();
        }

        public override void Hide()
        {
            Element.Hide();
        }
    }
}
