/*
 * Opens the league prize panel under the scene Canvas, loading the league into the controller
 * while it is inactive, and returns the controller's show coroutine.
 */
using UnityEngine;

public class LeaguePrizeManager : BaseManager<LeaguePrizeManager, LeaguePrizeController>
{
    protected override string GetPrefabPath()
    {
        return "Leaderboard/LeaguePrize/PanelLeaguePrize";
    }

    protected override Transform GetParent()
    {
        return GameObject.Find("Canvas").transform;
    }

    public static Coroutine DoShow(League league)
    {
        Controller.gameObject.SetActive(false);
        Controller.SetData(league);

        return Controller.DoShow();
    }


}
