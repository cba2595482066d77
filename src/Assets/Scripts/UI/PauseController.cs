/*
 * Pause panel. DoShow saves and zeroes the time scale and syncs the sound, music and sensitivity
 * widgets. Resume plays the hide animation, restores the saved scale, resumes music, destroys the
 * panel and sets GamePlayManager back to play. Exit restores the scale and loads Home. The sound
 * and music buttons flip AudioManager flags, and the slider snaps sensitivity to steps of 0.5.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseController : MonoBehaviour 
{
    public Transform PanelButtonSound;
    public Transform PanelButtonMusic;
    public Transform PanelToggle;
    public Slider   SliderSensitive;
    public Text     TextSensitive;
    public Animator Anim;
    /// <summary>
    /// Holds the scale seen when DoShow ran; resume and exit write it back, so DoShow must run
    /// first.
    /// </summary>
    private float   TimeScale;
    public void DoShow()
    {
        TimeScale = Time.timeScale;
        Time.timeScale = 0;

        RefreshButtonSound();
        RefreshButtonMusic();
        RefreshPanelToggle();
    }
    public void RefreshPanelToggle()
    {
        SliderSensitive.value = PlayerSetting.Instance.sensitive;
        TextSensitive.text = string.Format("{0:0.0}", SliderSensitive.value);
    }
        
    /// <summary>
    /// Child 0 shows when sound is on and child 1 when it is off; music uses the same layout.
    /// </summary>
    public void RefreshButtonSound()
    {
        PanelButtonSound.GetChild(0).gameObject.SetActive(AudioManager.IsEnableSound);
        PanelButtonSound.GetChild(1).gameObject.SetActive(!AudioManager.IsEnableSound);
        
    }
    public void RefreshButtonMusic()
    {
        PanelButtonMusic.GetChild(0).gameObject.SetActive(AudioManager.IsEnableMusic);
        PanelButtonMusic.GetChild(1).gameObject.SetActive(!AudioManager.IsEnableMusic);
    }
    /// <summary>
    /// Opens the pause screen through PauseManager's static DoShow; this instance is not involved.
    /// </summary>
    public void OnClickButtonPause()
    {
        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.clickOnButton, 1f);
        PauseManager.DoShow();
    }
    public void OnClickButtonResume()
    {
        StartCoroutine(CoroutineResume());
    }
    /// <summary>
    /// Time resumes only after the hide animation ends. Destroy takes effect at the end of the
    /// frame, so the GamePlayManager reset after it still runs.
    /// </summary>
    public IEnumerator CoroutineResume()
    {
        Anim.SetTrigger("Hide");
        yield return StartCoroutine(Anim.WaitForFinish("Pause Hide"));

        Time.timeScale = TimeScale;

        AudioManager.ResumeMusic();

        Destroy(gameObject);
        if (GamePlayManager.GetInstance() != null)
        {
            GamePlayManager.GetInstance().state = GamePlayManager.State.play;
            GamePlayManager.GetInstance().pressBtnBack = false;
        }
    }
    public void OnClickButtonExit()
    {
        Time.timeScale = TimeScale;
        SceneLoader.LoadLevel("Home", true);
    }

    /// <summary>
    /// Each handler is named for the state its button shows, so the "On" button turns the setting
    /// off.
    /// </summary>
    public void OnClickButtonSoundOn()
    {
        AudioManager.IsEnableSound = false;
        RefreshButtonSound();
    }
    public void OnClickButtonSoundOff()
    {
        AudioManager.IsEnableSound = true;
        RefreshButtonSound();
    }

    public void OnClickButtonMusicOn()
    {
        AudioManager.IsEnableMusic = false;
        RefreshButtonMusic();
    }
    public void OnClickButtonMusicOff ()
    {
        AudioManager.IsEnableMusic = true;
        RefreshButtonMusic();
    }
    /// <summary>
    /// Sets a fixed sensitivity whatever isOn is, so a toggle turning off also writes its value.
    /// </summary>
    public void OnClickToggle1 (bool isOn)
    {
        PlayerSetting.Instance.sensitive = 1;
        Debug.Log(1);
    }
    public void OnClickToggle2(bool isOn)
    {
        PlayerSetting.Instance.sensitive = 2;
        Debug.Log(2);
    }
    public void OnClickToggle3(bool isOn)
    {
        PlayerSetting.Instance.sensitive = 3;
        Debug.Log(3);
        
    }


    /// <summary>
    /// Snaps to the nearest 0.5. For example, 1.3 / 0.5 = 2.6 rounds to 3, giving 1.5; 1.25 gives
    /// 2.5, which Mathf.RoundToInt rounds to the even 2, giving 1.0.
    /// </summary>
    public void OnValueChanged()
    {
        PlayerSetting.Instance.sensitive = Mathf.RoundToInt(SliderSensitive.value / 0.5f) * 0.5f;
        RefreshPanelToggle();
    }
}
