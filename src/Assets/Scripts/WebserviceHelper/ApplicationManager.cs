using UnityEngine;

public class ApplicationManager
{
    // Undoes what LoginManager set on a successful login.
    public static void ClearLoginInfo()
    {
        PlayerPrefs.DeleteKey("LogedIn");
        // The cached response is cleared too, not only the saved flag.
        TempDataManager.Instance.loginResponse = null;
    }
}
