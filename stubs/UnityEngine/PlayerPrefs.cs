// Stand-in for UnityEngine.PlayerPrefs (Unity engine): key/value settings kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> cache;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (cache != null) return cache;
				cache = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] kv = line.Split('\t');
						if (kv.Length == 2) cache[kv[0]] = kv[1];
					}
				return cache;
			}
		}

		static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Prefs) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			return Prefs.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value.ToString();
			// Writes the file on every set, where Unity writes on quit or on an explicit
			// PlayerPrefs.Save.
			Save();
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Prefs.Remove(key)) Save();
		}
	}
}
