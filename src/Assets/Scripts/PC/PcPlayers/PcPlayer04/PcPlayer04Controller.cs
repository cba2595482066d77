/*
 * Setup adds nothing here; SelfDestruction removes this player's game object.
 */
using UnityEngine;

public class PcPlayer04Controller : PcPlayerControler
{
	public void InstallMore()
	{

	}

	//Huy chinh no
    public void SelfDestruction() {
        Destroy(gameObject);
    }
}
