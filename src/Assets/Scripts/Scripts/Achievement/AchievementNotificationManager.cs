/*
 * Lazily creates a hidden singleton host that owns two notification panels. Each panel is
 * instantiated from its own prefab under the scene's "Canvas" on first access and left inactive.
 * DoShow and DoShowAchievementUpgrade restart a panel by deactivating and reactivating it, so its
 * show animation plays from the start, and then log a screen view. isControllerUpgradeInitialized
 * reports whether the upgrade panel exists without creating the host or loading the prefab.
 */
using UnityEngine;

public class AchievementNotificationManager : MonoBehaviour
{
    #region Properties

    static AchievementNotificationManager instance;

    AchievementNotificationController controller;

    AchievementNotificationUpgradeController controlerUpgade;

    public static AchievementNotificationManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("AchievementNotificationManager");
                obj.hideFlags |= HideFlags.HideInHierarchy;
                instance = obj.AddComponent<AchievementNotificationManager>();
            }
            return AchievementNotificationManager.instance;
        }

    }

    /// <summary>
    /// Unlike ControllerUpgrade, this is an instance property, so callers reach it through
    /// Instance.
    /// </summary>
    public AchievementNotificationController Controller
    {
        get
        {
            if (controller == null)
            {
                GameObject prefab = Resources.Load("Prefabs/AchievementNotification/PanelAchievementNotification") as GameObject;
                GameObject instanceObj = GameObject.Instantiate(prefab) as GameObject;
                instanceObj.transform.SetParent(GameObject.Find("Canvas").transform, false);
                instanceObj.transform.SetAsLastSibling();
                instanceObj.SetActive(false);
                controller = instanceObj.GetComponent<AchievementNotificationController>();
            }
            return controller;
        }
    }

    public static bool isControllerUpgradeInitialized
    {
        get
        {
            // Reads the static field directly, because the Instance getter would create the host
            // as a side effect.
            if (instance == null)
                return false;
            
            else
            {
                if (instance.controlerUpgade == null)
                    return false;
            }
            
            return true;
        }
    }

    public static AchievementNotificationUpgradeController ControllerUpgrade
    {
        get
        {
            if (Instance.controlerUpgade == null)
            {
                GameObject prefab = Resources.Load("Prefabs/AchievementNotification/PanelAchievementNotificationUpgrade") as GameObject;
                GameObject instanceObj = GameObject.Instantiate(prefab) as GameObject;
                instanceObj.transform.SetParent(GameObject.Find("Canvas").transform, false);
                instanceObj.transform.SetAsLastSibling();
                instanceObj.SetActive(false);
                Instance.controlerUpgade = instanceObj.GetComponent<AchievementNotificationUpgradeController>();
            }
            return Instance.controlerUpgade;
        }
    }

    #endregion

    #region Methods

    public static void DoShow()
    {
        Instance.Controller.gameObject.SetActive(false);
        Instance.Controller.gameObject.SetActive(true);
        GoogleAnalyticsV3.getInstance().LogScreen("AchievementNotification");
    }

    public static void DoShowAchievementUpgrade(string name)
    {
        // The name is set while the panel is inactive, so the text is already in place when the
        // panel reappears.
        ControllerUpgrade.gameObject.SetActive(false);
        ControllerUpgrade.TextAchievementName.text = name;
        ControllerUpgrade.gameObject.SetActive(true);
        GoogleAnalyticsV3.getInstance().LogScreen("AchievementNotificationUpgrade");
    }

    void OnDestroy()
    {
        // Clearing the static reference lets Instance build a new host, which reloads both panels
        // on their next access.
        instance = null;
    }

    #endregion
}
