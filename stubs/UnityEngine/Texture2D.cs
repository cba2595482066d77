// Stand-in for UnityEngine.Texture2D (Unity engine): an image; pixels are not decoded here.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }

		// Takes PNG/JPG bytes; true when there were some.
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}
}
