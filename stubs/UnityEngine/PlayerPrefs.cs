// Stand-in for Unity's PlayerPrefs: ints, floats and strings kept in a file, a line a key, so that
// saved progress and scores outlast the program. The host names the file (Engine.Boot).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static string path;
		private static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load(string file) {
			path = file;
			values = File.Exists(file)
				? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1])
				: new Dictionary<string, string>();
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			values.Remove(key);
			Save();
		}

		/// <summary>
		/// A key that was never saved reads as 0.
		/// </summary>
		public static int GetInt(string key) {
			return values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
		}

		public static float GetFloat(string key) {
			return values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : 0;
		}

		public static string GetString(string key) {
			return values.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}

		static void Set(string key, string value) {
			values[key] = value;
			Save();
		}

		static void Save() {
			File.WriteAllLines(path, values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}
}
