// Stand-in for Facebook.Unity.ILoginResult (Facebook SDK).
namespace Facebook.Unity
{
	/// <summary>
	/// The SDK's ILoginResult also gives the AccessToken.
	/// </summary>
	public interface ILoginResult : IResult
	{
	}
}
