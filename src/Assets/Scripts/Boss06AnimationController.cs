/*
 * Relays calls into the boss controller by starting its matching action coroutines on this
 * component, and exposes this object's Animator. Every relay method does nothing if no controller
 * is assigned.
 */
using UnityEngine;

public class Boss06AnimationController : MonoBehaviour
{
    public Boss06Controller bossController;
    private Animator animator;

    public Animator currentAnimator
    {
        // Looks up the Animator on this GameObject on first access and caches it. If none is
        // attached it returns null and looks again on the next access.
        get
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            return animator;
        }
    }

    public void ShotSpreadRandom()
    {
        if (bossController == null) return;
        // The coroutine runs on this component, so disabling or destroying this object stops it
        // even while the controller stays active.
        StartCoroutine(bossController.DoActionShotSpreadRandom());
    }

    public void CreateExplosion()
    {
        if (bossController == null) return;
        StartCoroutine(bossController.DoActionCreateExplosion());
    }

    public void ShotSpreadCenter()
    {
        if (bossController == null) return;
        StartCoroutine(bossController.DoActionShotSpreadOnCenter00());
    }

    public void DeviatePlayer()
    {
        if (bossController == null) return;
        StartCoroutine(bossController.DoActionDeviatePlayer());
    }

    public void ShotNormalOnCenter()
    {
        if (bossController == null) return;
        StartCoroutine(bossController.DoActionShotNormalOnCenter());
    }

    public void ShotSpreadOnCenter2()
    {
        if (bossController == null) return;
        StartCoroutine(bossController.DoActionShotSpreadOnCenter01());
    }
}
