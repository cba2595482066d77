// Stand-in for UnityEngine.Renderer (Unity engine): draws nothing; keeps its sorting and material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingLayerID, sortingOrder;
		Material mat;

		public Material material { get { return mat ?? (mat = new Material()); } }

		// The world box: a point (subclasses with a size override it).
		public virtual Bounds bounds { get { return new Bounds(); } }
	}
}
