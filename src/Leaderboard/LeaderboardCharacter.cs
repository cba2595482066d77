/*
 * Maps one web service leaderboard item into display fields. For the user, it substitutes the
 * locally changed name, and it orders entries from highest to lowest score.
 */
using UnityEngine;
using System;
using NOVAStrikers;

[System.Serializable]
public class LeaderboardCharacter : System.IComparable<LeaderboardCharacter>
{
	public string name;
	public string avatarUrl;
	public long score;
	public int power;
	public float timePlay;
	public System.DateTime timeLastUpdate;
	public int levelPet1;
	public int levelPet2;
	public int levelBullet;
	public int rank;
	public bool isUser;
	public IDPlayer idCharacter;
	public NameOfPet namePet1;
	public NameOfPet namePet2;
	public League.LeagueType typeLeague;

	public LeaderboardCharacter(WSLeaderboardItem response)
	{
		name = response.fullName;
		avatarUrl = response.avatarUrl;
		score = response.weekScore;
		idCharacter = (IDPlayer)response.shipId;
		levelBullet = response.bulletLevel;
		namePet1 = (NameOfPet)response.firstDroneId;
		levelPet1 = response.firstDroneLevel;
		namePet2 = (NameOfPet)response.secondDroneId;
		levelPet2 = response.secondDroneLevel;
		isUser = response.me;
		// A league value of 0 leaves typeLeague at its default.
		if (response.currentLeague != 0)
		{
			typeLeague = (League.LeagueType)response.currentLeague;
		}

		if (isUser && PlayerSetting.Instance.isNameChanged)
		{
			name = PlayerSetting.Instance.playerName;
		}
	}

	public static int weightPet = 5;
	public static int weightBullet = 10;

	public int CompareTo(LeaderboardCharacter other)
	{
		// Negating reverses the order. For 100 against 200, CompareTo gives -1, which is negated
		// to 1, so 100 sorts after 200.
		return -score.CompareTo(other.score);
	}
}
