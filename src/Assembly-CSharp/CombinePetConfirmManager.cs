/*
 * Gives static access to the combine confirm panel, which BaseManager builds from
 * CombinePetConfirm/PanelCombineConfirm under the scene object named Canvas. DoShow stores the two
 * pets on the singleton and starts CoroutineShow. That coroutine refreshes the controller while it
 * is inactive, shows it, and waits until its animator finishes either the Hide state or the Fuse
 * state.
 */
using UnityEngine;
using System.Collections;

public class CombinePetConfirmManager : BaseManager<CombinePetConfirmManager, CombinePetConfirmController>
{

	#region Member
	private PetInfo petMain;
	private PetInfo petMaterial;
	#endregion

	#region Inherited function
	protected override string GetPrefabPath ()
	{
		return "CombinePetConfirm/PanelCombineConfirm";
	}

	protected override Transform GetParent ()
	{
		return GameObject.Find ("Canvas").transform;
	}
	#endregion
	#region Property
	/// <summary>
	/// Static wrapper over the singleton's field; the controller reads it in DoRefresh and
	/// CoroutineCombine.
	/// </summary>
	public static PetInfo PetMain {
		get {
			return Instance.petMain;
		}
		set {
			Instance.petMain = value;
		}
	}

	public static PetInfo PetMaterial {
		get {
			return Instance.petMaterial;
		}
		set {
			Instance.petMaterial = value;
		}
	}
	#endregion

	#region Public function
	public static Coroutine DoShow(PetInfo petMain, PetInfo petMaterial){
		PetMain = petMain;
		PetMaterial = petMaterial;
		return Instance.StartCoroutine (CoroutineShow ());
	}

	public static IEnumerator CoroutineShow () {
		Controller.gameObject.SetActive (false);
		Controller.DoRefresh ();
		Controller.gameObject.SetActive (true);
		CheckableCoroutine coroutineHide = Instance.StartCheckableCoroutine (Controller.Anim.WaitForFinish ("Hide"));
		CheckableCoroutine coroutineFuse = Instance.StartCheckableCoroutine (Controller.Anim.WaitForFinish ("Fuse"));
		// The loop exits as soon as either wait reports it is finished, and both are then stopped
		// so the other stops running.
		while (!coroutineHide.isFinish && !coroutineFuse.isFinish) {
			yield return 0;
		}
		Instance.StopCoroutine (coroutineHide);
		Instance.StopCoroutine (coroutineFuse);
	}
	#endregion
}
