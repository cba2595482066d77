/*
 * Keeps player progress in one lazily loaded serializable object. The Instance getter calls Load
 * on first use. Load reads the file through SaveData and falls back to ResetToDefault on any
 * exception. ResetToDefault builds a fresh object, runs the Init methods, marks playFirstTime and
 * writes the result with Save. Action points regenerate from a Unix-seconds timestamp: ConsumeAP
 * starts the clock, and CalculateAP credits whole elapsed intervals and stops the clock at maxAP.
 * Pet, item and achievement helpers search lists held by this object, and pets and achievements
 * are seeded from GameInformationManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerSetting
{
	static PlayerSetting instance;

	//SAVE DATA

	public static int timeFor1AP = 20;
	/// <summary>
	/// Marks an empty pet slot; idPetInLeft and idPetInRight start with this value, and
	/// RemovePetInfoWithId puts it back when the equipped pet is removed.
	/// </summary>
	public static string PetNotEquiped = "-1";

    /// <summary>
    /// Guards InitPlayerSetting, so gold, diamond and pcInfos are reset only while this is false.
    /// </summary>
    public bool isInstalled = false;
    #region player info
    public double exp = 0;
    public long gold = 0;
    public long diamond = 0;
    public long highScore = 0;
    public int level = 1;
    public int maxAP = 6;
    public int AP = 6;
    /// <summary>
    /// Seconds since the Unix epoch when regeneration of the next point started; zero means no
    /// regeneration is pending.
    /// </summary>
    public double lastGainAPTime = 0;
    public float sensitive = 1.0f;

    public string playerName = "You";
    public bool playFirstTime = false;

    public bool isNameChanged;
    public bool isPanelChangeNameShowed;
    #endregion
    #region skin info
    /// <summary>
    /// Used directly as an index by GetCurrentPcInfo, so it must stay within pcInfos; the default 0
    /// points at the skin added by InitPlayerSetting.
    /// </summary>
    public int currentPcPlayerIndex;
    public List<PcPlayerInfo> pcInfos;
    public bool isRightPetUnlocked;
    #endregion

    #region pet info
    //Current ID of pet
    public long currentPetId = 100;
    //max Slot for pet
    public int maxSlotPet = 2;

    //info of pet in left side
    public string idPetInLeft = PetNotEquiped;

    //info of pet in right side
    public string idPetInRight = PetNotEquiped;

    //info of list pet
    public List<PetInfo> petInfos;
    #endregion

    #region item info
    //info of items ( for long play or consume in one time in home)
    public List<ConsumableItemInfo> consumableItems;

    //Item for one time play
    public ConsumableItemInfo itemUseOneTimeInGame;
    #endregion

    #region achievement info
    public AchievementValueDetail achievementValueDetail;
    public List<AchievementCompleteInfo> achievementComplete;
    public List<AchievementDetailInfo> achievementDetailInfo;
    #endregion

    #region daily reward
    public int numberOfConsecutiveReceivedDay = 0;
    public DateTime lastReceiveDailyRewardDay = DateTime.MinValue;
    #endregion

    #region league
    public int lastLeagueRank = -1;
    #endregion

    /// <summary>
    /// Built once, from Unity's per-platform persistent data folder and the extension defined by
    /// SaveData.
    /// </summary>
    private static string filePath = Application.persistentDataPath + "/PlayerInfo" + SaveData.extension;

	public static PlayerSetting Instance
	{
		get
		{ 
			// The first access triggers Load, which either reads the saved file or replaces it
			// with defaults.
			if (instance == null)
				Load();
			return instance;
		}
	}

	public static void Save()
	{
		try
		{
			SaveData.SaveToFile(instance, filePath);
		}
		catch (System.Exception _e)
		{
			MonoBehaviour.print(_e.ToString());
			// Walks the whole inner-exception chain so that nested causes of a failed write also
			// reach the log.
			Exception _E = _e.InnerException;
			while (_E != null)
			{
				MonoBehaviour.print(_E.ToString());
				_E = _E.InnerException;
			}
		}
	}

	public static void Load()
	{
		// A second call only logs, so an object already in memory is never overwritten from disk.
		if (instance != null)
		{
			Debug.Log("Already loaded");
		}
		else
		{
			try
			{
				instance = SaveData.LoadFromFile<PlayerSetting>(filePath);
            }
			catch(System.Exception e)
			{
				Debug.LogError("Error loading file:" + e.Message);
				// Any read or deserialization failure discards the stored data and overwrites the
				// file with a fresh default save.
				ResetToDefault();
			}
		}
	}

	public static void ResetToDefault()
	{
		// On a new object isInstalled is false, so InitPlayerSetting does its one-time setup.
		// InitAchievementDetailInfo reads GameInformationManager.Instance, so that object must be
		// reachable at this point.
		instance = new PlayerSetting();
		instance.InitPlayerSetting();
		instance.InitTestPetSetting();
		instance.InitConsumableItem();
		instance.InitAchievementValue();
		instance.InitAchievementDetailInfo();
        instance.playFirstTime = true;
		Save();
	}

	public void ConsumeAP()
	{
		AP --;
		// Starts the clock only if it is idle, so spending several points in a row keeps the
		// earlier start time.
		if(lastGainAPTime == 0)
		{
            DateTime epochTime = new DateTime(1970, 1, 1);
            lastGainAPTime = (DateTime.UtcNow - epochTime).TotalSeconds;
		}
	}

	public void CalculateAP()
	{
		if(lastGainAPTime == 0)
		{
			// No timer is running, because AP was full or nothing has been spent yet.
			return;
        }

        DateTime epochTime = new DateTime(1970, 1, 1);
        double currentTime = (DateTime.UtcNow - epochTime).TotalSeconds;
		
		// Counts whole intervals only. For example, with timeFor1AP 20 and 65 seconds elapsed,
		// Floor(3.25) gives 3 points.
		var gainAP = (int)Math.Floor ((currentTime - lastGainAPTime) / timeFor1AP);
		AP += gainAP;
		// Moves the timestamp forward by the seconds used (60 in the example above), so the 5
		// leftover seconds still count toward the next point.
		lastGainAPTime += gainAP * timeFor1AP;
		if (AP >= maxAP) 
		{
			AP = maxAP;
			// Clearing the timestamp stops regeneration until ConsumeAP starts it again.
			lastGainAPTime = 0;
		}
	}

    #region player info
    public void InitPlayerSetting()
    {
        if (!isInstalled)
        {
            gold = 0;
            diamond = 0;
            isInstalled = true;
            pcInfos = new List<PcPlayerInfo>();
            // Gives a new install the pc00 skin at index 0, which matches the default
            // currentPcPlayerIndex.
            PcPlayerInfo lstPcDefault = new PcPlayerInfo(IDPlayer.pc00);
            pcInfos.Add(lstPcDefault);
        }
    }

    public PcPlayerInfo AddNewPcPlayerInfoWithId(IDPlayer id)
    {
        PcPlayerInfo info = new PcPlayerInfo(id);
        pcInfos.Add(info);
        return info;
    }

    public PcPlayerInfo GetCurrentPcInfo()
    {
        // An index outside pcInfos makes the list indexer throw.
        return pcInfos[currentPcPlayerIndex];
    }

    public PcPlayerInfo GetPcInfoWithId(IDPlayer id)
    {
        foreach (var pcInfo in pcInfos)
        {
            if (pcInfo.id == id)
            {
                return pcInfo;
            }
        }
        // Returns null when the id is missing, so callers must check the result.
        Debug.LogWarning("Can't find PCInfo with Id:" + id);
        return null;
    }

    public void EquipPcPlayerWithId(IDPlayer id)
    {
        foreach (var pcInfo in pcInfos)
        {
            if (pcInfo.id == id)
            {
                // Stores the position rather than the id. If the id is not found, the index stays
                // unchanged and only a warning is logged.
                currentPcPlayerIndex = pcInfos.IndexOf(pcInfo);
                return;
            }
        }

        Debug.LogWarning("Can't find PCInfo with Id:" + id);
    }
    #endregion

    #region // -------------------PET ------------------- 

    public void InitTestPetSetting()
    {
        // Creates the list only when it is missing, so pets loaded from file are kept.
        if (petInfos == null)
		{
			petInfos = new List<PetInfo>();
        }
    }

    public void RemovePetInfoWithId(string id)
    {
        var petInfo = GetPetInfoByID(id);
        petInfos.Remove(petInfo);
        // Clears any equipped slot that held this pet, so no slot refers to a pet that is no
        // longer in the list.
        if (idPetInRight.Equals(petInfo.id))
        {
            idPetInRight = PetNotEquiped;
        }
        if (idPetInLeft.Equals(petInfo.id))
        {
            idPetInLeft = PetNotEquiped;
        }
    }

    public void AddPetInfo(PetInfo _info)
    {
        if (petInfos == null)
            petInfos = new List<PetInfo>();

        petInfos.Add(_info);
    }

    public PetInfo GetPetInfoByID(string _id)
    {
        for (int i = 0; i < petInfos.Count; i++)
        {
            // Returns the first pet whose id matches, or null if none does.
            if (_id.Equals(petInfos[i].id))
            {
                return petInfos[i];
            }
        }
        return null;
    }

    public PetInfo GenerateRandomNormalPet()
    {
        PetInfo result;
        List<PetRandomWeight> pets = GameInformationManager.Instance.normalEggPetsList;
        result = new PetInfo();
        // Picks a name from the normal egg table, weighted by each entry's weight through
        // SelectRandomPet.
        result.nameOfPet = pets[SelectRandomPet(pets)].nameOfPet;
        result.id = currentPetId.ToString();
        result.level = 1;
        result.exp = "0";
        // The counter is advanced and saved with the rest of the object, so each generated pet
        // gets the next number as its string id.
        currentPetId++;
        return result;
    }

    private int SelectRandomPet(List<PetRandomWeight> pets)
    {
        float totalWeight = 0f;
        foreach (var pet in pets)
        {
            totalWeight += pet.weight;
        }
        // Weights 1 and 3 give a total of 4. A point of 2.5 goes to 1.5 after the first entry and
        // to -1.5 after the second, so index 1 is chosen, with odds proportional to weight.
        float randomPoint = UnityEngine.Random.Range(0, totalWeight);
        foreach (var pet in pets)
        {
            randomPoint -= pet.weight;
            if (randomPoint < 0)
            {
                return pets.IndexOf(pet);
            }
        }
        // Reached when the point never drops below zero, for example when Unity's float Range
        // returns the maximum; the first entry is then used.
        return 0;
    }

    public PetInfo GenerateRandomSpecialPet()
    {
        PetInfo result;
        List<PetRandomWeight> pets = GameInformationManager.Instance.specialEggPetList;
        result = new PetInfo();
        // Same steps as GenerateRandomNormalPet, but the weighted table is the special egg list.
        result.nameOfPet = pets[SelectRandomPet(pets)].nameOfPet;
        result.id = currentPetId.ToString();
        result.level = 1;
        result.exp = "0";
        currentPetId++;
        return result;
    }
    #endregion

    #region // ------------- CONSUMABLE ITEM ---------------
    public void InitConsumableItem()
    {
        // Replaces any existing list with nine entries, one per item id, each with quantity zero.
        consumableItems = new List<ConsumableItemInfo>();

        // init values when install game first time
        ConsumableItemInfo powerShosInfo = new ConsumableItemInfo();
        powerShosInfo.id = ConsumableItemInfo.ConsumableItemID.powerShot;
        powerShosInfo.quantity = 0;
        consumableItems.Add(powerShosInfo);

        powerShosInfo = new ConsumableItemInfo();
        powerShosInfo.id = ConsumableItemInfo.ConsumableItemID.superHyperDash;
        powerShosInfo.quantity = 0;
        consumableItems.Add(powerShosInfo);

        powerShosInfo = new ConsumableItemInfo();
        powerShosInfo.id = ConsumableItemInfo.ConsumableItemID.finalDash;
        powerShosInfo.quantity = 0;
        consumableItems.Add(powerShosInfo);

        powerShosInfo = new ConsumableItemInfo();
        powerShosInfo.id = ConsumableItemInfo.ConsumableItemID.x2ExpToPet;
        powerShosInfo.quantity = 0;
        consumableItems.Add(powerShosInfo);

        powerShosInfo = new ConsumableItemInfo();
        powerShosInfo.id = ConsumableItemInfo.ConsumableItemID.slowWave;
        powerShosInfo.quantity = 0;
        consumableItems.Add(powerShosInfo);

        ConsumableItemInfo x2ItemDropDurationTimeInfo = new ConsumableItemInfo();
        x2ItemDropDurationTimeInfo.id = ConsumableItemInfo.ConsumableItemID.x2ItemDropRate;
        x2ItemDropDurationTimeInfo.quantity = 0;
        consumableItems.Add(x2ItemDropDurationTimeInfo);

        ConsumableItemInfo x2HighCoinsDropRateInfo = new ConsumableItemInfo();
        x2HighCoinsDropRateInfo.id = ConsumableItemInfo.ConsumableItemID.x2HighCoinsDropRate;
        x2HighCoinsDropRateInfo.quantity = 0;
        consumableItems.Add(x2HighCoinsDropRateInfo);

        ConsumableItemInfo doubleGoldInfo = new ConsumableItemInfo();
        doubleGoldInfo.id = ConsumableItemInfo.ConsumableItemID.doubleGold;
        doubleGoldInfo.quantity = 0;
        consumableItems.Add(doubleGoldInfo);

        powerShosInfo = new ConsumableItemInfo();
        powerShosInfo.id = ConsumableItemInfo.ConsumableItemID.randomEffect;
        powerShosInfo.quantity = 0;
        consumableItems.Add(powerShosInfo);
    }

    public ConsumableItemInfo GetConsumableItem(ConsumableItemInfo.ConsumableItemID _id)
    {
        // Returns null when the list was never set up or is empty, and also when no entry has the
        // id.
        if (consumableItems == null || consumableItems.Count == 0)
        {
            return null;
        }

        for (int i = 0; i < consumableItems.Count; i++)
        {
            if (consumableItems[i].id == _id)
            {
                return consumableItems[i];
            }
        }
        return null;
    }

    #endregion

    #region // ---------------------ACHIEVEMENT--------------------------- 
    public void InitAchievementValue()
    {
        achievementValueDetail = new AchievementValueDetail();
    }

    public void InitAchievementDetailInfo()
    {
        // Clears completed achievements and builds a new detail list in source order; it stays
        // empty when the source list is null.
        achievementComplete = new List<AchievementCompleteInfo>();
        achievementDetailInfo = new List<AchievementDetailInfo>();
        if (GameInformationManager.Instance.listAchievementDetailInfo != null)
        {
            for (int i = 0; i < GameInformationManager.Instance.listAchievementDetailInfo.Count; i++)
            {
                achievementDetailInfo.Add(GameInformationManager.Instance.listAchievementDetailInfo[i]);
            }
        }
    }

    public AchievementDetailInfo GetAchievementWithId(string _id)
    {
        if (achievementDetailInfo == null)
            return null;
        for (int i = 0; i < achievementDetailInfo.Count; i++)
        {
            // Compares with the stored id's Equals, so the first entry with a matching string is
            // returned.
            if (achievementDetailInfo[i].id.Equals(_id))
                return achievementDetailInfo[i];
        }
        return null;
    }
    #endregion
}
