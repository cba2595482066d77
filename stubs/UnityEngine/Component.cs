// Stand-in for UnityEngine.Component (Unity engine).
namespace UnityEngine
{
	public class Component : Object
	{
	}
}
