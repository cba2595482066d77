/*
 * Holds the warning panel's two animators, texts and popup image, and plays its clip through
 * AudioManager on PlaySound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossWarningController : MonoBehaviour
{
    public Animator AnimBackground;
    public Animator AnimForeground;
    public Text TextBossName;
    public Text TextBossLevel;
    public Image ImagePopup;

    public AudioClip ClipSound;

    public void PlaySound()
    {
        AudioManager.PlaySound(ClipSound);
    }
}
