/*
 * Test hook that shows two sample detail popups one after another. Each DoShow returns the
 * coroutine that waits for the hide animation, so the second popup appears only after the first
 * one closes.
 */
using UnityEngine;
using System.Collections;

public class AchievementDetailsTest : MonoBehaviour
{
    #region Properties
    public Sprite SpriteIcon;

    #endregion

    #region Methods

    public void OnclickButtonShow ()
    {
        StartCoroutine (Coroutineshow ());
    }

    public IEnumerator Coroutineshow()
    {
        SpriteIcon = Resources.Load<Sprite> ("UI/UI_Exported/AchievementIconInGame");
        yield return AchievementDetailsManager.DoShow (SpriteIcon, 20, "Cold Blood", "Your blood is cold", 1, "1000 Mineral", true, action);
        yield return AchievementDetailsManager.DoShow (SpriteIcon, 20, "Hot Blood", "Your blood is hot", 0.45f, "2000 Mineral", true, action);
    }
    /// <summary>
    /// Sample claim callback that only logs.
    /// </summary>
    void action ()
    {
        Debug.Log ("Received");
    }

    #endregion

}
