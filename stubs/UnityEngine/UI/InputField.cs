// Stand-in for UnityEngine.UI.InputField (Unity UI): keeps its text; there is no on-screen keyboard to focus. The
// Player's "type" line types into it: the text set, then the handlers that the prefab wires to its value-changed and
// end-edit events called with it.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class InputField : MonoBehaviour
	{
		public string text = "";

		// Stand-in members: the prefab's wiring of onValueChanged and onEndEdit, as Unity keeps it (a target and the
		// names of its methods), so that a copy of the prefab calls its own copy of the target.
		public MonoBehaviour eventTarget;
		public string onValueChangedMethod, onEndEditMethod;

		public void ActivateInputField() { }
	}
}
