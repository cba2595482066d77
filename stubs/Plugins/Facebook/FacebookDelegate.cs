// Stand-in for Facebook.Unity.FacebookDelegate<T> (Facebook SDK): a result callback.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
