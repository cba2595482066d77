/*
 * Passes trigger contacts from player bullets, pet bullets, missiles and explosions to the boss
 * controller as hits; other colliders are ignored.
 */
using UnityEngine;

public class Boss06CheckCollider : MonoBehaviour
{
    public Boss06Controller bossController;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion"))
        {
            bossController.SetUpHit(other);
        }
    }
}
