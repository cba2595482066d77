/*
 * One leaderboard row: the player's name, avatar URL, week score, ship, bullet level, two drone
 * slots with their levels, league and a me flag.
 */
using UnityEngine;

namespace NOVAStrikers{
    public class WSLeaderboardItem
	{
		public string fullName { get; set; }
        public string avatarUrl { get; set; }
        public int weekScore { get; set; }
        public int shipId { get; set; }
        public int bulletLevel { get; set; }
        public int firstDroneId { get; set; }
        public int firstDroneLevel { get; set; }
        public int secondDroneId { get; set; }
        public int secondDroneLevel { get; set; }
        public bool me { get; set; }
		public int currentLeague { get; set; }
	}
}
