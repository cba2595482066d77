// Stand-in for UnityEngine.UI.Slider (Unity UI): keeps its value (the scene's limits are not known here).
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
