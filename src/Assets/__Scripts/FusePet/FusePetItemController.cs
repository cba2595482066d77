/*
 * One entry in the fuse candidate list: SetValues stores the pet and adds its icon under
 * ImageHolder. The icon comes from the dataPetList controller with the same nameOfPet. Clicking
 * yields on the confirm panel shown for the main pet and this pet, then rebuilds the whole list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FusePetItemController : MonoBehaviour
{
	public Transform ImageHolder;
	public DataPetList dataPetList;
	public PetInfo Info;

	public void SetValues (PetInfo info)
	{
		Info = info;
		DoRefresh ();
	}

	void DoRefresh ()
	{
		GameObject prefab = GetPrefab ();
        // The id in the name tells the icons of different entries apart.
        var iconDrone = new GameObject("ImageDrone" + Info.id);
        iconDrone.transform.SetParent(ImageHolder, false);
        iconDrone.CopyAsImage(prefab.transform);
	}

	public void OnClick ()
	{
		Debug.Log ("Clicked " + Info.id);
		StartCoroutine (CoroutineShow ());
	}

	public IEnumerator CoroutineShow ()
	{
		yield return FusePetConfirmManager.DoShow (FusePetManager.PetMain, Info);
		// Because a completed fuse raises PetMain.level, this re-filter then selects candidates of
		// the new level.
		FusePetManager.Controller.DoRefresh ();
	}

	public GameObject GetPrefab ()
	{
		#region LoadPetPrefab


		List<PetControler> petsCtrlr = dataPetList.listPetController;
        for (int index = 0; index < petsCtrlr.Count; index++)
        {
            PetControler pet = petsCtrlr[index];
            if (pet == null)
            {
                continue;
            }
            if (pet.nameOfPet.Equals(Info.nameOfPet))
            {
                return petsCtrlr[index].gameObject;
            }
        }
        return null;

		#endregion
	}
}
