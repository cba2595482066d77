/*
 * Loads a scene either directly or behind LoadingCanvas, through one loader object made on first
 * need that lives across scenes and hides the canvas when the next scene arrives.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
	static SceneLoader instance;

	public static void LoadLevel(string levelName, bool showLoading = false)
	{
		if (!showLoading)
		{
			Application.LoadLevel(levelName);
			return;
		}
		if (instance == null)
		{
			GameObject obj = new GameObject("SceneLoader");
			DontDestroyOnLoad(obj);
			instance = obj.AddComponent<SceneLoader>();
		}
		instance.StartCoroutine(instance.RoutineLoadLevel(levelName));
	}

	IEnumerator RoutineLoadLevel(string levelName)
	{
		LoadingCanvas.Instance.Show();
		// A frame passes so the loading canvas is drawn before the blocking load starts.
		yield return null;
		Application.LoadLevel(levelName);
	}

	void OnLevelWasLoaded(int level)
	{
		LoadingCanvas.Instance.Hide();
	}
}
