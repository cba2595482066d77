/*
 * Lazily builds a hidden singleton that owns one boss result panel, loaded from Resources and
 * placed as the last child of the scene object named Canvas. DoShowRating fills the rank and
 * texts, then fires the Rating trigger. DoShowMissed fires Missed instead. Both go through
 * Controller, so the first call also creates the panel.
 */
using UnityEngine;


public class BossResultManager : MonoBehaviour
{
    private static BossResultManager instance;
    public static BossResultManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access. OnDestroy clears the field, so a destroyed manager is
                // rebuilt on the next access.
                GameObject go = new GameObject();
                go.name = "BossResultManager";
                go.hideFlags |= HideFlags.HideInHierarchy;
                instance = go.AddComponent<BossResultManager>();
            }

            return instance;
        }
    }

    private BossResultController controller;
    public BossResultController Controller
    {
        get
        {
            if (controller == null)
            {
                GameObject goPrefab = Resources.Load("Prefabs/BossResult/PanelBossResult") as GameObject;
                GameObject goInstance = GameObject.Instantiate<GameObject>(goPrefab);
                // Needs a GameObject named Canvas. Passing false keeps the prefab's local layout,
                // and the panel stays inactive until a show call.
                goInstance.transform.SetParent(GameObject.Find("Canvas").transform, false);
                goInstance.transform.SetAsLastSibling();
                goInstance.SetActive(false);
                controller = goInstance.GetComponent<BossResultController>();
            }
            return controller;
        }
    }

    public static void DoInstall()
    {
        // Reading Controller makes the panel load now rather than on the first show.
        if (Instance.Controller)
        {
            Debug.Log(Instance.GetType().Name + " is Installed");
        }
    }

    public static void DoShowRating(int rankIndex, int score, string fightTime, string bossScore, string ratingBonus, string otherBonus)
    {
        // The panel is switched off while its contents change and back on before the trigger is
        // set, which restarts its Animator.
        Instance.Controller.gameObject.SetActive(false);
        Instance.Controller.DoShowRank(rankIndex);

        Instance.Controller.TextScore.text = StaticObj.convertMoneyToLocalLocale(score);
        Instance.Controller.TextFightTime.text = fightTime;
        Instance.Controller.TextBossCore.text = bossScore;
        Instance.Controller.TextRatingBonus.text = ratingBonus;
        Instance.Controller.TextOtherBonus.text = otherBonus;

        Instance.Controller.gameObject.SetActive(true);
        Instance.Controller.Animator.SetTrigger("Rating");
        
    }
    public static void DoShowMissed()
    {
        Instance.Controller.gameObject.SetActive(false);
        Instance.Controller.gameObject.SetActive(true);
        Instance.Controller.Animator.SetTrigger("Missed");        
    }

    void OnDestroy()
    {
        instance = null;
    }
}
