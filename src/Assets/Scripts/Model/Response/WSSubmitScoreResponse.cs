/*
 * Score submission reply carrying game info, whose single field is the week score.
 */
using UnityEngine;

namespace NOVAStrikers{
	public class WSGameInfo
	{
        public int weekScore { get; set; }
    }
    public class WSSubmitScoreResponse : WSBaseDataResponse
	{
        public WSGameInfo gameInfo { get; set; }
    }
}
