/*
 * Test handler that opens the prize panel for a random league from the assigned list.
 */
using UnityEngine;

public class LeaguePrizeTest : MonoBehaviour
{
    public DataLeagueList dataLeagueList;
    public void OnClick()
    {
        // The int Random.Range excludes its upper bound; an empty list throws here.
        League league = dataLeagueList.list[Random.Range(0, dataLeagueList.list.Count)];
        LeaguePrizeManager.DoShow(league);
    }
}
