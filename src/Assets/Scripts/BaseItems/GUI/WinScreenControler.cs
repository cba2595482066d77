/*
 * Shows the boss-kill result, using one rate index to pick both the rating sprite and the rating
 * entry whose bonus and name are displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreenControler : MonoBehaviour
{
		public Sprite[] imageRating;
		public GameObject tfTotalScore;
		public GameObject tfScoreKillBoss;
		public GameObject tfScoreRating;
		public GameObject imgRating;
		
		public void SetUp ()
		{
				// rate must be a valid index for both imageRating and ratingKillBossInfo.
				imgRating.GetComponent<Image> ().sprite = imageRating [GamePlayManager.GetInstance ().killBossInfo.rate];

				tfTotalScore.GetComponent<Text> ().text = "Total: " + (int)GamePlayManager.GetInstance ().killBossInfo.totalScoreKillBoss;
				tfScoreKillBoss.GetComponent<Text> ().text = "Score: " + (int)GamePlayManager.GetInstance ().killBossInfo.scoreKillBoss;
				// The bonus fraction is scaled to a truncated whole percent, e.g. 0.25 shows
				// "Bonus: +25% [name]".
				tfScoreRating.GetComponent<Text> ().text = "Bonus: +" + (int)(GamePlayManager.GetInstance ().killBossInfo.ratingKillBossInfo [GamePlayManager.GetInstance ().killBossInfo.rate].scorePercentBonus * 100) + "% [" + GamePlayManager.GetInstance ().killBossInfo.ratingKillBossInfo [GamePlayManager.GetInstance ().killBossInfo.rate].rateName + "]";
		}
		
}
