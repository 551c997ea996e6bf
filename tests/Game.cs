// Starts the game as the start does (its scene and prefab tables, its typed commands), against the server stand-in on a free loopback port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static GameServer Server;
	public static readonly List<string> Log = new List<string>();
	static int runs;

	// One server stand-in and one set of tables for all tests.
	static Game()
	{
		Environment.SetEnvironmentVariable("ALLELIX_SEED", "1");   // the same random numbers in every test run
		Server = new GameServer(null, 0);
		Server.Start();
		Scenes.Register();
		Prefabs.Register();
		EngineHost.LogToConsole = false;
		EngineHost.Log += line => Log.Add(line);
		EngineHost.ServerProxy = "http://127.0.0.1:" + Server.Port;
	}

	// A new run of the game: fresh prefs and storage unless keepPrefs, the scene loaded and one frame run.
	public static void Start(string scene, string device = null, bool keepPrefs = false)
	{
		if (!keepPrefs)
		{
			string dir = Path.Combine(Path.GetTempPath(), "allelix-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			EngineHost.PrefsPath = Path.Combine(dir, "PlayerPrefs.txt");
			EngineHost.DataPath = Path.Combine(dir, "storage");
			EngineHost.DeviceId = device ?? "test-device-" + (++runs);
		}
		else PlayerPrefs.Save();
		Log.Clear();
		EngineHost.Reset();
		EngineHost.LoadScene(scene);
		EngineHost.Step();
	}

	// Typed commands of the start, one a string: "tap 320 340", "type Foxy", "wait 10".
	public static void Run(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
	}

	public static IEnumerable<string> Texts => EngineHost.Draws.Where(d => !string.IsNullOrEmpty(d.Text)).Select(d => d.Text);

	public static bool Shows(string text) => Texts.Any(t => t.Contains(text));

	// Runs part of a test on a device set to another culture (de-DE: a decimal comma, day.month dates).
	public static void InCulture(string name, Action part)
	{
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(name);
		try { part(); } finally { CultureInfo.CurrentCulture = before; }
	}

	// The translated text of a language key, as the screens show it.
	public static string Text(string key) => zLanguage.txText[key];
}
