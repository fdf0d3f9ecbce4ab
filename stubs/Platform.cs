// Stand-in for the Unity engine's platform services: time, keys, the application (storage, links,
// screenshots, scene loading), prefs kept in memory, JSON through System.Text.Json, the log, and
// UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A fixed 0.02 s in this stub, unlike Unity, where deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Host.time; } }
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }

		public static bool GetKeyDown(string name)
		{
			// An unknown key name gives false here, whereas Unity throws.
			return Enum.TryParse(name, true, out KeyCode key) && Host.pressed.Contains(key);
		}
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		/// <summary>
		/// Always English in this stub; Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		/// <summary>PERSISTENT_DATA_PATH, else save/ under the working folder.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Only logs the link here; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open: " + url); }

		public static void LoadLevel(int index) { Host.RequestLoad(index); }

		/// <summary>Writes a screen-sized PNG (blank: there is no renderer) under the data folder.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.Png(320, 180));
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Host.RequestLoad(sceneBuildIndex); }
		public static Scene GetActiveScene() { return Host.activeScene; }
	}
}
