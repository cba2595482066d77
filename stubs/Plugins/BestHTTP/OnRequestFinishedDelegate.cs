// Stand-in for BestHTTP.OnRequestFinishedDelegate (Best HTTP plug-in): the finished callback; response is null when no answer came.
namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
