// Stand-in for the Unity engine's PlayerPrefs: key/value settings kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return _values.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
		public static void SetFloat(string key, float value) { _values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { return _values.TryGetValue(key, out object v) && v is float ? (float)v : defaultValue; }
		public static void SetString(string key, string value) { _values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return _values.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }
		public static void DeleteKey(string key) { _values.Remove(key); }
		public static void DeleteAll() { _values.Clear(); }
		/// <summary>
		/// Values live only in memory for the run; Save does nothing, unlike Unity, which writes
		/// them to disk.
		/// </summary>
		public static void Save() { }
	}
}
