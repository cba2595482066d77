/*
 * Trigger-based target finder on the missile's child object. Once installed and armed by
 * FindTarget, the first collider with a matching tag that is active and has an active parent is
 * handed to the parent MissileControler through SetTarget. Searching then disarms until FindTarget
 * is called again.
 */
using UnityEngine;

public class RadaControler : MonoBehaviour
{
	string[] listTagOfTarget;
	bool isInstalled;
	bool canFindTarget;

	void Start ()
	{
		
	}

	public void Reset ()
	{
		isInstalled = false;
		canFindTarget = false;
	}

	public void Install (string[] _listTagOfTarget)
	{
		if (!isInstalled) {
			isInstalled = true;
			listTagOfTarget = _listTagOfTarget;
		}
	}

	public void FindTarget ()
	{
		canFindTarget = true;
	}

	void Update ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D target)
	{
		if (!isInstalled) {
			return;
		}
		if (!canFindTarget) {
			return;
		}

		for (int i = 0; i < listTagOfTarget.Length; i++) {
			if (target.CompareTag (listTagOfTarget [i])) {
				// Colliders without a parent are skipped, so only children of active objects
				// qualify.
				if (target.gameObject.activeSelf && target.transform.parent != null && target.transform.parent.gameObject.activeSelf) {
					GetComponentInParent<MissileControler> ().SetTarget (target.gameObject);
					canFindTarget = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Catches targets already inside the trigger when FindTarget re-arms the search, since those
	/// produce no new enter event.
	/// </summary>
	void OnTriggerStay2D (Collider2D target)
	{
		if (!isInstalled) {
			return;
		}
		if (!canFindTarget) {
			return;
		}

		for (int i = 0; i < listTagOfTarget.Length; i++) {
			if (target.CompareTag (listTagOfTarget [i])) {
				if (target.gameObject.activeSelf && target.transform.parent != null && target.transform.parent.gameObject.activeSelf) {
					GetComponentInParent<MissileControler> ().SetTarget (target.gameObject);
					canFindTarget = false;
					break;
				}
			}
		}
	}
}
