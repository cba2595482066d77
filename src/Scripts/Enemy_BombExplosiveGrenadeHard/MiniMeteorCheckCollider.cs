/*
 * Forwards trigger contacts from player bullets, pet bullets, missiles and explosions to the
 * assigned meteor controller.
 */
using UnityEngine;

public class MiniMeteorCheckCollider : MonoBehaviour {

    public MiniMeteorController miniMeteorController;

    private void OnTriggerEnter2D(Collider2D other) {
        // Colliders with any other tag are ignored.
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion")) {
            miniMeteorController.SetUpHit(other);
        }
    }
}
