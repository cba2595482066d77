/// <summary>
/// The rarity grade of a pet, from common to legendary.
/// </summary>
public enum TypeOfPet
{
	common,
	rare,
	legendary
}
