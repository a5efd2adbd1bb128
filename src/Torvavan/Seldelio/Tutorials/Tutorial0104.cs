/*
 * Tutorial slide that anchors its element to the quick controller's widget mover on Display and
 * passes Hide on to the element.
 */
using UnityEngine;
using Torvavan.Hex;
using Torvavan.Seldelio.Tutorials.Elements;

namespace Torvavan.Seldelio.Tutorials
{
    public class Tutorial0104 : TutorialSlide
    {

        public GameObject AnchorObject;
        public TutorialElement Element;

        public override void Display()
        {
            AnchorObject = Get.GM().InterfaceManager.SuperController.QuickController.WidgetMover.gameObject;
            Element.Position(AnchorObject);
            // The element is only shown while the game is in the Playing state; positioning
            // happens regardless.
            if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.Playing)
            {
                Element.Display();
            }
        }

        public override void Hide()
        {
            Element.Hide();
        }
    }
}
