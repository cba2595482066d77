/*
 * Runs the menu panel where the player spends gold on bullet upgrades and consumable power-ups,
 * and from which the ship, drone and ability panels are opened. PanelWillAppear caches the
 * PlayerSetting singleton and fills the view. SelectPowerUp records the chosen slot in
 * selectedPowerUpIndex and redraws the view; OnButtonUpgradeClicked reads the same index to decide
 * what to buy, changes the player data, takes the gold and redraws. Every redraw ends by
 * refreshing the notice badges that mark what the player can afford. A coroutine can count down
 * the seconds to the next AP point and show them in a label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from PanelController, so the navigation controller drives it through the
/// PanelWill/DidAppear and PanelWillDisappear callbacks.
/// </summary>
public class HomePanelController : PanelController
{
	//Ship and drone panel
	public GameObject shipPanelPrefab;
	/// <summary>
	/// Prefab that is instantiated the first time dronesPanel is read.
	/// </summary>
	public GameObject dronesPanelPrefab;
	/// <summary>
	/// Prefab for the ability panel that SelectPowerUp presents when the Skill slot is chosen.
	/// </summary>
	public GameObject abilityPanelPrefab;

	/// <summary>
	/// Backing fields for the lazily created sub-panels; they stay null until their property is
	/// first read.
	/// </summary>
	PanelController _shipPanel;
	PanelController _dronesPanel;
	PanelController _abilityPanel;

	/// <summary>
	/// Instantiates the ship panel prefab on first access and reuses it afterwards. Unity's
	/// overloaded null check on UnityEngine.Object also treats a destroyed instance as null, so a
	/// destroyed panel is built again on the next read.
	/// </summary>
	public PanelController shipPanel
	{
		get 
		{
			if (_shipPanel == null)
			{
				_shipPanel = Instantiate(shipPanelPrefab).GetComponent<PanelController>();
			}
			return _shipPanel; 
		}
	}

	/// <summary>
	/// Same lazy pattern as shipPanel, for the drone panel pushed by OnButtonDronesClicked.
	/// </summary>
	public PanelController dronesPanel
	{
		get 
		{
			if (_dronesPanel == null)
			{
				_dronesPanel = Instantiate(dronesPanelPrefab).GetComponent<PanelController>();
			}
			return _dronesPanel; 
		}
	}

	/// <summary>
	/// Same lazy pattern, for the ability panel opened from the Skill slot.
	/// </summary>
	public PanelController abilityPanel
	{
		get 
		{
			if (_abilityPanel == null)
			{
				_abilityPanel = Instantiate(abilityPanelPrefab).GetComponent<PanelController>();
			}
			return _abilityPanel; 
		}
	}

	/// <summary>
	/// One entry per player id, each holding that ship's bullets ordered by level; GetBulletPrefab
	/// searches it and falls back to the first entry.
	/// </summary>
	public List<DataBulletList> listBullets;

	//Ship information
	public Button btnDrone;
	public Button btnShip;

	public GameObject imgSelectedPowerUp;
	public Animator imgSelectedPowerUpAnim;
	/// <summary>
	/// Indexed by the PowerUpArrayElement values, so the button order must match the enum;
	/// selectedPowerUpIndex also indexes this array.
	/// </summary>
	public Button[] btnPowerUps;
	/// <summary>
	/// Indexed by PowerUpArrayElement like btnPowerUps; only the five stackable consumables get
	/// their count written here.
	/// </summary>
	public Text[] txtPowerUpQuantities;

	/// <summary>
	/// Slot whose details are shown and which the upgrade button buys; reset to 0 each time the
	/// panel appears.
	/// </summary>
	int selectedPowerUpIndex = 0;

	public AudioClip randomEffectSound;
	public Text txtRandomEffectTitle;
	public ParticleSystem randomEffectHighlighter;

	public Text txtUpgradeTitle;
	public Text txtUpgradeDesctiption;
	public Text txtUpgradeNextLevel;
	public Text txtUpgradeNextLevelValue;
	public Button btnUpgrade;
	public Text txtUpgradeButtonTitle;
	public Text txtUpgradePrice;
	public GameObject coin;
	public Transform imgBulletIcon;

	//AP information
	public Text txtAP;
	public Text txtAPGainCountdown;

	/// <summary>
	/// Cached in PanelWillAppear; every other method reads it, so they depend on the panel having
	/// appeared first.
	/// </summary>
	[HideInInspector] PlayerSetting playerSetting;

	/// <summary>
	/// Last highlight spawned from the "UpgradeHighlight" pool on a purchase, kept so it can be
	/// despawned when the panel closes.
	/// </summary>
	Transform upgradeHighlight;

	public override void PanelWillAppear()
	{
		base.PanelWillAppear();

		// Must be assigned before UpdateShipInformation, which reads playerSetting right away.
		playerSetting = PlayerSetting.Instance;
		selectedPowerUpIndex = 0;
		UpdateShipInformation();

		// Delayed by 0.2 s through Invoke, so PanelWillDisappear's CancelInvoke drops it if the
		// panel closes first.
		Invoke("StartCountDownAPGainTime", 0.2f);

	}

	public override void PanelDidAppear()
	{
		// Played 0.2 s after appearing; CancelInvoke in PanelWillDisappear cancels it if the panel
		// leaves sooner.
		Invoke("HighlightSelectedPowerUp", 0.2f);

		GoogleAnalyticsV3.getInstance().LogScreen("Upgrade");
	}

	public override void PanelWillDisappear()
	{
		base.PanelWillDisappear();

		StopCountDownAPGainTime();

		// Cancels any pending Invoke calls from PanelWillAppear and PanelDidAppear so they cannot
		// run on a hidden panel.
		CancelInvoke();

		// Only an active highlight is sent back to the pool, so a highlight that is already
		// inactive is not despawned twice.
		if(upgradeHighlight != null && upgradeHighlight.gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Despawn(upgradeHighlight);
		}
	}

	void StartCountDownAPGainTime()
	{
	}

	void StopCountDownAPGainTime()
	{
	}

	/// <summary>
	/// Shows the AP count and counts down, second by second, to the next AP point from the stored
	/// last-gain time in Unix seconds. On reaching zero it asks PlayerSetting to recalculate AP. It
	/// stops once AP is full and otherwise restarts the count at timeFor1AP.
	/// </summary>
	IEnumerator countDownAPGainTime()
	{
		int timeFor1AP = PlayerSetting.timeFor1AP;

		Debug.Log("Coroutine AP GAINTIME");

		double lastAPGainTime = playerSetting.lastGainAPTime;

		// A stored time of 0 is treated as having no gain pending, so the label is hidden and the
		// coroutine ends.
		if (lastAPGainTime == 0)
		{
			txtAP.text = playerSetting.AP+ "/" + playerSetting.maxAP;
			UpdateGainAPTime(0);
			yield break;
		}

		double currentTime = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
		// Seconds left until the next point, e.g. timeFor1AP 300 with 120.4 s elapsed gives 179.6.
		double fTimeLeft = timeFor1AP - (currentTime - lastAPGainTime);
		int timeLeft = (int)Math.Floor(fTimeLeft);

		// With a fractional remainder (179.6 → timeLeft 179), the label first shows the rounded-up
		// 180 and waits the 0.6 s fraction, so the later one-second ticks land on whole seconds.
		if (timeLeft != fTimeLeft)
		{
			txtAP.text = playerSetting.AP + "/" + playerSetting.maxAP;
			UpdateGainAPTime(timeLeft + 1);
			yield return new WaitForSeconds((float)(fTimeLeft - timeLeft));
		}

		UpdateGainAPTime(timeLeft);

		while (true)
		{
			// Each pass waits one second and then takes one off the shown count.
			yield return new WaitForSeconds(1);

			timeLeft--;

			//Update AP
			if (timeLeft <= 0)
			{
				// Recalculates AP from the stored times before the label is rewritten with the new
				// value.
				playerSetting.CalculateAP();

				//Update text again
				txtAP.text = playerSetting.AP + "/" + playerSetting.maxAP; 

				//If AP is full. Remove Countdown box
				if (playerSetting.AP == playerSetting.maxAP)
				{
					UpdateGainAPTime(0);
					yield break;
				}
				else
				{
					//Restart timeLeft to calculate next AP
					timeLeft = timeFor1AP;
					UpdateGainAPTime(timeLeft);
				}

			}
			else
			{
				UpdateGainAPTime(timeLeft);	
			}

		}
	}

	/// <summary>
	/// A value of 0 hides the countdown label; any other value shows it with the number as text.
	/// </summary>
	void UpdateGainAPTime(int timeLeft)
	{
		if (timeLeft == 0)
		{
			txtAPGainCountdown.gameObject.SetActive(false);
		}
		else
		{
			txtAPGainCountdown.gameObject.SetActive(true);
			txtAPGainCountdown.text = timeLeft.ToString();
		}
	}

	/// <summary>
	/// The Skill slot is never made the selection: it opens the ability panel and leaves the
	/// current selection and view as they were.
	/// </summary>
	public void SelectPowerUp(int index)
	{
		if (index == (int)PowerUpArray.PowerUpArrayElement.Skill)
		{
			PresentPanel(abilityPanel);
		}
		else
		{
			selectedPowerUpIndex = index;
			UpdateShipInformation();
			HighlightSelectedPowerUp();
		}
	}

	void HighlightSelectedPowerUp()
	{
		imgSelectedPowerUpAnim.Play("SelectedPowerUpHighlighter");
	}

	/// <summary>
	/// Rebuilds the detail area for the selected slot, refreshes the quantity labels and the
	/// random-effect label, and finishes by updating the badges. It first resets the shared
	/// controls (hidden next-level labels and bullet icon, a "Buy" title, coin shown, button
	/// enabled) so each case only sets what differs.
	/// </summary>
	void UpdateShipInformation()
	{
		PcPlayerInfo playerInfo = playerSetting.GetCurrentPcInfo();

		txtUpgradeNextLevel.gameObject.SetActive(false);
		txtUpgradeNextLevelValue.gameObject.SetActive(false);
		imgBulletIcon.gameObject.SetActive(false);

		txtUpgradeButtonTitle.text = "Buy";
		txtUpgradeButtonTitle.gameObject.SetActive(true);
		coin.SetActive(true);
		btnUpgrade.interactable = true;

		switch (selectedPowerUpIndex)
		{
			case (int)PowerUpArray.PowerUpArrayElement.Bullet:
			{
				// Level-based lookup of the current bullet prefab; its transform is copied into a
				// new image under imgBulletIcon after the old children are cleared.
				GameObject bullet = GetBulletPrefab (playerInfo.id, playerInfo.lvBullet);

				//Set bullet icon
				imgBulletIcon.ClearChildren();

				GameObject imgBullet = new GameObject("ImageBullet");
				imgBullet.transform.SetParent(imgBulletIcon, false);

				imgBullet.CopyAsImage(bullet.transform);

				imgBulletIcon.gameObject.SetActive(true);

				//Show next level, display message
				if (playerInfo.lvBullet < GameInformationManager.Instance.GetPcDetailWithId(playerInfo.id).upgradePrices.Length)
				{
					txtUpgradeButtonTitle.text = "Upgrade";
					
					txtUpgradeNextLevelValue.text = (playerInfo.lvBullet + 1).ToString ();
					txtUpgradeNextLevelValue.gameObject.SetActive (true);
					
					txtUpgradeNextLevel.gameObject.SetActive (true);
				}
				else
				{
					txtUpgradeButtonTitle.text = "Maxed";
					txtUpgradeButtonTitle.gameObject.SetActive(false);
				}

				txtUpgradeTitle.text = GameInformationManager.UpgradeAmmo;
				txtUpgradeDesctiption.text = GameInformationManager.UpgradeAmmoDesctiption;

				//Disable button
				if (playerInfo.lvBullet >= GameInformationManager.Instance.GetPcDetailWithId(playerInfo.id).upgradePrices.Length)
				{
					btnUpgrade.interactable = false;
					txtUpgradePrice.text = string.Empty;
					coin.SetActive(false);
				}
				else
				{
					txtUpgradePrice.text = GameInformationManager.Instance.GetPcDetailWithId(playerInfo.id).upgradePrices[playerInfo.lvBullet];
					coin.SetActive(true);
					
				}

					
				break;
			}

			// The Skill slot keeps the reset defaults; SelectPowerUp never selects it anyway.
			case (int)PowerUpArray.PowerUpArrayElement.Skill:
			{
				break;
			}

			case (int)PowerUpArray.PowerUpArrayElement.PowerShoot:
			{
				ConsumableItemDetail powerShot = GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.powerShot);
				
				txtUpgradeTitle.text = powerShot.name;
				txtUpgradeDesctiption.text = powerShot.description;
				txtUpgradePrice.text = powerShot.price;

				//Active button
					if (playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity >= 99)
					{
						btnUpgrade.interactable = false;
					}

				break;
			}

			case (int)PowerUpArray.PowerUpArrayElement.HyperDash:
			{
				ConsumableItemDetail hyperDash = GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.superHyperDash);
				
				txtUpgradeTitle.text = hyperDash.name;
				txtUpgradeDesctiption.text = hyperDash.description;
				txtUpgradePrice.text = hyperDash.price;

				//Active button
				if (playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity >= 99)
					{
						btnUpgrade.interactable = false;
					}
				break;
			}

			case (int)PowerUpArray.PowerUpArrayElement.FinalDash:
			{
				ConsumableItemDetail finaldash = GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.finalDash);
				
				txtUpgradeTitle.text = finaldash.name;
				txtUpgradeDesctiption.text = finaldash.description;
				txtUpgradePrice.text = finaldash.price;

				//Active button
				if (playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity >= 99)
				{
					btnUpgrade.interactable = false;
				}

				break;
			}

			case (int)PowerUpArray.PowerUpArrayElement.PetX2Exp:
			{
				ConsumableItemDetail exp = GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.x2ExpToPet);
				
				txtUpgradeTitle.text = exp.name;
				txtUpgradeDesctiption.text = exp.description;
				// PetX2Exp is sold in packs of ten, so the shown price is ten times the unit
				// price; a unit price of 5 displays 50.
				txtUpgradePrice.text = (int.Parse(exp.price) * 10).ToString();

				//Active button
				if (playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet).quantity >= 99)
				{
					btnUpgrade.interactable = false;
				}
				break;
			}
			case (int)PowerUpArray.PowerUpArrayElement.SlowWave:
			{
				ConsumableItemDetail wave = GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.slowWave);
				
				txtUpgradeTitle.text = wave.name;
				txtUpgradeDesctiption.text = wave.description;
				txtUpgradePrice.text = wave.price;

				//Active button
				if (playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity >= 99)
				{
					btnUpgrade.interactable = false;
				}
				break;
			}

			case (int)PowerUpArray.PowerUpArrayElement.RandomEffect:
			{
				// The random effect has no quantity cap, because a purchase replaces the single
				// held effect instead of stacking.
				ConsumableItemDetail randomEffect = GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.randomEffect);

				txtUpgradeTitle.text = randomEffect.name;
				txtUpgradeDesctiption.text = randomEffect.description;
				txtUpgradePrice.text = randomEffect.price;

				break;
			}

		}

		// Moves the selection marker onto the button of the selected slot.
		imgSelectedPowerUp.transform.position = btnPowerUps[selectedPowerUpIndex].transform.position;

		//Update quantity text
		txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.PowerShoot].text = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity > 0 ? playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity.ToString() : string.Empty;
		txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.HyperDash].text = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity > 0 ? playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity.ToString() : string.Empty; 
		txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.FinalDash].text = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity > 0 ? playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity.ToString() : string.Empty;
		txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.PetX2Exp].text = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet).quantity > 0 ? playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet).quantity.ToString() : string.Empty; 
		txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.SlowWave].text = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity > 0 ? playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity.ToString() : string.Empty;

		// Shows the description of the one-time effect the player holds, or clears the label when
		// none is held.
		if(playerSetting.itemUseOneTimeInGame != null) {
			txtRandomEffectTitle.text = GameInformationManager.Instance.GetConsumableItemDetailWithId(playerSetting.itemUseOneTimeInGame.id).description;
		} else {
			txtRandomEffectTitle.text = string.Empty;
		}

		CheckForUpgradableItem();
	}

	/// <summary>
	/// Finds the bullet list for idPlayer, falling back to the first list when none matches, and
	/// returns the prefab for a 1-based level. Level 1 maps to index 0; a level above the list's
	/// count returns null.
	/// </summary>
	public GameObject GetBulletPrefab(IDPlayer idPlayer, int level)
	{
		DataBulletList dataBullet = listBullets[0];
		//Get bulletList;
		for (int i = 0; i < listBullets.Count; i++)
		{
			if (listBullets[i].idPlayer == idPlayer)
			{
				dataBullet = listBullets[i];
				break;
			}
		}

		if (level > dataBullet.listBullet.Count)
		{
			return null;
		}

		return dataBullet.listBullet[level - 1].gameObject;
	}

	/// <summary>
	/// Sets the notice badges on the bullet slot, the upgrade button, the Skill slot, the drone
	/// button and the ship button from the player's current gold and diamonds.
	/// </summary>
	void CheckForUpgradableItem()
	{
		PcPlayerInfo playerInfo = playerSetting.GetCurrentPcInfo();

		//Check bullet upgrade
		PcPlayerDetail pcDetail = GameInformationManager.Instance.GetPcDetailWithId(playerInfo.id);

		if (playerInfo.lvBullet <  pcDetail.upgradePrices.Length)
		{
			int price = int.Parse (pcDetail.upgradePrices [playerInfo.lvBullet]);

			// Prices are whole numbers, so "gold > price - 1" means gold is at least the price;
			// gold 100 against a price of 100 passes.
			if (playerSetting.gold > price -1)
			{
				// When Bullet is selected, the badge sits on the upgrade button; otherwise it sits
				// on the bullet slot so it draws the player to that slot.
				if (selectedPowerUpIndex == (int)PowerUpArray.PowerUpArrayElement.Bullet)
				{
					NoticeBadgeController.ShowBadgeOnPanel (btnUpgrade.transform as RectTransform, false);
					NoticeBadgeController.HideAllBadgeOnPanel(btnPowerUps[(int)PowerUpArray.PowerUpArrayElement.Bullet].transform as RectTransform);
				}
				else
				{
					NoticeBadgeController.HideAllBadgeOnPanel(btnUpgrade.transform as RectTransform);
					NoticeBadgeController.ShowBadgeOnPanel(btnPowerUps[(int)PowerUpArray.PowerUpArrayElement.Bullet].transform as RectTransform, false);
				}
			}
			else 
			{
				NoticeBadgeController.HideAllBadgeOnPanel(btnPowerUps[(int)PowerUpArray.PowerUpArrayElement.Bullet].transform as RectTransform);
				NoticeBadgeController.HideAllBadgeOnPanel(btnUpgrade.transform as RectTransform);
			}
		}
		else
		{
			NoticeBadgeController.HideAllBadgeOnPanel(btnPowerUps[(int)PowerUpArray.PowerUpArrayElement.Bullet].transform as RectTransform);
			NoticeBadgeController.HideAllBadgeOnPanel(btnUpgrade.transform as RectTransform);
		}

		//Check for ability
		bool canUpgradeAbility = false;
		PcPlayerDetail currentPcDetail = GameInformationManager.Instance.GetPcDetailWithId(playerInfo.id);
		// Stops at the first ability below its max level whose next-level price the player can
		// pay; one such ability is enough to badge the Skill slot.
		for (int i = 0; i < currentPcDetail.pcAbilityDetails.Count; i++)
		{
			PcAbilitiesDetail detail = currentPcDetail.pcAbilityDetails[i];
			PcAbilityUpgrade upgradeInfo = playerInfo.GetPcAbilityUpgradeWithId(detail.id);

			if (upgradeInfo.level < int.Parse(detail.maxLevel))
			{
				int upgradePrice = detail.UpgradePriceForLevel(upgradeInfo.level);
				if (playerSetting.gold > upgradePrice - 1)
				{
					canUpgradeAbility = true;
					break;
				}
			}
		}

		if (canUpgradeAbility)
		{
			NoticeBadgeController.ShowBadgeOnPanel(btnPowerUps[(int)PowerUpArray.PowerUpArrayElement.Skill].transform as RectTransform, false);
		}
		else
		{
			NoticeBadgeController.HideAllBadgeOnPanel(btnPowerUps[(int)PowerUpArray.PowerUpArrayElement.Skill].transform as RectTransform);
		}

		//Check for drone
		if (playerSetting.gold > GameInformationManager.Instance.normalEggPrice - 1 ||
			playerSetting.diamond > GameInformationManager.Instance.specialEggPrice - 1)
		{
			NoticeBadgeController.ShowBadgeOnPanel(btnDrone.transform as RectTransform, false);
		}
		else
		{
			NoticeBadgeController.HideAllBadgeOnPanel(btnDrone.transform as RectTransform);
		}

		//Check for ship
		List<PcPlayerDetail> pcDetailList = GameInformationManager.Instance.pcDetails;

		bool canBuyShip = false;
		foreach (PcPlayerDetail pc in pcDetailList)
		{
			// A ship counts only if the player does not own it (no PcPlayerInfo for its id) and
			// its price, paid in diamonds, is affordable.
			if (playerSetting.GetPcInfoWithId(pc.id) == null && playerSetting.diamond > long.Parse(pc.price) - 1)
			{
				canBuyShip = true;
				break;
			}
		}

		if (canBuyShip)
		{
			NoticeBadgeController.ShowBadgeOnPanel(btnShip.transform as RectTransform, false);
		}
		else
		{
			NoticeBadgeController.HideAllBadgeOnPanel(btnShip.transform as RectTransform);
		}

	}

	public void OnButtonBackClicked()
	{
		panelNavigationController.PopPanelController();
	}

	public void OnButtonShipsClicked()
	{
		panelNavigationController.pushPanelController(shipPanel);
	}

	public void OnButtonDronesClicked()
	{
		panelNavigationController.pushPanelController(dronesPanel);
	}

	public void OnButtonPowerUpClickedAtIndex(int index)
	{
		SelectPowerUp(index);		
	}

	/// <summary>
	/// Buys or upgrades whatever the selected slot holds. Each case parses its price and, if gold
	/// covers it, applies the item, sets a success message, spawns the highlight and logs
	/// analytics. Gold is then taken once, after the switch. When no case succeeds the money prompt
	/// appears and no notice is shown, because message stays null.
	/// </summary>
	public void OnButtonUpgradeClicked()
	{
		PcPlayerInfo playerInfo = playerSetting.GetCurrentPcInfo ();
		bool enoughRecourse = false;
		int price = 0;
		
		string message = null;
		
		
		switch (selectedPowerUpIndex)
		{
			case (int)PowerUpArray.PowerUpArrayElement.Bullet:
			{
				// upgradePrices[lvBullet] is the price of the next level, read before lvBullet is
				// raised.
				price = int.Parse(GameInformationManager.Instance.GetPcDetailWithId (playerInfo.id).upgradePrices[playerInfo.lvBullet]);
					if (playerSetting.gold > price - 1)
					{
						enoughRecourse = true;
						// Raises the level on the current ship's info object; the highlight and
						// analytics then read the new level.
						playerSetting.GetCurrentPcInfo ().lvBullet++;

						message = "Upgrade Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);

						#region Google AnaLytics
						PlayerSetting.Instance.achievementValueDetail.levelOfBullet = playerSetting.GetCurrentPcInfo().lvBullet;
						TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.levelOfBullet, PlayerSetting.Instance.achievementValueDetail.levelOfBullet);


						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Upgrade", "Bullet " + playerSetting.GetCurrentPcInfo().lvBullet, 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "Upgrade", "Mineral", price);
						#endregion
						
					}
				
				break;
			}
				
			case (int)PowerUpArray.PowerUpArrayElement.PowerShoot:
			{
				price = int.Parse(GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.powerShot).price);
				ConsumableItemInfo powerShot = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot);
				
					if (playerSetting.gold > price - 1 )
					{
						enoughRecourse = true;
						powerShot.quantity ++;

						message = "Purchase Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);


						#region Google AnaLytics
						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Buy", "PowerShot", 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyPowerShot", "Mineral", price);
						#endregion
					}
				
				break;
			}
				
			case (int)PowerUpArray.PowerUpArrayElement.HyperDash:
			{
				price = int.Parse(GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.superHyperDash).price);
				ConsumableItemInfo superHyperDash = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash);
				
					if (playerSetting.gold > price -1)
					{
						enoughRecourse = true;
						superHyperDash.quantity ++;

						message = "Purchase Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);

						#region Google AnaLytics
						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Buy", "HyperDash", 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyHyperDash", "Mineral", price);
						#endregion
					}
				
				break;
			}

			case (int)PowerUpArray.PowerUpArrayElement.FinalDash:
			{
				price = int.Parse(GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.finalDash).price);
				ConsumableItemInfo finalDash = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash);
				
					if (playerSetting.gold > price -1)
					{
						enoughRecourse = true;
						finalDash.quantity ++;

						message = "Purchase Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);

						#region Google AnaLytics
						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Buy", "FinalDash", 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyFinalDash", "Mineral", price);
						#endregion
					}
				
				break;
			}
				
			case (int)PowerUpArray.PowerUpArrayElement.PetX2Exp:
			{
				// The price is for a pack of ten, matching the price shown and the quantity added
				// in this case.
				price = int.Parse(GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.x2ExpToPet).price) * 10; ;
				ConsumableItemInfo petExp = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet);
				
					if (playerSetting.gold > price -1)
					{
						enoughRecourse = true;
						petExp.quantity = petExp.quantity + 10;

						message = "Purchase Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);

						#region Google AnaLytics
						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Buy", "Petx2EXP", 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyPet2xEXP", "Mineral", price);
						#endregion
					}
				
				break;
			}
				
			case (int)PowerUpArray.PowerUpArrayElement.SlowWave:
			{
				price = int.Parse(GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.slowWave).price);
				ConsumableItemInfo wave = playerSetting.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave);
				
					if (playerSetting.gold > price -1)
					{
						enoughRecourse = true;
						wave.quantity ++;

						message = "Purchase Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);

						#region Google AnaLytics
						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Buy", "SlowWave", 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuySlowWave", "Mineral", price);
						#endregion
					}
				
				break;
			}
				
				case (int)PowerUpArray.PowerUpArrayElement.RandomEffect:
				{
					price = int.Parse(GameInformationManager.Instance.GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID.randomEffect).price);
					
					if(playerSetting.gold > price - 1 ) {
						enoughRecourse = true;
						// Replaces any one-time effect already held, plays the highlighter and
						// sound, and counts the use toward the achievement value.
						ConsumableItemInfo useOneTimeRandomItem = CreateRandomEffect();
						playerSetting.itemUseOneTimeInGame = useOneTimeRandomItem;
						randomEffectHighlighter.Play();
						AudioManager.PlaySound(randomEffectSound, 1f);

						message = "Purchase Successful";

						upgradeHighlight = PathologicalGames.PoolManager.Pools["UpgradeHighlight"].Spawn("UpgradeHighlight", btnUpgrade.transform.position, Quaternion.identity, btnUpgrade.transform);
						
						#region Google AnaLytics
						GoogleAnalyticsV3.getInstance().LogEvent("Upgrade", "Buy", "RandomEffect", 1);
						GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyRandomEffect", "Mineral", price);

						PlayerSetting.Instance.achievementValueDetail.countTimeUseRandomEffect++;
						TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.useRandomEffectItem, PlayerSetting.Instance.achievementValueDetail.countTimeUseRandomEffect);
						#endregion
					}

					break;

				}

		}
		
		
		// Any slot the switch does not handle, including Skill, leaves enoughRecourse false and
		// leads to the money prompt.
		if (!enoughRecourse)
		{
			HomeScreenController.Instance.PromtForMoreMoney();
		}
		else
		{
			// Deducts the price set in the matching case, then redraws this panel and the home
			// screen's money and player display.
			playerSetting.gold -= price;
			AudioManager.PlayConsumeGoldSound();
			
			UpdateShipInformation();
			HomeScreenController.Instance.UpdatePlayerMoney();
			HomeScreenController.Instance.SetUpPlayer();	
		}
		
		
		if (message != null)
		{
			NoticeController.Instance.ShowNotice(message, this.rectTransform);
		}
	}

	public void OnButtonAPClicked()
	{
		// Shows an alert with a fixed text and an OK button; AP is not changed here.
		AlertPanel.instance.show(string.Empty, "TO BE CONTINUED",	"OK", false);
	}

	public void OnButtonStartClicked()
	{
		// Saves player settings and clears the web image cache before the gameplay scene loads, so
		// purchases made here are stored first.
		PlayerSetting.Save();
		WebserviceHelper.Instance.ClearImageCache();
		
		SceneLoader.LoadLevel("GamePlay");
	}

	/// <summary>
	/// Picks one of six one-time effects with equal chance and returns it with quantity 1. Unity's
	/// integer Random.Range excludes its upper bound, so the roll is 0 to 5, and every value has a
	/// case.
	/// </summary>
	ConsumableItemInfo CreateRandomEffect() {
		ConsumableItemInfo item = null;
		
		int randomItemIndex = UnityEngine.Random.Range(0, 6);
		switch (randomItemIndex) {
			case 0:
			{
				Debug.Log("RANDOM EXP X2");
				item = new ConsumableItemInfo();
				item.id = ConsumableItemInfo.ConsumableItemID.x2ExpToPet;
				item.quantity = 1;
				break;
			}
			case 1:
			{
				Debug.Log("RANDOM X2 HIGH COIN DROP RATE");
				item = new ConsumableItemInfo();
				item.id = ConsumableItemInfo.ConsumableItemID.x2HighCoinsDropRate;
				item.quantity = 1;
				break;
			}
			case 2:
			{
				Debug.Log("RANDOM X2 ITEM DROP RATE");
				item = new ConsumableItemInfo();
				item.id = ConsumableItemInfo.ConsumableItemID.x2ItemDropRate;
				item.quantity = 1;
				break;
			}
			case 3:
			{
				Debug.Log("RANDOM DOUBLE GOLD");
				item = new ConsumableItemInfo();
				item.id = ConsumableItemInfo.ConsumableItemID.doubleGold;
				item.quantity = 1;
				break;
			}
			case 4:
			{
				Debug.Log("RANDOM FINAL DASH");
				item = new ConsumableItemInfo();
				item.id = ConsumableItemInfo.ConsumableItemID.finalDash;
				item.quantity = 1;
				break;
			}
			case 5:
			{
				Debug.Log("RANDOM SUPER HYPER DASH RATE");
				item = new ConsumableItemInfo();
				item.id = ConsumableItemInfo.ConsumableItemID.superHyperDash;
				item.quantity = 1;
				break;
			}
		}

		return item;
	}

}
