/*
 * Thin static wrappers over the Facebook SDK: login with profile, email and friends permissions,
 * logout, and a mobile app invite.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

public static class FacebookAPI
{
    public static void LogIn(Action<ILoginResult> onFinished)
    {
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, result => onFinished(result));
    }

    public static void LogOut()
    {
        FB.LogOut();
    }

    public static void InvitePlayer(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> onFinished)
    {
        FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, onFinished);
    }
}
