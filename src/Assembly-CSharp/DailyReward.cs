/*
 * Serializable pair of a reward currency, gold or diamond, and the amount it grants.
 */
using UnityEngine;

[System.Serializable]
public class DailyReward
{
	public enum DailyRewardType {
		gold,
		diamond,
	}
	
	public DailyRewardType type;
	public int value;
}
