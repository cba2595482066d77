/*
 * Passes trigger hits from player bullets, pet bullets, missiles and explosions to the boss
 * controller's hit handling.
 */
using UnityEngine;

public class Boss00CheckCollider : MonoBehaviour
{
    public Boss00Controler bossControler;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet") || other.CompareTag("Missile") || other.CompareTag("Explosion"))
        {
            this.bossControler.SetUpHit(other);
        }
    }
}
