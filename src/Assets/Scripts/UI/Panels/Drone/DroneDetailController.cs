/*
 * Shows one owned drone, chosen by petId, with its level, experience bar, icon, shot type,
 * species, element and special skill, and enables the equip, unequip and fuse buttons that fit its
 * state. PanelWillAppear caches the PlayerSetting singleton and then runs UpdateUI, which reads
 * the pet's saved PetInfo and its static PetDetail through GameInformationManager. The button
 * handlers change the left or right slot ids, sell the pet, or open combine and fuse panels. Those
 * panels rebuild this view through their OnClosed callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DroneDetailController : PanelController {

    public AudioClip droneDie;
	public DataPetList dataPetList;

	public Text txtName;
	public Text txtLevel;
	public Text txtExp;
	public Image imgExpBar;
	public Transform imgIcon;
	public Image imgBulletType;
	public Text txtBulletType;
	public Text txtBulletDescription;
	public Image imgSpecies;
	public Text txtSpeciesName;
	public Text txtSpeciesDescription;
	public Image imgElement;
	public Text txtElementName;
	public Text txtElementDescription;
	public Image imgSpecialSkill;
	public Text txtSpecialSkillName;
	public Text txtSpecialSkillDescription;
	public Text txtUseOnLeftSide;
	public Button btnFuse;
	public Button btnUseOnRightSide;
	public Image imgUseOnRightSide;
	public Text txtUseOnRightSide;

	public Button btnUseOnLeft;
	public Button btnUnequip;

	[HideInInspector]
	public string petId;

	private PlayerSetting playerSetting;

	public override void PanelWillAppear ()
	{
		base.PanelWillAppear ();
		// Cached before UpdateUI, since UpdateUI and the isUsedOn helpers read this field.
		playerSetting = PlayerSetting.Instance;
		UpdateUI ();
		GoogleAnalyticsV3.getInstance().LogScreen("DroneDetail");
	}

	void UpdateUI ()
	{
		GameInformationManager manager = GameInformationManager.Instance;

		PetInfo petInfo = playerSetting.GetPetInfoByID (petId);
		PetDetail petDetail = GameInformationManager.Instance.GetPetDetailWithId (petInfo.nameOfPet);

		txtName.text = petDetail.name;
		txtLevel.text = petInfo.level.ToString ();


		// Level 10 or higher gets a full bar and a blank counter and skips the experience lookups.
		if (petInfo.level >= 10) {
			txtExp.text = string.Empty;
			imgExpBar.fillAmount = 1;
		}
		else {
			// The saved experience is a string and is parsed to long here. For example, 30 earned
			// of 120 needed shows "30/120" with fill 0.25. The float cast keeps the division from
			// truncating to 0.
			long expEarned = GameInformationManager.Instance.GetExpEarnedOnLevel(petInfo.level, long.Parse(petInfo.exp));
			long totalExp = GameInformationManager.Instance.GetExpNeededForLevel (petInfo.level);
			txtExp.text = expEarned + "/" + totalExp;
			imgExpBar.fillAmount = expEarned / (float)totalExp;
		}

		// Old icon children are cleared first so repeated refreshes do not stack drone images.
		imgIcon.ClearChildren ();
		GameObject prefab = GetPetPrefab (petInfo.nameOfPet);
        var iconDrone = new GameObject("ImageDrone");
        iconDrone.transform.SetParent(imgIcon,false);
        iconDrone.CopyAsImage(prefab.transform);

		
		BulletShotTypeDetail shotType = manager.GetBulletShotTypeWithId (petDetail.bulletShotType);
		imgBulletType.sprite = manager.GetIconOfBulletType (shotType.type);
		txtBulletType.text = shotType.name;
		txtBulletDescription.text = shotType.description;

		SpeciesDetail speciesDetail = manager.GetSpeciesDetailWithId (petDetail.type);
		imgSpecies.sprite = manager.GetIconOfSpecies (speciesDetail.type);
		txtSpeciesName.text = speciesDetail.name;
		txtSpeciesDescription.text = speciesDetail.description;

		BulletElementDetail bulletElement = manager.GetBulletElementWithId (petDetail.bulletElement);
		imgElement.sprite = manager.GetIconOfBulletElement (bulletElement.type);
		txtElementName.text = bulletElement.name;
		txtElementDescription.text = bulletElement.description;

		if (petInfo.specialSkill != null) {
			SpecialSkillDetail SSDetail = manager.GetSpecialSkillDetailWithId (petInfo.specialSkill.type);
			imgSpecialSkill.sprite = manager.GetIconOfSpecialSkill (SSDetail.type);
			txtSpecialSkillName.text = SSDetail.name;
			txtSpecialSkillDescription.text = SSDetail.description;
		}else{
			// With no special skill, only the icon is reset, to the none type. The name and
			// description texts keep their previous values.
			imgSpecialSkill.sprite = manager.GetIconOfSpecialSkill (SpecialSkillType.none);
			
		}

		// Using on the right needs the right slot to be unlocked and this pet to sit in neither
		// slot.
		if (playerSetting.isRightPetUnlocked && !isUsedOnRight () && !isUsedOnLeft ()) {
			btnUseOnRightSide.interactable = true;
		} else {
			btnUseOnRightSide.interactable = false;
		}

		// Unequip and use-on-left are exclusive. An equipped pet can only be unequipped, and an
		// unequipped one can always go to the left slot, replacing whatever id is there.
		if (isUsedOnLeft () || isUsedOnRight ()) {
			btnUnequip.interactable = true;
			btnUseOnLeft.interactable = false;
		} else {
			btnUnequip.interactable = false;
			btnUseOnLeft.interactable = true;
		}

		if (petInfo.level >= 10) {
			btnFuse.interactable = true;
		}else{
			btnFuse.interactable = false;
		}
	}

	bool isUsedOnLeft ()
	{
		return petId.Equals (playerSetting.idPetInLeft);
	}

	bool isUsedOnRight ()
	{
		return petId.Equals (playerSetting.idPetInRight);
	}

	#region LoadPetPrefab
	/// <summary>
	/// Scans the pet list in order, skipping null entries, and returns the first prefab whose
	/// nameOfPet matches, or null if none does.
	/// </summary>
	public GameObject GetPetPrefab (NameOfPet nameOfPet)
	{
		List<PetControler> petsCtrlr = dataPetList.listPetController;
		for (int index = 0; index < petsCtrlr.Count; index++) {
			PetControler pet = petsCtrlr [index];
			if (pet == null) {
				continue;
			}
			if (pet.nameOfPet.Equals (nameOfPet)) {
				return petsCtrlr [index].gameObject;
			}
		}
		return null;
	}
	#endregion

	#region OnButtonEvents
	public void OnButtonBackClicked ()
	{
		panelNavigationController.PopPanelController (true);
	}

	public void OnButtonCombineClicked ()
	{
		PetInfo petInfo = playerSetting.GetPetInfoByID (petId);
		CombinePetController combineCtrlr = CombinePetManager.DoShow (petInfo, playerSetting.petInfos);
		// Rebuilds this panel from current settings once the combine panel closes.
		combineCtrlr.OnClosed = () => {
			UpdateUI ();
		};

	}

	public void OnButtonUseOnLeftClicked ()
	{
		// Overwrites the left slot id and returns to the previous panel.
		playerSetting.idPetInLeft = petId;
		OnButtonBackClicked ();
	}

	public void OnButtonUseOnRightClicked ()
	{
		playerSetting.idPetInRight = petId;
		OnButtonBackClicked ();
	}

	public void OnButtonFuseClicked ()
	{
		PetInfo petInfo = playerSetting.GetPetInfoByID (petId);
		FusePetController fuseCtrlr = FusePetManager.DoShow (petInfo, playerSetting.petInfos);
		fuseCtrlr.OnClosed = () => {
			UpdateUI ();
		};
	}

	public void OnButtonProtectClicked ()
	{
		
	}

	public void OnButtonUnEquipClicked ()
	{
		// The right slot is checked first. A pet in neither slot changes nothing, but the UI is
		// still refreshed.
		if (isUsedOnRight ()) {
			playerSetting.idPetInRight = PlayerSetting.PetNotEquiped;
			NoticeController.Instance.ShowNotice ("Drone Removed", rectTransform, new Vector3 (0, 830), true);
		} else {
			if (isUsedOnLeft ()) {
				playerSetting.idPetInLeft = PlayerSetting.PetNotEquiped;
				NoticeController.Instance.ShowNotice ("Drone Removed", rectTransform, new Vector3 (0, 830), true);
			}
		}
		UpdateUI ();
	}

	public void OnButtonSellClicked ()
	{
		// Button index 0 is "OK". Confirming adds 1000 gold, refreshes the money display, removes
		// this pet's info, pops the panel and plays the droneDie clip. Cancel does nothing.
		AlertPanel.instance.show (string.Empty, "Do you want to sell it with 1000 Mineral?", "OK", "Cancel", (AlertPanel alertPanel, int clickedButtonIndex) => {
			if (clickedButtonIndex == 0) {
				playerSetting.gold += 1000;
                GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "SellDrone", "Mineral", 1000);
				AudioManager.PlayGetGoldSound();
				HomeScreenController.Instance.UpdatePlayerMoney ();
				playerSetting.RemovePetInfoWithId (petId);
				panelNavigationController.PopPanelController (true);
                AudioManager.PlaySound(droneDie,1);
			}
		}, false);
	}

	#endregion
	
	
}
