/*
 * Drives the panel that confirms fusing two pets. DoRefresh builds image copies of the main pet
 * and the material pet from prefabs found in dataPetList. The combine button starts a coroutine
 * that removes the material pet, plays the Fuse animation and rolls a random special skill. It
 * then waits on the skill-confirm panel and finally hides and destroys itself. Both pets are read
 * from the static PetMain and PetMaterial of CombinePetConfirmManager, so those must be set before
 * DoRefresh runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CombinePetConfirmController : MonoBehaviour {

	#region Member
	public DataPetList dataPetList;
	public Button buttonSkill;
	public Transform PanelImagePetA;
	public Transform PanelImagePetB;
	public Animator Anim;
	#endregion

	#region Public function
	public void DoRefresh(){
		// GetPrefab returns null when no controller matches, and its result is dereferenced just
		// below, so PetMain's name must have an entry in dataPetList.
		var prefab = GetPrefab (CombinePetConfirmManager.PetMain);
		var obj = new GameObject ("ImageDrone Main");
		obj.transform.SetParent (PanelImagePetA, false);
		obj.CopyAsImage (prefab.transform);
		// SetAsFirstSibling moves the copy to the front of the panel's child list, so it draws
		// beneath the panel's other children.
		obj.transform.SetAsFirstSibling ();

		//update special skill icon
		if (CombinePetConfirmManager.PetMain.specialSkill != null) {
			buttonSkill.image.sprite = GameInformationManager.Instance.GetIconOfPetsSpecialSkill (CombinePetConfirmManager.PetMain.specialSkill.type);
		}

		prefab =    GetPrefab (CombinePetConfirmManager.PetMaterial);
		obj = new GameObject ("ImageDrone Material");
		obj.transform.SetParent (PanelImagePetB, false);
		obj.CopyAsImage (prefab.transform);
		obj.transform.SetAsFirstSibling ();
	}

	/// <summary>
	/// Linear scan that skips null slots and returns the first controller whose nameOfPet equals
	/// the pet's, or null when none matches.
	/// </summary>
	public GameObject GetPrefab(PetInfo info){
		List<PetControler> listController = dataPetList.listPetController;
		for (int i = 0; i < listController.Count; i++) {
			PetControler pc = listController [i];
			if (pc == null)
				continue;
			// Comparison goes through Equals on nameOfPet, so a match depends on both sides
			// holding the same value type.
			if (pc.nameOfPet.Equals (info.nameOfPet)) {
				return listController [i].gameObject;
			}
		}
		return null;
	}
	#endregion

	#region Event handler
	public void OnClickButtonCombine(){
		StartCoroutine (CoroutineCombine ());
	}

	public IEnumerator CoroutineCombine () {
		//remove material
		PlayerSetting.Instance.RemovePetInfoWithId (CombinePetConfirmManager.PetMaterial.id);

		// The material pet is removed by id before any animation plays or any skill is chosen.
		GoogleAnalyticsV3.getInstance().LogEvent("Drone", "Combine", "Combine", 1);
		//play animation loop hệ thống
		Anim.SetTrigger ("Fuse");
		yield return StartCoroutine(Anim.WaitForFinish("Fuse"));

		//create random skill
		SpecialSkill skill = CreateSkill();

		// xuất hiện combine skill confirm, xem có chấp nhận không
		BoolWrapper isUse = BoolWrapper.False;
		// isUse is a shared wrapper that starts false; the skill panel sets Value to true only
		// when the player accepts, and this yield lasts until that panel's routine ends.
		yield return CombinePetSkillConfirmManager.DoShow(CombinePetConfirmManager.PetMain, skill, isUse);

		if (isUse.Value){
			Anim.SetTrigger ("LevelUp");
			//cập nhập icon skill
			buttonSkill.image.sprite = GameInformationManager.Instance.GetIconOfPetsSpecialSkill (skill.type);
		} else{
			Anim.SetTrigger ("Hide");
		}
		// Both branches then wait for the "Hide" state before destroying the panel object.
		yield return StartCoroutine(Anim.WaitForFinish("Hide"));
		Destroy (gameObject);
	}

	public SpecialSkill CreateSkill(){
		var enumIter = System.Enum.GetValues( typeof(SpecialSkillType) );
		// Integer Random.Range excludes its upper bound, so the index runs from 1 to Length-1 and
		// the enum value at index 0 is never picked; with four values, the index is 1, 2 or 3.
		int index = Random.Range(1,enumIter.Length);
		SpecialSkillType type =  (SpecialSkillType)enumIter.GetValue( index);
		SpecialSkillDetail detail = GameInformationManager.Instance.GetSpecialSkillDetailWithId(type);

		//create random bonus
		float bonus = Random.Range((int)detail.minBonus, (int)detail.maxBonus + 1);

		var skill = new SpecialSkill(type, bonus);
		return skill;
	}

	public void OnClickButtonClose(){
		StartCoroutine (CoroutineClose ());
	}

	public IEnumerator CoroutineClose () {
		//play animation loop hệ thống
		Anim.SetTrigger ("Hide");
		yield return StartCoroutine(Anim.WaitForFinish("Hide"));
		Destroy (gameObject);
	}
	#endregion
}
