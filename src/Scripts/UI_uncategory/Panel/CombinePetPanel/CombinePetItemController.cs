/*
 * One pet entry in the combine list. SetValues stores the PetInfo and builds an image under
 * ImageHolder from the first prefab in dataPetList whose nameOfPet matches. A click runs the
 * confirm flow, then rebuilds the whole list through CombinePetManager.Controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CombinePetItemController : MonoBehaviour 
{
	public Transform ImageHolder;

	public DataPetList dataPetList;
	public PetInfo Info;

	public void SetValues(PetInfo info)
	{
		Info = info;
        DoRefresh();
	}

    void DoRefresh()
    {
        var itemFake = GetPrefab();
        // Each call adds another image object, named after the pet id.
        var go = new GameObject("ImageDrone" + Info.id);

        go.transform.SetParent(ImageHolder, false);
        go.CopyAsImage(itemFake.transform);
        go.transform.localPosition = Vector3.zero;
    }

	public void OnClick()
	{
        Debug.Log("Clicked " + Info.id);
		StartCoroutine(CoroutineShow());
    }

	public IEnumerator CoroutineShow()
	{
		// Waits for the confirm flow for the main pet and this pet to finish before refreshing the
		// list.
		yield return CombinePetConfirmManager.DoShow(CombinePetManager.PetMain, Info);
		CombinePetManager.Controller.DoRefresh();
	}

	public GameObject GetPrefab()
	{
	    var listPet = dataPetList.listPetController;
		
		// Null entries are skipped. Returns null when no name matches, and DoRefresh passes that
		// result on.
		for (int i = 0; i < listPet.Count; i++) 
		{
			var pet = listPet[i];
			if (pet == null)
			    continue;
            
            if (pet.nameOfPet.Equals(Info.nameOfPet))
			{
				return listPet[i].gameObject;
			}
		}

		return null;
	}
}
