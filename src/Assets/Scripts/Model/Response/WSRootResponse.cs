/*
 * Top-level reply holding a status code, an error and the payload as raw LitJson data; the typed
 * replies here derive from WSBaseDataResponse.
 */
using UnityEngine;
using LitJson;

namespace NOVAStrikers{
	public class WSRootResponse : WSBaseDataResponse
	{
		public int status { get; set; }
        public WSError error { get; set; }
        public JsonData data { get; set; }
        
	}
    public class WSBaseDataResponse
    {
		public bool isLoadedFromCache;
	}
}

public class WSError
{
    public int code;
    public string message;
}
