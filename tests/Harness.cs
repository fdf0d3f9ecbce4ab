using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a fresh data folder with the given save, and runs the
/// player's commands, giving back what the game printed.
/// </summary>
public static class Harness {

	public static string DataPath;
	static StringWriter output;

	public static string SaveFile { get { return Path.Combine(DataPath, "IdioticGolfData.dat"); } }

	/// <summary>Launches the scene and gives back what the launch printed.</summary>
	public static string Start(string scene, string save = "{}")
	{
		DataPath = Directory.CreateTempSubdirectory("game").FullName;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		File.WriteAllText(SaveFile, save);
		Share._noMoreBonus = false;
		GameData.adCounter = 0;
		output = new StringWriter();
		Console.SetOut(output);
		Scenes.Boot();
		Host.Load(scene);
		Host.Frame();
		return output.ToString();
	}

	public static string Do(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Commands.Run(command);
		return output.ToString();
	}

	/// <summary>Runs frames until READY holds, ten seconds at most.</summary>
	public static void WaitUntil(Func<bool> ready)
	{
		for (int i = 0; i < 500 && !ready(); i++) Host.Frame();
	}

	public static GameObject Find(string name) { return Host.Find(name); }

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<Text>(name).text; }

	public static bool Active(string name) { return Host.Find(name).activeSelf; }
}
