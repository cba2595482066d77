/*
 * Lazily creates one hidden singleton that owns the whole-row panel. On first access to
 * Controller, that panel is instantiated from Resources under the scene's "Canvas". DoShow writes
 * the score text and re-activates the panel.
 */
using UnityEngine;

public class WholeRowManager : MonoBehaviour {

    private static WholeRowManager instance;
    public static WholeRowManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access. The hierarchy flag only hides the object in the editor
                // hierarchy; it is still a normal scene object.
                instance = (new GameObject("WholeRowManager")).AddComponent<WholeRowManager>();
                instance.gameObject.hideFlags |= HideFlags.HideInHierarchy;
            }
            return instance;
        }
    }

    private WholeRowController controller;

    public WholeRowController Controller
    {
        get
        {
            if (controller == null)
            {
                var prefabPanel = Resources.Load("Prefabs/WholeRow/PanelWholeRowKilled") as GameObject;

                var panel = Instantiate(prefabPanel);
                // Passing false keeps the prefab's local UI layout. Last sibling draws it above
                // the canvas's other children.
                panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
                panel.transform.SetAsLastSibling();

                panel.SetActive(false);
                controller = panel.GetComponent<WholeRowController>();
            }
            return controller;
        }

    }

    public static void DoInstall()
    {
        if (Instance.Controller) Debug.Log(Instance.GetType().Name + "is Installed");
    }

    public static void DoShow ( string score)
    {


        // Deactivating first means the panel is enabled again even when it is already showing.
        Instance.Controller.gameObject.SetActive(false);

        Instance.Controller.TextScore.text = score;

        Instance.Controller.gameObject.SetActive(true);

    }

    void OnDestroy()
    {
        // Clearing the static lets the next Instance call build a fresh manager.
        instance = null;
    }
}
