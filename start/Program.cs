// The start: loads the first scene, then drives the engine stand-in from commands typed one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	static bool quit;

	public static int Main(string[] args)
	{
		string first = Environment.GetEnvironmentVariable("ALLELIX_SCENE");
		// A trailing "--scene" with no value is ignored because the loop needs i + 1 in range.
		// With several "--scene" pairs the last one wins, and any of them overrides ALLELIX_SCENE.
		// With neither, the scene is "Main".
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--scene") first = args[i + 1];
		if (string.IsNullOrEmpty(first)) first = "Main";

		// The engine prints every log line itself; Application.Quit logs "Quit".
		quit = false;
		// The handler only watches for the exact line "Quit". Both the read loop and "wait" check
		// the flag, so input stops after the step that quit.
		EngineHost.Log += line => { if (line == "Quit") quit = true; };
		Scenes.Register();
		Prefabs.Register();
		EngineHost.LoadScene(first);
		EngineHost.Step();

		string cmd;
		// The loop ends on the quit flag, at end of input or on "quit". A failing command only
		// prints an error, and the next line is still read.
		while (!quit && (cmd = Console.ReadLine()) != null)
		{
			cmd = cmd.Trim();
			if (cmd.Length == 0 || cmd.StartsWith("#")) continue;
			if (cmd == "quit") break;
			try { Run(cmd); }
			catch (Exception e) { Console.WriteLine("error: " + cmd + ": " + e.Message); }
		}
		// Runs however the loop ended, so prefs written during the session are saved.
		PlayerPrefs.Save();
		return 0;
	}

	public static void Run(string cmd)
	{
		string[] a = cmd.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a[0])
		{
			case "tap":
				// The y coordinate is mirrored against 960: "tap 100 200" presses at (100, 760).
				EngineHost.PointerDown(Num(a[1]), 960 - Num(a[2]));
				EngineHost.Step();
				EngineHost.PointerUp();
				EngineHost.Step();
				break;
			case "down":
				EngineHost.PointerDown(Num(a[1]), 960 - Num(a[2]));
				EngineHost.Step();
				break;
			case "up":
				EngineHost.PointerUp();
				EngineHost.Step();
				break;
			case "type":
				// Takes everything after the first space, inner spaces included. A bare "type" has
				// no space, so IndexOf gives -1 and the whole word "type" is typed.
				EngineHost.TypeText(cmd.Substring(cmd.IndexOf(' ') + 1));
				EngineHost.Step();
				break;
			case "key":
				KeyCode key;
				// A leading digit forces the button path, because Enum.TryParse also accepts plain
				// numbers such as "5". Each key or button is pressed on one step and released on
				// the next.
				bool isKey = Enum.TryParse(a[1], true, out key) && !char.IsDigit(a[1][0]);
				for (int down = 1; down >= 0; down--)
				{
					if (isKey) EngineHost.SetKey(key, down == 1); else EngineHost.SetButton(a[1], down == 1);
					EngineHost.Step();
				}
				break;
			case "axis":
				// Unlike the other input commands, this runs no step; the value applies from the
				// next step that runs.
				EngineHost.SetAxis(a[1], Num(a[2]));
				break;
			case "wait":
				for (int n = int.Parse(a[1]); n > 0 && !quit; n--)
					EngineHost.Step();
				break;
			case "screen":
				Console.WriteLine(EngineHost.SceneName);
				foreach (EngineHost.DrawItem d in EngineHost.Draws)
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0},{2:0},{3:0},{4:0} {5}",
						d.Kind, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height, string.IsNullOrEmpty(d.Text) ? d.Texture : d.Text));
				break;
			default:
				Console.WriteLine("error: unknown command: " + cmd);
				break;
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same whatever the machine's locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
