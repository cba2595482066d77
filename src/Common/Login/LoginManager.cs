/*
 * Runs Facebook sign-in followed by the game server login. The flow starts from the login button,
 * or automatically in Start when a previous successful login was recorded. CallFBInit arms a
 * 60-second timeout and initializes the SDK if needed. OnInitComplete either reuses an existing
 * Facebook session or opens the interactive login. On success the access token goes to the web
 * service, and the response is stored before the Home scene loads. The shared cancel flag makes
 * results that arrive after the timeout stop the flow.
 */
using Facebook.Unity;
using NOVAStrikers;
using UnityEngine;

public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Set by the timeout and cleared at the start of each attempt; callbacks that see it set
    /// return without continuing.
    /// </summary>
    private bool isCanceledFBLogin = false;

    private void Start()
    {
        // The key is set to 1 only after a successful server login, so only those users get the
        // automatic attempt.
        if (PlayerPrefs.HasKey("LogedIn") && PlayerPrefs.GetInt("LogedIn") == 1)
        {
            CallFBInit();
        }
    }

    private void CallLoginService()
    {
        LoadingCanvas.Instance.Show();

        // Reached only while FB.IsLoggedIn, so a current access token is present.
        WebserviceHelper.Instance.Login(AccessToken.CurrentAccessToken.TokenString, (success, error, response) =>
        {
            LoadingCanvas.Instance.Hide();
            if (success)
            {
                TempDataManager.Instance.loginResponse = response;
                PlayerPrefs.SetInt("LogedIn", 1);
                SceneLoader.LoadLevel("Home", true);

            }
            else if (error != null)
            {
                // A failure with a null error leaves the stored flag unchanged.
                PlayerPrefs.SetInt("LogedIn", 0);
            }
        });
    }

    public void OnButtonLoginClicked()
    {
        CallFBInit();
    }

    void cancelFBLogin()
    {
        Debug.Log("Cancel Login");

        LoadingCanvas.Instance.Hide();
        if (FB.IsLoggedIn)
        {
            FacebookAPI.LogOut();
        }
        isCanceledFBLogin = true;
    }

    private void CallFBInit()
    {
        isCanceledFBLogin = false;
        // Cancelled with CancelInvoke once a Facebook result arrives in time; otherwise
        // cancelFBLogin hides the loader and marks the attempt cancelled.
        Invoke("cancelFBLogin", 60f);
        LoadingCanvas.Instance.Show();

        if (FB.IsInitialized)
        {
            OnInitComplete();
        }
        else
        {
            FB.Init(OnInitComplete, OnHideUnity);
        }
    }

    private void OnInitComplete()
    {
        LoadingCanvas.Instance.Hide();
            
        UnityEngine.Debug.Log(string.Format(
            "FB.Init completed: Is user logged in? {0}",
            FB.IsLoggedIn));
        if (FB.IsLoggedIn)
        {
            Debug.Log("Access Token received");

            // The timeout already fired, so this late result is dropped.
            if (isCanceledFBLogin)
            {
                return;
            }
            CancelInvoke("cancelFBLogin");
            CallLoginService();       

        }
        else
        {
            // With no existing session, the interactive Facebook login is opened.
            LoginCallback();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        UnityEngine.Debug.Log("Is game showing? " + isGameShown);
    }


    private void LoginCallback()
    {
        LoadingCanvas.Instance.Show();
        FacebookAPI.LogIn((_result) =>
        {
            LoadingCanvas.Instance.Hide();
            if (isCanceledFBLogin)
            {
                return;
            }
            CancelInvoke("cancelFBLogin");
            if (_result.Error != null)
            {
                UnityEngine.Debug.Log("Error Response:\n" + _result.Error);
                // Deleting the key stops Start from retrying automatically next launch.
                PlayerPrefs.DeleteKey("LogedIn");
            }
            else if (!Facebook.Unity.FB.IsLoggedIn)
            {
                UnityEngine.Debug.Log("Login cancelled by Player");
                PlayerPrefs.DeleteKey("LogedIn");
            }
            else
            {
                UnityEngine.Debug.Log("Login succeeded");

                CallLoginService();
            }
        });
    }
}
