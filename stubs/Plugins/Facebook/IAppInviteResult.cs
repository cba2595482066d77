// Stand-in for Facebook.Unity.IAppInviteResult (Facebook SDK).
namespace Facebook.Unity
{
	public interface IAppInviteResult : IResult
	{
	}
}
