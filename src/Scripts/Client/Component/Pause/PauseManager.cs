/*
 * Keeps one hidden pause-manager object and, on first use of Controller, builds the pause panel
 * from a prefab under the scene object named "Canvas". The panel is placed last among its siblings
 * and starts inactive. DoShow activates the panel, asks it to show, and puts any existing gameplay
 * manager into the pause state with its back-button flag cleared. ResumeToPlay hands off to the
 * panel's resume handler. DoInstall only forces this setup early, and OnDestroy clears the static
 * reference so the next access builds a new manager.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    #region Instance
    private static PauseManager instance;
    public static PauseManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject gb = new GameObject("PauseManager");
                gb.hideFlags |= HideFlags.HideInHierarchy;
                instance = gb.AddComponent<PauseManager>();
            }
            return instance;
        }
    }
    #endregion

    #region Controller
    private PauseController controller;
    public static PauseController Controller
    {
        get
        {
            if (Instance.controller == null)
            {
                GameObject gbPrefab = Resources.Load("Prefabs/PauseScreen/PanelPause") as GameObject;
                GameObject gb = (GameObject)GameObject.Instantiate(gbPrefab);
                // Throws a NullReferenceException when no object named "Canvas" exists, because
                // GameObject.Find then returns null.
                gb.transform.SetParent(GameObject.Find("Canvas").transform, false);
                gb.transform.SetAsLastSibling();
                gb.SetActive(false);
                Instance.controller = gb.GetComponent<PauseController>();
            }
            return Instance.controller;
        }
    }
    #endregion

    #region Methods

    public static void DoInstall()
    {
        if (Controller)
        {
            Debug.Log(Instance.GetType().Name + "is Installed");
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static void DoShow()
    {
        PauseManager.Controller.gameObject.SetActive(true);
        PauseManager.Controller.DoShow();
        GamePlayManager gpm = GamePlayManager.GetInstance();
        if (gpm != null)
        {
            gpm.state = GamePlayManager.State.pause;
            gpm.pressBtnBack = false;
        }
    }

    public static void ResumeToPlay()
    {
        // Exits while the panel is hidden, so resuming does nothing unless DoShow has run. Reading
        // Controller here still creates the panel on first call.
        if (!Controller.gameObject.activeSelf) return;
        Controller.OnClickButtonResume();
    }
    #endregion
}
