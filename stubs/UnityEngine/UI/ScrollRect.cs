// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): the normalized positions and a drag move the content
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
			return new Vector2(System.Math.Max(c.width - v.width, 0f), System.Math.Max(c.height - v.height, 0f));
		}

		public float verticalNormalizedPosition
		{
			set { content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1f - value) * Hidden().y); }
		}

		// Stand-in member: a finger's drag on the list moves the content with it, kept within the content.
		public void Drag(Vector2 delta)
		{
			Vector2 hidden = Hidden(), p = content.anchoredPosition + delta;
			content.anchoredPosition = new Vector2(Mathf.Clamp(p.x, -hidden.x, 0f), Mathf.Clamp(p.y, 0f, hidden.y));
		}

		public float horizontalNormalizedPosition
		{
			set { content.anchoredPosition = new Vector2(-value * Hidden().x, content.anchoredPosition.y); }
		}
	}
}
