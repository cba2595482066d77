/*
 * Lazily creates a hidden singleton host object and, on first use, instantiates the detail popup
 * prefab under the scene's "Canvas". DoShow fills the popup's fields, logs a screen view and
 * starts CoroutineShow on the host. CoroutineShow restarts the panel and waits for the hide
 * animation to finish before deactivating it. Callers that yield the returned Coroutine therefore
 * resume only after the popup closes. Any claim callback passed in is run by the popup's receive
 * button.
 */
using UnityEngine;
using System.Collections;

public class AchievementDetailsManager : MonoBehaviour
{
    #region Propertles

    static AchievementDetailsManager instance;
    AchievementDetailsController controller;
    /// <summary>
    /// After OnDestroy clears the field, the next access builds a new host; HideInHierarchy keeps
    /// the host out of the editor's hierarchy view.
    /// </summary>
    public static AchievementDetailsManager Instance {
        get {
            if (instance == null) {
                GameObject obj = new GameObject ("ResultsManager");
                obj.hideFlags |= HideFlags.HideInHierarchy;
                instance = obj.AddComponent<AchievementDetailsManager> ();
            }
            return AchievementDetailsManager.instance;
        }

    }

    public static AchievementDetailsController Controller {
        get {
            // Unity's overloaded null check also treats a destroyed panel as missing, so a fresh
            // one is built. The prefab is parented without keeping its world position, placed last
            // so it draws above its siblings, and left inactive until shown.
            if (Instance.controller == null) {
                GameObject prefab = Resources.Load ("Prefabs/AchievementDetails/PanelAchievementDetails") as GameObject;
                GameObject instanceObj = GameObject.Instantiate (prefab) as GameObject;
                instanceObj.transform.SetParent (GameObject.Find ("Canvas").transform, false);
                instanceObj.transform.SetAsLastSibling ();
                instanceObj.SetActive (false);
                Instance.controller = instanceObj.GetComponent<AchievementDetailsController> ();
            }
            return Instance.controller;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Reading Controller forces the prefab load now, so the first DoShow does not pay for it.
    /// </summary>
    public static void DoInstall ()
    {
        if (Controller) {
            Debug.Log (Instance.GetType ().Name + "is Installed");
        }
    }

    public static Coroutine DoShow (Sprite spriteIcon,
                                    int point,
                                    string name,
                                    string description,
                                    float progress,
                                    string reward,
                                    bool canReceive,
                                    System.Action callbackReceive = null)
    {
        if (spriteIcon != null) {
            Controller.ImageIcon.sprite = spriteIcon;
            Controller.ImageIcon.SetNativeSize ();
        }
        Controller.TextPoint.text = point.ToString ();
        Controller.TextName.text = name;
        Controller.TextDescription.text = description;
        Controller.ImageExpProgess.fillAmount = progress;
        // A progress of 0.45 becomes 45 and the label "45%".
        Controller.TextProgress.text = System.Convert.ToInt32 (progress * 100) + "%";
        Controller.TextRewardValue.text = reward;
        Controller.TextScoreValue.text = point + " Pts";
        Controller.ButtonReceive.interactable = canReceive;
        // The panel and its callback are shared, so a second DoShow while one is open overwrites
        // the first one's contents.
        Controller.CallbackReceive = callbackReceive;

        if (GoogleAnalyticsV3.getInstance() != null){
            GoogleAnalyticsV3.getInstance().LogScreen("AchievementDetail");
        }

        return Instance.StartCoroutine (CoroutineShow ());
    }

    public static Coroutine DoShow (AchievementDetailInfo info)
    {
        bool canReceive = false;
        // Claiming needs full clamped progress and no earlier claim. ReceiveReward is passed as
        // the callback, and its own flag check guards against repeat grants.
        if (!info.isReceived && info.valueInfo.GetProgess () == 1f)
            canReceive = true;
        
        return DoShow (Resources.Load<Sprite> (info.imageIconPath),
        info.point,
        info.name,
        info.description,
        info.valueInfo.GetProgess (),
        info.rewardValue,
        canReceive, info.ReceiveReward);
    }

    public static IEnumerator CoroutineShow ()
    {
        // Deactivating and then reactivating resets the Animator, so the show animation replays
        // even if the panel was already visible.
        Controller.gameObject.SetActive (false);
        Controller.gameObject.SetActive (true);

        yield return Instance.StartCoroutine (Controller.Anim.WaitForFinish ("Details Hide"));
        Controller.gameObject.SetActive (false);
    }

    void OnDestroy ()
    {
        // Clearing the static reference lets Instance build a new host next time.
        instance = null;
    }

    #endregion
}
