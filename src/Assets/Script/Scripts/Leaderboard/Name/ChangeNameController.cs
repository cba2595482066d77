/*
 * Edits the player's display name in an animated panel: input is capped at 25 characters, and a
 * non-empty value is stored in PlayerSetting and flagged as changed before the panel hides.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChangeNameController : MonoBehaviour
{
	public Animator anim;
	public InputField inputName;
	public Button buttonOk;

	public void OnValueChange(string text)
	{
		// Keeps the first 25 characters, so a 30-character entry is cut to 25. The OK button state
		// follows the incoming text.
		int limit = 25;
		if (text.Length > limit)
		{
			inputName.text = text.Substring(0, limit);
		}

		buttonOk.interactable = !string.IsNullOrEmpty(text);
	}

	public Coroutine DoShow()
	{
		gameObject.SetActive(true);
		return StartCoroutine(Routineshow());
	}

	public void DoHide()
	{
		anim.SetTrigger("Hide");
	}

	public IEnumerator Routineshow()
	{
		inputName.text = string.Empty;
		inputName.ActivateInputField();
		anim.SetTrigger("Show");
		// Plays Show, then waits on the Hide animation, so a caller yielding on DoShow resumes
		// once the panel closes.
		yield return StartCoroutine(anim.WaitForFinish("Hide"));
	}

	public void OnEndEdit(string value)
	{
		if (Input.GetKeyDown(KeyCode.Return) ||
		    Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			DoSubmit(value);
		}
	}

	public void DoSubmit(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}

		PlayerSetting.Instance.playerName = inputName.text;
		PlayerSetting.Instance.isNameChanged = true;
		DoHide();
	}

	public void OnClickButtonOk()
	{
		DoSubmit(inputName.text);
	}

	public void OnClickButtonCancel()
	{
		DoHide();
	}
}
