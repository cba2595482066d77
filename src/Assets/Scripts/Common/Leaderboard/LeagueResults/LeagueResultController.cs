/*
 * Runs the league result panel, which shows the player rows, the league name and the reward.
 * DoShow stores the players, the claim callback, the league type and the prize, and fills the rows
 * and texts. It then activates the object and starts the show animation, returning a coroutine
 * that outlives the wait on the "Hide" state. That state is triggered only by the claim button,
 * which calls the stored callback first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeagueResultController : MonoBehaviour
{
    public event System.EventHandler onClaim;

    public Animator mecanim;

    public Text textLeague;
    public Text textReward;

    public DataLeagueList dataLeagueList;

    public List<LeagueResultItemController> listItems;

    public List<LeaderboardCharacter> listPlayers;

    private League.LeagueType typeLeague;

    private League.Prize prize;

    public Coroutine DoShow(List<LeaderboardCharacter> listPlayers, System.EventHandler onClaim, League.LeagueType typeLeague, League.Prize prize)
    {
        this.typeLeague = typeLeague;
        this.listPlayers = listPlayers;
        this.onClaim = onClaim;
        this.prize = prize;

        DoRefresh();
        gameObject.SetActive(true);
        return StartCoroutine(CoroutineShow());
    }

    public IEnumerator CoroutineShow()
    {
        mecanim.SetTrigger("Show");
        // Hide is triggered only from OnClickButtonClaim, so callers waiting on DoShow resume
        // after the player claims.
        yield return StartCoroutine(mecanim.WaitForFinish("Hide"));
    }

    public void DoRefresh()
    {
        int numItems = listItems.Count;

        // The number of rows comes from listItems, so listPlayers must hold at least that many
        // entries.
        for (int i = 0; i < numItems; i++)
        {
            listItems[i].SetData(listPlayers[i]);
        }
        textLeague.text = typeLeague.ToString().ToUpper();
        // A prize value of 50 gives "Your Reward: 50 " followed by the prize type name with "s"
        // appended.
        textReward.text = "Your Reward: "+ prize.prizeValue +" " + prize.typePrize + "s";

        //GA LOGS
        GoogleAnalyticsV3.getInstance().LogEvent("Leaderboard", "rank", "" + listPlayers[3].rank, 1L);

    }

    public void OnClickButtonClaim()
    {
        onClaim(this, null);
        mecanim.SetTrigger("Hide");
    }

}
