// Stand-in for UnityEngine.Behaviour (Unity engine).
namespace UnityEngine
{
	public class Behaviour : Component
	{
	}
}
