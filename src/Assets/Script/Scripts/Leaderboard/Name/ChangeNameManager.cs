/*
 * Supplies the prefab path and the Canvas parent for the change-name panel, and exposes its show
 * coroutine statically for callers such as ChangeNameTest.
 */
using UnityEngine;

public class ChangeNameManager : BaseManager<ChangeNameManager, ChangeNameController>
{
	protected override string GetPrefabPath ()
	{
		return "Leaderboard/ChangeName/PanelChangeName";
	}

	protected override Transform GetParent ()
	{
		return GameObject.Find("Canvas").transform;
	}

	public static Coroutine DoShow()
	{
		return Controller.DoShow();
	}
}

public class ChangeNameTest : MonoBehaviour
{
	public void OnClick()
	{
		ChangeNameManager.DoShow();
	}
}
