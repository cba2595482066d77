// Stand-in for UnityEngine.LineRenderer (Unity engine): draws nothing; keeps its two points.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
