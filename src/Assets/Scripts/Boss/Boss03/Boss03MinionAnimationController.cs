/*
 * Exposes the minion's Animator, caching it on first use, and forwards the Shot1 animation event
 * to the minion controller's Shot.
 */
using UnityEngine;

public class Boss03MinionAnimationController : MonoBehaviour
{
    // -- Fields ---
    public Boss03MinionController bossController;
    private Animator animator;

    // Current animator.
    public Animator currentAnimator
    {
        get
        {
            if (animator == null)
            {
                // The lazy lookup works even when the minion's Awake asks for the Animator before
                // this component has run.
                animator = GetComponent<Animator>();
            }
            return animator;
        }
    }

    // -- Methods --

    // -- AnimationEvent - Only use for animation --
    // Shot1.
    public void Shot1()
    {
        if (bossController == null)
        {
            return;
        }

        // Called by an animation event; firing at this point ties the shot to the animation frame.
        bossController.Shot();
    }
}
