/*
 * Passes any trigger contact from player bullets, pet bullets, missiles or explosions to the boss
 * controller as a hit, and ignores other tags.
 */
using UnityEngine;

public class Boss05CheckCollider : MonoBehaviour
{
	//+ Public Variables

	public Boss05Controller bossController;

	//+ Private Methods

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("BulletOfPlayer") || other.CompareTag ("BulletOfPet") ||
			other.CompareTag ("Missile") || other.CompareTag ("Explosion"))
		{
			bossController.SetUpHit (other);
		}
	}
}
