/*
 * Stores the main and material pets on the singleton instance, then runs a coroutine that
 * refreshes and shows the confirm panel and returns once either the "Hide" or the "Fuse" animation
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class FusePetConfirmManager : BaseManager<FusePetConfirmManager, FusePetConfirmController> {
	private PetInfo petMain, petMaterial;

	public FusePetConfirmManager() {
	}

	protected override string GetPrefabPath() {
		return "FusePetConfirm/PanelFuseConfirm";
	}

	protected override Transform GetParent() {
		return GameObject.Find("Canvas").transform;
	}
	
	public static PetInfo PetMain {
		get { return Instance.petMain; }
		set { Instance.petMain = value; }
	}

	public static PetInfo PetMaterial {
		get { return Instance.petMaterial; }
		set { Instance.petMaterial = value; }
	}

	public static Coroutine DoShow(PetInfo petMain, PetInfo petMaterial) {
		PetMain = petMain;
		PetMaterial = petMaterial;

		return Instance.StartCoroutine(CoroutineShow());
	}

	public static IEnumerator CoroutineShow() {
		// The panel is turned off and on around the refresh, so it comes back active with the new
		// pets' data.
		Controller.gameObject.SetActive(false);
		Controller.DoRefresh();
		Controller.gameObject.SetActive(true);

		var coroutineHide = Instance.StartCheckableCoroutine(Controller.Anim.WaitForFinish("Hide"));
		var coroutineFuse = Instance.StartCheckableCoroutine(Controller.Anim.WaitForFinish("Fuse"));

		// Ends once either wait finishes, e.g. when "Hide" completes while "Fuse" is still
		// pending.
		while(!coroutineHide.isFinish && !coroutineFuse.isFinish) {
			yield return 0;
		}

		// Stops whichever wait is still running.
		Instance.StopCoroutine(coroutineHide);
		Instance.StopCoroutine(coroutineFuse);
	}

}
