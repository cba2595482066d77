// Stand-in for UnityEngine.Profiler (Unity engine): no profiling here.
namespace UnityEngine
{
	public static class Profiler
	{
		public static int maxNumberOfSamplesPerFrame;
	}
}
