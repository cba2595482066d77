/*
 * Forwards trigger contacts from player bullets, pet bullets, missiles and explosions to the
 * minion controller's SetUpHit and ignores every other tag.
 */
using UnityEngine;

public class Boss03MinionCheckCollider : MonoBehaviour
{
    // -- Fields --
    public Boss03MinionController bossController;

    // -- Methods --
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion"))
        {
            // Boss.
            bossController.SetUpHit(other);
        }
    }
}
