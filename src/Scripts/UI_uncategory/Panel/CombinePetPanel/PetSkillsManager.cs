using UnityEngine;

// The list of the drones' special skills: a panel with its Animator ("Show"; its close button sets "Hide").
public class PetSkillsManager : BaseManager<PetSkillsManager, Animator>
{
	protected override string GetPrefabPath()
	{
		return "CombinePet/PanelPetSkills";
	}

	public static void DoShow()
	{
		Controller.gameObject.SetActive(true);
		Controller.SetTrigger("Show");
	}
}
