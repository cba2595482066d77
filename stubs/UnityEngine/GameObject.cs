// Stand-in for UnityEngine.GameObject (Unity engine).
namespace UnityEngine
{
	public class GameObject : Object
	{
	}
}
