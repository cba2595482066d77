/*
 * Fills the lose screen's text fields from this run's collected scores, gold and the saved high
 * score. Its two buttons restart the gameplay page or load the Home scene.
 */
using UnityEngine;

public class LoseScreenControler : MonoBehaviour
{
		public GameObject tfTotalScore;
		public GameObject tfKillingScore;
		public GameObject tfTravelScore;
		public GameObject tfGold;
		public GameObject tfHighScore;
	
		public void SetUp ()
		{
				// The parentheses force numeric addition before string concatenation. For example,
				// 120 killing plus 80 travel shows "Total: 200", not "Total: 12080".
				tfTotalScore.GetComponent<UnityEngine.UI.Text> ().text = "Total: " + (GamePlayManager.GetInstance ().collectionInfo.killingScore + GamePlayManager.GetInstance ().collectionInfo.travelScore);
				tfKillingScore.GetComponent<UnityEngine.UI.Text> ().text = "Killing Score: " + GamePlayManager.GetInstance ().collectionInfo.killingScore;
				tfTravelScore.GetComponent<UnityEngine.UI.Text> ().text = "Travel Score:" + GamePlayManager.GetInstance ().collectionInfo.travelScore;
				tfGold.GetComponent<UnityEngine.UI.Text> ().text = "Mineral:" + GamePlayManager.GetInstance ().collectionInfo.gold;
				tfHighScore.GetComponent<UnityEngine.UI.Text> ().text = "HighScore:" + PlayerSetting.Instance.highScore;
		}
		
		//ấn vào nút restart
		public void Restart ()
		{
	
				GameMain.ChangePage (GameMain.PageID.GamePlay);
		}

		public void Home ()
		{
				SceneLoader.LoadLevel ("Home", true);
		}
}
