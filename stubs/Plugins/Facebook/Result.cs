// Stand-in for the Facebook SDK's result objects (LoginResult, AppInviteResult): always a success here.
namespace Facebook.Unity
{
	internal class Result : ILoginResult, IAppInviteResult
	{
		public string Error { get { return null; } }
	}
}
