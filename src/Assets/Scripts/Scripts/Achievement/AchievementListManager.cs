/*
 * Lazily creates a hidden singleton host. On first access of Controller, it instantiates the
 * achievement list panel prefab under the scene's "Canvas", places it last among its siblings and
 * leaves it inactive. DoShow activates the panel and calls PanelWillAppear directly, which sorts
 * the entries and refreshes the rows.
 */
using UnityEngine;

public class AchievementListManager : MonoBehaviour
{
    #region Properties

    static AchievementListManager instance;
    AchievementListController controller;
    public static AchievementListManager Instance {
        get {
            if (instance == null) {
                GameObject obj = new GameObject ("AchievemetnListManager");
                obj.hideFlags |= HideFlags.HideInHierarchy;
                instance = obj.AddComponent<AchievementListManager> ();
            }
            return AchievementListManager.instance;
        }

    }

    public static AchievementListController Controller {
        get {
            if (Instance.controller == null) {

                GameObject prefab = Resources.Load ("Prefabs/AchievementList/PanelAchievementList") as GameObject;
                GameObject instanceObj = GameObject.Instantiate (prefab) as GameObject;
                instanceObj.transform.SetParent (GameObject.Find ("Canvas").transform, false);
                instanceObj.transform.SetAsLastSibling ();
                instanceObj.SetActive (false);
                Instance.controller = instanceObj.GetComponent<AchievementListController> ();
            }
            return Instance.controller;
        }
    }

    #endregion

    #region Methods

    public static void DoInstall ()
    {
        // Reading Controller loads the prefab now rather than on the first show.
        if (Controller) {
            Debug.Log (Instance.GetType ().Name + " is Installed");
        }
    }

    public static void DoShow ()
    {
        Controller.gameObject.SetActive (true);
        Controller.PanelWillAppear ();
    }

    #endregion

}
