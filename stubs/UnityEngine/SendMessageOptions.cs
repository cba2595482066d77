// Stand-in for UnityEngine.SendMessageOptions (Unity engine): the option the pool messages use (no receiver needed).
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		DontRequireReceiver
	}
}
