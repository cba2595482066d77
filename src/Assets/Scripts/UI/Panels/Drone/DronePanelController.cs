/*
 * Drives the drone hangar screen. It draws the current ship, fills the left and right equipped
 * slots, and lists every owned drone that is not equipped as a clickable row. It also shows badges
 * on the egg buttons when the player can afford them. Clicking a row or an equipped slot pushes a
 * shared detail panel with that pet's id. Buying an egg or unlocking the right slot spends
 * currency, updates PlayerSetting, and then redraws the parts of the screen that depend on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DronePanelController : PanelController
{
    public AudioClip droneBorn;
	public GameObject detailPanelPrefabs;
	public GameObject buyPanelPrefabs;

	public DataPetList dataPetList;
	public DataPlayerList dataPlayerList;

	private DroneDetailController _detailPanel;
	/// <summary>
	/// The detail panel is created from its prefab on first access and reused afterwards. A
	/// destroyed instance compares equal to null in Unity, so it would be created again.
	/// </summary>
	public DroneDetailController detailPanel {
		get {
			if (_detailPanel == null) {
				_detailPanel = (Instantiate (detailPanelPrefabs) as GameObject).GetComponent<DroneDetailController> ();
			}
			return _detailPanel;
		}
	}

	private DroneBuyPanelController _buyPanel;
	/// <summary>
	/// The buy result panel is created lazily and cached the same way as the detail panel.
	/// </summary>
	public DroneBuyPanelController buyPanel {
		get {
			if (_buyPanel == null) {
				_buyPanel = (Instantiate (buyPanelPrefabs) as GameObject).GetComponent<DroneBuyPanelController> ();
			}
			return _buyPanel;
		}
	}



	public Transform ship;
	public Transform leftPet;
	public Transform rightPet;
	public Text leftPetLevel;
	public Text rightPetLevel;
	public GameObject rightPetSlot;
	public GameObject rightPetSlotUnlock;
	public Button btnBuyNormalPet;
	public Button btnBuySpecialPet;



	public Transform petsContainer;
	public GameObject sourcePet;
	/// <summary>
	/// Holds the row instances currently shown, so that loadPets can destroy them before
	/// rebuilding.
	/// </summary>
	public List<DronePanelLayoutElementController> pets = new List<DronePanelLayoutElementController> ();

	public override void PanelWillAppear ()
	{
		base.PanelWillAppear ();
		ship.ClearChildren ();
		// Finds the player prefab whose idPlayer matches the current ship info. Its transform is
		// copied as an image under the ship anchor, centred at zero.
		PcPlayerControler shipLoading = dataPlayerList.listPlayer.Find ((PcPlayerControler x) => {
			return x.idPlayer == PlayerSetting.Instance.GetCurrentPcInfo ().id;
		});
		var shipImage = new GameObject ();
		shipImage.CopyAsImage (shipLoading.transform);
		shipImage.transform.SetParent (ship, false);
		shipImage.transform.localPosition = Vector3.zero;

		UpdateEquipedPet ();
		loadPets ();

		CheckForBuyableNormalPet ();
		CheckForBuyableSpecialPet ();
		GoogleAnalyticsV3.getInstance().LogScreen ("Drone");
	}

	void CheckForBuyableNormalPet ()
	{
		NoticeBadgeController.HideAllBadgeOnPanel (btnBuyNormalPet.transform as RectTransform);
		// Since gold and price are integers, gold > price - 1 means gold is at least the price.
		// For example, a price of 500 with exactly 500 gold shows the badge. The badges are hidden
		// first so the check never leaves a duplicate.
		if (PlayerSetting.Instance.gold >GameInformationManager.Instance.normalEggPrice-1) {
			NoticeBadgeController.ShowBadgeOnPanel (btnBuyNormalPet.transform as RectTransform, false);
		}

	}

	void CheckForBuyableSpecialPet ()
	{
		NoticeBadgeController.HideAllBadgeOnPanel (btnBuySpecialPet.transform as RectTransform);

		if (PlayerSetting.Instance.diamond > GameInformationManager.Instance.specialEggPrice-1) {
			NoticeBadgeController.ShowBadgeOnPanel (btnBuySpecialPet.transform as RectTransform, false);
		}
	}

	#region Update UI From Player setting

	void UpdateEquipedPet ()
	{
		// Each equipped slot is hidden entirely when its id equals PetNotEquiped. Otherwise the
		// icon is redrawn from the pet's prefab and the level is shown.
		if (PlayerSetting.Instance.idPetInLeft != PlayerSetting.PetNotEquiped) {
			leftPet.gameObject.SetActive (true);
			leftPetLevel.gameObject.SetActive(true);
			PetInfo petInfo = PlayerSetting.Instance.GetPetInfoByID (PlayerSetting.Instance.idPetInLeft);

			leftPet.ClearChildren ();
			GameObject prefab = GetPetPrefab (petInfo.nameOfPet);
            var iconDrone = new GameObject("ImageDrone");
            iconDrone.transform.SetParent(leftPet,false);
            iconDrone.CopyAsImage(prefab.transform);
			leftPetLevel.text = petInfo.level.ToString ();
		} else {
			leftPet.gameObject.SetActive (false);
			leftPetLevel.gameObject.SetActive (false);
		}

		// While the right slot is locked, its unlock placeholder is shown instead, and the right
		// pet is not drawn at all.
		if (PlayerSetting.Instance.isRightPetUnlocked) {
			rightPetSlot.SetActive (true);
			rightPetSlotUnlock.SetActive (false);
			if (PlayerSetting.Instance.idPetInRight != PlayerSetting.PetNotEquiped) {
				rightPet.gameObject.SetActive (true);
				rightPetLevel.gameObject.SetActive (true);
				PetInfo petInfo = PlayerSetting.Instance.GetPetInfoByID (PlayerSetting.Instance.idPetInRight);

				rightPet.ClearChildren ();
				GameObject prefab = GetPetPrefab (petInfo.nameOfPet);

                var iconDrone = new GameObject("ImageDrone");
                iconDrone.transform.SetParent(rightPet,false);
                iconDrone.CopyAsImage(prefab.transform);
				rightPetLevel.text = petInfo.level.ToString ();
			} else {
				rightPet.gameObject.SetActive (false);
				rightPetLevel.gameObject.SetActive (false);
			}

		} else {
			rightPetSlot.SetActive (false);
			rightPetSlotUnlock.SetActive (true);
		}
	}

	#endregion

	#region LoadListPet

	/// <summary>
	/// Destroys every existing row and rebuilds the list from petInfos, skipping the pets in the
	/// left or right slot.
	/// </summary>
	void loadPets ()
	{
		foreach (var pet in pets) {
			Destroy (pet.gameObject);
		}
		pets = new List<DronePanelLayoutElementController> ();

		List<PetInfo> infos = PlayerSetting.Instance.petInfos;
		for (int index = 0; index < infos.Count; index++) {

			PetInfo info = infos [index];
			// Skipped pets still advance the index, so row names and indexes follow petInfos
			// positions. For example, four pets with the second equipped give row0, row2 and row3.
			if (info.id == PlayerSetting.Instance.idPetInRight
				|| info.id == PlayerSetting.Instance.idPetInLeft) {
				continue;
			}

			var petInstance = (Instantiate (sourcePet) as GameObject).GetComponent<DronePanelLayoutElementController> ();
			petInstance.name = "row" + index;
			petInstance.transform.SetParent (petsContainer, false);
			petInstance.gameObject.SetActive (true);
			petInstance.SetDetail (index, info.id, GetPetPrefab (info.nameOfPet), info.level.ToString ());

			// Each fresh row subscribes to OnPetClicked. Rows from earlier builds are destroyed
			// above, along with their subscriptions.
			petInstance.OnThisCellClicked += OnPetClicked;
			pets.Add (petInstance);
		}
	}

	/// <summary>
	/// Linear search identical to the detail panel's. Null entries are skipped, the first matching
	/// name wins, and null is returned when nothing matches.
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

	void ShowPetDetail (string id)
	{
		Debug.Log ("Show Detail Of Pet with ID:" + id);
		// The id must be assigned before the push so that the detail panel reads it when it
		// appears.
		detailPanel.petId = id;
		panelNavigationController.pushPanelController (detailPanel, true);
	}

	#endregion

	#region On Button Clicked

	void OnPetClicked (DronePanelLayoutElementController pet)
	{
		ShowPetDetail (pet.id);
	}

	public void OnButtonBackClicked ()
	{
		panelNavigationController.PopPanelController (true);
	}

	public void OnButtonPlaceHolderClicked ()
	{
		AlertPanel.instance.show(string.Empty,"TO BE CONTINUED","OK",false);
	}
	public void OnButtonLeftPetClicked ()
	{
		// An empty slot, whose id equals PetNotEquiped, ignores the click.
		if (!PlayerSetting.Instance.idPetInLeft.Equals (PlayerSetting.PetNotEquiped)) {
			ShowPetDetail (PlayerSetting.Instance.idPetInLeft);
		}
	}

	public void OnButtonRightPetClicked ()
	{
		if (!PlayerSetting.Instance.idPetInRight.Equals (PlayerSetting.PetNotEquiped)) {
			ShowPetDetail (PlayerSetting.Instance.idPetInRight);
		}
	}

	public void OnButtonNormalEggClicked ()
	{
		int price = GameInformationManager.Instance.normalEggPrice;
		// Order matters here. The gold is spent and the pet is added before loadPets, so the new
		// pet gets a row. The badge is then rechecked against the lowered balance, and the result
		// panel is shown last with the new pet's details.
		if (PlayerSetting.Instance.gold > price-1) {
			PlayerSetting.Instance.gold -= price;
            GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyNormalEgg", "Mineral", price);
			AudioManager.PlayConsumeGoldSound ();
			PetInfo petInfo = PlayerSetting.Instance.GenerateRandomNormalPet ();
			PlayerSetting.Instance.AddPetInfo (petInfo);
			HomeScreenController.Instance.UpdatePlayerMoney ();

			loadPets ();
			CheckForBuyableNormalPet ();

			PetDetail petDetail = GameInformationManager.Instance.GetPetDetailWithId (petInfo.nameOfPet);

			buyPanel.petDetail = petDetail;
			PresentPanel (buyPanel, true);
            AudioManager.PlaySound(droneBorn,1);
            GoogleAnalyticsV3.getInstance().LogEvent("Drone", "Buy", "Normal", 1);
		} else {
			// Without enough gold, no state changes and the player is prompted for more money
			// instead.
			HomeScreenController.Instance.PromtForMoreMoney ();
		}
	}

	public void OnButtonSpecialEggClicked ()
	{
        int price = GameInformationManager.Instance.specialEggPrice;
		// Same flow as the normal egg, but it spends diamonds, rechecks only the special egg
		// badge, and prompts for diamonds on failure.
		if (PlayerSetting.Instance.diamond > price-1) {
            PlayerSetting.Instance.diamond -= price;
			AudioManager.PlayConsumeDiamondSound ();
			PetInfo petInfo = PlayerSetting.Instance.GenerateRandomSpecialPet ();
			PlayerSetting.Instance.AddPetInfo (petInfo);
			HomeScreenController.Instance.UpdatePlayerMoney ();

			loadPets ();
			CheckForBuyableSpecialPet ();

			var petDetail = GameInformationManager.Instance.GetPetDetailWithId (petInfo.nameOfPet);

			buyPanel.petDetail = petDetail;
			PresentPanel (buyPanel, true);
            AudioManager.PlaySound(droneBorn,1);
            GoogleAnalyticsV3.getInstance().LogEvent("Drone", "Buy", "Special", 1);
			GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuySpecialEgg", "Diamond", price);
		} else {
			HomeScreenController.Instance.PromtForMoreDiamond ();
		}
	}

	public void OnButtonUnlockRightSlotClicked ()
	{
        int price = GameInformationManager.Instance.unlockPetSlotPrice;
		if (PlayerSetting.Instance.gold > price-1) {
            PlayerSetting.Instance.gold -= price;
            GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "UnlockPetSlot", "Mineral", price);
			AudioManager.PlayConsumeGoldSound ();
			// After unlocking, UpdateEquipedPet reveals the right slot. The normal egg badge is
			// rechecked because gold has dropped.
			PlayerSetting.Instance.isRightPetUnlocked = true;
			HomeScreenController.Instance.UpdatePlayerMoney ();
			UpdateEquipedPet ();
			CheckForBuyableNormalPet ();
		} else {
			HomeScreenController.Instance.PromtForMoreMoney ();
		}
	}

	#endregion
}
