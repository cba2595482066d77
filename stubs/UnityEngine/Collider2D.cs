// Stand-in for UnityEngine.Collider2D (Unity engine): plain 2D physics (see Physics2D): a circle at its transform,
// whose trigger contacts send OnTriggerEnter2D / OnTriggerStay2D.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		// Stand-in member: the circle's radius in world units (no game code reads a collider's shape); a builder sets a
		// larger one where a part is larger.
		public float radius = 0.3f;
	}
}
