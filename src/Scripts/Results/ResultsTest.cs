/*
 * Shows the results screen with two pets levelling to 10, fixed score strings and a new best.
 */
using UnityEngine;

public class ResultsTest : MonoBehaviour
{
	public GameObject PrefabPlayer;
	public GameObject PrefabPetA;
	public GameObject PrefabPetB;
	
	//Functions
	public void OnclickShow()
	{
		ResultsManager.DoShow(PrefabPlayer,
		                            new ResultsManager.PetInformation (PrefabPetA, 4, 0.3f, 10, 0.5f),
		                            new ResultsManager.PetInformation (PrefabPetB, 1, 0, 10, 0),
									"100900",
									"100000",
									"10",
									"200900",
									"200900",
									true);
	}
}
