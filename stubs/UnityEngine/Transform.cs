// Stand-in for UnityEngine.Transform (Unity engine).
namespace UnityEngine
{
	public class Transform : Component
	{
	}
}
