/*
 * Shows a two-row rank-change panel for a leaderboard character and the player, plays its Show
 * animation, and destroys itself once the nested Hide wait ends; the close button triggers Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankChangedController : MonoBehaviour
{
    public Animator mecanim;

    public RankChangedItemController characterItem;
    public RankChangedItemController playerItem;


    public AudioClip soundHit;
    public AudioClip soundChange;
    public Coroutine DoShow(LeaderboardCharacter character, LeaderboardCharacter player)
    {
        // Turning the object off and on again resets its Animator to the default state, so each
        // call plays Show from the start.
        gameObject.SetActive(false);

        characterItem.SetData(character);
        playerItem.SetData(player);

        gameObject.SetActive(true);
        mecanim.SetTrigger("Show");
        return StartCoroutine(RoutineShow());
    }

    public IEnumerator RoutineShow()
    {
        yield return StartCoroutine(mecanim.WaitForFinish("Hide"));
        // After this the instance is gone and cannot be shown again.
        Destroy(gameObject);
    }

    public void OnClickButtonClose()
    {
        mecanim.SetTrigger("Hide");
    }

    public void OnPlaySoundHit()
    {
        AudioManager.PlaySound(soundHit, 1);
    }

    public void OnPlaySoundChange()
    {
        AudioManager.PlaySound(soundChange, 1);
    }
}
