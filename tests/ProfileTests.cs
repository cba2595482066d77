/*
 * Checks that the player profile outlives a restart of the game process. Each test starts with the
 * save file deleted and the cached PlayerSetting dropped, so the next read of Instance has to
 * build the profile again. The first test reads the defaults, changes many fields and saves them
 * through the home panel's Start button, then drops the cache and reads every change back. The
 * second feeds a truncated save file.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ProfileTests : GameTest
{
	public ProfileTests()
	{
		// File.Delete does nothing when the file is already absent, so this is safe on a clean
		// start.
		File.Delete(saveFile); // a first launch: no profile saved yet
		Forget();
	}

	// A new launch: the game process starts again with nothing in memory.
	static void Forget()
	{
		// Nulls PlayerSetting's private static instance field so the next Instance access must
		// load the profile again; if that field were renamed, GetField would return null and this
		// call would throw.
		typeof(PlayerSetting).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void FirstLaunchGetsDefaultsAndHomeStartSavesTheProfileForTheNextLaunch()
	{
		PlayerSetting first = PlayerSetting.Instance;
		Assert.True(first.playFirstTime);
		Assert.Equal(0, first.gold);
		Assert.Equal(IDPlayer.pc00, first.GetCurrentPcInfo().id);
		Assert.Equal(9, first.consumableItems.Count);
		Assert.Equal(GameInformationManager.Instance.listAchievementDetailInfo.Count, first.achievementDetailInfo.Count);
		// Building the defaults already writes the save file.
		Assert.True(File.Exists(saveFile));

		LoadHome();
		HomePanelController homePanel = (HomePanelController)Object.FindObjectOfType<LeaderboardController>().homePanel;
		first.gold = 5000;
		first.diamond = 40;
		first.playFirstTime = false;
		first.lastReceiveDailyRewardDay = new DateTime(2016, 5, 4, 3, 2, 1);
		first.EquipPcPlayerWithId(first.AddNewPcPlayerInfoWithId(IDPlayer.pc03).id);
		first.GetCurrentPcInfo().bulletElement = BulletElement.ice;
		first.AddPetInfo(new PetInfo { id = "100", nameOfPet = NameOfPet.pet012, level = 3, exp = "250" });
		first.idPetInLeft = "100";
		first.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity = 7;
		first.GetAchievementWithId("2").valueInfo.currentValue = 3;
		first.GetAchievementWithId("2").isReceived = true;
		// Start writes the changed profile to the save file that the next launch reads.
		homePanel.OnButtonStartClicked();

		Engine.Reset();
		Forget();
		PlayerSetting next = PlayerSetting.Instance;
		Assert.False(next.playFirstTime);
		Assert.Equal(5000, next.gold);
		Assert.Equal(40, next.diamond);
		Assert.Equal(new DateTime(2016, 5, 4, 3, 2, 1), next.lastReceiveDailyRewardDay);
		Assert.Equal(IDPlayer.pc03, next.GetCurrentPcInfo().id);
		Assert.Equal(BulletElement.ice, next.GetCurrentPcInfo().bulletElement);
		Assert.Equal(NameOfPet.pet012, next.GetPetInfoByID(next.idPetInLeft).nameOfPet);
		Assert.Equal(7, next.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity);
		Assert.True(next.GetAchievementWithId("2").isReceived);
		Assert.Equal(3f, next.GetAchievementWithId("2").valueInfo.currentValue);
	}

	[Fact]
	public void BadSaveFileGivesDefaultsAndIsWrittenAgain()
	{
		File.WriteAllText(saveFile, "<PlayerSetting><gold>12");

		Assert.True(PlayerSetting.Instance.playFirstTime);
		Assert.Equal(0, PlayerSetting.Instance.gold);
		Assert.Equal(6, PlayerSetting.Instance.maxAP);
		// The file was written again: read directly, it now parses, with isInstalled set.
		Assert.True(SaveData.LoadFromFile<PlayerSetting>(saveFile).isInstalled);
	}
}
