/*
 * Shows a short message on any panel and hides it after showTime seconds. A single notice is
 * instantiated from a Resources prefab on first use and reused.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class NoticeController : MonoBehaviour
{
	static NoticeController instance;

	public static NoticeController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = Instantiate(Resources.Load("Prefabs/HomeScreen/Notice/Notice")) as GameObject;
				instance = obj.GetComponent<NoticeController>();
			}
			return instance;
		}
	}

	public Text txtMessage;
	public float showTime = 1.5f;

	public void ShowNotice(string message, RectTransform panel, Vector3 anchoredPosition = default(Vector3), bool animated = false)
	{
		RectTransform rect = transform as RectTransform;
		rect.SetParent(panel, false);
		rect.SetAsLastSibling();
		rect.anchoredPosition = anchoredPosition;
		txtMessage.text = message;
		gameObject.SetActive(true);
		// Cancelling first restarts the timer: a second notice shown 1 s into a 1.5 s one still
		// stays for the full 1.5 s.
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
