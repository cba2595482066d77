/*
 * A leaderboard built from a top-100 response, unchanged from the base.
 */
using UnityEngine;
using NOVAStrikers;

[System.Serializable]
public class TopLeaderboard : Leaderboard
{
	public TopLeaderboard(WSTop100LeaderBoardResponse response) : base(response)
	{
	}
}
