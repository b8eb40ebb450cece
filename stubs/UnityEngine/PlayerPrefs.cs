// A plain stand-in for the Unity engine's PlayerPrefs: kept in a plain file, PLAYERPREFS_PATH or ~/.coinpusher-playerprefs,
// read at first use and written by Save (and on quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".coinpusher-playerprefs");
				// When the path changes, values that were not saved are dropped and the new file
				// is read. Unity's PlayerPrefs has no such switch.
				if (p != path) {
					path = p;
					prefs = new Dictionary<string, object>();
					if (File.Exists(p)) {
						foreach (string line in File.ReadAllLines(p)) {
							string[] f = line.Split('\t', 3);
							prefs[f[1]] = f[0] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture)
								: f[0] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
						}
					}
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Prefs[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Prefs[key] = value;
		}

		public static void SetString(string key, string value) {
			Prefs[key] = value;
		}

		public static bool HasKey(string key) {
			return Prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			Prefs.Remove(key);
		}

		public static void DeleteAll() {
			Prefs.Clear();
		}

		public static void Save() {
			Dictionary<string, object> all = Prefs;
			File.WriteAllLines(path, all.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s")
				+ "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}
}
