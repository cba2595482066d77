/*
 * Drives the achievement list panel. When the panel appears, it sorts the player's achievement
 * list, scrolls to the top and tells the recycling scroll helper how many rows there are. The
 * helper then calls OnItemChange to bind a row object to the entry at an index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementListController : PanelController
{
    #region Properties

    public ScrollRectOptimizer scrollRectOptimizer;
    public RectTransform panelItemsTransform;
    public RectTransform panelItemTransform;
    public Animator Anim;
    public ScrollRect Scroll;
    List<AchievementDetailInfo> listInfo;
    /// <summary>
    /// Cached on first read, so if PlayerSetting later holds a different list object, this panel
    /// keeps using the old one.
    /// </summary>
    List<AchievementDetailInfo> ListInfo{
        get{
            if (listInfo==null)
                listInfo = PlayerSetting.Instance.achievementDetailInfo;
            return listInfo;
        }
    }
   
    #endregion

    #region Methods

    public override void PanelWillAppear ()
    {
        base.PanelWillAppear ();
        DoUpdate ();
        if(GoogleAnalyticsV3.getInstance() != null){
            GoogleAnalyticsV3.getInstance().LogScreen("AchievementList");
        }
    }

    public void DoUpdate()
    {
        // Sorts in place, so the indexes later passed to OnItemChange refer to the sorted order.
        ListInfo.Sort (new AchievementDetailsInfoComparer ());
        // A normalized position of 1 is the top of a vertical scroll view.
        Scroll.verticalNormalizedPosition = 1;
        scrollRectOptimizer.listSize = ListInfo.Count;
        scrollRectOptimizer.DoRefresh ();
        scrollRectOptimizer.isAutoUpdate = true;
    }

    public void OnItemChange (GameObject item, int index)
    {
        item.GetComponent<AchievementListItemController> ().Info = ListInfo [index];
    }

    public void OnClickButtonBack ()
    {
        // Without a navigation controller, the panel closes through its own hide animation
        // instead.
        if (panelNavigationController != null) {
            panelNavigationController.PopPanelController (true);
        } else {
            Anim.SetTrigger ("Hide");
        }
    }

    #endregion
}
