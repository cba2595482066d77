// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset; audio plays nothing here.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
