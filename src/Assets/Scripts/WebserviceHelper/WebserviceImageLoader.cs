using UnityEngine;
using BestHTTP;
using System;

public class WebserviceImageCallbackItem {
	public object target;
	public string imageUrl;
    public Action<Texture2D> callback;
}
