/*
 * Plays the clip at full volume only when PlaySound is called while animator layer 0 is in the
 * "Whole Row Killed Show" state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WholeRowController : MonoBehaviour
{

    public Text TextScore;
    public Animator Anim;
    public AudioClip ClipSound;

    public void PlaySound()
    {
        AnimatorStateInfo info = Anim.GetCurrentAnimatorStateInfo(0);

        if (info.IsName("Whole Row Killed Show"))
        {
            AudioManager.PlaySound(ClipSound, 1f);
        }
    }
}
