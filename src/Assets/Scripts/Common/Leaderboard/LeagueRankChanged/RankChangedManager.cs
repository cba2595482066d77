/*
 * Supplies BaseManager with the rank-change prefab path and the scene Canvas as parent, and
 * forwards DoShow to the Controller through a coroutine run on the manager's Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankChangedManager : BaseManager<RankChangedManager, RankChangedController>
{

    protected override string GetPrefabPath()
    {
        return "Leaderboard/RankChanged/PanelRankChanged";
    }

    protected override Transform GetParent()
    {
        // GameObject.Find only sees active objects; without an active object named Canvas it
        // returns null and .transform throws.
        return GameObject.Find("Canvas").transform;
    }

    public static Coroutine DoShow(LeaderboardCharacter character, LeaderboardCharacter player)
    {
        return Instance.StartCoroutine(RoutineShow(character, player));
    }

    public static IEnumerator RoutineShow(LeaderboardCharacter character, LeaderboardCharacter player)
    {
        yield return Controller.DoShow(character, player);       
    }


}
