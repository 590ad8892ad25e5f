// Stand-in for UnityEngine.PlayerPrefs: string values kept in memory and, when Host.PrefsFile
// is set, saved to that file (a JSON object of key -> value) after every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		internal static string file;

		internal static void Load(string path) {
			file = path;
			values = new Dictionary<string, string>();
			if (path != null && File.Exists(path)) {
				string json = File.ReadAllText(path);
				if (json.Trim().Length > 0) {
					values = JsonSerializer.Deserialize<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
				}
			}
		}

		public static string GetString(string key) {
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue) {
			string v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value ?? "";
			// Written to disk at once; Unity writes only on Save or quit.
			Save();
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			if (values.Remove(key)) {
				Save();
			}
		}

		public static void Save() {
			if (file == null) {
				return;
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			string tmp = file + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(tmp, file, true);
		}
	}
}
