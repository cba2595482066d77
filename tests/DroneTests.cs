/*
 * Drives the drone hangar's button handlers and checks what PlayerSetting and the panels show
 * afterwards. The flows covered are buying with eggs, unlocking the right slot, equipping and
 * unequipping, selling, combining and fusing. Each test first seeds PlayerSetting with gold,
 * diamonds, pets and equipped ids, then opens the hangar through OpenDrones, so the panel builds
 * its list from that state. Combine and fuse open their confirm panels only after a frame. That is
 * why those flows step the engine before looking the confirms up and wait until they are
 * destroyed.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 16-19: the drone hangar, a drone's detail, combining and fusing drones.
public class DroneTests : GameTest
{
	// Home, then the drones panel pushed as HomePanelController.OnButtonDronesClicked pushes it.
	static DronePanelController OpenDrones()
	{
		LoadHome();
		// The leaderboard's homePanel field is cast to HomePanelController to reach its
		// dronesPanel.
		HomePanelController home = (HomePanelController)Object.FindObjectOfType<LeaderboardController>().homePanel;
		// Pushing through the navigation controller makes the hangar open as the Home button opens
		// it, rather than just being activated.
		Object.FindObjectOfType<PanelNavigationController>().pushPanelController(home.dronesPanel);
		return (DronePanelController)home.dronesPanel;
	}

	static PetInfo AddPet(string id, NameOfPet name, int level)
	{
		// The returned object is what the tests read again later to see its level or special skill
		// after a fuse or combine.
		var info = new PetInfo { id = id, nameOfPet = name, level = level, exp = "0" };
		PlayerSetting.Instance.AddPetInfo(info);
		return info;
	}

	[Fact]
	public void EggsBuyRandomDronesAndGoldUnlocksTheRightSlot()
	{
		// The budget matches the prices exactly: the normal egg takes 24000 to 20000, the special
		// egg takes 25 diamonds to 0, and the slot unlock takes the remaining 20000.
		PlayerSetting.Instance.gold = 24000;
		PlayerSetting.Instance.diamond = 25;
		DronePanelController drones = OpenDrones();
		Assert.False(drones.rightPetSlot.activeSelf);

		drones.OnButtonNormalEggClicked();
		PetInfo normal = PlayerSetting.Instance.petInfos[0];
		Assert.Equal(20000, PlayerSetting.Instance.gold);
		Assert.Contains(GameInformationManager.Instance.normalEggPetsList, p => p.nameOfPet == normal.nameOfPet);
		Assert.True(drones.buyPanel.gameObject.activeSelf);
		Assert.Equal("Drone #" + (int)normal.nameOfPet + "- " + GameInformationManager.Instance.GetPetDetailWithId(normal.nameOfPet).name, drones.buyPanel.txtName.text);
		drones.buyPanel.OnButtonOkClicked();
		Assert.False(drones.buyPanel.gameObject.activeSelf);

		drones.OnButtonSpecialEggClicked();
		Assert.Equal(0, PlayerSetting.Instance.diamond);
		Assert.Contains(GameInformationManager.Instance.specialEggPetList, p => p.nameOfPet == PlayerSetting.Instance.petInfos[1].nameOfPet);
		Assert.NotEqual(normal.id, PlayerSetting.Instance.petInfos[1].id);
		Assert.Equal(2, drones.pets.Count);

		// The unlock is paid in gold, so its cost also shows in the Home screen's gold text.
		drones.OnButtonUnlockRightSlotClicked();
		Assert.Equal(0, PlayerSetting.Instance.gold);
		Assert.True(PlayerSetting.Instance.isRightPetUnlocked);
		Assert.True(drones.rightPetSlot.activeSelf);
		Assert.Equal("0", HomeScreenController.Instance.txtGold.text);
	}

	[Fact]
	public void EggsAndTheSlotAreRefusedShortOfTheirPrice()
	{
		// Each amount is one short of its price (4000 gold, 25 diamonds), so every purchase is
		// refused and nothing changes.
		PlayerSetting.Instance.gold = 3999;
		PlayerSetting.Instance.diamond = 24;
		DronePanelController drones = OpenDrones();

		drones.OnButtonSpecialEggClicked();
		Assert.Equal("Not Enough Diamond", AlertPanel.instance.txtTitle.text);
		drones.OnButtonNormalEggClicked();
		drones.OnButtonUnlockRightSlotClicked();
		Assert.Equal("Not Enough Mineral", AlertPanel.instance.txtTitle.text);
		Assert.Equal(3999, PlayerSetting.Instance.gold);
		Assert.Equal(24, PlayerSetting.Instance.diamond);
		Assert.Empty(PlayerSetting.Instance.petInfos);
		Assert.False(PlayerSetting.Instance.isRightPetUnlocked);

		// Button 0 of the "Not Enough Mineral" alert opens the coin shop.
		AlertPanel.instance.OnButtonClicked(0);
		Assert.True(HomeScreenController.Instance.coinBuyPanel.gameObject.activeSelf);
	}

	[Fact]
	public void DetailEquipsOnEitherSideAndUnequips()
	{
		PlayerSetting.Instance.gold = 20000;
		// Only the level-10 drone gets a usable Fuse button; the level-1 one does not.
		AddPet("100", NameOfPet.pet001, 10);
		AddPet("101", NameOfPet.pet003, 1);
		DronePanelController drones = OpenDrones();

		drones.pets[0].OnClick();
		DroneDetailController detail = drones.detailPanel;
		Assert.Equal("Mantis", detail.txtName.text);
		Assert.True(detail.btnFuse.interactable);
		Assert.False(detail.btnUseOnRightSide.interactable);
		detail.OnButtonUseOnLeftClicked();
		Assert.Equal("100", PlayerSetting.Instance.idPetInLeft);
		Assert.Equal("10", drones.leftPetLevel.text);
		// An equipped drone leaves the hangar list, so only 101 remains.
		Assert.Equal("101", Assert.Single(drones.pets).id);

		// Gold was set to exactly the unlock price of 20000.
		drones.OnButtonUnlockRightSlotClicked();
		drones.pets[0].OnClick();
		Assert.False(detail.btnFuse.interactable);
		Assert.True(detail.btnUseOnRightSide.interactable);
		detail.OnButtonUseOnRightClicked();
		Assert.Equal("101", PlayerSetting.Instance.idPetInRight);
		Assert.True(drones.rightPet.gameObject.activeSelf);
		Assert.Empty(drones.pets);

		drones.OnButtonRightPetClicked();
		Assert.False(detail.btnUseOnLeft.interactable);
		detail.OnButtonUnEquipClicked();
		// Unequipping stores the PetNotEquiped marker rather than clearing the id.
		Assert.Equal(PlayerSetting.PetNotEquiped, PlayerSetting.Instance.idPetInRight);
		Assert.True(detail.btnUseOnLeft.interactable);
	}

	[Fact]
	public void SellingAfterConfirmingAdds1000GoldAndDropsTheDrone()
	{
		AddPet("100", NameOfPet.pet001, 3);
		PlayerSetting.Instance.idPetInLeft = "100";
		DronePanelController drones = OpenDrones();
		drones.OnButtonLeftPetClicked();

		drones.detailPanel.OnButtonSellClicked();
		// Button 1 declines the sell confirm and changes nothing; button 0 below confirms it.
		AlertPanel.instance.OnButtonClicked(1);
		Assert.Equal(0, PlayerSetting.Instance.gold);
		Assert.Single(PlayerSetting.Instance.petInfos);

		drones.detailPanel.OnButtonSellClicked();
		AlertPanel.instance.OnButtonClicked(0);
		Assert.Equal(1000, PlayerSetting.Instance.gold);
		Assert.Equal("1000", HomeScreenController.Instance.txtGold.text);
		Assert.Empty(PlayerSetting.Instance.petInfos);
		Assert.Equal(PlayerSetting.PetNotEquiped, PlayerSetting.Instance.idPetInLeft);
		Assert.False(drones.leftPet.gameObject.activeSelf);
	}

	// Combines the detail's pet with the only one offered; the skill confirm is answered in its first frame.
	PetInfo Combine(bool useSkill)
	{
		// 103 is equipped, so it cannot be offered; pet003 is another kind. That leaves 101 as the
		// only drone that can be combined with 100.
		PetInfo main = AddPet("100", NameOfPet.pet001, 1);
		AddPet("101", NameOfPet.pet001, 1);
		AddPet("102", NameOfPet.pet003, 1);
		AddPet("103", NameOfPet.pet001, 1);
		PlayerSetting.Instance.idPetInLeft = "103";
		DronePanelController drones = OpenDrones();
		drones.pets[0].OnClick();
		drones.detailPanel.OnButtonCombineClicked();
		CombinePetController combine = CombinePetManager.Controller;
		Assert.Equal(2, combine.PanelPets.childCount);
		// The combine panel has two children here; the test taps child 1, and 101 is the one that
		// must disappear afterwards.
		combine.PanelPets.GetChild(1).GetComponent<CombinePetItemController>().OnClick();
		Engine.Step();
		CombinePetConfirmController confirm = Object.FindObjectOfType<CombinePetConfirmController>();
		confirm.OnClickButtonCombine();
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CombinePetSkillConfirmController>() != null));
		CombinePetSkillConfirmController skill = Object.FindObjectOfType<CombinePetSkillConfirmController>();
		if (useSkill) skill.OnClickUseSkill();
		else skill.OnClickClose();
		// Unity's overloaded == reports a destroyed object as null, so this waits for the confirm
		// to close.
		Assert.True(Engine.RunUntil(() => confirm == null));
		Assert.Null(PlayerSetting.Instance.GetPetInfoByID("101"));
		combine.OnClickClose();
		return main;
	}

	[Fact]
	public void CombiningWithOneOfTheSameKindGivesANewSpecialSkill()
	{
		PetInfo main = Combine(true);
		Assert.NotEqual(SpecialSkillType.none, main.specialSkill.type);
		SpecialSkillDetail detail = GameInformationManager.Instance.GetSpecialSkillDetailWithId(main.specialSkill.type);
		// The bonus must fall within the skill's min and max, cast to int.
		Assert.InRange(main.specialSkill.bonus, (int)detail.minBonus, (int)detail.maxBonus);
		Assert.Equal(detail.name, Object.FindObjectOfType<DroneDetailController>().txtSpecialSkillName.text);
	}

	[Fact]
	public void ADeclinedSkillLeavesThePetWithoutOne()
	{
		Assert.Null(Combine(false).specialSkill);
	}

	[Fact]
	public void FusingWithAFreeDroneOfTheSameLevelLevelsUp()
	{
		// 102 is one level lower and 103 is equipped, so 101 at level 10 is the only drone offered
		// for the fuse.
		PetInfo main = AddPet("100", NameOfPet.pet001, 10);
		AddPet("101", NameOfPet.pet005, 10);
		AddPet("102", NameOfPet.pet003, 9);
		AddPet("103", NameOfPet.pet007, 10);
		PlayerSetting.Instance.idPetInLeft = "103";
		DronePanelController drones = OpenDrones();
		drones.pets[0].OnClick();
		drones.detailPanel.OnButtonFuseClicked();
		FusePetController fuse = FusePetManager.Controller;
		Assert.Equal(2, fuse.PanelPets.childCount);
		fuse.PanelPets.GetChild(1).GetComponent<FusePetItemController>().OnClick();
		Engine.Step();
		FusePetConfirmController confirm = Object.FindObjectOfType<FusePetConfirmController>();
		// The confirm shows the level of the drone being consumed.
		Assert.Equal("10", confirm.TextLevelPetB.text);

		confirm.OnClickButtonFuse();
		Assert.True(Engine.RunUntil(() => confirm == null));
		// Fusing two level-10 drones raises the main one from 10 to 11.
		Assert.Equal(11, main.level);
		Assert.Null(PlayerSetting.Instance.GetPetInfoByID("101"));
		fuse.OnClickClose();
		Assert.Equal("11", drones.detailPanel.txtLevel.text);
	}
}
