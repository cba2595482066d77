// Stand-in for UnityEngine.ParticleSystem (Unity engine): emits nothing; keeps its settings.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}
