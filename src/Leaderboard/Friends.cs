/*
 * A leaderboard built from a friends response, with nothing added.
 */
using UnityEngine;
using NOVAStrikers;

[System.Serializable]
public class FriendsLeaderboard : Leaderboard
{
	public FriendsLeaderboard(WSFriendLeaderBoardResponse response) : base(response)
	{
	}
}
