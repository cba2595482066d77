/*
 * Backs the upgrade notification panel. A click runs any subscribed handlers, or opens the
 * achievement list when there are none. PlaySound plays only while layer 0 is in the "Notification
 * Upgrade Show" state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementNotificationUpgradeController : MonoBehaviour
{
    #region Properties

    public Text TextAchievementName;
    public AudioClip ClipSound;
    public Animator Anim;

    public event System.Action OnAchievementNotificationUpgradeClick;

    #endregion

    #region Methods

    public void Onclick ()
    {
        Debug.Log ("On Click");

        // Subscribers replace the default action rather than adding to it.
        if (OnAchievementNotificationUpgradeClick != null)
            OnAchievementNotificationUpgradeClick ();
        
        else
            AchievementListManager.DoShow ();
    }

    public void PlaySound ()
    {
        if (Anim.GetCurrentAnimatorStateInfo (0).IsName ("Notification Upgrade Show"))
            AudioManager.PlaySound (ClipSound, 1f);
    }

    #endregion
}
