/*
 * Serializable pairing of a consumable item id with a quantity, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ConsumableItemInfo {
	public enum ConsumableItemID {
		powerShot,
		superHyperDash,
		finalDash,
		x2ExpToPet,	
		slowWave,
		x2ItemDropRate,
		x2HighCoinsDropRate,	//x2 số lượng coins rơi ra
		doubleGold,
		randomEffect,
	}

	public ConsumableItemID id;
	public int quantity;
}
