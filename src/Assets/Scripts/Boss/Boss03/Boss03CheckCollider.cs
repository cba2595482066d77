/*
 * Passes trigger contacts from player bullets, pet bullets, missiles and explosions to the boss
 * controller's SetUpHit.
 */
using UnityEngine;

public class Boss03CheckCollider : MonoBehaviour {

	public Boss03Controller bossController;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("BulletOfPlayer") 
		   || other.CompareTag("BulletOfPet")
		   || other.CompareTag("Missile") 
		   || other.CompareTag("Explosion"))
		{
			bossController.SetUpHit(other);
		}
	}
}
