/*
 * A test hook that opens the fuse panel with the second pet in PlayerSetting.petInfos as the main
 * pet and the whole list as candidates, which needs at least two pets.
 */
using UnityEngine;

public class FusePetTest : MonoBehaviour
{
	public void OnClickButton ()
	{
		FusePetManager.DoShow (PlayerSetting.Instance.petInfos [1], PlayerSetting.Instance.petInfos);
	}
}
