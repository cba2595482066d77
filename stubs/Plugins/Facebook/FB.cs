// Stand-in for Facebook.Unity.FB (Facebook SDK), not rebuilt: init succeeds at once and log-in signs in a local user
// (token "local-" + the OS user name) at once; nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public sealed class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn {
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			AccessToken.CurrentAccessToken = new AccessToken("local-" + Environment.UserName);
			if (callback != null)
				callback(new Result());
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public sealed class Mobile
		{
			// No one to invite here: reports success.
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Debug.Log("FB app invite: " + appLinkUrl);
				if (callback != null)
					callback(new Result());
			}
		}
	}
}
