using UnityEngine;

// Screens of the GamePlay scene: the tutorial, and the end of a run (win screen after a boss, lose and results screens)
public class ScreenManager : MonoBehaviour
{
	public GameObject tutorialScreen;
	public WinScreenControler winScreen;
	public LoseScreenControler loseScreen;

	// level toi da cua drone
	const int maxLevelOfPet = 10;

	// diem so da gui len server (ket qua hien nhung diem nay, diem that con tang sau khi het luot)
	long killingScoreSent, travelScoreSent;

	private static ScreenManager ins;

	void Awake ()
	{
		ins = this;
	}

	public static ScreenManager GetInstance ()
	{
		return ins;
	}

	// bat man hinh huong dan (TutorialController nam tren do)
	public void ShowWhenTutorial ()
	{
		tutorialScreen.SetActive (true);
	}

	public void EndGame (GamePlayManager.StatusEndGame _statusEndGame)
	{
		switch (_statusEndGame) {
		case GamePlayManager.StatusEndGame.win:
			winScreen.gameObject.SetActive (true);
			winScreen.SetUp ();
			break;
		case GamePlayManager.StatusEndGame.lose:
			HideResultInfo ();
			loseScreen.gameObject.SetActive (true);
			loseScreen.SetUp ();
			ShowResults ();
			break;
		}
	}

	// an thong tin thang boss khi choi tiep
	public void HideResultInfo ()
	{
		winScreen.gameObject.SetActive (false);
	}

	// giu diem so cua lan choi luc gui len server
	public void KeepScoresSent (CollectionInfo _collection)
	{
		killingScoreSent = _collection.killingScore;
		travelScoreSent = _collection.travelScore;
	}

	// exp cua lan choi cho cac drone dang dung, roi hien bang ket qua
	private void ShowResults ()
	{
		CollectionInfo collection = GamePlayManager.GetInstance ().collectionInfo;
		PcPlayerManager pcPlayerManager = PcPlayerManager.GetInstance ();

		ResultsManager.PetInformation petA = AddExpToPet (PlayerSetting.Instance.idPetInLeft, pcPlayerManager.GetSavePetInLeftPrefab (), collection.exp);
		ResultsManager.PetInformation petB = AddExpToPet (PlayerSetting.Instance.idPetInRight, pcPlayerManager.GetSavePetInRightPrefab (), collection.exp);

		long totalScore = killingScoreSent + travelScoreSent;
		bool isNewBest = totalScore >= PlayerSetting.Instance.highScore;

		ResultsManager.DoShow (pcPlayerManager.GetSavePlayerPrefab (), petA, petB,
			travelScoreSent.ToString (), killingScoreSent.ToString (), collection.gold.ToString (),
			totalScore.ToString (), PlayerSetting.Instance.highScore.ToString (), isNewBest);
	}

	private ResultsManager.PetInformation AddExpToPet (string _idPet, GameObject _petPrefab, long _exp)
	{
		PetInfo pet = PlayerSetting.Instance.GetPetInfoByID (_idPet);
		if (pet == null) {
			return null;
		}

		ResultsManager.PetInformation info = new ResultsManager.PetInformation (_petPrefab, pet.level, GetExpPercent (pet));

		long exp = long.Parse (pet.exp) + _exp;
		while (pet.level < maxLevelOfPet && exp >= GameInformationManager.Instance.GetExpForLevel (pet.level)) {
			pet.level++;
		}
		pet.exp = exp.ToString ();

		info.LevelAfter = pet.level;
		info.ExpAfter = GetExpPercent (pet);
		return info;
	}

	private float GetExpPercent (PetInfo _pet)
	{
		if (_pet.level >= maxLevelOfPet) {
			return 1f;
		}
		GameInformationManager manager = GameInformationManager.Instance;
		return manager.GetExpEarnedOnLevel (_pet.level, long.Parse (_pet.exp)) / (float)manager.GetExpNeededForLevel (_pet.level);
	}

	void OnDestroy ()
	{
		ins = null;
	}
}
