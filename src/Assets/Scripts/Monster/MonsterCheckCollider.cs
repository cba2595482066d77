/*
 * Routes 2D trigger contacts to the assigned monster controller: projectile and explosion tags
 * report a hit, and a speed-up aura kills the monster during player boosts.
 */
using UnityEngine;

public class MonsterCheckCollider : MonoBehaviour {
	public MonsterControler monsterController;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") 
			|| other.CompareTag("Explosion")) {
			// Inactive colliders are ignored, so deactivated projectiles cause no hit.
			if(other.gameObject.activeSelf) {				
				monsterController.SetUpHit(other);
			}
		} else if(other.CompareTag("SpeedUpAura") && PcPlayerManager.GetInstance().GetPlayer() != null) {
			if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSpeedUpItem || 
				PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSuperHyperDash) {
				monsterController.SetUpDie ();
			}
		}
	}
}
