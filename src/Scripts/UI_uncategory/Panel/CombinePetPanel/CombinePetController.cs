/*
 * Lists the pets that can be combined with CombinePetManager.PetMain. DoRefresh clears the list,
 * then clones the first child of PanelPets once for each pet with the same nameOfPet. It skips the
 * main pet and the pets in the left and right slots, and gives each clone its PetInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CombinePetController : MonoBehaviour 
{
    public Action OnClosed;
	public List<GameObject> listPet;
	public Transform PanelPets;
	public Animator Anim;
	public ScrollRect PanelScroll;

	public void DoRefresh()
	{
		// Child 0 is the template and is never destroyed, and every clone is built from it.
		var itemFake = PanelPets.GetChild(0).gameObject;
		var count = 0;
		
		count = PanelPets.childCount;
		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs and every child after the template is removed.
		for (int i = 1; i < PanelPets.childCount; i++) 
		{
			Destroy(PanelPets.GetChild(i).gameObject);
		}

		var petMain = CombinePetManager.PetMain;
		var petLeft = PlayerSetting.Instance.idPetInLeft;
		var petRight = PlayerSetting.Instance.idPetInRight;
		var list = CombinePetManager.ListInfo.FindAll
		(
			pet => 
			pet.nameOfPet == petMain.nameOfPet && 
			pet.id != petMain.id &&
			pet.id != petLeft &&
			pet.id != petRight
		);

		count = list.Count;
		
		for (int i = 0; i < count; i++) 
		{
			var item = GameObject.Instantiate<GameObject>(itemFake);
			var info = list[i];
			
			item.transform.SetParent(PanelPets, false);
			// Activated explicitly, so the clone shows whatever the template's active state is.
			item.SetActive(true);
			item.GetComponent<CombinePetItemController>().SetValues(info);
		}

		// Scrolls back to the left edge for the new list.
		PanelScroll.horizontalNormalizedPosition = 0;
	}
	
	public void OnClickClose()
	{
		// Starts the Hide animation, then notifies OnClosed if it is set.
		Anim.SetTrigger("Hide");
        if (OnClosed != null)
            OnClosed();
	}

	public void OnClickButtonSkillList() 
	{
		PetSkillsManager.DoShow();
	}
}
