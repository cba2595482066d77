/*
 * Builds the scrollable list of pets that can be fused with FusePetManager.PetMain. DoRefresh
 * keeps child 0 of PanelPets as a template and removes the other children. It filters
 * FusePetManager.ListInfo and adds one activated copy of the template per match, each given its
 * PetInfo. Closing triggers Hide and then invokes OnClosed if it is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class FusePetController : MonoBehaviour
{
	public Action OnClosed;
	public DataPetList dataPetList;
	public Transform PanelPets;
	public Animator Anim;
	public ScrollRect PanelScroll;


	public List<PetControler> listPet {
		get { return dataPetList.listPetController; }
	}

	public void DoRefresh ()
	{

		GameObject prefab = PanelPets.GetChild (0).gameObject;

		int count = 0;
		count = PanelPets.childCount;

		// Starting at 1 keeps the template, and because Destroy is deferred until the end of the
		// frame, childCount does not shrink during this loop.
		for (int i = 1; i < PanelPets.childCount; i++) {
			Destroy (PanelPets.GetChild (i).gameObject);
		}

		PetInfo petMain = FusePetManager.PetMain;
		string idPetLeft = PlayerSetting.Instance.idPetInLeft;
		string idPetRight = PlayerSetting.Instance.idPetInRight;
		// For example, if the main pet has level 2 and id a, then b at level 2 is kept. c at level
		// 2 is dropped if it sits in the left or right slot, and d at level 3 is dropped.
		List<PetInfo> listPetAvailable = FusePetManager.ListInfo
			.FindAll ((PetInfo pet) => {
                return pet.level == petMain.level 
                    && petMain.id != pet.id
                    && pet.id != idPetLeft
                    && pet.id != idPetRight;
		});

		count = listPetAvailable.Count;

		for (int i = 0; i < count; i++) {
			GameObject go = Instantiate (prefab);
			PetInfo info = listPetAvailable [i];
			go.transform.SetParent (PanelPets, false);
			go.SetActive (true);
			go.GetComponent<FusePetItemController> ().SetValues (info);
		}

		// Resets the scroll to its left edge after rebuilding.
		PanelScroll.horizontalNormalizedPosition = 0;
	}


	public void OnClickClose ()
	{
		Anim.SetTrigger ("Hide");
		if (OnClosed != null) {
			OnClosed();
		}
	}
}
