/*
 * Tutorial slide that points its element at the quick controller's star and shows the time goal
 * and failure threshold as minutes:seconds texts. Values come from the current board setup's
 * TimePar; Hide fades the element and both texts out together.
 */
using UnityEngine;
using UnityEngine.UI;
using Torvavan.Animators;
using Torvavan.Hex;
using Torvavan.Seldelio.Tutorials.Elements;

namespace Torvavan.Seldelio.Tutorials
{
    public class TutorialPre0104 : TutorialSlide
    {

        public GameObject AnchorObject;
        public TutorialElement Element;

        public Text GoalText;
        public Text FailText;

        public override void Display()
        {
            AnchorObject = Get.GM().InterfaceManager.SuperController.QuickController.StarFrameController.Star.gameObject;

            // Without a current board setup the texts keep whatever they last held.
            if (Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup != null)
            {
                var tp = Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.TimePar;
                // The failure threshold is one second past par.
                var tpf = tp + 1;

                // For an integer TimePar of 90, m is 1 and s 30, giving "1:30"; tpf 91 gives
                // "1:31+". The {1:00} format pads seconds, so 65 shows "1:05".
                var m = tp / 60;
                var s = tp % 60;

                var mf = tpf / 60;
                var sf = tpf % 60;

                GoalText.text = string.Format("{0}:{1:00}", m, s);
                FailText.text = string.Format("{0}:{1:00}+", mf, sf);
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
