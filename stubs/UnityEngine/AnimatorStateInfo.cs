// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): with no state machine, whatever state is asked for
// is the current one and has played to its end (normalizedTime 1).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float normalizedTime { get { return 1f; } }

		public bool IsName(string name) { return true; }
	}
}
