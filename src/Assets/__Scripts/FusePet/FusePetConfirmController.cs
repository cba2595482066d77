/*
 * Shows a confirmation panel for fusing a main pet with a material pet, both read from
 * FusePetConfirmManager's static PetMain and PetMaterial. DoRefresh adds an icon and a level label
 * for each pet. It finds each icon's source by matching nameOfPet against the controllers in
 * dataPetList. Confirming raises the main pet's level by one and removes the material pet from
 * PlayerSetting by id, then plays animator triggers and destroys the panel. Closing only plays
 * Hide and destroys it, and DoRefresh needs both manager properties set before it runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FusePetConfirmController : MonoBehaviour
{
	public DataPetList dataPetList;
	public Text TextLevelPetA;
	public Text TextLevelPetB;
	public Button buttonFuse;
	public Transform PanelImagePetA;
	public Transform PanelImagePetB;

	public Animator Anim;

	public void DoRefresh ()
	{
		// Each icon is made first sibling so it draws behind the panel's other children, such as
		// the level text.
		GameObject prefab = GetPrefab (FusePetConfirmManager.PetMain);
        var iconDrone = new GameObject("ImageDrone Main");
        iconDrone.transform.SetParent(PanelImagePetA, false);
        iconDrone.CopyAsImage(prefab.transform);
        iconDrone.transform.SetAsFirstSibling();

		TextLevelPetA.text = FusePetConfirmManager.PetMain.level.ToString ();
		prefab = GetPrefab (FusePetConfirmManager.PetMaterial);

        iconDrone = new GameObject("ImageDrone Material");
        iconDrone.transform.SetParent(PanelImagePetB, false);
        iconDrone.CopyAsImage(prefab.transform);
        iconDrone.transform.SetAsFirstSibling();

		TextLevelPetB.text = FusePetConfirmManager.PetMaterial.level.ToString ();
	}

	public GameObject GetPrefab (PetInfo info)
	{
		#region LoadPetPrefab


		List<PetControler> petsCtrlr = dataPetList.listPetController;
		// Linear search that skips null entries and returns the first controller whose nameOfPet
		// matches, or null when none does.
		for (int index = 0; index < petsCtrlr.Count; index++) {
			PetControler pet = petsCtrlr [index];
			if (pet == null) {
				continue;
			}
			if (pet.nameOfPet.Equals (info.nameOfPet)) {
				return petsCtrlr [index].gameObject;
			}
		}
		return null;

		#endregion
	}


	public void OnClickButtonFuse ()
	{
		StartCoroutine (CoroutineFuse ());
	}

	public IEnumerator CoroutineFuse ()
	{
		// Disabling the button stops repeated clicks from starting a second fuse while the
		// animations run.
		buttonFuse.interactable = false;
		// The data changes happen before any animation, but the label is updated only after Fuse
		// finishes: a main pet at level 3 shows 3 during Fuse, then 4.
		int levelNext = FusePetConfirmManager.PetMain.level + 1;
        GoogleAnalyticsV3.getInstance().LogEvent("Drone", "Fuse", "Level " + levelNext, 1);
		FusePetConfirmManager.PetMain.level = levelNext;
		PlayerSetting.Instance.RemovePetInfoWithId (FusePetConfirmManager.PetMaterial.id);
		Anim.SetTrigger ("Fuse");
		yield return StartCoroutine (Anim.WaitForFinish ("Fuse"));
		TextLevelPetA.text = levelNext.ToString ();
		Anim.SetTrigger ("LevelUp");
		// This waits for the Hide state, not LevelUp, before the panel is destroyed.
		yield return StartCoroutine (Anim.WaitForFinish ("Hide"));
		Destroy (this.gameObject);
	}

	public void OnClickButtonClose ()
	{
		StartCoroutine (CoroutineClose ());
	}

	public IEnumerator CoroutineClose ()
	{
		Anim.SetTrigger ("Hide");
		yield return StartCoroutine (Anim.WaitForFinish ("Hide"));
		Destroy (this.gameObject);
	}
}
