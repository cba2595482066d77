// Stand-in for UnityEngine.Rigidbody2D (Unity engine): moved by its velocity and gravity on physics steps (Physics2D).
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}
}
