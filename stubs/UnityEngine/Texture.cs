// Stand-in for UnityEngine.Texture (Unity engine): the base of textures.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
}
