/*
 * Leaderboard reply shapes: a base list of entries, two subclasses that add nothing to it, and a
 * weekly form that adds the league, the time left and last week's result with its rank, entries
 * and reward.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace NOVAStrikers{
    public class WSLeaderBoardResponse : WSBaseDataResponse
    {
		public List<WSLeaderboardItem> leaderboard { get; set; }
    }

    /// <summary>
    /// Adds no members, so it differs from the base only by type.
    /// </summary>
    public class WSFriendLeaderBoardResponse : WSLeaderBoardResponse
    {
    }

    public class WSTop100LeaderBoardResponse : WSLeaderBoardResponse
    {
    }

    public class WSLastWeekResult
    {
        public int rank { get; set; }
        public List<WSLeaderboardItem> leaderboard { get; set; }
		public WSReward reward { get; set; }
	}
	
	public class WSReward
    {
        public int type { get; set; }
        public int value { get; set; }
    }

    

    public class WSWeeklyLeaderBoardResponse : WSLeaderBoardResponse
    {
		public int currentLeague { get; set; }
		public int timeLeft { get; set; }
        public WSLastWeekResult lastWeekResult { get; set; }
    }
}
