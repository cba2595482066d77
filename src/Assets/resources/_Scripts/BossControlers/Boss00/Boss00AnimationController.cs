/*
 * Receives the boss animation's events and runs the matching attacks on Boss00Controler. The
 * two-hand attack fires the middle gun and waits until it is done, then resets the boss and
 * reports the step as finished to the attack controller.
 */
using System.Collections;
using UnityEngine;

public class Boss00AnimationController : MonoBehaviour
{
    public Boss00Controler bossController;

    public Animator currentAnimator
    {
        get { return GetComponent<Animator>(); }
    }

    // Animation events of "AttackLeft", "AttackRight", "Attack2Hand", "SpawnMinion"
    public void AttackLeft()
    {
        bossController.SetUpShotOnLeft();
    }

    public void AttackRight()
    {
        bossController.SetUpShotOnRight();
    }

    public void Attack2Hand()
    {
        base.StartCoroutine(DoActionTripleShot());
    }

    public void SpawnMinion()
    {
        base.StartCoroutine(bossController.SummonMiniMonsterAction());
    }

    private IEnumerator DoActionTripleShot()
    {
        bossController.gunOnMiddleControler.SetUpShot(LeanTweenType.notUsed);
        // Checked every fixed step until the gun's state is back to none.
        while (bossController.gunOnMiddleControler.GetCurrentState() != GunControler.State.none)
        {
            yield return new WaitForFixedUpdate();
        }
        bossController.ResetState();
        bossController.attackControler.SetFinishAction();
    }
}
