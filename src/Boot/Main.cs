using System;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The start: registers the scene and prefab builders with the engine stand-in, opens the first
	/// scene (or the one named on the command line) and runs the typed commands from standard input.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			Engine.LoadScene(args.Length > 0 ? args[0] : "main_menu");
			Engine.Run(Console.In);
		}
	}
}
