/*
 * Catalog of pet controllers kept as a data asset, loaded once from ListPet and cached in a static
 * field. GetPet returns the first controller whose nameOfPet equals the given string.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPetList : DataObject<DataPetList> {
	private static DataPetList instance;
	public List<PetControler> listPetController;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static DataPetList Instance {
		get {
			if (instance == null) {
				instance = LoadAsset ("ListPet");
			}
			return instance;	
		}
	}

	public static PetControler GetPet(string name){
		return Instance.listPetController.Find (pet => pet.nameOfPet.Equals (name));
	}
}
