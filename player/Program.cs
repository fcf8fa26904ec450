// The host's part: builds a scene, runs its frames, shows the screen as text and takes typed input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Any first argument other than sample, or none at all, builds the app scene.
		var root = args.Length > 0 && args[0] == "sample" ? Scenes.BuildSample() : Scenes.BuildApp();
		// The builders return the root inactive, and activating it here is what lets its scripts
		// receive Awake.
		root.SetActive(true);
		// One frame runs before the first print, so Start has run when the screen is first shown.
		Host.RunFrame();
		var buttons = ConsoleScreen.Show(root, Console.Out);
		Console.WriteLine("Commands: a button's number, type TEXT, rotate, quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			int number;
			// A number outside the printed range falls through; since it matches neither type nor
			// rotate, the help line is printed.
			if (int.TryParse(line, out number) && number >= 0 && number < buttons.Count)
			{
				ConsoleScreen.Press(buttons[number]);
			}
			else if (line.StartsWith("type "))
			{
				// Substring(5) drops the "type " prefix and keeps the rest as typed, inner spaces
				// included.
				ConsoleScreen.Type(line.Substring(5));
			}
			else if (line.Trim() == "rotate")
			{
				Screen.orientation = Screen.orientation == ScreenOrientation.Portrait ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
			}
			else
			{
				Console.WriteLine("Commands: a button's number, type TEXT, rotate, quit");
			}
			// Every command, even an unknown one, runs a frame and reprints, and buttons is
			// replaced so that numbers match the latest print.
			Host.RunFrame();
			buttons = ConsoleScreen.Show(root, Console.Out);
		}
	}
}
