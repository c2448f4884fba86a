using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts behind the confirm check, from the scenes play/ builds: no objects left, no
/// saved values, time running. What reaches the Android app is read from standard output.
/// </summary>
public abstract class GameTest
{
	protected static readonly string[] Stats = { "HeadShots", "Kills", "Time", "Health" };
	readonly StringWriter android = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(android);
		Scenes.Register();
		foreach (GameObject g in EngineHost.Objects.ToArray()) UnityEngine.Object.Destroy(g);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		EngineHost.QuitRequested = false;
	}

	protected static SendToAndroid Items { get { return SendToAndroid.Instance; } }

	/// <summary>
	/// Runs the commands as typed at the start; each must pass without a word.
	/// </summary>
	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Assert.Equal("", Commands.Run(command));
	}

	protected static void Game(int mode, int level = 1)
	{
		PlayerPrefs.SetInt("GameMode", mode);
		PlayerPrefs.SetInt("CurrentLevel", level);
		EngineHost.Load(2);
	}

	protected static GameObject Shown(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) { return Shown(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<Text>(name).text; }
	protected static bool Playing(string sound) { return Get<AudioSource>(sound).isPlaying; }
	protected static int Count(string name) { return EngineHost.Objects.Count(g => g.name.StartsWith(name)); }

	protected static double AngleZ(string name)
	{
		Quaternion r = Shown(name).transform.rotation;
		return 2 * Math.Atan2(r.z, r.w) * 180 / Math.PI;
	}

	protected string Reports { get { return android.ToString(); } }
	protected bool Reported(params int[] items) { return items.All(i => Reports.Contains("SendToAndroidWithItemInfo(" + i + ")\n")); }
}
