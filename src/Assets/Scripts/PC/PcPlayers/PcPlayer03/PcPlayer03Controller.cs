/*
 * Base player controller with an empty setup step and self-destruction.
 */
using UnityEngine;

public class PcPlayer03Controller : PcPlayerControler
{
	public void InstallMore()
	{

	}

	//Huy chinh no
    public void SelfDestruction() {
        Destroy(gameObject);
    }
}
