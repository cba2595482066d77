/*
 * Loading overlay that is found lazily, kept across scene loads, and shown or hidden by toggling
 * its own GameObject.
 */
using UnityEngine;

public class LoadingCanvas : MonoBehaviour
{
    private static LoadingCanvas _instance;

    public static LoadingCanvas Instance
    {
        get
        {
            // Lookup order: an existing LoadingCanvas in the scene, then a new instance of the
            // Resources prefab Prefabs/UI/LoadingCanvas, then an error log and a null result.
            if (_instance == null)
            {
                _instance = FindObjectOfType<LoadingCanvas>();

                if (_instance == null)
                {
                    GameObject prefab = Instantiate(Resources.Load("Prefabs/UI/LoadingCanvas")) as GameObject;
                    prefab.transform.SetAsLastSibling();
                    _instance = prefab.GetComponent<LoadingCanvas>();
                }

                if (_instance == null)
                {
                    Debug.LogError("LoadingCanvas not found");
                    return null;
                }

                // Kept through scene changes, so the cached reference stays valid.
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }

        // Replaces the cached instance without calling DontDestroyOnLoad on it.
        set
        {
            Debug.Log("set loading panel");
            _instance = value;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsShowing()
    {
        // Also false when a parent is inactive, not only after Hide.
        return gameObject.activeInHierarchy;
    }
}
