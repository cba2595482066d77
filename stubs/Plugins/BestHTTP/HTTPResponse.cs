// Stand-in for BestHTTP.HTTPResponse (Best HTTP plug-in): the server's answer; nothing comes from a cache here.
using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		public int StatusCode { get; private set; }
		public byte[] Data { get; private set; }
		public bool IsFromCache { get { return false; } }

		public HTTPResponse(int statusCode, byte[] data)
		{
			StatusCode = statusCode;
			Data = data;
		}

		public bool IsSuccess {
			get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
		}

		public string DataAsText {
			get { return Encoding.UTF8.GetString(Data); }
		}
	}
}
