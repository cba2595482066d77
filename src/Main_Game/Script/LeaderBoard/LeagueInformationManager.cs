/*
 * Loads the league information panel under Canvas. DoShow deactivates the controller first, so the
 * SetActive(true) in the controller's DoShow activates it again.
 */
using UnityEngine;

public class LeagueInformationManager : BaseManager<LeagueInformationManager, LeagueInformationController>
{
    protected override string GetPrefabPath()
    {
        return "Leaderboard/LeagueInfo/PanelLeagueInfo";
    }

    protected override Transform GetParent()
    {
        return GameObject.Find("Canvas").transform;
    }

    #region Do Action

    public static void DoShow()
    {
        Controller.gameObject.SetActive(false);
        Controller.DoShow();
    }
    #endregion
}
