/*
 * Fills a drone detail panel from petDetail just before it appears. It sets a title with the drone
 * number and name and adds an image copy of the pet prefab. It also shows the name, description
 * and icon of the drone's bullet shot type, species and bullet element, all looked up through
 * GameInformationManager. petDetail is hidden from the inspector, so it must be set in code before
 * the panel appears; OK dismisses the presenting panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DroneBuyPanelController : PanelController {
	
	public DataPetList dataPetList;
	public Text txtName;
	public Transform imgIcon;
	public Image imgBulletType;
	public Text txtBulletType;
	public Text txtBulletDescription;
	public Image imgSpecies;
	public Text txtSpeciesName;
	public Text txtSpeciesDescription;
	public Image imgElement;
	public Text txtElementName;
	public Text txtElementDescription;
	
	[HideInInspector]
	public PetDetail petDetail;

	public override void PanelWillAppear ()
	{
		base.PanelWillAppear ();
		UpdateUI ();
	}

	void UpdateUI(){
		GameInformationManager inforManager = GameInformationManager.Instance;

		// The number is the integer value of the NameOfPet enum: value 3 with name "Scout" gives
		// "Drone #3- Scout".
		txtName.text = "Drone #" + (int)petDetail.nameOfPet + "- " + petDetail.name;
		//remove old drone image
		imgIcon.ClearChildren ();
		// GetPetPrefab returns null when nothing matches, and its result is dereferenced below, so
		// the pet must have an entry in dataPetList.
		GameObject prefab = GetPetPrefab (petDetail.nameOfPet);

		var obj = new GameObject ("ImageDrone");
		obj.transform.SetParent (imgIcon, false);
		obj.CopyAsImage (prefab.transform);

		BulletShotTypeDetail bulletType = inforManager.GetBulletShotTypeWithId (petDetail.bulletShotType);
		imgBulletType.sprite = inforManager.GetIconOfBulletType(bulletType.type);
		txtBulletType.text = bulletType.name;
		txtBulletDescription.text = bulletType.description;

		SpeciesDetail speciesDetail = inforManager.GetSpeciesDetailWithId (petDetail.type);
		imgSpecies.sprite = inforManager.GetIconOfSpecies(speciesDetail.type);
		txtSpeciesName.text = speciesDetail.name;
		txtSpeciesDescription.text = speciesDetail.description;

		BulletElementDetail elementDetail = inforManager.GetBulletElementWithId (petDetail.bulletElement);
		imgElement.sprite = inforManager.GetIconOfBulletElement(elementDetail.type);
		txtElementName.text = elementDetail.name;
		txtElementDescription.text = elementDetail.description;

	}
	
	public void OnButtonOkClicked()
	{
		presentingPanel.DismissPanel(true);
	}

	/// <summary>
	/// Scans the list, skips null slots and returns the first controller whose nameOfPet matches,
	/// or null when none does.
	/// </summary>
	public GameObject GetPetPrefab(NameOfPet nameOfPet){
		List<PetControler> listController = dataPetList.listPetController;
		for (int i = 0; i < listController.Count; i++) {
			PetControler pc = listController [i];
			if (pc == null)
				continue;
			if (pc.nameOfPet.Equals (nameOfPet)) {
				return listController [i].gameObject;
			}
		}
		return null;
	}
}
