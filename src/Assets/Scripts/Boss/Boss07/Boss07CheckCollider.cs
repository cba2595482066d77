/*
 * Forwards trigger contacts tagged as player bullets, pet bullets, missiles or explosions to
 * bossController.SetUpHit.
 */
using UnityEngine;

public class Boss07CheckCollider : MonoBehaviour {

    public Boss07Controller bossController;

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion")) {
            bossController.SetUpHit(other);
        }
    }
}
