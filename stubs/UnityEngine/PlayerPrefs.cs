// Stand-in for the engine's PlayerPrefs: kept in memory and written to the file named by
// PLAYERPREFS_FILE (default playerprefs.txt in the working folder), read back at start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static bool dirty;

		static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string[] p in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
						prefs[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(p[2]);
				return prefs;
			}
		}

		static T Get<T>(string key, T defaultValue) { return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		static void Set(string key, object value) { Prefs[key] = value; dirty = true; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { dirty |= Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); dirty = true; }

		public static void Save()
		{
			System.IO.File.WriteAllLines(File, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
				+ (p.Value is string s ? Uri.EscapeDataString(s) : ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture))));
			dirty = false;
		}

		internal static void Flush() { if (dirty) Save(); }
	}
}
