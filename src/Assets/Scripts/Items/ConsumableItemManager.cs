/*
 * Runs the consumable items for one play session. Init reads the item records from PlayerSetting,
 * takes and clears the one-time item granted for this run, and sets up the power shot, slow wave
 * and super hyper dash buttons. Each Use method asks the player controller from PcPlayerManager
 * whether the item can be used. If it can, it fires the effect, lowers the item's quantity, logs
 * an analytics event and updates the button. The final dash either fires at once or opens a
 * three-second prompt with time frozen; if the player does not take it, the player dies. Lazy
 * properties resolve the boost items, preferring the one-time item. Init must run before the Use
 * methods, which dereference the fields it fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;


public class ConsumableItemManager : MonoBehaviour {

	public GameObject btn_PowerShot;
	public GameObject btn_SlowWave;
	public GameObject btn_SuperHyperDash;
	public GameObject btn_FinalDash;

	public GameObject shadow;
	ConsumableItemInfo powerShotItem;
	ConsumableItemInfo superHyperDashItem;
	ConsumableItemInfo finalDashItem;
	ConsumableItemInfo x2ExpToPet;
	ConsumableItemInfo slowWaveItem;

	ConsumableItemInfo x2ItemDropRateItem;
	ConsumableItemInfo x2HighCoinsDropRateItem;
	ConsumableItemInfo doubleGoldItem;
	
	ConsumableItemInfo randomEffectItem;


	/// <summary>
	/// Returned by X2ExpToPetItem; holds the quantity as it was before that getter spent one, so
	/// callers see the pre-use count.
	/// </summary>
	ConsumableItemInfo x2ExpToPet_UseInGame;
	
	/// <summary>
	/// Real time at which the final-dash prompt opened; real time is used because the prompt sets
	/// Time.timeScale to 0.
	/// </summary>
	float timeAskforUsingFinalDash;
	/// <summary>
	/// Time scale in effect before the prompt, written back by the prompt coroutine or by
	/// UseFinalDash.
	/// </summary>
	float saveTimeScale;
	bool isAskingForUsingFinalDash = false;
	/// <summary>
	/// Set true by Init and false once a final dash fires, so at most one final dash happens per
	/// Init.
	/// </summary>
	bool canUseFinalDash = false;
	bool canAutoUseSuperHyperDash = false;
	bool canAutoUseFinalDash = false;

	/// <summary>
	/// Kept so UseFinalDash can stop the prompt coroutine before it reaches its timeout branch,
	/// which kills the player.
	/// </summary>
	IEnumerator actionCheckAskForUsingFinalDash;

	/// <summary>
	/// One-time item for this run, taken from PlayerSetting in Init; it replaces the stored stock
	/// for whichever item id it carries.
	/// </summary>
	ConsumableItemInfo itemUseOneTimeInGame = null;
    #region SingleTon
    private static ConsumableItemManager ins;
    public static ConsumableItemManager Instance
    {
        get
        {
            return ins;
        }
    }
    /// <summary>
    /// The most recently awoken instance becomes the singleton; OnDestroy clears it.
    /// </summary>
    void Awake()
    {
		
        ins = this;
    }
    #endregion

	public void Init()
	{
		canUseFinalDash = true;
		canAutoUseFinalDash = false;
		canAutoUseSuperHyperDash = false;

		// The one-time item is read and then cleared in PlayerSetting, so it applies to this run
		// only and a later Init finds none.
		itemUseOneTimeInGame = PlayerSetting.Instance.itemUseOneTimeInGame;
		if (itemUseOneTimeInGame != null)
			GoogleAnalyticsV3.getInstance().LogEvent("Game", "Use", "RandomEffect", 1);
		PlayerSetting.Instance.itemUseOneTimeInGame = null;

		powerShotItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot);

		// When PlayerSetting has no record for an item, its button is left in whatever state the
		// scene gave it.
		if (powerShotItem != null) {
			btn_PowerShot.GetComponent<Btn_PowerShotController>().SetShowQuantity(powerShotItem.quantity);
			if(powerShotItem.quantity>0)
			{
				btn_PowerShot.GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
			else
			{
				btn_PowerShot.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}

		slowWaveItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave);
		if (slowWaveItem != null) {
			if(slowWaveItem.quantity>0)
			{
				btn_SlowWave.GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
			else
			{
				btn_SlowWave.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}

		// A one-time super hyper dash with stock is flagged for automatic use and its button stays
		// hidden; otherwise the stored stock is used and the button is offered.
		if(itemUseOneTimeInGame != null && itemUseOneTimeInGame.id == ConsumableItemInfo.ConsumableItemID.superHyperDash && itemUseOneTimeInGame.quantity>0)
		{
			superHyperDashItem = itemUseOneTimeInGame;
			canAutoUseSuperHyperDash = true;
		}
		else
		{
			superHyperDashItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash);
		}

		if(superHyperDashItem !=null)
		{
			if(canAutoUseSuperHyperDash)
			{
				btn_SuperHyperDash.SetActive(false);
				btn_SuperHyperDash.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
			else
			{
				if(superHyperDashItem.quantity >0)
				{
					btn_SuperHyperDash.SetActive(true);
					btn_SuperHyperDash.GetComponent<UnityEngine.UI.Button>().interactable = true;
					// The button is offered for 5 seconds only; the method is called by its name
					// string, so renaming Hide_Btn_SuperHyperDash silently breaks this timer.
					Invoke("Hide_Btn_SuperHyperDash", 5f);
				}
				else
				{
					btn_SuperHyperDash.SetActive(false);
					btn_SuperHyperDash.GetComponent<UnityEngine.UI.Button>().interactable = false;
				}
			}
		}

		// A one-time final dash is flagged for automatic use, which makes AskForUsingFinalDash
		// skip the prompt.
		if(itemUseOneTimeInGame != null && itemUseOneTimeInGame.id == ConsumableItemInfo.ConsumableItemID.finalDash && itemUseOneTimeInGame.quantity>0)
		{
			finalDashItem = itemUseOneTimeInGame;
			canAutoUseFinalDash = true;
		}
		else
		{
			finalDashItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash);
		}
	}
	/// <summary>
	/// Fires only when the player exists and its controller allows a power shot. The label shows
	/// the controller's remaining usable count, and the button turns off when either that count or
	/// the item stock reaches 0.
	/// </summary>
	public void UsePowerShot()
	{
		if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer().CanUsePowerShot())
		{
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.clickOnButton, 1f);
			PcPlayerManager.GetInstance().GetControlerOfPlayer().UsingPowerShot();
			powerShotItem.quantity --;
			GoogleAnalyticsV3.getInstance().LogEvent("Game", "Use", "PowerShot", 1);
			btn_PowerShot.GetComponent<Btn_PowerShotController>().SetShowQuantity(PcPlayerManager.GetInstance().GetControlerOfPlayer().TotalPowerShotItemCanUse);
			if(powerShotItem.quantity <= 0 || PcPlayerManager.GetInstance().GetControlerOfPlayer().TotalPowerShotItemCanUse <= 0 )
			{
				btn_PowerShot.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}
	}

	/// <summary>
	/// Besides stock running out, the button also turns off when the controller reports that slow
	/// wave cannot be used again.
	/// </summary>
	public void UseSlowWave()
	{
		if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer().CanUseSlowWave())
		{
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.clickOnButton, 1f);
			PcPlayerManager.GetInstance().GetControlerOfPlayer().UsingSlowWave();
			slowWaveItem.quantity --;
			GoogleAnalyticsV3.getInstance().LogEvent("Game", "Use", "SlowWave", 1);
			if(slowWaveItem.quantity <=0 || !PcPlayerManager.GetInstance().GetControlerOfPlayer().CanUseSlowWaveAgain())
			{
				btn_SlowWave.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}

	}
	/// <summary>
	/// One use hides the button at once, so super hyper dash is used at most once from the button.
	/// </summary>
	public void UseSuperHyperDash()
	{
		if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer().CanUseSuperHyperDash())
		{
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.clickOnButton, 1f);
			PcPlayerManager.GetInstance().GetControlerOfPlayer().UsingSuperHyPerDash();
			superHyperDashItem.quantity --;
			GoogleAnalyticsV3.getInstance().LogEvent("Game", "Use", "HyperDash", 1);
			Hide_Btn_SuperHyperDash();
		}
		
	}
	/// <summary>
	/// Called directly, by Invoke after 5 seconds, and when the final-dash prompt opens.
	/// </summary>
	void Hide_Btn_SuperHyperDash()
	{	
		btn_SuperHyperDash.SetActive(false);
		btn_SuperHyperDash.GetComponent<UnityEngine.UI.Button>().interactable = false;
	}


	/// <summary>
	/// Passes the same gates as AskForUsingFinalDash: no prompt already open, no final dash used
	/// yet, and a final dash item with stock.
	/// </summary>
	public bool CanUsingFinalDash()
	{
		if(isAskingForUsingFinalDash)
		{
			return false;
		}
		if(!canUseFinalDash)
		{
			return false;
		}
		if(finalDashItem != null && finalDashItem.quantity >0)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// With auto use, it shakes the camera and fires at once. saveTimeScale is set first so the
	/// restore in UseFinalDash writes back the current scale. Otherwise it opens the prompt: hides
	/// the super dash button, shows the shadow and final dash button, starts the timeout coroutine,
	/// and freezes time. saveTimeScale must be captured before timeScale becomes 0.
	/// </summary>
	public void AskForUsingFinalDash()
	{
		if(isAskingForUsingFinalDash)
		{
			return;
		}
		if(!canUseFinalDash)
		{
			return;
		}
		if(finalDashItem != null && finalDashItem.quantity >0)
		{
			ShakeController _cameraController = Camera.main.GetComponent<ShakeController>();

			if(canAutoUseFinalDash)
			{
				if(_cameraController != null)
				{
					_cameraController.SetUpShakeWorldPoint(0.5f, 0.5f);
				}
				saveTimeScale = Time.timeScale;
				UseFinalDash();
				return;
			}
			if(_cameraController != null)
			{
				_cameraController.SetUpShakeWorldPoint(-1f, -1f);
			}
			Hide_Btn_SuperHyperDash();
			isAskingForUsingFinalDash = true;
			shadow.SetActive(true);
			btn_FinalDash.SetActive(true);
			timeAskforUsingFinalDash = Time.realtimeSinceStartup;
			actionCheckAskForUsingFinalDash = CheckAskForUsingFinalDash();
			StartCoroutine(actionCheckAskForUsingFinalDash);
			saveTimeScale = Time.timeScale;
			Time.timeScale = 0f;
			
		}
	}
	/// <summary>
	/// Checks once per frame, which still works while timeScale is 0. The loop ends when the flag
	/// is cleared or 3 real seconds pass; for example, a prompt opened at 100.0 ends at 103.0.
	/// Either way the code after the loop restores time and calls SetUpDie, so only stopping the
	/// coroutine from UseFinalDash avoids the death.
	/// </summary>
	IEnumerator CheckAskForUsingFinalDash()
	{

		while(isAskingForUsingFinalDash && Time.realtimeSinceStartup - timeAskforUsingFinalDash < 3f)
		{
			yield return 0;
		}

		ShakeController _cameraController = Camera.main.GetComponent<ShakeController>();
		if(_cameraController != null)
		{
			_cameraController.SetUpStopShake();
		}
		shadow.SetActive(false);
		btn_FinalDash.SetActive(false);
		Time.timeScale = saveTimeScale;
        
		if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null )
        {
                PcPlayerManager.GetInstance().GetControlerOfPlayer().SetUpDie();
        }
	}
	/// <summary>
	/// Repeats the stock gates because the button may call it directly. If the controller refuses,
	/// nothing changes and the prompt timer keeps running. On success it closes the prompt, stops
	/// the coroutine, restores time and spends one item.
	/// </summary>
	public void UseFinalDash()
	{
		if(!canUseFinalDash)
		{
			return;
		}
		if(finalDashItem == null || finalDashItem.quantity <=0)
		{
			return;
		}
		if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer().CanUseFinalDash)
		{
			ShakeController _cameraController = Camera.main.GetComponent<ShakeController>();
			if(_cameraController != null)
			{
				_cameraController.SetUpStopShake();
			}
			isAskingForUsingFinalDash = false;
			canUseFinalDash = false;
			if(actionCheckAskForUsingFinalDash != null)
			{
				StopCoroutine(actionCheckAskForUsingFinalDash);
			}
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.clickOnButton, 1f);
			PcPlayerManager.GetInstance().GetControlerOfPlayer().UsingFinalDash();
			finalDashItem.quantity --;
			GoogleAnalyticsV3.getInstance().LogEvent("Game", "Use", "FinalDash", 1);
			shadow.SetActive(false);
			btn_FinalDash.SetActive(false);
			Time.timeScale = saveTimeScale;
			
		}
	}

	/// <summary>
	/// Resolved once, then cached. A one-time x2 EXP item is always spent. Stored stock is spent
	/// only if at least one pet is equipped and not both equipped pets are level 10 or above. For
	/// example, stock 3 with one pet at level 4 returns a copy with quantity 3 and leaves the stock
	/// at 2. When no record exists, the getter reruns on every call.
	/// </summary>
	public ConsumableItemInfo X2ExpToPetItem
	{
		get
		{
			if(x2ExpToPet == null)
			{
				bool is2XEXPToPetLevelUp = false;
				if(itemUseOneTimeInGame != null && itemUseOneTimeInGame.id == ConsumableItemInfo.ConsumableItemID.x2ExpToPet && itemUseOneTimeInGame.quantity>0)
				{
					x2ExpToPet = itemUseOneTimeInGame;
					is2XEXPToPetLevelUp = true;
				}
				else
				{
					x2ExpToPet = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet);
					PetInfo _itemInfo = null;
					if(!PlayerSetting.Instance.idPetInLeft.Equals( PlayerSetting.PetNotEquiped) || !PlayerSetting.Instance.idPetInRight.Equals(PlayerSetting.PetNotEquiped))
					{
						is2XEXPToPetLevelUp = true;
					}
					// Counts equipped pets at level 10 or above; only a count of 2, meaning both
					// slots filled with such pets, cancels spending the item.
					int countMax10Pet = 0;
					if(!PlayerSetting.Instance.idPetInLeft.Equals( PlayerSetting.PetNotEquiped))
					{
						_itemInfo = PlayerSetting.Instance.GetPetInfoByID(PlayerSetting.Instance.idPetInLeft);
						if(_itemInfo.level >= 10)
						{
							countMax10Pet ++;
						}
						
					}
					if(!PlayerSetting.Instance.idPetInRight.Equals( PlayerSetting.PetNotEquiped))
					{
						_itemInfo = PlayerSetting.Instance.GetPetInfoByID(PlayerSetting.Instance.idPetInRight);
						if(_itemInfo.level >= 10)
						{
							countMax10Pet ++;
						}
					}
					if(countMax10Pet >=2)
					{
						is2XEXPToPetLevelUp = false;
					}
				}
				// With no stock, x2ExpToPet_UseInGame stays null while x2ExpToPet is cached, so
				// later calls return null without rechecking.
				if(x2ExpToPet != null && x2ExpToPet.quantity >0)
				{
					x2ExpToPet_UseInGame = new ConsumableItemInfo();
					x2ExpToPet_UseInGame.id = ConsumableItemInfo.ConsumableItemID.x2ExpToPet;
					x2ExpToPet_UseInGame.quantity = x2ExpToPet.quantity;    
					if(is2XEXPToPetLevelUp)
					{
						x2ExpToPet.quantity --;
						GoogleAnalyticsV3.getInstance().LogEvent("Game", "Use", "Petx2EXP", 1);
					}


				}

			}

			return x2ExpToPet_UseInGame;
		}
	}

	/// <summary>
	/// Cached on first non-null result; Init does not clear this cache. It prefers the one-time
	/// item when its id matches and it has stock, and it never changes any quantity.
	/// </summary>
	public ConsumableItemInfo X2ItemDropRateItem
	{
		get
		{
			 if(x2ItemDropRateItem == null)
			 {
			 	if(itemUseOneTimeInGame != null && itemUseOneTimeInGame.id == ConsumableItemInfo.ConsumableItemID.x2ItemDropRate && itemUseOneTimeInGame.quantity>0)
					{
						x2ItemDropRateItem = itemUseOneTimeInGame;
					}
					else
					{
						x2ItemDropRateItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ItemDropRate);
					}
			 }
			 return x2ItemDropRateItem;
		}
	}
	public ConsumableItemInfo X2HighCoinsDropRateItem
	{
		get
		{
			 if(x2HighCoinsDropRateItem == null)
			 {
			 	if(itemUseOneTimeInGame != null && itemUseOneTimeInGame.id == ConsumableItemInfo.ConsumableItemID.x2HighCoinsDropRate&& itemUseOneTimeInGame.quantity>0)
					{
						x2HighCoinsDropRateItem = itemUseOneTimeInGame;
					}
					else
					{
						x2HighCoinsDropRateItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2HighCoinsDropRate);
					}


			 }
			 return x2HighCoinsDropRateItem;
		}
	}
	public ConsumableItemInfo DoubleGoldItem
	{
		get
		{
			 if(doubleGoldItem == null)
			 {

			 	if(itemUseOneTimeInGame != null && itemUseOneTimeInGame.id == ConsumableItemInfo.ConsumableItemID.doubleGold && itemUseOneTimeInGame.quantity>0)
					{
						doubleGoldItem = itemUseOneTimeInGame;
					}
					else
					{
						doubleGoldItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.doubleGold);
					}

			 }
			 return doubleGoldItem;
		}
	}
	/// <summary>
	/// Reads stored stock only; unlike the other boost properties, it ignores the one-time item.
	/// </summary>
	public ConsumableItemInfo PowerShotItem
	{
		get
		{
			 if(powerShotItem == null)
			 {
				 powerShotItem = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot);
			 }
			 return powerShotItem;
		}
	}

	/// <summary>
	/// Setting this to false makes the prompt coroutine leave its loop on the next frame and run
	/// its timeout ending, SetUpDie included.
	/// </summary>
	public bool IsAskingForUsingFinalDash
	{
		get
		{
			return isAskingForUsingFinalDash;
		}
		set
		{
			isAskingForUsingFinalDash = value;
		}
	}
	public bool CanAutoUseSuperHyperDash
	{
		get
		{
			return canAutoUseSuperHyperDash;
		}
	}
	public bool CanAutoUseFinalDash
	{
		get
		{
			return canAutoUseFinalDash;
		}
	}
	public ConsumableItemInfo ItemUseOneTimeInGame
	{
		get
		{
			return itemUseOneTimeInGame;
		}
	}

    /// <summary>
    /// Clears the singleton so Instance does not return a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        ins = null;
    }
}
