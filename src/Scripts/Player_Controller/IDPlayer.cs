/// <summary>
/// Ship ids, compared with PcPlayerDetail.id and the player's pcInfos.
/// </summary>
public enum IDPlayer
{
	pc00,
	pc01,
	pc02,
	pc03,
	pc04,
	pc05,
	pc06
}
