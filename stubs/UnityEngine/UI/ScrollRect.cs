// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): no dragging here; the normalized positions move the content
// (anchoredPosition y: how far it is scrolled down from the top; x: how far left), over its own rect as the viewport.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;

		Vector2 Hidden()
		{
			Rect c = content.rect, v = ((RectTransform)transform).rect;
			return new Vector2(Mathf.Max(c.width - v.width, 0f), Mathf.Max(c.height - v.height, 0f));
		}

		public float verticalNormalizedPosition
		{
			get { float h = Hidden().y; return h > 0f ? 1f - content.anchoredPosition.y / h : 1f; }
			set { content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1f - value) * Hidden().y); }
		}

		public float horizontalNormalizedPosition
		{
			get { float w = Hidden().x; return w > 0f ? -content.anchoredPosition.x / w : 0f; }
			set { content.anchoredPosition = new Vector2(-value * Hidden().x, content.anchoredPosition.y); }
		}
	}
}
