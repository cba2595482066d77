// Stand-in for the Vector3 helper extensions the project used beside Unity (not in the repository): copies with changed parts.
namespace UnityEngine
{
	public static class Vector3Extensions
	{
		public static Vector3 Set(this Vector3 v, float x) { v.x = x; return v; }
		public static Vector3 SetX(this Vector3 v, float x) { v.x = x; return v; }
		public static Vector3 MoveX(this Vector3 v, float dx) { v.x += dx; return v; }
		public static Vector3 ScaleBy(this Vector3 v, float x, float y) { return new Vector3(v.x * x, v.y * y, v.z); }
	}
}
