// Stand-in for UnityEngine.WaitForSeconds (Unity engine): a coroutine waits this many seconds of scaled time.
namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
