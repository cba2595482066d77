/*
 * Shows a boss warning panel through a hidden singleton that is created lazily. Show writes the
 * name and level texts, activates the panel and starts CoroutineShow on the manager. CoroutineShow
 * plays the sound, waits 1.5 seconds, runs the foreground step and then the background step, and
 * deactivates the panel at the end. The panel is loaded on the first use of the static Controller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BossWarningManager : MonoBehaviour
{
    private static BossWarningManager instance;
    public static BossWarningManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "BossWarningManager";
                go.hideFlags |= HideFlags.HideInHierarchy;
                instance = go.AddComponent<BossWarningManager>();
            }
            return instance;
        }
    }

    private BossWarningController controller;
    public static BossWarningController Controller
    {
        get
        {
            // The panel is stored on the instance, so after the manager is destroyed and rebuilt,
            // the next access loads a new panel.
            if (Instance.controller == null)
            {
                GameObject goPrefab = Resources.Load("Prefabs/BossWarning/PanelWarning") as GameObject;
                GameObject goInstance = GameObject.Instantiate<GameObject>(goPrefab);
                goInstance.transform.SetParent(GameObject.Find("Canvas").transform, false);
                goInstance.transform.SetAsLastSibling();
                goInstance.SetActive(false);
                Instance.controller = goInstance.GetComponent<BossWarningController>();
            }
            return Instance.controller;
        }
    }

    #region Các hàm dành cho userControl

    public static void DoInstall()
    {
        if (Controller)
        {
            Debug.Log(Instance.GetType().Name + " is Installed");
        }
    }

    /// <summary> Hiển thị Boss ra màn hình.
    /// </summary>
    public static void Show(string bossName, int bossLevel, string bossElemental)
    {
        Controller.gameObject.SetActive(false);

        Controller.TextBossName.text = bossName;
        // For example, bossLevel 3 gives the text "Level 3".
        Controller.TextBossLevel.text = "Level " + bossLevel;

        Controller.gameObject.SetActive(true);

        // The coroutine runs on the manager rather than on the panel, so deactivating the panel at
        // the end does not stop it.
        Instance.StartCoroutine(CoroutineShow());
    }

    #endregion

    #region Các hàm con

    public static IEnumerator CoroutineShow()
    {
        Controller.PlaySound();
        yield return new WaitForSeconds(1.5f);
        Controller.AnimForeground.SetTrigger("Show");
        // Each yield waits for the nested WaitForFinish coroutine. The background Hide trigger is
        // set only after the foreground step returns, and the panel is hidden only after the
        // background step returns.
        yield return Instance.StartCoroutine(Controller.AnimForeground.WaitForFinish("Foreground Hide"));
        Controller.AnimBackground.SetTrigger("Hide");
        yield return Instance.StartCoroutine(Controller.AnimBackground.WaitForFinish("Background Hide"));
        Controller.gameObject.SetActive(false);
    }

    #endregion

    void OnDestroy()
    {
        instance = null;
    }
}
