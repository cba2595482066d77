// Stand-in for UnityEngine.UI.RawImage (Unity UI): draws nothing; keeps its texture.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class RawImage : MonoBehaviour
	{
		public Texture2D texture;
	}
}
