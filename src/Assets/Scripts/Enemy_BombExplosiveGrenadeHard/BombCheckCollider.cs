/*
 * Forwards trigger hits from player bullets, pet bullets, missiles and explosions to the bomb's
 * controller.
 */
using UnityEngine;

public class BombCheckCollider : MonoBehaviour {

    public BombController bombController;

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion")) {
            bombController.SetUpHit(other);
        }
    }
}
