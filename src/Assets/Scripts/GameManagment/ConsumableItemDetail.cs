/// <summary>
/// Serializable description of one consumable item, keyed by its id.
/// </summary>
[System.Serializable]
public class ConsumableItemDetail
{
	public ConsumableItemInfo.ConsumableItemID id;
	public string name;
	public string description;
	public string price;
}
