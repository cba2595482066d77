// Stand-in for UnityEngine.LineRenderer (Unity engine): draws nothing.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}
}
