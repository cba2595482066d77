/*
 * Provides static access to the fuse list panel through BaseManager and keeps the main pet and the
 * candidate list on the single Instance. FusePetController reads them from there. DoShow stores
 * both, rebuilds the controller's list while it is inactive, reactivates it and logs the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class FusePetManager : BaseManager<FusePetManager,FusePetController> 
{
	private PetInfo petMain;
	private List<PetInfo> listInfo;

	protected override string GetPrefabPath ()
	{
		return "FusePet/PanelFuse";
	}


	protected override Transform GetParent(){
		return GameObject.Find ("Canvas").transform;
	}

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

	public static FusePetController DoShow (PetInfo petInfo, List<PetInfo> listInfo)
	{
		// Both values must be stored before DoRefresh, which reads them through the static
		// properties.
		PetMain = petInfo;
		ListInfo = listInfo;
		Controller.gameObject.SetActive (false);
		Controller.DoRefresh ();
		Controller.gameObject.SetActive (true);

        GoogleAnalyticsV3.getInstance().LogScreen("FuseDrone");
		return Controller;
	}
}
