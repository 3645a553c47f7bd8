// The start: loads the game (or, with the argument "plugin", the ad plugin's test scene) and plays it
// from standard input, one command a line, printing the screen after each.
using System;
using UnityEngine;

class Program
{
	static void Main(string[] args)
	{
		Player.Load(args.Length > 0 && args[0] == "plugin" ? (Action)GameScene.Plugin : GameScene.Game);
		string line;
		while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			if (!Play(words))
				Console.WriteLine("commands: tap NAME | hold left SECONDS | hold right SECONDS | wait SECONDS | quit");
			Print();
		}
	}

	static bool Play(string[] words)
	{
		float seconds;
		if (words[0] == "tap" && words.Length == 2)
		{
			if (!Player.Tap(words[1]))
				Console.WriteLine("nothing named " + words[1] + " on the screen");
			return true;
		}
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds))
		{
			Player.Run(seconds);
			return true;
		}
		if (words[0] == "hold" && words.Length == 3 && (words[1] == "left" || words[1] == "right") && float.TryParse(words[2], out seconds))
		{
			Player.Step(); // the finger is up for a frame, so each hold is a press of its own
			Player.Press(Screen.width * (words[1] == "left" ? 0.1f : 0.9f), Screen.height / 2f);
			Player.Run(seconds);
			Player.Release();
			return true;
		}
		return false;
	}

	static void Print()
	{
		Console.WriteLine("-- " + Time.time.ToString("F2") + " s");
		foreach (string label in Player.Labels())
			Console.WriteLine("  " + label);
	}
}
