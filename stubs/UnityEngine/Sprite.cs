// Stand-in for UnityEngine.Sprite (Unity engine): art is missing here, so every sprite is a blank 1 x 1 unit square.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Bounds bounds = new Bounds { size = new Vector3(1f, 1f, 0f) };
	}
}
