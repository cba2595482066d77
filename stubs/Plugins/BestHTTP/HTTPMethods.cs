// Stand-in for BestHTTP.HTTPMethods (Best HTTP plug-in).
namespace BestHTTP
{
	public enum HTTPMethods
	{
		/// <summary>
		/// BestHTTP's enum also has Head, Put, Delete and more.
		/// </summary>
		Get, Post
	}
}
