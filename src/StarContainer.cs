/*
 * Holds the zen, quick and smart stars and a background burst, which Display starts with fixed
 * arguments 0.6 and 0.01.
 */
using Torvavan;
using Assets.Torvavan.Seldelio;
using UnityEngine;
using Torvavan.Animators;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

public class StarContainer : MonoBehaviour
{

	public Star	StarZen;
	public Star	StarQuick;
	public Star	StarSmart;

	public BackgroundBurst Background;
	
	public void Display(
		bool quick,
		bool smart)
	{
		Background.Display(0.6f, 0.01f);
	}
	

}
