// Stand-in for UnityEngine.UI.Text (Unity UI): draws nothing; the Player prints the active Texts as the screen.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = new Color(50f / 255, 50f / 255, 50f / 255);
	}
}
