// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game reads (Unity's values).
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		KeypadEnter = 271
	}
}
