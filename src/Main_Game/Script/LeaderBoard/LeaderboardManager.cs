/*
 * Loads the leaderboard panel prefab under the scene's Canvas through BaseManager and exposes a
 * static show call.
 */
using UnityEngine;

public class LeaderboardManager : BaseManager<LeaderboardManager, LeaderboardController>
{
	protected override string GetPrefabPath()
	{
        return "Leaderboard/Leaderboard/PanelLeaderboard";
    }

	protected override Transform GetParent()
	{
		return GameObject.Find("Canvas").transform;
	}

	public static void DoShow()
	{
		Controller.gameObject.SetActive(false);
		Controller.DoShow();
        
	}
}
