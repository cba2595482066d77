/*
 * Owns the results screen. A lazily created, hidden singleton loads the results panel prefab on
 * first use and fills it with scores, the player and up to two pets. DoShow activates the panel,
 * writes the texts, logs the score bracket and spawns sprite copies under the image holders. It
 * then starts CoroutineShow, which runs a level-up routine for each pet, or advances "LevelUpShow"
 * directly for a missing pet. Building the panel requires a GameObject named "Canvas" in the
 * scene.
 */
using UnityEngine;
using System.Collections;

public class ResultsManager : MonoBehaviour
{
	//Public class
	public class PetInformation
	{
		public float ExpBefore;
		public float ExpAfter;
		public int LevelBefore;
		public int LevelAfter;
		public GameObject PetSprite;
		
		public PetInformation (GameObject sprite = null, int levelBefore = 0, float expBefore = 0, int levelAfter = 0, float expAfter = 0)
		{
			ExpBefore = expBefore;
			ExpAfter = expAfter;
			LevelBefore = levelBefore;
			LevelAfter = levelAfter;
			PetSprite = sprite;
		}
	}
	//Private Field
	private static ResultsManager instance;
	private ResultsController controller;
	//Properties
	public static ResultsManager Instance
	{
		get
		{
			// Created on first access and hidden in the hierarchy; OnDestroy clears the field so
			// the next access makes a new one.
			if (instance == null)
			{
				var obj = new GameObject("ResultsManager");
				obj.hideFlags |= HideFlags.HideInHierarchy;
				instance = obj.AddComponent<ResultsManager>();
			}
			return instance;
		}
	}
	
	public static ResultsController Controller
	{
		get
		{
			if (Instance.controller == null)
			{
				// The panel is loaded from Resources and placed under the Canvas keeping its own
				// layout. It is moved last so it draws over its siblings, and left inactive until
				// DoShow.
				var prefab = Resources.Load("Prefabs/Results/PanelResult") as GameObject;
				var inst = (GameObject) Instantiate(prefab);
				inst.transform.SetParent(GameObject.Find ("Canvas").transform, false);
				inst.transform.SetAsLastSibling();
				inst.SetActive(false);
				Instance.controller = inst.GetComponent<ResultsController>();
			}
			return Instance.controller;
		}
	}
	//Functions
	public static void DoInstall()
	{
		// Reading Controller is enough to build the panel in advance; the log line runs once it
		// exists.
		if (Controller)
		{
			Debug.Log(Instance.GetType().Name + "is Installed");
		}
	}
	
	public static void DoShow (GameObject prefabPlayer, PetInformation petA, PetInformation petB, string travelScore, string killingScore, string coinsCollected, string totalScore, string bestScore, bool isNewBest = false)
	{
		Controller.gameObject.SetActive(true);
		
		Controller.AnimResult.SetTrigger("Show");
		// A null PetInformation hides that pet's slot; OnShowPet applies these flags later.
		Controller.IsShowPetA = (petA != null) ? true : false;
		Controller.IsShowPetB = (petB != null) ? true : false;
		
		Controller.PanelPetA.SetActive(false);
		Controller.PanelPetB.SetActive(false);
		
		Controller.TextTravelScore.text = travelScore;
		Controller.TextKillingScore.text = killingScore;
		Controller.TextCoinsCollected.text = coinsCollected;
		Controller.TextTotalScore.text = totalScore;
		Controller.TextBestScore.text = bestScore;
		
		if (GoogleAnalyticsV3.getInstance() != null) {
			// int.Parse throws unless totalScore is an integer string. The bracket rounds up to
			// the next 10000: 200900 gives 20 + 1 = 21, which is logged as "Under 210000".
			GoogleAnalyticsV3.getInstance().LogEvent("Game", "Submit", "Under " + ((int.Parse(totalScore) / 10000) + 1) * 10000, 1L);
		}

		Canvas canvas = GameObject.Find ("Canvas").GetComponent<Canvas>();

		// Earlier copies are cleared so repeated calls do not stack models. Each copy gets the
		// canvas sorting layer so it draws within the UI.
		Controller.PanelPlayerImage.transform.ClearChildren();
		var playerObject = Instantiate(prefabPlayer, Controller.PanelPlayerImage.transform.GetCenter(), Quaternion.identity) as GameObject;
		playerObject.transform.SetParent(Controller.PanelPlayerImage.transform, true);
		playerObject.transform.SetSortingLayer(canvas.sortingLayerID, 1);

		Controller.ImagePetA.transform.ClearChildren();
		if (petA != null){
			GameObject petAObject = Instantiate (petA.PetSprite, Controller.ImagePetA.transform.GetCenter(), Quaternion.identity) as GameObject;
			petAObject.transform.SetParent (Controller.ImagePetA.transform, true);
			petAObject.transform.SetSortingLayer (canvas.sortingLayerID, 1);
		}
		Controller.ImagePetB.transform.ClearChildren();
		if (petB != null){
			GameObject petBObject = Instantiate (petB.PetSprite, Controller.ImagePetB.transform.GetCenter(), Quaternion.identity) as GameObject;
			petBObject.transform.SetParent (Controller.ImagePetB.transform, true);
			petBObject.transform.SetSortingLayer (canvas.sortingLayerID, 1);
		}
		
		Controller.ButtonShare.gameObject.SetActive(isNewBest);
		Controller.AnimResult.SetBool("NewBest", isNewBest);

		Instance.StartCoroutine(CoroutineShow(petA, petB));
	}
	
	public static IEnumerator CoroutineShow (PetInformation petA, PetInformation petB)
	{
		if (petA != null)
		{
			// DoLevelUp is not awaited, so both pets' routines run at the same time.
			Controller.DoLevelUp(petA, Controller.ImageExpPetA, Controller.TextLevelPetA, Controller.AnimLevelUpLeft);
		}
		else
		{
			// A missing pet still bumps "LevelUpShow", so the counter grows by one per slot either
			// way.
			Controller.AnimResult.SetInteger("LevelUpShow", Controller.AnimResult.GetInteger("LevelUpShow") + 1);
		}

		if (petB != null)
		{
			Controller.DoLevelUp(petB, Controller.ImageExpPetB, Controller.TextLevelPetB, Controller.AnimLevelUpRight);
		}
		else
		{
			Controller.AnimResult.SetInteger("LevelUpShow", Controller.AnimResult.GetInteger("LevelUpShow") + 1);
		}
		
		yield break;
	}

	void OnDestroy ()
	{
		instance = null;
	}
}
