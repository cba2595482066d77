// Stand-in for UnityEngine.WaitForEndOfFrame (Unity engine): a coroutine waits until the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame
	{
	}
}
