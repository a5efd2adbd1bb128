/*
 * Tutorial slide that points its element at the smart controller's star and shows the move goal
 * and failure threshold as two fading texts. The texts come from the current board setup's
 * MovesPar, and Hide fades the element and both texts out together.
 */
using UnityEngine;
using UnityEngine.UI;
using Torvavan.Animators;
using Torvavan.Hex;
using Torvavan.Seldelio.Tutorials.Elements;

namespace Torvavan.Seldelio.Tutorials
{
    public class TutorialPre0103 : TutorialSlide
    {

        public GameObject AnchorObject;
        public TutorialElement Element;

        public Text GoalText;
        public Text FailText;

        public override void Display()
        {
            AnchorObject = Get.GM().InterfaceManager.SuperController.SmartController.StarFrameController.Star.gameObject;
           
            // Without a current board setup the texts keep whatever they last held.
            if (Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup != null)
            {
                GoalText.text = string.Format("{0}", Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.MovesPar);
                // The failure text is one above par, so MovesPar 12 shows "12" and "13+".
                FailText.text = string.Format("{0}+", Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.MovesPar+1);
            }

            Element.Position(AnchorObject);

            Element.Display();

            // Alpha is forced to 0 first so each Display fades both texts in from transparent to
            // 0.8 over 0.4 s.
            GoalText.color = new Color(1f, 1f, 1f, 0f);
            GoalText.GetComponent<Torvavan.Animators.UiTextColorAnimator>().Play(0.4f, new Color(1f, 1f, 1f, 0.8f));
            FailText.color = new Color(1f, 1f, 1f, 0f);
            FailText.GetComponent<Torvavan.Animators.UiTextColorAnimator>().Play(0.4f, new Color(1f, 1f, 1f, 0.8f));
        }

        public override void Hide()
        {
            Element.Hide();
            // Only the colour is faded to alpha 0; the text content stays until the next Display.
            GoalText.GetComponent<Torvavan.Animators.UiTextColorAnimator>().Play(0.4f, new Color(1f, 1f, 1f, 0f));
            FailText.GetComponent<Torvavan.Animators.UiTextColorAnimator>().Play(0.4f, new Color(1f, 1f, 1f, 0f));
        }
    }
}
