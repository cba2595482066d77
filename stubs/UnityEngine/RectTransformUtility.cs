// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen-point tests against UI rects.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// The screen point, seen through the camera (none: screen pixels are world units), lies inside the rect.
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			return rect.rect.Contains(rect.ToLocal(world));
		}
	}
}
