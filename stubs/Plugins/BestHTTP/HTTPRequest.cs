// Stand-in for BestHTTP.HTTPRequest (Best HTTP plug-in): sent with System.Net.Http on a background thread; the callback
// gets (request, response) on the frame loop (Engine.Post), with a null response when the connection failed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPRequest
	{
		static readonly HttpClient client = new HttpClient();

		Uri uri;
		HTTPMethods methodType;
		OnRequestFinishedDelegate callback;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		WWWForm form;

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			this.uri = uri;
			this.methodType = methodType;
			this.callback = callback;
		}

		public void SetHeader(string name, string value)
		{
			headers[name] = value;
		}

		public void SetFields(WWWForm wwwForm)
		{
			form = wwwForm;
		}

		public HTTPRequest Send()
		{
			// Any method but Post goes out as GET in this stub, unlike BestHTTP, which sends the
			// method given.
			HttpRequestMessage message = new HttpRequestMessage(methodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
			foreach (KeyValuePair<string, string> header in headers)
				message.Headers.TryAddWithoutValidation(header.Key, header.Value);
			if (form != null) {
				message.Content = new ByteArrayContent(form.data);
				foreach (KeyValuePair<string, string> header in form.headers)
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			Task.Run(async () => {
				HTTPResponse response = null;
				// A failure's exception is dropped here; BestHTTP keeps it on the request.
				try {
					HttpResponseMessage answer = await client.SendAsync(message);
					response = new HTTPResponse((int)answer.StatusCode, await answer.Content.ReadAsByteArrayAsync());
				} catch (Exception) {
				}
				Engine.Post(() => callback(this, response));
			});
			return this;
		}
	}
}
