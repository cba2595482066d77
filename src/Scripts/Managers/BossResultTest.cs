/*
 * Button handlers that show the result panel with fixed sample values, or in its missed state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossResultTest : MonoBehaviour
{

    public void OnClickButtonShow()
    {
        BossResultManager.DoShowRating(60, 10000, "4s (SS)", "300.000", "300.000 (+100%)", "10.000 (+10%)");
    }
    public void OnClickButtonMissed()
    {
        BossResultManager.DoShowMissed();
    }
}
