/*
 * Enlarges the magnet aura and lets the player object destroy itself.
 */
using UnityEngine;

public class PcPlayer01Controller : PcPlayerControler
{
	public void InstallMore()
	{
        Vector3 newScale = aura.magnetAura.transform.localScale;
        // Only x and y double, so a scale of (1,1,1) becomes (2,2,1).
        newScale.x *= 2f;
        newScale.y *= 2f;
        aura.magnetAura.transform.localScale = newScale;
    }

	//Huy chinh no
    public void SelfDestruction() {
        Destroy(gameObject);
    }
}
