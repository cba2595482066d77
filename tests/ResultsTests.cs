using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResultsTests : RunTest
{
	public ResultsTests()
	{
		// A best of 1000: a total of 1200 beats it, a total of 500 does not.
		PlayerSetting.Instance.highScore = 1000;
	}

	// Job 34: at the end of a run the results show the scores and the left drone's panel; the run's exp takes the drone
	// from level 1 to 3 (1000 and 2000 exp for the levels), its bar filled level by level to a quarter of level 3; a
	// new best can be shared.
	[Fact]
	public void EndOfRunShowsScoresFillsDroneExpLevelByLevelAndSharesANewBest()
	{
		PetInfo pet = Equip("7", 1, "0", true);
		ResultsController panel = EndRun(800, 400, 2500);
		var levelsShown = new List<string>();
		Assert.True(Engine.RunUntil(() =>
		{
			// The level text is sampled every frame, so each level passed through is recorded
			// once, in order.
			if (!levelsShown.Contains(panel.TextLevelPetA.text)) levelsShown.Add(panel.TextLevelPetA.text);
			return panel.AnimResult.GetInteger("LevelUpShow") == 2;
		}));

		Assert.Equal(new[] { "400", "800", "12", "1200", "1000" }, new[] { panel.TextTravelScore.text, panel.TextKillingScore.text,
			panel.TextCoinsCollected.text, panel.TextTotalScore.text, panel.TextBestScore.text });
		Assert.Equal(3, pet.level);
		// Exp is kept as a running total in a string: 0 + 2500.
		Assert.Equal("2500", pet.exp);
		Assert.Equal(new List<string> { "1", "2", "3" }, levelsShown);
		Assert.InRange(panel.ImageExpPetA.fillAmount, 0.245f, 0.26f);
		Assert.True(panel.PanelPetA.activeSelf);
		Assert.False(panel.PanelPetB.activeSelf);
		Assert.Equal(1, panel.ImagePetA.transform.childCount);
		Assert.True(panel.ButtonShare.gameObject.activeSelf);
		Assert.True(ScreenManager.GetInstance().loseScreen.gameObject.activeSelf);
	}

	// A drone at level 9 stops at the top level 10 with a full bar; no drone on the left shows none; a total
	// under the best score is not shared.
	[Fact]
	public void DroneExpStopsAtTheTopLevelAndNoShareUnderTheBest()
	{
		PetInfo pet = Equip("8", 9, "36000", false);
		// 300 + 200 = 500, under the best of 1000.
		ResultsController panel = EndRun(300, 200, 12000);
		Assert.True(Engine.RunUntil(() => panel.AnimResult.GetInteger("LevelUpShow") == 2));

		Assert.Equal(10, pet.level);
		// 36000 + 12000 = 48000. The level stops at 10 anyway.
		Assert.Equal("48000", pet.exp);
		Assert.Equal("10", panel.TextLevelPetB.text);
		Assert.True(panel.ImageExpPetB.fillAmount > 0.98f);
		Assert.Equal(0, panel.ImagePetA.transform.childCount);
		Assert.False(panel.ButtonShare.gameObject.activeSelf);
	}

	static PetInfo Equip(string id, int level, string exp, bool left)
	{
		var pet = new PetInfo { id = id, nameOfPet = NameOfPet.pet007, level = level, exp = exp };
		PlayerSetting.Instance.AddPetInfo(pet);
		// Only one side is set; the other keeps whatever it held.
		if (left) PlayerSetting.Instance.idPetInLeft = id;
		else PlayerSetting.Instance.idPetInRight = id;
		return pet;
	}

	// A run in the GamePlay scene as the Player builds it, ended (lost) with these scores, 12 gold and this exp.
	static ResultsController EndRun(long killingScore, long travelScore, long exp)
	{
		CollectionInfo collection = LoadGamePlay().collectionInfo;
		Engine.RunSeconds(1f);
		// Stopped waves can't add kills to the scores set below.
		WaveManagerControler.GetInstance().StopAllWave();
		collection.killingScore = killingScore;
		collection.travelScore = travelScore;
		collection.gold = 12;
		collection.exp = exp;
		// This comes before EndGame, so the results are built from these values.
		ScreenManager.GetInstance().KeepScoresSent(collection); // as the end of the run sends them
		ScreenManager.GetInstance().EndGame(GamePlayManager.StatusEndGame.lose);
		return ResultsManager.Controller;
	}
}
