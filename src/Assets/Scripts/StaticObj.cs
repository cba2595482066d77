using UnityEngine;

public class StaticObj
{
	// World size of what the main camera shows.
	public static Vector2 SizeOfCamera()
	{
		float height = Camera.main.orthographicSize * 2f;
		return new Vector2(height * Camera.main.aspect, height);
	}

	// Shuffles the positions (vi tri) of the values.
	public static int[] RandomViTri(int[] _list)
	{
		for (int i = _list.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int tmp = _list[i];
			_list[i] = _list[j];
			_list[j] = tmp;
		}
		return _list;
	}

	public static void PrintOut(string _message)
	{
		Debug.Log(_message);
	}

	public static string convertMoneyToLocalLocale(int _money)
	{
		return _money.ToString("N0");
	}
}
