// Stand-in for UnityEngine.MonoBehaviour (Unity engine).
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
