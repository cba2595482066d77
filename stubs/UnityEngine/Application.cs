// Stand-in for UnityEngine.Application (Unity engine): the data folder (a setting here), scene loading through the
// Engine's registered scene builders, and OpenURL (printed).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					dataPath = Environment.GetEnvironmentVariable("NOVA_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NovaStrikers");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			// Read-only in Unity; here it can be set.
			set
			{
				dataPath = value;
				PlayerPrefs.cache = null;
			}
		}

		public static int loadedLevel
		{
			get { return Engine.sceneNames.IndexOf(Engine.sceneName); }
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadScene(name);
		}

		public static void LoadLevel(int index)
		{
			Engine.LoadScene(Engine.sceneNames[index]);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}
}
