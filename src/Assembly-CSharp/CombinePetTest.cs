/*
 * Clicking opens the pet-combine display for the player's first pet.
 */
using UnityEngine;

public class CombinePetTest : MonoBehaviour {

	public void OnClick (){
		// The first pet is the subject; the full list goes alongside.
		CombinePetManager.DoShow(PlayerSetting.Instance.petInfos[0], PlayerSetting.Instance.petInfos);
	}
}
