// Stand-in for UnityEngine.Time (Unity engine): the Engine's fixed-step clock; timeScale scales deltaTime and time.
namespace UnityEngine
{
	public static class Time
	{
		public static float time
		{
			get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); }
		}

		public static float deltaTime
		{
			get { return Engine.inFixed ? fixedDeltaTime : Engine.deltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return Engine.frameTime; }
		}

		// Frames run at a fixed step, so "real" time is the unscaled time of the frames run (runs are repeatable).
		public static float realtimeSinceStartup
		{
			get { return (float)Engine.unscaledTime; }
		}

		public static float fixedDeltaTime = 0.02f;

		public static float timeScale = 1f;
	}
}
