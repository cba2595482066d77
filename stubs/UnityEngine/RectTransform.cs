// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform with a size; anchors and pivot are taken as
// centred, so anchoredPosition is the local position's x and y.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect
		{
			get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
		}
	}
}
