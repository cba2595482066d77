/*
 * Button handler that shows the warning for a sample boss at level 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossWarningTest : MonoBehaviour
{
    public void OnClickButton()
    {
        BossWarningManager.Show("Zorak", 0, string.Empty);
    }
}
