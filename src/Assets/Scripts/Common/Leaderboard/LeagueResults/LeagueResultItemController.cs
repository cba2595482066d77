/*
 * Fills one league-result row with a character's rank, display name and score, using the renamed
 * player name only for the user's own entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueResultItemController : MonoBehaviour
{
    public Text textRank;
    public Text textName;
    public Text textScore;

    public LeaderboardCharacter player;

    public void SetData(LeaderboardCharacter player)
    {
        this.player = player;
        DoRefresh();
    }

    public void DoRefresh()
    {
        textRank.text = player.rank.ToString();
        if (player.isUser && PlayerSetting.Instance.isNameChanged)
        {
            textName.text = PlayerSetting.Instance.playerName;
        }
        else
        {
            textName.text = player.name.ToString();
        }
        // A score of 120 is shown as "120 Pts".
        textScore.text = player.score.ToString() + " Pts";
    }

}
