/*
 * A click handler that opens the fuse confirmation with the player's first and eighth pets.
 */
using UnityEngine;

public class FusePetConfirmTest : MonoBehaviour {

	public void OnClick()
	{

		FusePetConfirmManager.DoShow(PlayerSetting.Instance.petInfos[0], PlayerSetting.Instance.petInfos[7]);

	}
}
