/*
 * Extends a leaderboard from a weekly response with the current league, a local time timeLeft
 * milliseconds ahead, and last week's result.
 */
using UnityEngine;
using NOVAStrikers;

[System.Serializable]
public class WeeklyLeaderboard : Leaderboard
{
	public System.DateTime timeNext;
	public League.LeagueType typeLeague;
	public League.LeagueResult lastResult;

	public WeeklyLeaderboard(WSWeeklyLeaderBoardResponse response) : base(response)
	{
		typeLeague = (League.LeagueType)response.currentLeague;
		// A timeLeft that is not positive leaves timeNext at DateTime's default.
		if (response.timeLeft > 0)
		{
			timeNext = System.DateTime.Now.AddMilliseconds(response.timeLeft);
		}

		if (response.lastWeekResult != null)
		{
			lastResult = new League.LeagueResult(response.lastWeekResult);
		}
	}
}
