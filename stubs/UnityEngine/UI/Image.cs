// Stand-in for UnityEngine.UI.Image (Unity UI): draws nothing; keeps its sprite, colour and fill.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

		// Would size the RectTransform to the sprite's pixels; there are no pixels here.
		public void SetNativeSize() { }
	}
}
