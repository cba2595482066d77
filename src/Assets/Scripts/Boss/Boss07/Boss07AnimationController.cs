/*
 * Each public method starts the matching attack coroutine from bossController through this
 * component's StartCoroutine, so the coroutine runs on this object and stops if it is deactivated
 * or destroyed.
 */
using UnityEngine;

public class Boss07AnimationController : MonoBehaviour {

    public Boss07Controller bossController;

    private Animator animator;

    public Animator currentAnimator {
        get {
            // The Animator is looked up on this GameObject on first access and cached; if none is
            // found, the lookup repeats on each access.
            if (animator == null) animator = GetComponent<Animator>();
            return animator;
        }
    }

    public void ShotSpreadOnLeft() {
        StartCoroutine(bossController.DoActionShotSpreadOnLeft());
    }

    public void ShotSpreadOnRight() {
        StartCoroutine(bossController.DoActionShotSpreadOnRight());
    }

    public void ShotSpiral() {
        StartCoroutine(bossController.DoActionShotSpiralOnCenter());
    }

    public void ShotOrientedOnLeft() {
        StartCoroutine(bossController.DoActionShotOrientateOnLeft());
    }

    public void ShotOrientedOnRight() {
        StartCoroutine(bossController.DoActionShotOrientateOnRight());
    }

    public void SummonMonster() {
        StartCoroutine(bossController.DoActionSummonMiniMonster());
    }

    public void ShotSpreadRandomOnCenter() {
        StartCoroutine(bossController.DoActionShotSpreadRandomOnCenter());
    }
}
