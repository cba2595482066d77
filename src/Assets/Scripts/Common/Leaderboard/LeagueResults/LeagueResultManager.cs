/*
 * Opens the league results panel under the scene Canvas, handing the controller the ranked
 * players, claim callback, league type and prize, and yields until the controller's DoShow
 * coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeagueResultManager : BaseManager<LeagueResultManager, LeagueResultController>
{
    protected override string GetPrefabPath()
    {
        return "Leaderboard/LeagueResults/PanelLeagueResults";
    }

    protected override Transform GetParent()
    {
        return GameObject.Find("Canvas").transform;
    }

    public static Coroutine DoShow(List<LeaderboardCharacter> listPlayers, System.EventHandler onClaim, League.LeagueType typeLeague, League.Prize prize)
    {
        // Started on the manager's Instance, so callers can yield the returned Coroutine.
        return Instance.StartCoroutine(RoutineShow(listPlayers, onClaim, typeLeague, prize));
    }

    public static IEnumerator RoutineShow(List<LeaderboardCharacter> listPlayers, System.EventHandler onClaim, League.LeagueType typeLeague, League.Prize prize)
    {
        // The panel is inactive when the controller's DoShow begins.
        Controller.gameObject.SetActive(false);

        yield return Controller.DoShow(listPlayers, onClaim, typeLeague, prize);
    }


}
