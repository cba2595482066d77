/*
 * Runs the boss's attack pattern as an ordered list of actions. SetUpAction installs the current
 * action once by calling the controller's matching SetUp method. SetFinishAction marks that action
 * done and, after the action's delay, SetUpNextAction moves the index on and installs the next
 * one. Once the index passes the end, the sequence counts as finished until Reset clears the
 * index, the flags and any pending delayed call.
 */
using UnityEngine;

public class Boss06AttackController : MonoBehaviour
{
    /// <summary>
    /// Played in array order; the per-action flags are runtime state that Reset clears.
    /// </summary>
    public Boss06Action[] actions;
    public State currentState;
    public Boss06Controller controller;

    /// <summary>
    /// Only ever grows by one, so it reaches actions.Length exactly when the sequence runs out.
    /// </summary>
    private int indexAction;
    private bool isFinished;

    public enum State
    {
        none,
        summonShadow,
        intro,
        shotSpreadRandom,
        createExplosion,
        shotSpreadOnCenter00,
        shotSpreadOnCenter01,
        shotNormalOnCenter,
        disappear,
        deviatePlayer,
    };

    /// <summary>
    /// Restarts from the first action and shows its state at once. CancelInvoke drops a pending
    /// SetUpNextAction so that an old delay cannot skip the new first action.
    /// </summary>
    public void Reset()
    {
        indexAction = 0;
        isFinished = false;

        if (indexAction >= 0 && indexAction < actions.Length)
        {
            currentState = actions[indexAction].state;
        }

        for (int i = 0; i < actions.Length; i++)
        {
            actions[i].SetFinish(false);
            actions[i].SetBeInstalled(false);
        }

        CancelInvoke();
    }

    public void SetUpAction()
    {
        if (isFinished)
        {
            StaticObj.PrintOut("Finished!");
            return;
        }

        if (actions == null || actions.Length == 0)
        {
            StaticObj.PrintOut("Actions is Null or actions.Length == 0!");
            return;
        }

        if (controller == null)
        {
            StaticObj.PrintOut("Controller is Null!");
            return;
        }

        // Aborts only when a manager exists without a player; if there is no manager, the check is
        // skipped.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            StaticObj.PrintOut("Player is Null!");
            return;
        }

        if (indexAction >= 0 && indexAction < actions.Length)
        {
            // A finished action moves straight on. An action that is installed but not yet
            // finished is left alone, so repeated calls never run its SetUp twice.
            if (actions[indexAction].IsFinished())
            {
                SetUpNextAction();
            } 
            else if (!actions[indexAction].IsInstalled())
            {
                    switch (actions[indexAction].state)
                    {
                        // A none step installs nothing and waits for an outside SetFinishAction
                        // call to advance the sequence.
                        case State.none:
                            break;
                        case State.summonShadow:
                            controller.SetUpSummonShadow();
                            break;
                        case State.intro:
                            controller.SetUpIntro();
                            break;
                        case State.shotSpreadRandom:
                            controller.SetUpShotSpreadRandom();
                            break;
                        case State.createExplosion:
                            controller.SetUpCreateExplosion();
                            break;
                        case State.shotSpreadOnCenter00:
                            controller.SetUpShotSpreadOnCenter00();
                            break;
                        case State.shotSpreadOnCenter01:
                            controller.SetUpShotSpreadOnCenter01();
                            break;
                        case State.shotNormalOnCenter:
                            controller.SetUpShotNormalOnCenter();
                            break;
                        case State.disappear:
                            controller.SetUpDisappear();
                            break;
                        case State.deviatePlayer:
                            controller.SetUpDeviatePlayer();
                            break;
                    }
                    currentState = actions[indexAction].state;
                    actions[indexAction].SetBeInstalled(true);
            }
        } 
        else
        {
            // Example: with two actions, finishing the second moves the index to 2 and lands here.
            // Later calls only log Finished until Reset is called.
            isFinished = true;
        }
    }

    private void SetUpNextAction()
    {
        indexAction++;
        SetUpAction();
    }

    public void SetFinishAction()
    {
        if (actions == null || actions.Length == 0)
        {
            return;
        }

        if (indexAction >= 0 && indexAction < actions.Length )
        {
            actions[indexAction].SetFinish(true);
            // Invoke finds SetUpNextAction by its name, so renaming that method breaks the delayed
            // advance.
            Invoke("SetUpNextAction", actions[indexAction].timeDelayToNextAction);
        }
    }
}
