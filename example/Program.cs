// The start: the Unity scene is not written, so this does the scene's part (the camera, GameManager and the
// Debug object with LogToScreen) and the player's (commands from standard input, one a line), and no more.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		EngineHost.Reset();
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("Debug").AddComponent<LogToScreen>();
		EngineHost.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "wait": EngineHost.Seconds(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "tap": EngineHost.Tap(words[1]); break;
				case "drag":
					EngineHost.Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
					break;
				case "pause": EngineHost.PauseApp(); EngineHost.Frame(); break;
				case "resume": EngineHost.ResumeApp(); EngineHost.Frame(); break;
				case "screen": Console.Write(EngineHost.PrintScreen()); break;
				case "quit": return;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}
}
