/*
 * Backs the achievement detail popup, whose fields are filled by the details manager. Both buttons
 * end in the "Hide" trigger, and the manager waits on that hide animation before it deactivates
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AchievementDetailsController : MonoBehaviour
{
    #region Propertles

    public Animator Anim;
    public Image ImageIcon;
    public Image ImageExpProgess;
    public Text TextProgress;
    public Text TextPoint;
    public Text TextName;
    public Text TextDescription;
    public Text TextRewardValue;
    public Text TextScoreValue;
    public System.Action CallbackReceive;
    public Button ButtonReceive;

    #endregion
    #region methods

    public void OnClickButtonClose()
    {
        Anim.SetTrigger("Hide");
    }

    public void OnClickButtonReceve()
    {
        // The claim callback runs before hiding starts, so the reward is granted while the popup
        // is still visible.
        if (CallbackReceive!=null)
            CallbackReceive();
        Anim.SetTrigger("Hide");
    }
    #endregion

}
