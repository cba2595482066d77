/*
 * Test hook that preloads the achievement list panel on Awake and shows it on a button press.
 */
using UnityEngine;

public class AchievementListTest : MonoBehaviour
{
    public void OnClickButtonShow ()
    {
        AchievementListManager.DoShow ();
    }

    void Awake ()
    {
        AchievementListManager.DoInstall ();
    }
}
