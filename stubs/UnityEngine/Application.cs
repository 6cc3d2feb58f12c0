/*
 * Plain stand-in for the Unity engine: the application, screen, time and saved preferences. The
 * player is a phone: a 480 x 800 screen at 160 dpi running Android.
 */
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

public static class Application {
	public static RuntimePlatform platform { get; internal set; }

	// The level loads once the frame is over.
	public static void LoadLevel(int index) { Host.levelToLoad = index; }
	public static void Quit() { Host.quit = true; }
}

public static class Screen {
	public static int width { get; internal set; }
	public static int height { get; internal set; }
	public static float dpi { get; internal set; }
}

public static class Time {
	internal const float frameTime = 1f / 30;
	public static float timeScale = 1;
	public static float deltaTime { get { return frameTime * timeScale; } }
}

// Ints and strings by key, written to the host's file on each change (kept in memory without one).
public static class PlayerPrefs {
	internal static Dictionary<string, object> values = new Dictionary<string, object>();
	internal static string file;

	public static int GetInt(string key, int defaultValue) {
		object v;
		return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
	}

	public static string GetString(string key, string defaultValue) {
		object v;
		return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
	}
	public static string GetString(string key) { return GetString(key, string.Empty); }

	public static void SetInt(string key, int value) { values[key] = value; Save(); }
	public static void SetString(string key, string value) { values[key] = value; Save(); }
	public static void DeleteAll() { values.Clear(); Save(); }

	static void Save() {
		if (file == null) return;
		var lines = new List<string>();
		foreach (var pair in values) lines.Add((pair.Value is int ? "i\t" : "s\t") + pair.Key + "\t" + pair.Value);
		File.WriteAllLines(file, lines);
	}

	internal static void Load(string path) {
		file = path;
		values.Clear();
		if (path == null || !File.Exists(path)) return;
		foreach (string line in File.ReadAllLines(path)) {
			string[] parts = line.Split('\t', 3);
			if (parts.Length == 3) values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
		}
	}
}
}
