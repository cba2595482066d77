// Stand-in for UnityEngine.Canvas (Unity engine): the root of a UI; draws nothing here.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public int sortingLayerID;
	}
}
