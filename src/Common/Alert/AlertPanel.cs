/*
 * Keeps a single modal alert, loaded from a Resources prefab on first use and kept across scene
 * loads. It shows a title, a message and one or two buttons. The shorter show overloads pass null
 * for the second button, which hides it. A click hides the panel and then reports the button index
 * to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AlertPanel : MonoBehaviour
{
	static AlertPanel _instance;

	public static AlertPanel instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = Instantiate(Resources.Load("Prefabs/UI/AlertPanel")) as GameObject;
				obj.SetActive(false);
				DontDestroyOnLoad(obj);
				_instance = obj.GetComponent<AlertPanel>();
			}
			return _instance;
		}
	}

	public Text txtTitle;
	public Text txtMessage;
	public Text txtButton0;
	public Text txtButton1;
	public Button button1;

	Action<AlertPanel, int> onClick;

	public void show(string title, string message, string button0, bool animated = true)
	{
		show(title, message, button0, null, null, animated);
	}

	public void show(string title, string message, string button0, Action<AlertPanel, int> onClick, bool animated = true)
	{
		show(title, message, button0, null, onClick, animated);
	}

	public void show(string title, string message, string button0, string button1, Action<AlertPanel, int> onClick, bool animated = true)
	{
		txtTitle.text = title;
		txtMessage.text = message;
		txtButton0.text = button0;
		// The label is set even when null, but the second button is shown only when its label is
		// non-null.
		txtButton1.text = button1;
		this.button1.gameObject.SetActive(button1 != null);
		this.onClick = onClick;
		gameObject.SetActive(true);
	}

	// OnClick of button0 and button1 (index 0 and 1)
	public void OnButtonClicked(int index)
	{
		gameObject.SetActive(false);
		if (onClick != null)
			onClick(this, index);
	}
}
