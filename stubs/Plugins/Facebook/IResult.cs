// Stand-in for Facebook.Unity.IResult (Facebook SDK): Error is null on success.
namespace Facebook.Unity
{
	public interface IResult
	{
		/// <summary>
		/// The SDK's IResult also has Cancelled, RawResult and ResultDictionary.
		/// </summary>
		string Error { get; }
	}
}
