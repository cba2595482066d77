// Stand-in for UnityEngine.Touch (Unity engine): one finger on the screen (pixels).
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}
}
