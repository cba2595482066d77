/*
 * Controls the achievement popup. PlaySound plays its clip only while layer 0's current state is
 * "Achievement Show", so calls made during any other state stay silent.
 */
using UnityEngine;

public class AchievementNotificationController : MonoBehaviour
{
    #region Properties

    public Animator Anim;
    public AudioClip ClipSound;

    #endregion

    #region Methods

    public void PlaySound ()
    {
        if (Anim.GetCurrentAnimatorStateInfo (0).IsName ("Achievement Show"))
            AudioManager.PlaySound (ClipSound, 1f);
    }

    #endregion
}
