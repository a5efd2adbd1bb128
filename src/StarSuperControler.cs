/*
 * Fans each phase out to the quick, smart and zen star controllers in that order, staggered by 0,
 * 0.2 and 0.4, and forwards pause and unpause to their trackers.
 */
using Torvavan;
using Assets.Torvavan.Seldelio;
using UnityEngine;
using Torvavan.Animators;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

public class StarSuperControler : MonoBehaviour
{
	public StarController ZenControler;
	public StarController QuickControler;
	public StarController SmartControler;

	public Star				StarZen;
	public Star				StarQuick;
	public Star				StarSmart;
	
	
	public BackgroundBurst	BackgroundBurst;
//
// PRE - SCRAMBLE  PRE - SCRAMBLE  PRE - SCRAMBLE  PRE - SCRAMBLE  PRE - SCRAMBLE  
//

	
	public void 							DisplayPreScramble(int quickGoal, int smartGoal, bool hasZen, bool hasQuick, bool hasSmart)
	{
		QuickControler.DisplayPreScrambleStar(quickGoal, hasQuick, 0);
		
		SmartControler.DisplayPreScrambleStar(smartGoal, hasSmart, 0.2f);
		
		// Zen gets goal 0 and appears last.
		ZenControler.DisplayPreScrambleStar(0, hasZen, 0.4f);
	}
	

	/// <summary>
	/// Must follow DisplayPreScramble, since InitWidget reads the StarIsFull flag each controller
	/// stored there.
	/// </summary>
	public void								InitWidgets()
	{
		QuickControler.InitWidget(0);
		SmartControler.InitWidget(0.2f);
		ZenControler.InitWidget(0.4f);
	}
	
//
// PAUSE ***************
//

	public void							PauseMode()
	{
		QuickControler.TrackerWidget.PauseMode();
		SmartControler.TrackerWidget.PauseMode();
		ZenControler.TrackerWidget.PauseMode();

	}
	
	public void							UnpauseMode()
	{
		QuickControler.TrackerWidget.UnpauseMode();
		SmartControler.TrackerWidget.UnpauseMode();
		ZenControler.TrackerWidget.UnpauseMode();

	}

//
// WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  WIN  
//
	
	public void							WinMode()
	{
		// Quick goes first through the parameterless overload, which passes a delay of 0.
		QuickControler.WinMode();
		SmartControler.WinMode(0.2f);
		ZenControler.WinMode(0.4f);
	}

	public void							DisplayStars(bool quick, bool smart)
	{
		// Only starts the background burst with arguments 0.6 and 0.01.
		this.BackgroundBurst.Display(0.6f, 0.01f);
	}
	
	

}
