// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): kept in the JSON file that the
// PLAYERPREFS_FILE environment variable names, so a second launch sees the first one's prefs;
// in memory only when it is not set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static Store prefs
		{
			get
			{
				if (store != null) return store;
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				store = !string.IsNullOrEmpty(path) && File.Exists(path)
					? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { DeleteKey(key); prefs.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { DeleteKey(key); prefs.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { DeleteKey(key); prefs.strings[key] = value; Save(); }

		public static bool HasKey(string key)
		{
			return prefs.ints.ContainsKey(key) || prefs.floats.ContainsKey(key) || prefs.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			prefs.ints.Remove(key);
			prefs.floats.Remove(key);
			prefs.strings.Remove(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		/// <summary>Writes the prefs to their file; every change is written at once.</summary>
		public static void Save()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (!string.IsNullOrEmpty(path)) File.WriteAllText(path, JsonSerializer.Serialize(prefs));
		}
	}
}
