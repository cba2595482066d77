// Stand-in for UnityEngine.YieldInstruction (Unity engine): the base of the things a coroutine can wait for.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
