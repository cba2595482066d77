// Stand-in for Facebook.Unity.HideUnityDelegate (Facebook SDK).
namespace Facebook.Unity
{
	public delegate void HideUnityDelegate(bool isUnityShown);
}
