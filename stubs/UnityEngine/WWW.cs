// Stand-in for UnityEngine.WWW (Unity engine): a real GET on a background thread; a coroutine yielding it
// waits until it is done.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IEnumerator
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;

		public string text { get; private set; } = "";
		public string error { get; private set; }

		public WWW(string url)
		{
			Task.Run(() =>
			{
				try
				{
					HttpResponseMessage resp = client.GetAsync(url).Result;
					text = resp.Content.ReadAsStringAsync().Result;
					if (!resp.IsSuccessStatusCode)
						error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.GetBaseException().Message;
				}
				done = true;
			});
		}

		object IEnumerator.Current { get { return null; } }
		bool IEnumerator.MoveNext() { return !done; }
		void IEnumerator.Reset() { }
	}
}
