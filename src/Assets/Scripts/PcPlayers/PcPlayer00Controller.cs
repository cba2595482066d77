/*
 * Player controller subclass that can remove its whole GameObject from the scene.
 */
using UnityEngine;
using PathologicalGames;

public class PcPlayer00Controller : PcPlayerControler
{
	public void InstallMore()
	{
	}

	public void SelfDestruction()
	{
		Destroy(gameObject);
	}


}
