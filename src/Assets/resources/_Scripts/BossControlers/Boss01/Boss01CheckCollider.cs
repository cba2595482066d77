/*
 * Passes trigger contacts to the boss controller, but only for colliders carrying one of four
 * projectile or explosion tags.
 */
using UnityEngine;

public class Boss01CheckCollider : MonoBehaviour
{
    public Boss01Controller bossControler;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion"))
        {
            this.bossControler.SetUpHit(other);
        }
    }
}
