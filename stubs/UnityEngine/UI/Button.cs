// Stand-in for UnityEngine.UI.Button (Unity UI): the Player calls its handlers directly; it keeps interactable.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Button : MonoBehaviour
	{
		public bool interactable = true;

		public Image image { get { return GetComponent<Image>(); } }
	}
}
