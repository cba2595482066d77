/*
 * Holds leaderboard entries built from a web service response. Ranks follow server order until
 * DoRefreshData re-sorts them by score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NOVAStrikers;

[System.Serializable]
public class Leaderboard
{
	public List<LeaderboardCharacter> listCharacters;

	public Leaderboard(WSLeaderBoardResponse response)
	{
		listCharacters = new List<LeaderboardCharacter>();

		for (int i = 0; i < response.leaderboard.Count; i++)
		{
			LeaderboardCharacter leaderboardCharacter = new LeaderboardCharacter(response.leaderboard[i]);
			leaderboardCharacter.rank = i + 1;
			listCharacters.Add(leaderboardCharacter);
		}
	}

	public void DoRefreshData()
	{
		// Sorts by descending score and renumbers: scores 50 and 80 become 80 at rank 1 and 50 at
		// rank 2.
		listCharacters.Sort();
		for (int i = 0; i < listCharacters.Count; i++)
		{
			listCharacters[i].rank = i + 1;
		}
	}

	public LeaderboardCharacter Player
	{
		get
		{
			// Returns the first entry flagged as the user, or null when there is none.
			return listCharacters.Find(x => x.isUser);
		}
	}
}
