// Stand-in for UnityEngine.UI.InputField (Unity UI): keeps its text; there is no on-screen keyboard to focus.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class InputField : MonoBehaviour
	{
		public string text = "";

		public void ActivateInputField() { }
	}
}
