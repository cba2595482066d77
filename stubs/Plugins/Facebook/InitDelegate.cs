// Stand-in for Facebook.Unity.InitDelegate (Facebook SDK).
namespace Facebook.Unity
{
	public delegate void InitDelegate();
}
