/*
 * Fetches images by URL into Texture2D objects and caches the ones that load by URL. Calls for a
 * URL that is already in flight share its request, and all of their queued callbacks run together
 * with the texture, or null on failure.
 */
using UnityEngine;
using BestHTTP;
using System;
using System.Collections.Generic;

public class WebserviceImageCallbackItem {
	public object target;
	public string imageUrl;
    public Action<Texture2D> callback;
}

public class WebserviceImageLoader {
	private Dictionary<string, Texture2D> store = new Dictionary<string, Texture2D>();
	private Dictionary<string, HTTPRequest> requests = new Dictionary<string, HTTPRequest>();
	private List<WebserviceImageCallbackItem> callbackItems = new List<WebserviceImageCallbackItem>();

	public HTTPRequest LoadImage(string uri, Action<Texture2D> callback, object target)
	{
		Texture2D texture;
		if (store.TryGetValue(uri, out texture)) {
			callback(texture);
			return null;
		}
		callbackItems.Add(new WebserviceImageCallbackItem() { target = target, imageUrl = uri, callback = callback });
		HTTPRequest request;
		// Returns the pending request; the callback queued above fires when it finishes.
		if (requests.TryGetValue(uri, out request)) {
			return request;
		}
		request = new HTTPRequest(new Uri(uri), delegate(HTTPRequest req, HTTPResponse resp) {
			requests.Remove(uri);
			Texture2D loaded = new Texture2D(0, 0);
			// On a missing response, a failed status or bytes that don't decode, callers get null
			// and nothing is cached, so a later call retries.
			if (resp == null || !resp.IsSuccess || !loaded.LoadImage(resp.Data)) {
				loaded = null;
			} else {
				store[uri] = loaded;
			}
			// Callbacks are removed before they run, so one that reloads the same URL after a
			// failure queues for a new request.
			List<WebserviceImageCallbackItem> items = callbackItems.FindAll(x => x.imageUrl == uri);
			callbackItems.RemoveAll(x => x.imageUrl == uri);
			foreach (WebserviceImageCallbackItem item in items) {
				item.callback(loaded);
			}
		});
		requests[uri] = request;
		request.Send();
		return request;
	}

	public void DeleteCallBack(string uri, object target)
	{
		callbackItems.RemoveAll(x => x.imageUrl == uri && x.target == target);
	}

	public void ClearStore()
	{
		store.Clear();
	}
}
