/*
 * Fills and reveals three star badges for a level. Display writes the quick goal as minutes and
 * seconds and the smart goal as a plain number, and marks each star full or empty from its flag.
 * It then pops each star to scale 1 with a Bounce ease.
 */
using UnityEngine;
using Torvavan.Animators;

public class PreScrambleStarContainer : MonoBehaviour {
	public PreScrambleStar Quick;
	public PreScrambleStar Zen;
	public PreScrambleStar Smart;

	private ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator
	{
		get
		{
			return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>());
		}
	}

	public void Display(bool zen, bool quick, bool smart, int quickGoal, int smartGoal)
	{
		// quickGoal is in seconds, so 125 gives "2:05".
		int minutes = quickGoal / 60;
		int seconds = quickGoal % 60;
		Quick.Text.text = string.Format("{0}:{1:00}", minutes, seconds);
		if (quick)
		{
			Quick.SetFull();
		}
		else
		{
			Quick.SetEmpty();
		}
		if (zen)
		{
			Zen.SetFull();
		}
		else
		{
			Zen.SetEmpty();
		}

		Smart.Text.text = string.Format("{0}", smartGoal);

		if (smart)
		{
			Smart.SetFull();
		}
		else
		{
			Smart.SetEmpty();
		}
		
		// Each star uses its own ScaleAnimator; the final arguments 0.1, 0.2 and 0.3 stagger Zen,
		// Smart, then Quick.
		Zen.ScaleAnimator.Play(0.4f, new Vector3(1f, 1f, 1f), new Easing(Easings.Bounce), 0.1f);
		Smart.ScaleAnimator.Play(0.4f, new Vector3(1f, 1f, 1f), new Easing(Easings.Bounce), 0.2f);
		Quick.ScaleAnimator.Play(0.4f, new Vector3(1f, 1f, 1f), new Easing(Easings.Bounce), 0.3f);
	}

	public void Hide()
	{
		Zen.Hide();
		Smart.Hide();
		Quick.Hide();
	}
}
