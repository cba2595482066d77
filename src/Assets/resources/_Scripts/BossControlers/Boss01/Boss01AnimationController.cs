/*
 * Forwards calls to bossController: four of them start the controller's action routines as
 * coroutines owned by this component, while ShotSpreadAll runs its setup directly. currentAnimator
 * fetches the attached Animator on first use and caches it.
 */
using UnityEngine;

public class Boss01AnimationController : MonoBehaviour
{
    public Boss01Controller bossController;

    private Animator animator;

    public Animator currentAnimator
    {
        get
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }

            return animator;
        }
    }
    
    public void ShotOnLeft()
    {
        base.StartCoroutine(bossController.DoActionShotSpreadOnLeft());
    }

    public void ShotOnRight()
    {
        base.StartCoroutine(bossController.DoActionShotSpreadOnRight());
    }

    public void ShotOn2Arm()
    {
        base.StartCoroutine(bossController.DoActionShotBothSides());
    }

    public void GetEnergy()
    {
        base.StartCoroutine(bossController.DoActionGetEnergy());
    }

    public void ShotSpreadAll()
    {
        bossController.SetUpShotSpreadAll();
    }
}
