// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): a state that the animator has reached (see Animator) is
// the current one and has played to its end (normalizedTime 1).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly Animator animator;

		internal AnimatorStateInfo(Animator animator)
		{
			this.animator = animator;
		}

		public float normalizedTime { get { return 1f; } }

		public bool IsName(string name) { return animator.Reached(name); }
	}
}
