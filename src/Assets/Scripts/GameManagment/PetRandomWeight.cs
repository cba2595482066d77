/// <summary>
/// Serializable pair of a pet name and a weight.
/// </summary>
[System.Serializable]
public class PetRandomWeight
{
	public NameOfPet nameOfPet;
	public float weight;
}
