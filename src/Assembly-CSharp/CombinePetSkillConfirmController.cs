/*
 * Shows a rolled special skill with its name, description and icon, and lets the player accept it
 * onto a pet or dismiss it. Either choice triggers the Hide animation. The coroutine returned by
 * DoShow ends when the Hide state finishes, and that end is what callers wait on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CombinePetSkillConfirmController : MonoBehaviour {

	#region Member
	public Text textName;
	public Text textDescription;
	public Image imageSkill;
	public Animator mecanim;

	public SpecialSkill skill;
	public PetInfo pet;
	public BoolWrapper isUse;
	#endregion

	#region Public method
	public void DoRefresh(){
		SpecialSkillDetail detail = GameInformationManager.Instance.GetSpecialSkillDetailWithId (skill.type);
		textName.text = detail.name;
		//update description
		textDescription.text = detail.description + (skill.bonus>0?" "+skill.bonus.ToString()+"%" : string.Empty);
		//update image
		imageSkill.sprite = GameInformationManager.Instance.GetIconOfPetsSpecialSkill (skill.type);
	}

	public Coroutine DoShow(PetInfo pet, SpecialSkill skill, BoolWrapper isUse){
		this.skill = skill;
		this.pet = pet;
		this.isUse = isUse;
		DoRefresh ();
		gameObject.SetActive(true);
		return StartCoroutine(RoutineShow ());
	}

	public IEnumerator RoutineShow (){
		mecanim.SetTrigger ("Show");
		// The routine starts Show but waits on the Hide state, so it lasts until one of the two
		// buttons is pressed.
		yield return StartCoroutine(mecanim.WaitForFinish("Hide"));
	}
	#endregion

	#region Event handler
	/// <summary>
	/// Accepting writes the skill onto the pet and sets the shared wrapper, so the waiting combine
	/// coroutine sees the choice.
	/// </summary>
	public void OnClickUseSkill(){
		//update skill
		pet.specialSkill = skill;
		isUse.Value = true;
		mecanim.SetTrigger ("Hide");
	}

	public void OnClickClose(){
		mecanim.SetTrigger ("Hide");
	}
	#endregion
}
