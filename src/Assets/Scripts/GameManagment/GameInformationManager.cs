/*
 * Builds and serves the game's fixed catalogue: ships with their upgradable abilities and upgrade
 * price ladder, pets with shot type and element, the two egg draw lists, the pet experience curve,
 * and display names and descriptions for consumables, shot types, elements, special skills,
 * species and achievements. Init calls each Init* method, and each replaces its list with a newly
 * built one, so running Init again rebuilds the data rather than appending to it. After that,
 * every Get*WithId method searches its list from the start, returns the first entry whose id
 * matches, and logs a warning and returns null when none does. One instance is kept across scene
 * loads: the Instance getter finds or creates it, and Awake keeps the first instance and destroys
 * the GameObject of any later one. The ship table is built from the private ability templates, so
 * InitPcDetail fills those templates before it copies them into each ship.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour, so it lives on a GameObject and gets Unity callbacks such as Awake. Its public
/// instance fields are serialized by Unity, so after Init has been run from the context menu in the
/// editor, the lists can be inspected and saved on the object.
/// </summary>
public class GameInformationManager : MonoBehaviour
{

	/// <summary>
	/// Static strings are not serialized by Unity and are shared by every instance. Nothing in this
	/// class reads them; they are public display text for other code.
	/// </summary>
	public static string UpgradeAmmo = "Upgrade Ammo";
	public static string UpgradeAmmoDesctiption = "Make your bullet stronger to fight toughter enemies";

	/* Data */
	public int normalEggPrice = 4000;
	/// <summary>
	/// Prices are plain ints here, while ship and consumable prices below are stored as strings.
	/// Because these fields are public and serialized, a value saved on a scene or prefab instance
	/// replaces the initializer shown here.
	/// </summary>
	public int specialEggPrice = 25;
	public int unlockPetSlotPrice = 20000;
	
	/// <summary>
	/// Filled by InitPcDetail with one entry for each of pc00 through pc06, added in that order, so
	/// GetIndexOfPcDetailWithId returns 0 for pc00 and 6 for pc06.
	/// </summary>
	public List<PcPlayerDetail> pcDetails;
	/// <summary>
	/// Filled by InitConsumableItemDetail and searched by GetConsumableItemDetailWithId.
	/// </summary>
	public List<ConsumableItemDetail> consumableItemDetails;
	/// <summary>
	/// Filled by InitPetDetail with 41 entries, pet000 through pet040, in id order.
	/// GetPetDetailWithId searches this list by nameOfPet.
	/// </summary>
	public List<PetDetail> petDetails;
	/// <summary>
	/// Cumulative experience totals: entry i is the total experience at which level i+1 ends.
	/// GetExpForLevel and the two methods after it read this list, so it holds the 10 values set in
	/// InitPetDetail.
	/// </summary>
	public List<int> petExpPerLevel;
	/// <summary>
	/// Each entry pairs a pet id with a weight. InitPetDetail fills both egg lists with weight 1
	/// for every entry.
	/// </summary>
	public List<PetRandomWeight> normalEggPetsList;
	public List<PetRandomWeight> specialEggPetList;
	
	/// <summary>
	/// Each of these lists is filled by its own Init method and searched by the Get*WithId method
	/// that follows that Init method.
	/// </summary>
	public List<BulletShotTypeDetail> bulletShotTypeDetails;
	public List<BulletElementDetail> bulletElementDetails;
	public List<SpecialSkillDetail> specialSkillDetails;
	public List<SpeciesDetail> speciesDetails;
	/// <summary>
	/// Filled by InitAchievementDetailInfo with 26 achievements whose string ids run from "0" to
	/// "25". No lookup method for this list exists in this class; other code reads the list
	/// directly.
	/// </summary>
	public List<AchievementDetailInfo> listAchievementDetailInfo;
	
	/// <summary>
	/// Ability templates built by InitDefaultPcAbilityDetail, one for each upgradable ability. The
	/// field is private and has no SerializeField attribute, so Unity does not save it; it holds
	/// data only after InitPcDetail or InitDefaultPcAbilityDetail has run in the current session.
	/// If it is still null, GetPcAbilitiesDetailWithId throws when it tries to iterate it.
	/// </summary>
	private List<PcAbilitiesDetail> pcAbilityDetails;
	
	
	
	/// <summary>
	/// Backing field for the single shared instance. It is set by Awake, by the Instance getter, or
	/// by the Instance setter.
	/// </summary>
	private static GameInformationManager instance;
	/// <summary>
	/// Lazy accessor for the shared instance. It first looks for an existing component in the
	/// loaded scenes and creates one only if that search fails.
	/// </summary>
	public static GameInformationManager Instance
	{
		get 
		{
			//if there isn't an instance find in scene
			if(instance==null)	
			{
				// Used only while the cached reference is null, which covers first access and the
				// case where the cached object has been destroyed, since Unity's == null check is
				// true for destroyed objects. An instance found here is returned as it is; the
				// getter does not call Init on it.
				instance=FindObjectOfType<GameInformationManager>();
			}
			
			//if its still missing, well create it
			if(instance==null)	
			{
				// Creating the object is the only path in this getter that builds the data.
				GameObject go=new GameObject("GameInformationManager");
				// AddComponent runs Awake on the new component before it returns. Awake sees
				// instance as null, takes this component as the instance and calls
				// DontDestroyOnLoad on it, so the assignment here stores the same reference again.
				instance=go.AddComponent<GameInformationManager>();
				// Fills every catalogue list on the new instance. Without this call, each
				// Get*WithId method would iterate a list that was never created.
				instance.Init();
			}
			
			return instance;
		}
		
		
		// Replaces the cached reference directly, without the checks that Awake makes. Setting it
		// to null makes the next get search the scene again.
		set{instance=value;}
	}
	
	
	/// <summary>
	/// Keeps exactly one live instance. The first component to wake claims the static field and
	/// survives scene changes; any component that wakes while another one is cached destroys its
	/// own GameObject.
	/// </summary>
	void Awake()
	{
		if(instance==null)
		{
			instance=this;
			// Marks the component so that it is not unloaded when a new scene loads, which keeps
			// the same catalogue across scenes.
			DontDestroyOnLoad(this);
		}
		// This check also runs right after the first branch. For the component that has just
		// claimed the field, this equals instance, so only later duplicates reach the Destroy
		// call.
		if(this!=instance)
		{
			// Destroys the whole duplicate GameObject, together with any other components attached
			// to it, and not only this script.
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// The context menu entry lets Init be run on a component from the inspector in the editor,
	/// which fills the serialized public lists there.
	/// </summary>
	[ContextMenu("Init")]
	public void Init()
	{
		// InitPcDetail must stay first in its own sequence because it builds the ability templates
		// it copies. The other Init calls read only enums and literals, not each other's lists, so
		// their relative order has no effect on the result.
		InitPcDetail();
		InitPetDetail();
		InitBulletShotTypeDetail();
		InitBulletElementDetail();		
		InitSpeciesDetail();		
		InitSpecialSkillDetail();		
		InitConsumableItemDetail();
		InitAchievementDetailInfo();
	}
	
	//PC
	public void InitPcDetail()
	{
		// Builds the private ability templates. Each ship block below calls
		// GetPcAbilitiesDetailWithId, which iterates this list, so this call has to come before
		// them.
		InitDefaultPcAbilityDetail();
		
		// A new list each time, so repeated calls rebuild the ship table rather than adding
		// duplicate ships.
		pcDetails=new List<PcPlayerDetail>();
		
		PcPlayerDetail temp;
		List<PcAbilitiesDetail> abiDetail;
		PcPlayerControler.IDAbilityUpgrade[] upgradableAbilities;
		
		
		
		// Upgrade price ladder with 50 steps, stored as strings. At step i, _p holds 100+100·i, so
		// the stored price is 200+100·i: step 0 is "200", step 1 is "300" and step 49 is "5100".
		string[] upgradePrice=new string[50];
		int _p=100;
		for(int i=0;i<50;i++)
		{
			upgradePrice[i]=(_p+100).ToString();
			_p+=100;
		}
		
		
		// Every ship block follows the same pattern: id, display strings and price, the shared
		// price ladder, then one ability entry for each ability id that
		// GetUpgradableAbilitiesForPc returns for that ship, in the order of that array.
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc00;
		temp.name="Ship001";
		temp.description="Ship001 Description";
		temp.bonus="Ship001 Bonus";
		// Ship prices are strings. Every ship uses "40" except pc03, which uses "60".
		temp.price="40";
		// The same array object is assigned to every ship, so a change to one element through any
		// ship's upgradePrices is seen by all seven ships.
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		// The ability set for each ship comes from the switch in GetUpgradableAbilitiesForPc. To
		// give a ship different abilities, change that switch, not this block.
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			// The template is looked up by id and Copy() is called on it for this ship. Every id
			// that the switch returns has a template in InitDefaultPcAbilityDetail. An id without
			// a template would make the lookup return null and this call throw.
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		// Each ship gets its own new list, so adding to or removing from one ship's list does not
		// change the list of any other ship.
		temp.pcAbilityDetails=abiDetail;
		pcDetails.Add(temp);

		
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc01;
		temp.name="Ship002";
		temp.description="Ship002 Description";
		temp.bonus="Ship002 Bonus";
		temp.price="40";
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		temp.pcAbilityDetails=abiDetail;
		pcDetails.Add(temp);
		
		
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc02;
		temp.name="Ship003";
		temp.description="Ship003 Description";
		temp.bonus="Ship003 Bonus";
		temp.price="40";
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		temp.pcAbilityDetails=abiDetail;
		pcDetails.Add(temp);
		
		
		
		
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc03;
		temp.name="Ship004";
		temp.description="Ship004 Description";
		temp.bonus="Ship004 Bonus";
		// pc03 is the one ship priced at 60 rather than 40.
		temp.price="60";
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		temp.pcAbilityDetails=abiDetail;
		pcDetails.Add(temp);
		
		
		
		
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc04;
		temp.name="Ship005";
		temp.description="Ship005 Description";
		temp.bonus="Ship005 Bonus";
		temp.price="40";
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		temp.pcAbilityDetails=abiDetail;
		pcDetails.Add(temp);
		
		
		
		
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc05;
		temp.name="Ship006";
		temp.description="Ship006 Description";
		temp.bonus="Ship006 Bonus";
		temp.price="40";
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		temp.pcAbilityDetails=abiDetail;
		pcDetails.Add(temp);
		
		

		
		temp=new PcPlayerDetail();
		temp.id=IDPlayer.pc06;
		temp.name="Ship007";
		temp.description="Ship007 Description";
		temp.bonus="Ship007 Bonus";
		temp.price="40";
		temp.upgradePrices=upgradePrice;
		abiDetail=new List<PcAbilitiesDetail>();
		upgradableAbilities=GetUpgradableAbilitiesForPc(temp.id);
		for(int i=0;i<upgradableAbilities.Length;i++)
		{
			abiDetail.Add(GetPcAbilitiesDetailWithId(upgradableAbilities[i]).Copy());
		}
		temp.pcAbilityDetails=abiDetail;
		
		// pc06 is the only ship that adjusts an ability after copying it. Its petPowerBooster
		// entry is found through the ship's own GetPcAbilitiesDetailWithId, and the ship is added
		// to pcDetails only afterwards.
		PcAbilitiesDetail pad=temp.GetPcAbilitiesDetailWithId(PcPlayerControler.IDAbilityUpgrade.petPowerBooster);
		// The values set here replace the template's 150 base and 10 step for this ship, giving a
		// base of 100 with a step of 8.
		pad.baseValue=100;
		pad.dChangeValue=8;
		
		pcDetails.Add(temp);
	}

	/// <summary>
	/// Returns the first ship whose id equals id. On no match it logs a warning and returns null,
	/// so a caller that reads fields from the result must handle null.
	/// </summary>
	public PcPlayerDetail GetPcDetailWithId(IDPlayer id)
	{
		foreach(PcPlayerDetail pd in pcDetails)
		{
			if(pd.id==id)
			{return pd;}
		}	
		
		Debug.LogWarning("Can't find PCDetail with Id:"+id);
		return null;
	}
	
	/// <summary>
	/// Finds the same ship that GetPcDetailWithId would return, then asks IndexOf for its position.
	/// With the table built by InitPcDetail, pc00 gives 0 and pc06 gives 6. On no match it logs a
	/// warning and returns -1.
	/// </summary>
	public int GetIndexOfPcDetailWithId(IDPlayer id)
	{
		foreach(PcPlayerDetail pd in pcDetails)
		{
			if(pd.id==id)
			{return pcDetails.IndexOf(pd);}
		}	
		
		Debug.LogWarning("Can't find PCDetail with Id:"+id);
		return -1;
	}
	
	
	//PC Ablities
	void InitDefaultPcAbilityDetail()
	{
		List<PcAbilitiesDetail> pcAbilityList=new List<PcAbilitiesDetail>();
		PcAbilitiesDetail temp;

		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.criticalBooster;
		temp.name="Critical Booster";
		temp.description="Increase Critical Rate";
		temp.maxLevel="10";
		temp.baseValue=0;
		// Critical Booster is the only template here that starts from 0 with a fractional step;
		// Spirit Power Booster also starts from 0 but steps by 1.
		temp.dChangeValue=0.5f;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.doubleScoreBooster;
		temp.name="Double Score Booster";
		temp.description="Increase Double Score Time";
		temp.maxLevel="10";
		temp.baseValue=10;
		temp.dChangeValue=1;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.dualGunBooster;
		temp.name="Dual Gun Booster";
		temp.description="Increase Dual Gun Time";
		temp.maxLevel="10";
		temp.baseValue=10;
		temp.dChangeValue=1;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.finalDashBooster;
		temp.name="Final Dash Booster";
		temp.description="Increase Final Dash Time";
		temp.maxLevel="10";
		temp.baseValue=10;
		temp.dChangeValue=1;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.jewelDropBooster;
		temp.name="Jewel Drop Booster";
		temp.description="Increase Jewel drop rate";
		temp.maxLevel="10";
		temp.baseValue=3;
		temp.dChangeValue=0.5f;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.hyperDashBooster;
		temp.name="Hyper Dash Booster";
		temp.description="Increase Hyper Dash Time";
		temp.maxLevel="10";
		temp.baseValue=1;
		temp.dChangeValue=0.1f;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.magnetBooster;
		temp.name="Magnet Booster";
		temp.description="Increase Magnet Time";
		temp.maxLevel="10";
		temp.baseValue=10;
		temp.dChangeValue=1;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.petPowerBooster;
		temp.name="Drone Booster";
		temp.description="Increase your Drones power";
		temp.maxLevel="10";
		// InitPcDetail overrides this template's 150 and 10 for pc06 only; the other ships that
		// list petPowerBooster (pc00 and pc04) keep these values.
		temp.baseValue=150;
		temp.dChangeValue=10;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.powerShotBooster;
		temp.name="Power Shot Booster";
		temp.description="Increase Power Shot Time";
		temp.maxLevel="10";
		temp.baseValue=1.5f;
		temp.dChangeValue=0.2f;
		pcAbilityList.Add(temp);
		
		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.powerShotInventoryBooster;
		temp.name="Power Shot Inventory Booster";
		temp.description="Increase number of power shot that can be used in game";
		temp.maxLevel="10";
		// The base of 9 for the power shot count is a count of uses rather than a time, unlike
		// most of the other templates here, whose descriptions speak of time.
		temp.baseValue=9;
		temp.dChangeValue=1;
		pcAbilityList.Add(temp);

		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.slowBooster;
		temp.name="Slow Booster";
		temp.description="Increase Slow Time";
		temp.maxLevel="10";
		temp.baseValue=40;
		temp.dChangeValue=3;
		pcAbilityList.Add(temp);

		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.spiritLifeBooster;
		temp.name="Spirit Life Booster";
		temp.description="Increase Life time of your spirit";
		temp.maxLevel="10";
		temp.baseValue=4;
		temp.dChangeValue=0.5f;
		pcAbilityList.Add(temp);

		
		temp=new PcAbilitiesDetail();
		temp.id=PcPlayerControler.IDAbilityUpgrade.spiritPowerBooster;
		temp.name="Spirit Power Booster";
		temp.description="Increase attack damage of your spirit";
		temp.maxLevel="10";
		temp.baseValue=0;
		temp.dChangeValue=1;
		pcAbilityList.Add(temp);

		// Published only after all 13 templates have been added, so a lookup never sees a partly
		// built list.
		pcAbilityDetails=pcAbilityList;
	}
	
	
	/// <summary>
	/// Searches the shared templates, not a ship's own copies. It returns the template object
	/// itself, so editing the result changes what later ships will copy. On no match it logs a
	/// warning and returns null.
	/// </summary>
	public PcAbilitiesDetail GetPcAbilitiesDetailWithId(PcPlayerControler.IDAbilityUpgrade id)
	{
		foreach(PcAbilitiesDetail pad in pcAbilityDetails)
		{
			if(pad.id==id)
			{return pad;}
		}	
		
		Debug.LogWarning("Can't find PcAbilitiesDetail with Id:"+id);
		return null;
	}
	
	/// <summary>
	/// Searches one ship's own ability list rather than the templates, so it returns the values a
	/// ship actually uses, such as pc06's petPowerBooster with base 100. pcId must be in pcDetails:
	/// if it is not, GetPcDetailWithId returns null and reading pcAbilityDetails from it throws.
	/// </summary>
	public PcAbilitiesDetail GetPcAbilitiesDetailForPcWithId(IDPlayer pcId,PcPlayerControler.IDAbilityUpgrade id)
	{
		List<PcAbilitiesDetail> currentPcAblities=GetPcDetailWithId(pcId).pcAbilityDetails;
		
		foreach(PcAbilitiesDetail pad in currentPcAblities)
		{
			if(pad.id==id)
			{return pad;}
		}	
		
		Debug.LogWarning("Can't find PcAbilitiesDetail with Id:"+id);
		return null;
	}
	
	
	
	/// <summary>
	/// Fixed mapping from ship id to the five ability ids it can upgrade; each ship has exactly
	/// five. The order of each array becomes the order of that ship's ability list in InitPcDetail.
	/// Every call builds a new array.
	/// </summary>
	public  PcPlayerControler.IDAbilityUpgrade[] GetUpgradableAbilitiesForPc(IDPlayer pcId)
	{
		switch (pcId) 
		{
		// dualGunBooster appears in the sets of all ships except pc03.
		case IDPlayer.pc00:
			PcPlayerControler.IDAbilityUpgrade[] ablities=
				new  PcPlayerControler.IDAbilityUpgrade[]{
					PcPlayerControler.IDAbilityUpgrade.dualGunBooster,
					PcPlayerControler.IDAbilityUpgrade.powerShotBooster,
					PcPlayerControler.IDAbilityUpgrade.hyperDashBooster,
					PcPlayerControler.IDAbilityUpgrade.magnetBooster,
					PcPlayerControler.IDAbilityUpgrade.petPowerBooster
				};
			return ablities;
		
			
		case IDPlayer.pc01:
			PcPlayerControler.IDAbilityUpgrade[] ablities2=
				new  PcPlayerControler.IDAbilityUpgrade[]{
				PcPlayerControler.IDAbilityUpgrade.dualGunBooster,
				PcPlayerControler.IDAbilityUpgrade.criticalBooster,
				PcPlayerControler.IDAbilityUpgrade.doubleScoreBooster,
				PcPlayerControler.IDAbilityUpgrade.finalDashBooster,
				PcPlayerControler.IDAbilityUpgrade.slowBooster
				
			};
			return ablities2;
			
		case IDPlayer.pc02:
			PcPlayerControler.IDAbilityUpgrade[] ablities3=
				new  PcPlayerControler.IDAbilityUpgrade[]{
				PcPlayerControler.IDAbilityUpgrade.dualGunBooster,
				PcPlayerControler.IDAbilityUpgrade.criticalBooster,
				PcPlayerControler.IDAbilityUpgrade.doubleScoreBooster,
				PcPlayerControler.IDAbilityUpgrade.powerShotBooster,
				PcPlayerControler.IDAbilityUpgrade.magnetBooster
				
			};
			return ablities3;
			
			
		case IDPlayer.pc03:
			PcPlayerControler.IDAbilityUpgrade[] ablities4=
				new  PcPlayerControler.IDAbilityUpgrade[]{
				PcPlayerControler.IDAbilityUpgrade.hyperDashBooster,
				PcPlayerControler.IDAbilityUpgrade.finalDashBooster,
				PcPlayerControler.IDAbilityUpgrade.jewelDropBooster,
				PcPlayerControler.IDAbilityUpgrade.powerShotBooster,
				PcPlayerControler.IDAbilityUpgrade.magnetBooster
				
			};
			return ablities4;
			
		case IDPlayer.pc04:
			PcPlayerControler.IDAbilityUpgrade[] ablities5=
				new  PcPlayerControler.IDAbilityUpgrade[]{
				PcPlayerControler.IDAbilityUpgrade.criticalBooster,
				PcPlayerControler.IDAbilityUpgrade.finalDashBooster,
				PcPlayerControler.IDAbilityUpgrade.petPowerBooster,
				PcPlayerControler.IDAbilityUpgrade.dualGunBooster,
				PcPlayerControler.IDAbilityUpgrade.doubleScoreBooster
			};
			return ablities5;
			
		case IDPlayer.pc05:
			PcPlayerControler.IDAbilityUpgrade[] ablities6=
				new  PcPlayerControler.IDAbilityUpgrade[]{
				PcPlayerControler.IDAbilityUpgrade.powerShotInventoryBooster,
				PcPlayerControler.IDAbilityUpgrade.powerShotBooster,
				PcPlayerControler.IDAbilityUpgrade.magnetBooster,
				PcPlayerControler.IDAbilityUpgrade.dualGunBooster,
				PcPlayerControler.IDAbilityUpgrade.doubleScoreBooster
				
			};
			return ablities6;
			
			
		// pc06 is the only ship that lists the spirit abilities.
		case IDPlayer.pc06:
			PcPlayerControler.IDAbilityUpgrade[] ablitiesX=
				new  PcPlayerControler.IDAbilityUpgrade[]{
				PcPlayerControler.IDAbilityUpgrade.spiritLifeBooster,
				PcPlayerControler.IDAbilityUpgrade.spiritPowerBooster,
				PcPlayerControler.IDAbilityUpgrade.dualGunBooster,
				PcPlayerControler.IDAbilityUpgrade.powerShotBooster,
				PcPlayerControler.IDAbilityUpgrade.petPowerBooster
			};
			return ablitiesX;
			
			
		default:
			// An id outside pc00 to pc06 gets an empty array, so a ship built with such an id
			// would get no abilities and no lookup failure.
			return new PcPlayerControler.IDAbilityUpgrade[0];
		
		}
	}
	
	
	/// <summary>
	/// Builds the nine consumable items. Prices are strings from "100" to "1500". The id links each
	/// entry to ConsumableItemInfo; the names and descriptions are display text only.
	/// </summary>
	public void InitConsumableItemDetail()
	{
		consumableItemDetails=new List<ConsumableItemDetail>();
		ConsumableItemDetail temp;
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.powerShot;
		temp.name="Power Shot";
		temp.description="Perform a very strong attack";
		temp.price="300";
		consumableItemDetails.Add(temp);
	
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.superHyperDash;
		// The display name here is a distance, while the id is superHyperDash; lookups go by id,
		// so changing this text does not affect matching.
		temp.name="3000m";
		temp.description="Can run 3000m at begin";
		temp.price="1500";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.finalDash;
		temp.name="Final Dash";
		temp.description="Continue shooting short time after death";
		temp.price="1000";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.x2ExpToPet;
		temp.name="2x Pet EXP";
		temp.description="Your drones obtain double exp in next flight";
		temp.price="100";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.slowWave;
		temp.name="Slow";
		temp.description="Enemy will be slowed";
		temp.price="1200";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.x2ItemDropRate;
		temp.name="Double Drop";
		temp.description="Double drop rate of power-up items";
		temp.price="500";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.x2HighCoinsDropRate;
		temp.name="Double Crystal";
		temp.description="Double drop rate of big minerals";
		temp.price="500";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.doubleGold;
		temp.name="Double Mineral";
		temp.description="You will gain double Mineral in next flight";
		temp.price="500";
		consumableItemDetails.Add(temp);
		
		temp=new ConsumableItemDetail();
		temp.id=ConsumableItemInfo.ConsumableItemID.randomEffect;
		temp.name="Random Effect";
		temp.description="Get a random effect in next flight";
		temp.price="500";
		consumableItemDetails.Add(temp);

	}
	
	/// <summary>
	/// Returns the first consumable whose id matches. On no match it logs a warning and returns
	/// null.
	/// </summary>
	public ConsumableItemDetail GetConsumableItemDetailWithId(ConsumableItemInfo.ConsumableItemID id)
	{
		foreach(ConsumableItemDetail ad in consumableItemDetails)
		{
			if(ad.id==id)
			{return ad;}
		}	
		
		Debug.LogWarning("Can't find ConsumableItemDetail with Id:"+id);
		return null;
	}
	
	
	
	//Pet
	public void InitPetDetail()
	{
		// Builds the 41 pet entries, pet000 through pet040. Each entry sets a shot type, a rarity
		// type and an element, and InitBulletShotTypeDetail, InitSpeciesDetail and
		// InitBulletElementDetail each hold a display entry for every value used here. After the
		// pets, the same method builds the two egg lists and the experience curve.
		petDetails=new List<PetDetail>();
		PetDetail temp;
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet000;
		temp.name="Lipan";
		temp.bulletShotType=BulletShotType.normal;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		// Descriptions are free text: pet000 through pet008 say "Very Weak" and the rest say "Very
		// Strong". Nothing in this class derives stats from them.
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet001;
		temp.name="Mantis";
		temp.bulletShotType=BulletShotType.normal;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.fire;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet002;
		temp.name="Guardian";
		temp.bulletShotType=BulletShotType.normal;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.ice;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet003;
		temp.name="Nostromo";
		temp.bulletShotType=BulletShotType.normal;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.lightning;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet004;
		temp.name="Quimar";
		temp.bulletShotType=BulletShotType.normal;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.dark;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet005;
		temp.name="Amel";
		temp.bulletShotType=BulletShotType.normal;
		temp.type=TypeOfPet.rare;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet006;
		temp.name="Krunk";
		temp.bulletShotType=BulletShotType.laser;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet007;
		temp.name="Cyber";
		temp.bulletShotType=BulletShotType.laser;
		temp.type=TypeOfPet.rare;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet008;
		temp.name="Codarra";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Weak";
		petDetails.Add(temp);
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet009;
		temp.name="Entecho";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.fire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet010;
		temp.name="Schiebel";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.ice;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet011;
		temp.name="Sonacom";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.lightning;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet012;
		temp.name="Pelican";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.dark;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet013;
		temp.name="Berkut";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.fire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet014;
		temp.name="Arara";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet015;
		temp.name="Azimute";
		temp.bulletShotType=BulletShotType.explosion;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.fire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		

		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet016;
		temp.name="Carcara";
		temp.bulletShotType=BulletShotType.pursue;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet017;
		temp.name="Dumont";
		temp.bulletShotType=BulletShotType.pursue;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.fire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet018;
		temp.name="Echar";
		temp.bulletShotType=BulletShotType.pursue;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.ice;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet019;
		temp.name="Eletron";
		temp.bulletShotType=BulletShotType.pursue;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.lightning;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet020;
		temp.name="Avibras";
		temp.bulletShotType=BulletShotType.pursue;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.dark;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet021;
		temp.name="Gyro";
		temp.bulletShotType=BulletShotType.penetration;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet022;
		temp.name="Harpia";
		temp.bulletShotType=BulletShotType.penetration;
		temp.type=TypeOfPet.rare;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet023;
		temp.name="Hornet";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		// The combined elements (darkfire, electricFire, darkWater, electricWater) are used only
		// by legendary doubleBullet pets: pet023 to pet026 and pet037 to pet040.
		temp.bulletElement=BulletElement.darkfire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet024;
		temp.name="Jabiru";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.electricFire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet025;
		temp.name="Aeromot";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.darkWater;
		temp.description="Very Strong";
		petDetails.Add(temp);

		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet026;
		temp.name="Nauru";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.electricWater;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet027;
		temp.name="Proton";
		temp.bulletShotType=BulletShotType.freeze;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.ice;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet028;
		temp.name="Tiriba";
		temp.bulletShotType=BulletShotType.freeze;
		temp.type=TypeOfPet.rare;
		temp.bulletElement=BulletElement.ice;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet029;
		temp.name="Aeryon";
		temp.bulletShotType=BulletShotType.item;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet030;
		temp.name="Canadair";
		temp.bulletShotType=BulletShotType.copy;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet031;
		temp.name="Lancaster";
		temp.bulletShotType=BulletShotType.copy;
		temp.type=TypeOfPet.rare;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet032;
		temp.name="Prioria";
		temp.bulletShotType=BulletShotType.shield;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet033;
		temp.name="Sirol";
		temp.bulletShotType=BulletShotType.learnerDualGun;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet034;
		temp.name="Lascar";
		temp.bulletShotType=BulletShotType.learnerDoubleScore;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet035;
		temp.name="Iris";
		temp.bulletShotType=BulletShotType.learnerMagnetic;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet036;
		temp.name="Araknos";
		temp.bulletShotType=BulletShotType.learnerHyperDash;
		temp.type=TypeOfPet.common;
		temp.bulletElement=BulletElement.normal;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet037;
		temp.name="Sojka";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.electricWater;
		temp.description="Very Strong";
		petDetails.Add(temp);

		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet038;
		temp.name="Primoco";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.darkfire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet039;
		temp.name="Xyris";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.darkWater;
		temp.description="Very Strong";
		petDetails.Add(temp);

		temp=new PetDetail();
		temp.nameOfPet=NameOfPet.pet040;
		temp.name="Yarara";
		temp.bulletShotType=BulletShotType.doubleBullet;
		temp.type=TypeOfPet.legendary;
		temp.bulletElement=BulletElement.electricFire;
		temp.description="Very Strong";
		petDetails.Add(temp);
		
		
		normalEggPetsList=new List<PetRandomWeight>();
		
		// Draw groups for the eggs, listed by hand: 11 in commons, 20 in uncommons and 10 in
		// rares, which together cover each of the 41 pets exactly once. Membership does not read
		// each pet's type field; for example, pet014 is typed legendary above but sits in commons.
		NameOfPet[] commons=
			new NameOfPet[]{
				NameOfPet.pet001,NameOfPet.pet003,NameOfPet.pet005,
				NameOfPet.pet007,NameOfPet.pet014,NameOfPet.pet022,
				NameOfPet.pet031,NameOfPet.pet033,NameOfPet.pet034,
				NameOfPet.pet035,NameOfPet.pet036
			};
		NameOfPet[] uncommons=
			new NameOfPet[]{
				NameOfPet.pet000,NameOfPet.pet002,NameOfPet.pet004,
				NameOfPet.pet006,NameOfPet.pet008,NameOfPet.pet009,
				NameOfPet.pet010,NameOfPet.pet011,NameOfPet.pet012,
				NameOfPet.pet016,NameOfPet.pet017,NameOfPet.pet018,
				NameOfPet.pet019,NameOfPet.pet020,NameOfPet.pet021,
				NameOfPet.pet027,NameOfPet.pet028,NameOfPet.pet029,
				NameOfPet.pet030,NameOfPet.pet032
			};
		NameOfPet[] rares=
			new NameOfPet[]{
				NameOfPet.pet013,NameOfPet.pet015,NameOfPet.pet023,
				NameOfPet.pet024,NameOfPet.pet025,NameOfPet.pet026,
				NameOfPet.pet037,NameOfPet.pet038,NameOfPet.pet039,
				NameOfPet.pet040
			};



		// The normal egg draws from uncommons plus commons, which is 31 pets, so the pets in rares
		// are never in it.
		normalEggPetsList=new List<PetRandomWeight>();
		
		List<NameOfPet> tempNpList=new List<NameOfPet>();
		tempNpList.AddRange(uncommons);
		tempNpList.AddRange(commons);
		// List.Sort on an enum compares the underlying values, so the draw list follows id order
		// instead of group order, and how the groups are written out above does not change the
		// result.
		tempNpList.Sort();
		for(int i=0;i<tempNpList.Count;i++)
		{
			PetRandomWeight prw;
			prw=new PetRandomWeight();
			prw.nameOfPet=tempNpList[i];
			// All weights are 1, so no pet is weighted above another in either egg.
			prw.weight=1;
			normalEggPetsList.Add(prw);
		}
		
		
		
		
		// The special egg draws from rares plus commons, which is 21 pets, and leaves out every
		// pet in uncommons. The 11 pets in commons can come from either egg.
		specialEggPetList=new List<PetRandomWeight>();
		
		List<NameOfPet> tempSpNpList=new List<NameOfPet>();
		tempSpNpList.AddRange(rares);
		tempSpNpList.AddRange(commons);
		tempSpNpList.Sort();
		
		for(int i=0;i<tempSpNpList.Count;i++)
		{
			PetRandomWeight prw;
			prw=new PetRandomWeight();
			prw.nameOfPet=tempSpNpList[i];
			prw.weight=1;
			specialEggPetList.Add(prw);
		}

		
		
				/*PART     LEVELUP      */
		
		
		
		int[] expNeeded=new int[]
			{
			
			1000,
			2000,
			4000,
			7000,
			11000,
			16000,
			22000,
			29000,
			37000,
			46000,
			};
		
		
		
		// Cumulative totals whose per-level cost grows by 1000 each level: 1000, then 1000 more to
		// 2000, 2000 more to 4000, 3000 more to 7000, and so on up to 9000 more to 46000. The 10
		// values make level 10 the highest level that the lookups below can answer.
		petExpPerLevel=new List<int>();
		

		// AddRange copies the array's values, so the list holds its own ten entries.
		petExpPerLevel.AddRange(expNeeded);
		
	}
	
	/// <summary>
	/// Matches on nameOfPet with Equals, which gives the same result for enum values as ==. On no
	/// match it logs a warning and returns null.
	/// </summary>
	public PetDetail GetPetDetailWithId(NameOfPet id)
	{
		
		foreach(PetDetail pd in petDetails)
		{
			if(pd.nameOfPet.Equals(id))
			{return pd;}
		}	
		
		Debug.LogWarning("Can't find Drone with Id:"+id);
		return null;
	}
	
	
	/// <summary>
	/// Returns the total experience at which the given level ends; level 0 returns 0. For level 3
	/// it returns petExpPerLevel[2], which is 4000. A level must be between 0 and 10, because the
	/// List indexer throws for any other value.
	/// </summary>
	public long GetExpForLevel(int level)
	{
		if(level==0)
		{return 0;}
		return petExpPerLevel[level-1];
	}
	
	/// <summary>
	/// Experience span of one level, found as the end of this level minus the end of the previous
	/// one. For level 3 that is 4000 − 2000 = 2000, and for level 1 it is 1000 − 0 = 1000. The
	/// level must be between 1 and 10, since level 0 would ask GetExpForLevel for level −1.
	/// </summary>
	public long GetExpNeededForLevel(int level)
	{
		long expNeed1=GetExpForLevel(level-1);
		long expNeed2=GetExpForLevel(level);
		return expNeed2-expNeed1;
	}
	
	/// <summary>
	/// Experience gained within the current level, found by subtracting the total at which the
	/// previous level ended. With level 3 and currentExp 3500 it returns 3500 − 2000 = 1500, which
	/// pairs with GetExpNeededForLevel(3) = 2000 to give progress of 1500 out of 2000. The level
	/// must be between 1 and 10; a currentExp below that total gives a negative result.
	/// </summary>
	public long GetExpEarnedOnLevel(int level,long currentExp)
	{
		long expEarn=GetExpForLevel(level-1);
		return currentExp-expEarn;
	}
	
	
	
	
	/// <summary>
	/// Builds the display name and description for each of the 15 shot types, including none and
	/// the four learner types. These are text only; shot behaviour is not defined here.
	/// </summary>
	public void InitBulletShotTypeDetail()
	{
		bulletShotTypeDetails=new List<BulletShotTypeDetail>();
		BulletShotTypeDetail bsType; 
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.normal;
		bsType.name="Rapid Fire";
		bsType.description="Drone can shot very fast";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.pursue;
		// The spelling in this display name is what players see; lookups match on type, so the
		// text can change without affecting them.
		bsType.name="Homming";
		bsType.description="Bullet will follow the enemies";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.explosion;
		bsType.name="Explosion";
		bsType.description="Deal damage to enemies in a big area";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.doubleBullet;
		bsType.name="Double Shooter";
		bsType.description="Shoot with 2 guns";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.laser;
		bsType.name="Laser Strike";
		bsType.description="Create lightning strike with huge damage";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.penetration;
		bsType.name="Penetration";
		bsType.description="Bullet penetrates all enemies in front of it";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.freeze;
		bsType.name="Freezing";
		bsType.description="Freeze and slow enemies in a small area";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.none;
		bsType.name="No shooter";
		bsType.description="Drone can not shoot";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.item;
		bsType.name="Item Creator";
		bsType.description="Throw mineral and power-up items in front of it";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.copy;
		bsType.name="Copy Element";
		bsType.description="Drone has the same element with character";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.shield;
		bsType.name="Guardian Shield";
		bsType.description="Create shield to protect character from harm";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.learnerDualGun;
		bsType.name="Dual Gun Booster";
		bsType.description="Increase Dual Gun time";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.learnerDoubleScore;
		bsType.name="Double Score Booster";
		bsType.description="Increase Double Score time";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.learnerMagnetic;
		bsType.name="Magnetic Booster";
		bsType.description="Increase Magnetic time";
		bulletShotTypeDetails.Add(bsType);
		
		bsType=new BulletShotTypeDetail();
		bsType.type=BulletShotType.learnerHyperDash;
		bsType.name="Hyper Dash Booster";
		bsType.description="Increase Hyper Dash time";
		bulletShotTypeDetails.Add(bsType);
	}
	
	/// <summary>
	/// Returns the first shot type detail whose type matches. On no match it logs a warning and
	/// returns null.
	/// </summary>
	public BulletShotTypeDetail GetBulletShotTypeWithId(BulletShotType id)
	{
		
		foreach(BulletShotTypeDetail bsd in bulletShotTypeDetails)
		{
			if(bsd.type.Equals(id))
			{return bsd;}
		}	
		
		Debug.LogWarning("Can't find BulletShotType with Id:"+id);
		return null;
	}
	
	
	
	
	
	/// <summary>
	/// Builds display text for the nine elements. The display names differ from the enum names
	/// (normal is "Neutral", ice is "Water", lightning is "Electricity"), so a lookup must use the
	/// enum value, not the shown name.
	/// </summary>
	public void InitBulletElementDetail()
	{
		bulletElementDetails=new List<BulletElementDetail>();
		
		BulletElementDetail beType;
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.normal;
		beType.name="Neutral";
		// The damage percentages in these descriptions are display text only; this class performs
		// no damage calculation.
		beType.description="No elemental. 100% DMG to all enemies";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.ice;
		beType.name="Water";
		beType.description="200% DMG to Fire. 150% DMG to Steel";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.fire;
		beType.name="Fire";
		beType.description="200% DMG to Water. 150% DMG to neutral";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.lightning;
		beType.name="Electricity";
		beType.description="300% DMG to Steel";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.dark;
		beType.name="Darkness";
		beType.description="150% DMG to all enemies";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.darkfire;
		beType.name="Darkness and Fire";
		beType.description="1 dark bullet and 1 fire bullet";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.electricFire;
		beType.name="Electric and Fire";
		beType.description="1 laser strike and 1 fire bullet";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.darkWater;
		beType.name="Dark and Water";
		beType.description="1 dark bullet and 1 water bullet";
		bulletElementDetails.Add(beType);
		
		beType=new BulletElementDetail();
		beType.type=BulletElement.electricWater;
		beType.name="Electric and Water";
		beType.description="1 laser strike and 1 water bullet";
		bulletElementDetails.Add(beType);
	}
	
	
	/// <summary>
	/// Returns the first element detail whose type matches. On no match it logs a warning and
	/// returns null.
	/// </summary>
	public BulletElementDetail GetBulletElementWithId(BulletElement id)
	{
		
		foreach(BulletElementDetail bed in bulletElementDetails)
		{
			if(bed.type.Equals(id))
			{return bed;}
		}	
		
		Debug.LogWarning("Can't find Bullet Element with Id:"+id);
		return null;
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Builds the 24 special skills. The four element-changing skills leave minBonus and maxBonus
	/// unset here, and every other skill sets a range. Fractional bounds such as 0.25 mean the
	/// bonus fields are floating point.
	/// </summary>
	public void InitSpecialSkillDetail()
	{
		specialSkillDetails=new  List<SpecialSkillDetail>();
		SpecialSkillDetail ssType;
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.applyDarkElement;
		ssType.name="Dark Attribute";
		ssType.description="Change to Dark Attribute";
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.applyLightningElement;
		ssType.name="Lightning Attribute";
		ssType.description="Change to Lightning Attribute";
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.applyFireElement;
		ssType.name="Fire Attribute";
		ssType.description="Change to Fire Attribute";
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.applyIceElement;
		ssType.name="Ice Attribute";
		ssType.description="Change to Ice Attribute";
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increaseAttack;
		ssType.name="Attack Force";
		ssType.description="Increase Drone Strength";
		// minBonus and maxBonus give the range of a skill's bonus. How a value is picked from the
		// range is decided by the code that reads these fields, not here.
		ssType.minBonus=5;
		ssType.maxBonus=18;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increaseCritical;
		ssType.name="Critical Booster";
		ssType.description="Increase Drone Critical rate";
		ssType.minBonus=1;
		ssType.maxBonus=3;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increaseTimeUseMagnet;
		ssType.name="Magnet";
		ssType.description="Increase Magnetic time";
		ssType.minBonus=1;
		ssType.maxBonus=5;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increaseTimeUseDoubleScore;
		ssType.name="Double Score";
		ssType.description="Increase Double Score time";
		ssType.minBonus=1;
		ssType.maxBonus=5;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increaseTimeUseDualShot;
		ssType.name="Dual Shot";
		ssType.description="Increase Dual Shot time";
		ssType.minBonus=1;
		ssType.maxBonus=5;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increaseTimeUsePowerShot;
		ssType.name="Power Shot";
		ssType.description="Increase Power Shot time";
		// The only range here with a fractional lower bound: 0.25 to 2.
		ssType.minBonus=0.25f;
		ssType.maxBonus=2;
		specialSkillDetails.Add(ssType);
		
		
		//AddSpecial Skill
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increasePercentDamageToPlayer;
		ssType.name="Character's Attack Force";
		ssType.description="Increase Character's strength";
		ssType.minBonus=5;
		ssType.maxBonus=18;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.increasePercentCriticalToPlayer;
		ssType.name="Character's Critical Attack";
		ssType.description="Increase Character Critical rate";
		ssType.minBonus=5;
		ssType.maxBonus=18;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.percentScoreBonus;
		ssType.name="Score";
		ssType.description="Increase final hunting points";
		ssType.minBonus=5;
		ssType.maxBonus=15;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.percentGoldBonus;
		ssType.name="Mineral";
		ssType.description="Increase final collected Mineral";
		ssType.minBonus=3;
		ssType.maxBonus=13;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		// The seven fan skills, one for each ship from pc00 to pc06, have a fixed bonus because
		// minBonus and maxBonus are both 20.
		ssType.type=SpecialSkillType.fanOfPc00;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc00";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.fanOfPc01;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc01";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.fanOfPc02;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc02";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.fanOfPc03;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc03";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.fanOfPc04;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc04";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.fanOfPc05;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc05";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.fanOfPc06;
		ssType.name="Fan";
		ssType.description="Increase strength when flying with pc06";
		ssType.minBonus=20;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		

		ssType=new SpecialSkillDetail();
		// Both bounds are 0, so this skill's entry carries no bonus value.
		ssType.type=SpecialSkillType.insomnia;
		ssType.name="Insommia";
		ssType.description="Doesn't feel sleepy in any situation";
		ssType.minBonus=0;
		ssType.maxBonus=0;
		specialSkillDetails.Add(ssType);
		

		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.shieldDestruction;
		ssType.name="Shield Destruction";
		ssType.description="When fighting with monster which has shield, damage will increase";
		ssType.minBonus=1;
		ssType.maxBonus=3;
		specialSkillDetails.Add(ssType);
		

		ssType=new SpecialSkillDetail();
		ssType.type=SpecialSkillType.throwItems;
		ssType.name="Production";
		ssType.description="Create item when flying";
		ssType.minBonus=10;
		ssType.maxBonus=20;
		specialSkillDetails.Add(ssType);
		
		
	}
	
	/// <summary>
	/// Returns the first special skill whose type matches. On no match it logs a warning and
	/// returns null.
	/// </summary>
	public SpecialSkillDetail GetSpecialSkillDetailWithId(SpecialSkillType id)
	{
		
		foreach(SpecialSkillDetail ssd in specialSkillDetails)
		{
			if(ssd.type.Equals(id))
			{return ssd;}
		}	
		
		Debug.LogWarning("Can't find Special Skill with Id:"+id);
		return null;
	}
	
	
	
	
	/// <summary>
	/// Builds display text for the three pet rarity types. The rare type is shown as "Special", so
	/// the displayed name differs from the enum name.
	/// </summary>
	public void InitSpeciesDetail()
	{
		speciesDetails=new  List<SpeciesDetail>();
		SpeciesDetail sType;
		
		sType=new SpeciesDetail();
		sType.type=TypeOfPet.common;
		sType.name="Common";
		sType.description="Common Drone";
		speciesDetails.Add(sType);
		
		sType=new SpeciesDetail();
		sType.type=TypeOfPet.rare;
		sType.name="Special";
		sType.description="Rare Drone";
		speciesDetails.Add(sType);
		
		sType=new SpeciesDetail();
		sType.type=TypeOfPet.legendary;
		sType.name="Legendary";
		sType.description="Legendary Drone";
		speciesDetails.Add(sType);
	}
	
	/// <summary>
	/// Returns the first species detail whose type matches. On no match it logs a warning and
	/// returns null.
	/// </summary>
	public SpeciesDetail GetSpeciesDetailWithId(TypeOfPet id)
	{
		
		foreach(SpeciesDetail sd in speciesDetails)
		{
			if(sd.type.Equals(id))
			{return sd;}
		}	
		
		Debug.LogWarning("Can't find Species with Id:"+id);
		return null;
	}
	
	
	
	/// <summary>
	/// Builds the 26 achievements. Each one gets a new reward list with a single gold reward, a
	/// string id from "0" to "25" in order, a category of games or growth, a title, a description,
	/// a reward text, a number taken from 10, 20, 30, 40 or 50, and a value type with a target
	/// count.
	/// </summary>
	public void InitAchievementDetailInfo()
	{
		
		listAchievementDetailInfo=new List<AchievementDetailInfo>();

		AchievementDetailInfo achDetail=null;	
		List<AchievementRewardInfo> listReward=null;
		

		// A new list is created for every achievement, so no two achievements share a reward list.
		listReward=new List<AchievementRewardInfo>();
		// The gold amount here and the reward text passed to the constructor below are separate
		// values. When the reward changes, both must be changed together, for example 1000 and
		// "+1000 Mineral".
		AchievementRewardInfo arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,1000);
		listReward.Add(arInfo);
		// The first argument is the achievement's string id; the ids follow the order in which
		// entries are added. The third argument is string.Empty for every achievement in this
		// method.
		achDetail=new AchievementDetailInfo("0",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
											"Patient Pacifist",
											"First time letting the first boss pass by",
											"+1000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                             	AchievementValueInfo.AchivementValueType.cantKillFirstBoss,1),
		                                    listReward);
		
		
		// Entries are added in id order, so for this table an achievement's position in the list
		// equals its numeric id.
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,1000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("1",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Necessary things in the sky",
		                                    "Collect total 1000 items",
		                                    "+1000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.collectPowerUp,1000),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);

		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,3000);
		listReward.Add(arInfo);
		// timePlayGame is used again with targets of 10, 100 and 500, so each repeated value type
		// forms a tier series; other series are get20xKilling with 10 and 50, killWholeRow with
		// 1000 and 5000, and levelOfBullet with 5, 14 and 50.
		achDetail=new AchievementDetailInfo("2",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Welcome to the game",
		                                    "Play game 3 times",
		                                    "+3000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.timePlayGame,3),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		

		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,1000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("3",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Meteoroid Blaster",
		                                    "Destroy the first meteoroid",
		                                    "+1000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.destroyMeteor,1),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,1000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("4",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Brick Busting",
		                                    "Whole Row Killed 1000 times",
		                                    "+1000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.killWholeRow,1000),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,1000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("5",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Risk Taker 10",
		                                    "Get 20X killing bonus 10 times",
		                                    "+1000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.get20xKilling,10),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);

		


		
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,1000);
		listReward.Add(arInfo);
		// Achievements "6", "14", "20" and "23" use the growth category; all the others use games.
		achDetail=new AchievementDetailInfo("6",AchievementDetailInfo.AchievementDetailType.growth,
		                                    string.Empty,
		                                    "One step more forward",
		                                    "First time upgrade to level 5 bullet",
		                                    "+1000 Mineral",
		                                    10,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.levelOfBullet,5),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
		
		

		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("7",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "I'll show you the power of money",
		                                    "PowerShot used 100 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.usePowerShot,100),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("8",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Quick to joggers necessarily bad",
		                                    "Slow used 10 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useSlow,10),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("9",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Report ran straight ahead",
		                                    "HyperDash items acquired within the game 25 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useHyperDash,25),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("10",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Elizabeth, become unemployed",
		                                    "The magnetic item in the game obtained 25 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useMagnet,25),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("11",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Dual shot!",
		                                    "Dual Shot acquire items within a game 25 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useDualShot,25),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		

		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("12",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "The doping is questionable",
		                                    "Double Score items acquired within the game 25 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useDoubleScore,25),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
		
		
		
		

		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,6000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("13",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "The adaptation of veterans",
		                                    "Play game 10 times",
		                                    "+6000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.timePlayGame,10),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("14",AchievementDetailInfo.AchievementDetailType.growth,
		                                    string.Empty,
		                                    "Devout",
		                                    "Use the Random Effect blessing 100 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useRandomEffectItem,100),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("15",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Drug Addiction",
		                                    "Super Hyper Dash used 10 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useSuperHyperDash,10),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("16",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Wake up. Warrior woman",
		                                    "Use Final Dash 10 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.useFinalDash,10),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("17",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Transportation nice day",
		                                    "Destroy Jewel Box 10 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.killTreasureMonster,10),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("18",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Small, hard and shiny it",
		                                    "1000 acquired the jewel of the game",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.collectJewels,1000),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("19",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Scores life and matbakkun",
		                                    "Get 20X killing bonus 50 times",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.get20xKilling,50),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,2000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("20",AchievementDetailInfo.AchievementDetailType.growth,
		                                    string.Empty,
		                                    "Effort does not betray",
		                                    "Level 14 character levels achieved weapons",
		                                    "+2000 Mineral",
		                                    20,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.levelOfBullet,14),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		listReward=new List<AchievementRewardInfo>();
		// 9000 is the second largest gold reward in the table, after the 15000 for "24".
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,9000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("21",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "100th Flight",
		                                    "Games played 100 times",
		                                    "+9000 Mineral",
		                                    30,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.timePlayGame,100),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,3000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("22",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Breakout II",
		                                    "Whole Row Killed 5000 times",
		                                    "+3000 Mineral",
		                                    30,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.killWholeRow,5000),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,4000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("23",AchievementDetailInfo.AchievementDetailType.growth,
		                                    string.Empty,
		                                    "Ascend to the top",
		                                    "First time upgrade Bullet to level 50",
		                                    "+4000 Mineral",
		                                    40,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.levelOfBullet,50),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,15000);
		listReward.Add(arInfo);
		achDetail=new AchievementDetailInfo("24",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Already a Veteran",
		                                    "Games played 500 times",
		                                    "+15000 Mineral",
		                                    50,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.timePlayGame,500),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);

		listReward=new List<AchievementRewardInfo>();
		arInfo=new AchievementRewardInfo(AchievementRewardInfo.AchivementRewardType.gold,5000);
		listReward.Add(arInfo);
		// The target of 1 refers to the value type get5SSSRatingInAGame, which already carries the
		// count of five ratings in its name; the achievement completes the first time that
		// happens.
		achDetail=new AchievementDetailInfo("25",AchievementDetailInfo.AchievementDetailType.games,
		                                    string.Empty,
		                                    "Elite",
		                                    "Get 5 times in a game SSS ratings",
		                                    "+5000 Mineral",
		                                    50,
		                                    new AchievementValueInfo(
		                                    	AchievementValueInfo.AchivementValueType.get5SSSRatingInAGame,1),
		                                    listReward);
		
		
		listAchievementDetailInfo.Add(achDetail);
		
		
		
		
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Resource path that every icon method below loads. Resources.Load looks for the asset under a
	/// Resources folder and returns null if no sprite is found at that path.
	/// </summary>
	string tempIconPath="Cube";
	/// <summary>
	/// Loads through Resources.Load on each call and returns the sprite at tempIconPath. The
	/// argument does not change the result, so every ship gets the same sprite.
	/// </summary>
	public Sprite GetIconOfShip(IDPlayer id)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}

	/// <summary>
	/// Returns the same sprite as the other icon methods, whatever the pet id is.
	/// </summary>
	public Sprite GetIconOfPet(NameOfPet nameOfPet)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}

	/// <summary>
	/// Neither the ship id nor the level changes the result; the sprite always comes from
	/// tempIconPath.
	/// </summary>
	public Sprite GetIconOfBullet(IDPlayer shipId,int level)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}


	/// <summary>
	/// Returns the sprite at tempIconPath for every shot type.
	/// </summary>
	public Sprite GetIconOfBulletType(BulletShotType id)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}

	/// <summary>
	/// Returns the sprite at tempIconPath for every element.
	/// </summary>
	public Sprite GetIconOfBulletElement(BulletElement id)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}

	/// <summary>
	/// Returns the sprite at tempIconPath for every rarity type.
	/// </summary>
	public Sprite GetIconOfSpecies(TypeOfPet id)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}

	/// <summary>
	/// Returns the sprite at tempIconPath for every special skill type.
	/// </summary>
	public Sprite GetIconOfSpecialSkill(SpecialSkillType id)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}
	
	/// <summary>
	/// Returns the sprite at tempIconPath for every ability id.
	/// </summary>
	public Sprite GetIconOfPCAblities(PcPlayerControler.IDAbilityUpgrade id)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}
	
	/// <summary>
	/// Gives the same result as GetIconOfSpecialSkill for any skill type, since both load
	/// tempIconPath.
	/// </summary>
	public Sprite GetIconOfPetsSpecialSkill(SpecialSkillType type)
	{
		Sprite sprite = Resources.Load<Sprite>(tempIconPath);
		return sprite;
	}

}
