/*
 * Button handlers for a test scene. One opens the pause screen, and the rest drive AudioManager to
 * play two named tracks, pause, resume or stop music, and play the "Item" sound.
 */
using UnityEngine;

public class PauseTest : MonoBehaviour
{

    public void OnClickButtonPause()
    {
        PauseManager.DoShow();
    }

    public void OnClickButtonPlayMusic()
    {
        AudioManager.PlayMusic("Say You Do");
    }

    public void OnClickButtonPlayMusicOther()
    {
        AudioManager.PlayMusic("My Everything");
    }

    public void OnClickButtonStopMusic()
    {
        AudioManager.StopMusic();
    }

    public void OnClickButtonPlay()
    {
        AudioManager.ResumeMusic();
    }

    public void OnClickButtonRemove()
    {
        AudioManager.StopMusic(true);
    }

    public void OnClickPauseMusic()
    {
        AudioManager.PauseMusic();
    }
    public void OnClickButtonSound()
    {
        AudioManager.PlaySound("Item");
    }

}
