using System.Collections.Generic;
using System;
using UnityEngine;
using NOVAStrikers;

/// <summary>
/// Represents to a League structure including prize and point enough to transfer to another league
/// </summary>
[Serializable]
public class League
{
	#region SubClass
	/// <summary>
	/// Prize for the league when you ranked from 1 to 100
	/// </summary>
	[Serializable]
	public class Prize
	{
		public enum PrizeType
		{
			Mineral = 0,
			Diamond = 1
		}

		public int prizeValue;
		public PrizeType typePrize;

		/// <summary>
		/// Constructor with the object from Webservice
		/// </summary>
		/// <param name="response">Response.</param>
		public Prize(WSReward response)
		{
			prizeValue = response.value;
			typePrize = (PrizeType)response.type;
		}
	}

	/// <summary>
	/// Represent the old result of a deprecated league, just use for UI
	/// </summary>
	[Serializable]
	public class LeagueResult
	{
		public LeagueType leagueType;
		public List<LeaderboardCharacter> listCharacters;
		public Prize prize;

		/// <summary>
		/// Constructor with the object from Webservice
		/// </summary>
		/// <param name="response">Response.</param>
		public LeagueResult(WSLastWeekResult response)
		{
			listCharacters = new List<LeaderboardCharacter>();
			for (int i = 0; i < response.leaderboard.Count; i++)
			{
				LeaderboardCharacter opponent = new LeaderboardCharacter(response.leaderboard[i]);
				if (opponent.isUser)
				{
					opponent.rank = response.rank;
					leagueType = opponent.typeLeague;
					if (PlayerSetting.Instance.isNameChanged)
					{
						opponent.name = PlayerSetting.Instance.playerName;
					}
				}
				else
				{
					opponent.rank = i + 1;
				}
				listCharacters.Add(opponent);
			}

			prize = new Prize(response.reward);
		}
	}


	#endregion

	#region Static Properties
	/// <summary>
	/// Groups of rank, in which a player belong to these will receive the same prize.
	/// </summary>
	/// <value>The list positions.</value>
	static public List<Vector2> listPositions = new List<Vector2>
    {
        new Vector2(1, 1),
        new Vector2(2, 2),
        new Vector2(3, 3),
        new Vector2(4, 10),
        new Vector2(11, 30),
        new Vector2(31, 100)
    };
	#endregion
	/// <summary>
	/// All available types of League.
	/// </summary>
	public enum LeagueType
	{
		Beginners = 1,
		Apprentices = 2,
		Hunters = 3,
		Warriors = 4,
		Knights = 5,
		Paladins = 6,
		Elites = 7,
		Heroes = 8,
		Generals = 9,
		Legends = 10
	}
	public LeagueType typeLeague;
	public Sprite spriteIcon;
	public int pointMin;
	public int pointMax;

	/// <summary>
	/// The prizes corresponds to those groups
	/// </summary>
	public List<Prize> listPrizes;


	/// <summary>
	/// Gets the prize by rank because the reward belongs to rank, not the league itself
	/// </summary>
	/// <returns>The <see cref="League+Prize"/>.</returns>
	/// <param name="rank">Rank.</param>
	public Prize GetPrizeByRank(int rank)
	{
		for (int i = 0; i < listPositions.Count; i++)
		{
			Vector2 range = listPositions[i];
			if (rank < range.x)
			{
				continue;
			}
			if (rank > range.y)
			{
				continue;
			}

			return listPrizes[i];
		}

		Debug.Log("Out of range");
        return listPrizes[5];

    }
}
