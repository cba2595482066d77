/*
 * Plays the meteor alert sound at full volume when called.
 */
using UnityEngine;

public class MeteorNoticeController : MonoBehaviour {

    public void PlaySoundAlert(){
        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.meteorAlert, 1f);
    }
}
