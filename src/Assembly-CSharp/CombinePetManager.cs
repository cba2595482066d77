/*
 * Static entry point to the combine panel built from CombinePet/PanelCombine. DoShow stores the
 * main pet and the candidate list on the singleton, refreshes the controller while it is inactive,
 * activates it, logs the screen view, and returns the controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombinePetManager : BaseManager<CombinePetManager, CombinePetController>
{
	#region Member
	private PetInfo petMain;
	private List<PetInfo> listInfo;
	#endregion

	#region Inherited function
	protected override string GetPrefabPath ()
	{
		return "CombinePet/PanelCombine";
	}

	protected override Transform GetParent ()
	{
		return GameObject.Find ("Canvas").transform;
	}
	#endregion

	#region Property
	public static PetInfo PetMain {
		get {
			return Instance.petMain;
		}
		set {
			Instance.petMain = value;
		}
	}

	public static List<PetInfo> ListInfo {
		get {
			return Instance.listInfo;
		}
		set {
			Instance.listInfo = value;
		}
	}
	#endregion

	#region Public function
	public static CombinePetController DoShow(PetInfo petInfo, List<PetInfo> listInfo){
		PetMain = petInfo;
		ListInfo = listInfo;
		// The controller stays inactive while DoRefresh fills it in and is activated only
		// afterwards.
		Controller.gameObject.SetActive (false);
		Controller.DoRefresh ();
		Controller.gameObject.SetActive (true);
		GoogleAnalyticsV3.getInstance().LogScreen("CombineDrone");
		return Controller;
	}
	#endregion
}
