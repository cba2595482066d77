// Stand-in for UnityEngine.Rigidbody2D (Unity engine): no physics here; the body keeps its values.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}
}
