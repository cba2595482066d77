/*
 * Wraps the skill confirm panel built from CombinePetConfirm/PanelSkillConfirm. RoutineShow hides
 * the controller and runs its DoShow until the Hide animation ends, then destroys the panel
 * object. The Coroutine returned by DoShow therefore completes only after the player decides.
 */
using UnityEngine;
using System.Collections;

public class CombinePetSkillConfirmManager : BaseManager<CombinePetSkillConfirmManager, CombinePetSkillConfirmController> {
	protected override string GetPrefabPath ()
	{
		return "CombinePetConfirm/PanelSkillConfirm";
	}

	protected override Transform GetParent ()
	{
		return GameObject.Find ("Canvas").transform;
	}

	public static Coroutine DoShow(PetInfo petMain, SpecialSkill skill, BoolWrapper isUse){
		return Instance.StartCoroutine (RoutineShow(petMain, skill, isUse));
	}

	public static IEnumerator RoutineShow (PetInfo petMain, SpecialSkill skill, BoolWrapper isUse){
		Controller.gameObject.SetActive (false);
		yield return Controller.DoShow(petMain, skill, isUse);
		Destroy (Controller.gameObject);
	}
}
