// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box value.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }
	}
}
