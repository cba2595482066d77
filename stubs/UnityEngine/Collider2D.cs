// Stand-in for UnityEngine.Collider2D (Unity engine): no physics here; trigger messages come only when code sends them.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}
}
