/// <summary>
/// Serializable pair of a lower and an upper float bound.
/// </summary>
[System.Serializable]
public class RandomValue {
	public float min;
	public float max;
}
