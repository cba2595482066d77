/*
 * Test hook whose buttons show the plain notification and the upgrade notification with a fixed
 * name. Awake preloads the achievement list panel.
 */
using UnityEngine;

public class AchievementNotificationTest : MonoBehaviour
{
    void Awake ()
    {
        AchievementListManager.DoInstall ();
    }

    public void OnclickButtonShow ()
    {
        AchievementNotificationManager.DoShow ();
    }

    public void OnClickButtonShowUpgrade ()
    {
        AchievementNotificationManager.DoShowAchievementUpgrade ("Hot Blood Killer");
    }
}
