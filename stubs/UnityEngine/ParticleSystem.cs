// Stand-in for UnityEngine.ParticleSystem (Unity engine): emits nothing; keeps its settings.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;

		public void Play() { }
	}
}
