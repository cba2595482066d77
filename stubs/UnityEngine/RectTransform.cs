// Stand-in for UnityEngine.RectTransform (Unity engine).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
	}
}
