/*
 * Wraps the game's HTTP API behind one shared object that is created on first use. GetWS and
 * PostWS send requests through BestHTTP and parse the reply's JSON envelope of status, error and
 * data into a WSRootResponse, or report null if anything throws. Each service method builds its
 * URL and calls one of them. It then runs the envelope through ValidateRootResponse, which can
 * show an alert and send the player back to the login scene. Finally it maps data to a typed
 * result for a callback of (success, error, result). Image requests and the image cache go to a
 * WebserviceImageLoader created with the instance.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using NOVAStrikers;
using BestHTTP;
using System.IO;
using System;
using System.Collections.Generic;

public class WebserviceHelper {
	public string serviceBaseURL;
	private WebserviceImageLoader imageLoader;
	
	private static WebserviceHelper instance;
	public static WebserviceHelper Instance {
		get {
			if (instance == null) {
				InitInstance ();
			}
			return instance;
		}
	}
	
    /// <summary>
    /// Calling this again replaces the shared instance and its image loader. serviceBaseURL comes
    /// from the SERVICE_BASE_URL environment variable and falls back to a built-in default when
    /// that is unset.
    /// </summary>
    public static void InitInstance()
    {
		instance = new WebserviceHelper ();
        instance.serviceBaseURL = Environment.GetEnvironmentVariable("SERVICE_BASE_URL") ?? "https://gameserver.example/api";
		instance.imageLoader = new WebserviceImageLoader();
    }

	public HTTPRequest GetImage(string uri, Action<Texture2D> onFinished)
    {
        return this.imageLoader.LoadImage(uri, onFinished, null);
	}
	
	/// <summary>
	/// target is passed to the loader along with the callback; DeleteImageOnFinishedAction later
	/// refers to the same uri and target pair.
	/// </summary>
	public HTTPRequest GetImage(String uri, object target, Action<Texture2D> onFinished)
    {
        return this.imageLoader.LoadImage(uri, onFinished, target);
	}
	public void DeleteImageOnFinishedAction(String uri, object target)
    {
		this.imageLoader.DeleteCallBack (uri, target);
	}
	
	public void ClearImageCache() {
		this.imageLoader.ClearStore();
	}
	
	#region Request services
    /// <summary>
    /// Sends a GET and turns the JSON body into a WSRootResponse whose status, error and data are
    /// each optional. A non-null token goes in a "token" header. onFinished is called once, either
    /// with null when parsing throws or with the filled response.
    /// </summary>
    public HTTPRequest GetWS(string uri, string token, Action<WSRootResponse> onFinished)
    {
        // GetLeftPart(UriPartial.Path) keeps only scheme, host and path, so query values are left
        // out of the log.
        Debug.Log("GET SERVICE:" + new Uri(uri).GetLeftPart(UriPartial.Path));
        var request = new HTTPRequest(new Uri(uri), delegate (HTTPRequest req, HTTPResponse resp) {
            
			WSRootResponse rootResponse = null;
            try
            {
                Debug.Log("RESPONSE:" + resp.DataAsText);

                // Everything that can throw is inside the try. That covers reading the response
                // text, parsing, Int32.Parse on a non-numeric status or code, and an "error" value
                // that is not an object, which leaves error null so error.Contains throws.
                IDictionary jsonResponse = JsonMapper.ToObject(resp.DataAsText);
                rootResponse = new WSRootResponse();

                if (jsonResponse.Contains("status"))
                {
                    rootResponse.status = Int32.Parse(jsonResponse["status"].ToString());
                }
                if (jsonResponse.Contains("error"))
                {
                    IDictionary error = jsonResponse["error"] as IDictionary;
                    WSError errObj = new WSError();
                    if (error.Contains("code"))
                    {
                        errObj.code = Int32.Parse(error["code"].ToString());
                    }
                    if (error.Contains("message"))
                    {
                        errObj.message = error["message"].ToString();
                    }
                    rootResponse.error = errObj;
                }
                if (jsonResponse.Contains("data"))
                {
                    rootResponse.data = (JsonData)jsonResponse["data"];
                }
				// Lets callers tell a cached reply from a fresh one; the leaderboard methods copy
				// this onto their typed result.
				rootResponse.isLoadedFromCache = resp.IsFromCache;
            }
            catch (Exception ex)
            {
                Debug.Log("Response is not valid:" + ex.Message);
                rootResponse = null;
                if(onFinished != null)
				onFinished(null);
            }
            if (rootResponse != null)
            {
                // An absent "data" key becomes an empty JsonData, so callers can call
                // data.ToJson() without checking for null.
                if (rootResponse.data == null)
                {
                    rootResponse.data = new JsonData();
                }
                if(onFinished != null)
				onFinished(rootResponse);
            }
            
        });
        if (token != null)
        {
            request.SetHeader("token", token);
        }
        request.Send();
        return request;
    }
	
	/// <summary>
	/// Same parsing and callback contract as GetWS, but the fields are sent as a form POST. The
	/// token header is set unconditionally, and isLoadedFromCache is not filled in.
	/// </summary>
	public HTTPRequest PostWS(string uri, string token, WWWForm fields, Action<WSRootResponse> onFinished)
    {
        var request = new HTTPRequest(new Uri(uri), HTTPMethods.Post, delegate (HTTPRequest req, HTTPResponse resp) {
            WSRootResponse rootResponse = null;
            try
            {
                Debug.Log("RESPONSE:" + resp.DataAsText);

                IDictionary jsonResponse = JsonMapper.ToObject(resp.DataAsText);
                rootResponse = new WSRootResponse();

                if (jsonResponse.Contains("status"))
                {
                    rootResponse.status = Int32.Parse(jsonResponse["status"].ToString());
                }
                if (jsonResponse.Contains("error"))
                {
                    IDictionary error = jsonResponse["error"] as IDictionary;
                    WSError errObj = new WSError();
                    if (error.Contains("code"))
                    {
                        errObj.code = Int32.Parse(error["code"].ToString());
                    }
                    if (error.Contains("message"))
                    {
                        errObj.message = error["message"].ToString();
                    }
                    rootResponse.error = errObj;
                }
                if (jsonResponse.Contains("data"))
                {
                    rootResponse.data = (JsonData)jsonResponse["data"];
                }
              
            }
            catch (Exception ex)
            {
                Debug.Log("Response is not valid:" + ex.Message);
                rootResponse = null;
                if(onFinished != null)
				onFinished(null);
            }
            if (rootResponse != null)
            {
                if (rootResponse.data == null)
                {
                    rootResponse.data = new JsonData();
                }
                if(onFinished != null)
				onFinished(rootResponse);
            }
            
        });
        request.SetHeader("token", token);
		request.SetFields (fields);
        request.Send();
        return request;
    }
    #endregion

    /// <summary>
    /// Parses a fixed sample envelope into JsonData, into WSRootResponse, and its data into
    /// WSLoginResponse, then logs the results; no request is sent.
    /// </summary>
    public void TestJsonMaper()
    {
        var jsonString = "{\"status\": 1,\"data\": {\"token\": \"asdsadadad\",\"isNewUser\": false}}";
        var jsonData = JsonMapper.ToObject(jsonString);
        var wsresponse = JsonMapper.ToObject<WSRootResponse>(jsonString);
        var type = typeof(WSLoginResponse);
        var wslresponse = JsonMapper.ToObject<WSLoginResponse>(wsresponse.data.ToJson());
        Debug.Log(jsonData);
        Debug.Log(wsresponse);
    }

    #region Validate
    /// <summary>
    /// Returns false for a null response and for error codes 8001 and 9000. Any other error code
    /// passes, so the caller still receives status and error; for example, error code 42 with
    /// status 0 gives the service callback (false, error, mapped data).
    /// </summary>
    bool ValidateRootResponse(WSRootResponse rootResponse)
    {
        if (rootResponse == null)
        {
            Debug.LogWarning("Root Response is null");
            return false;
        }

        if (rootResponse.error != null)
        {
            if (rootResponse.error.code == 8001)
            {
				// The alert only schedules the logout: the method returns false at once, and the
				// OK handler later clears the stored login info and loads the login scene.
				AlertPanel.instance.show(String.Empty, "Invalid Session", "OK", delegate(AlertPanel alertCanvas, int clickedIndex) {
					//logout
					ApplicationManager.ClearLoginInfo();
					SceneLoader.LoadLevel(Constant.kSceneLogin, true);
				});
                return false;
            }
            else if(rootResponse.error.code == 9000)
            {
                AlertPanel.instance.show(String.Empty, "Server is under maintainance", "OK", delegate (AlertPanel alertCanvas, int clickedIndex) {
					//logout
					ApplicationManager.ClearLoginInfo();
					SceneLoader.LoadLevel(Constant.kSceneLogin, true);
				});
                return false;
            }
        }
        return true;
    }
    #endregion
	
	

    #region Services
	
    /// <summary>
    /// Hands back the raw body text without parsing it; any exception while reading the response
    /// sends null instead.
    /// </summary>
    public HTTPRequest GetTimeServer(Action<string> onFinished)
    {
        string uri = serviceBaseURL + "/game/now";
        var request = new HTTPRequest(new Uri(uri), delegate (HTTPRequest req, HTTPResponse resp) {
            try
            {
                Debug.Log("RESPONSE:" + resp.DataAsText);
                onFinished(resp.DataAsText);
            }
            catch (Exception)
            {
                onFinished(null);
            }
        });
        request.Send();
        return request;
    }
	
	public HTTPRequest Login(string fbAccessToken, Action<bool, WSError, WSLoginResponse> onFinished)
    {
        // The access token travels in the query string, and GetWS gets a null token, so no header
        // is sent.
        string uri = serviceBaseURL + "/user/login?accesstoken=" + fbAccessToken;
        return GetWS(uri, null, delegate(WSRootResponse rootResponse)
        {
            if (ValidateRootResponse(rootResponse))
            {
                // Status 0 maps to false and any other value to true, and data is mapped to
                // WSLoginResponse either way.
                WSLoginResponse wsLoginResponse = JsonMapper.ToObject<WSLoginResponse>(rootResponse.data.ToJson());

                if (onFinished != null)
                    onFinished(rootResponse.status == 0 ? false : true, rootResponse.error, wsLoginResponse);
            }
            else if(onFinished != null)
                onFinished(false, null, null);
        });
    }

    /// <summary>
    /// Every value is posted to /game/result as a form string, so callers do their own number
    /// formatting.
    /// </summary>
    public HTTPRequest SubmitScore(string token, string killingScore, string travelScore, string mineral, string shipId,
            string bulletLevel, string firstDroneId, string firstDroneLevel, string secondDroneId, string secondDroneLevel,
            Action<bool, WSError, WSSubmitScoreResponse> onFinished)
    {
        string uri = serviceBaseURL + "/game/result";
        WWWForm form = new WWWForm();
        form.AddField("killingScore", killingScore);
        form.AddField("travelScore", travelScore);
        form.AddField("mineral", mineral);
        form.AddField("shipId", shipId);
        form.AddField("bulletLevel", bulletLevel);
        form.AddField("firstDroneId", firstDroneId);
        form.AddField("firstDroneLevel", firstDroneLevel);
        form.AddField("secondDroneId", secondDroneId);
        form.AddField("secondDroneLevel", secondDroneLevel);

        return PostWS(uri, token, form, delegate(WSRootResponse rootResponse)
        {
            if (ValidateRootResponse(rootResponse))
            {
                WSSubmitScoreResponse wsSubmitResponse = JsonMapper.ToObject<WSSubmitScoreResponse>(rootResponse.data.ToJson());
                if (onFinished != null)
                    onFinished(rootResponse.status == 0 ? false : true, rootResponse.error, wsSubmitResponse);
            }
            else if(onFinished != null)
                onFinished(false, null, null);
        });
    }

    public HTTPRequest GetFriendsLeaderboard(string token, Action<bool, WSError, WSFriendLeaderBoardResponse> onFinished)
    {
        // The token goes both in the query string and, through GetWS, in the header; the weekly
        // board sends it only as a header.
        string uri = serviceBaseURL + "/leaderboard/friends?token=" + token;
        return GetWS(uri, token, delegate(WSRootResponse rootResponse)
        {
            if (ValidateRootResponse(rootResponse))
            {
                WSFriendLeaderBoardResponse wsFriendsLeaderboardResponse = JsonMapper.ToObject<WSFriendLeaderBoardResponse>(rootResponse.data.ToJson());
				// The flag is copied because JsonMapper builds the typed result from data alone,
				// which does not carry it.
				wsFriendsLeaderboardResponse.isLoadedFromCache = rootResponse.isLoadedFromCache;
                if (onFinished != null)
                    onFinished(rootResponse.status == 0 ? false : true, rootResponse.error, wsFriendsLeaderboardResponse);
            }
            else if(onFinished != null)
                onFinished(false, null, null);
        });
    }

    public HTTPRequest GetTop100Leaderboard(string token, Action<bool, WSError, WSTop100LeaderBoardResponse> onFinished)
    {
        string uri = serviceBaseURL + "/leaderboard/top100?token=" + token;
        return GetWS(uri, token, delegate(WSRootResponse rootResponse)
        {
            if (ValidateRootResponse(rootResponse))
            {
                WSTop100LeaderBoardResponse wsTop100LeaderboardResponse = JsonMapper.ToObject<WSTop100LeaderBoardResponse>(rootResponse.data.ToJson());
				wsTop100LeaderboardResponse.isLoadedFromCache = rootResponse.isLoadedFromCache;
                if (onFinished != null)
                    onFinished(rootResponse.status == 0 ? false : true, rootResponse.error, wsTop100LeaderboardResponse);
            }
            else if(onFinished != null)
                onFinished(false, null, null);
        });
    }

    public HTTPRequest GetWeeklyLeaderboard(string token, Action<bool, WSError, WSWeeklyLeaderBoardResponse> onFinished)
    {
        string uri = serviceBaseURL + "/leaderboard/weekly";
        return GetWS(uri, token, delegate(WSRootResponse rootResponse)
        {
            if (ValidateRootResponse(rootResponse))
            {
                WSWeeklyLeaderBoardResponse wsWeeklyLeaderboardResponse = JsonMapper.ToObject<WSWeeklyLeaderBoardResponse>(rootResponse.data.ToJson());
				wsWeeklyLeaderboardResponse.isLoadedFromCache = rootResponse.isLoadedFromCache;
                if (onFinished != null)
                    onFinished(rootResponse.status == 0 ? false : true, rootResponse.error, wsWeeklyLeaderboardResponse);
            }
            else if(onFinished != null)
                onFinished(false, null, null);
        });
    }
   
#endregion
}
