// Stand-in for UnityEngine.Behaviour (Unity engine): a component that is enabled while its object is active (the game
// never disables one by itself).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool isActiveAndEnabled
		{
			get { return gameObject.activeInHierarchy; }
		}
	}
}
