/*
 * Button handler that opens the combine confirm panel with the player's first and eighth pets, so
 * petInfos needs at least eight entries.
 */
using UnityEngine;

public class CombinePetConfirmTest : MonoBehaviour {

	public void OnClick (){
		CombinePetConfirmManager.DoShow(PlayerSetting.Instance.petInfos[0], PlayerSetting.Instance.petInfos[7]);
	}
}
