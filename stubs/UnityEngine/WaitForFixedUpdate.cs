// Stand-in for UnityEngine.WaitForFixedUpdate (Unity engine): a coroutine waits until after the next FixedUpdate.
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate
	{
	}
}
