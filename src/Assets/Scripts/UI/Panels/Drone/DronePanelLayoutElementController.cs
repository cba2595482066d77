/*
 * Represents one row in the drone list. It stores the pet's id and list index, draws the drone
 * image and level, and raises OnThisCellClicked with itself when clicked, so the owning panel can
 * tell which pet was chosen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DronePanelLayoutElementController : MonoBehaviour
{
	[HideInInspector]
	public int index;
	[HideInInspector]
	public string id;
	public Transform body;
	public Text level;

	public event Action<DronePanelLayoutElementController> OnThisCellClicked;

	public void SetDetail (int index, string id, GameObject imagePrefab, string level)
	{
		this.index = index;
		this.id = id;
		// Clearing the body first lets a row be filled again without stacking images.
		body.ClearChildren ();
        var copiedPrefab = new GameObject("ImageDrone" + id);
        copiedPrefab.transform.SetParent(body,false);
        copiedPrefab.CopyAsImage(imagePrefab.transform);
		this.level.text=level;
	}

	public void OnClick ()
	{
		// Nothing happens when no handler is subscribed.
		if (OnThisCellClicked != null) {
			OnThisCellClicked (this);
		}
	}
}
