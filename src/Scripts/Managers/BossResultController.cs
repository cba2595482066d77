/*
 * Holds the boss result panel's UI references and acts on them. It shows exactly one rank child,
 * hides the panel, and plays its two clips through AudioManager. The Animator is fetched with
 * GetComponent once and then cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossResultController : MonoBehaviour
{
    public Transform GroupRanks;
    public Text TextScore;
    public Text TextFightTime;
    public Text TextBossCore;
    public Text TextRatingBonus;
    public Text TextOtherBonus;

    public AudioClip soundShowText;
    public AudioClip soundShowRating;

    private Animator anim;
    public Animator Animator
    {
        get
        {
            if (anim == null)
            {
                anim = GetComponent<Animator>();
            }
            return anim;
        }
    }

    public void DoShowRank(int index)
    {
        int count = GroupRanks.childCount;
        // Out-of-range indexes are pinned to the nearest end, so 60 with five rank children shows
        // the last one (index 4).
        index = Mathf.Clamp(index,0,count-1);
        for (int i = 0; i < count; i++)
        {
            GroupRanks.transform.GetChild(i).gameObject.SetActive(false);
        }
        GroupRanks.transform.GetChild(index).gameObject.SetActive(true);

    }

    public void OnFinishAnimation()
    {
        gameObject.SetActive(false);
    }

    public void OnPlaySoundShowText()
    {
        AudioManager.PlaySound(soundShowText);
    }

    public void OnPlaySoundShowRating()
    {
        AudioManager.PlaySound(soundShowRating);
    }
}
