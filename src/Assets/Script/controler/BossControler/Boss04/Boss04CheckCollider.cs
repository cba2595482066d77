/*
 * Passes any trigger contact from player bullets, pet bullets, missiles or explosions to the boss
 * controller as a hit, and ignores other tags.
 */
using UnityEngine;

public class Boss04CheckCollider : MonoBehaviour
{
	//+ Public Variables

	public Boss04Controller bossController;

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
