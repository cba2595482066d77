// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box value; the code reads only its size.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 size;

		public Vector3 extents { get { return size * 0.5f; } }
	}
}
