/*
 * Shows an item count on a UI Text, fetching the Text in Start or lazily if SetShowQuantity runs
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_PowerShotController : MonoBehaviour {

	public GameObject txt_CountItem;

	private Text text;

	void Start () {
		text = txt_CountItem.GetComponent<Text> ();
	}

	//Hiển thị số lượng có được
	public void SetShowQuantity (int _quantity) {
		if (text == null) {
			text = txt_CountItem.GetComponent<Text> ();	
		}
		text.text = _quantity + "";
	}
}
