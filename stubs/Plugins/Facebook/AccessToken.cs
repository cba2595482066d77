// Stand-in for Facebook.Unity.AccessToken (Facebook SDK): the signed-in user's token (null when signed out).
namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }

		internal AccessToken(string tokenString)
		{
			TokenString = tokenString;
		}
	}
}
