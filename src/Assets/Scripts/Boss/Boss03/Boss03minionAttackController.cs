/*
 * Steps a minion through a serialized list of actions. SetUpAction starts the current action once
 * (a shot calls controller.SetUpShot) and marks it installed. SetFinishAction marks the action
 * finished and invokes SetUpNextAction after that action's delay, which advances the index and
 * starts the next action. Past the last action, isFinished blocks further calls until Reset
 * rewinds the index and cancels pending invokes.
 */
using UnityEngine;

[System.Serializable]
public class Boss03MinionAction
{
    // -- Fields --
    public Boss03minionAttackController.State state;
    /// <summary>
    /// Seconds passed to Invoke before the next action starts.
    /// </summary>
    public float timeDelayToNextAction;

    /// <summary>
    /// Lets SetUpAction tell an action that has already started from one that has finished.
    /// </summary>
    private bool isInstalled;
    private bool isFinished;

    // -- Methods --

    public bool IsFinished()
    {
        return isFinished;
    }
    public void SetFinish(bool _flag)
    {
        isFinished = _flag;
    }
    public bool IsInstalled()
    {
        return isInstalled;
    }
    public void SetBeInstalled(bool _flag)
    {
        isInstalled = _flag;
    }
}

public class Boss03minionAttackController : MonoBehaviour
{
    // -- Enums --
    public enum State
    {
        none = 0,
        shot = 1
    }

    // -- Fields ---
    public Boss03MinionController controller;
    public Boss03MinionAction[] actions;
    public State currentState;

    private int indexAction = 0;
    private bool isFinished = false;

    // -- Methods --
    public void Reset()
    {
        indexAction = 0;
        isFinished = false;

        // Reset assumes actions is not null, because the loop below reads its Length without a
        // check.
        if (indexAction >= 0 && indexAction < actions.Length)
        {
            currentState = actions[indexAction].state;
        }

        for (int i = 0; i < actions.Length; i++)
        {
            actions[i].SetFinish(false);
            actions[i].SetBeInstalled(false);
        }

        // Cancels a pending SetUpNextAction so it can't fire on the recycled minion.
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

        // Aborts only when the manager exists but has no player; a missing manager does not block.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            StaticObj.PrintOut("Player is Null!");
            return;
        }

        if (indexAction >= 0 && indexAction < actions.Length)
        {
            // A finished action advances recursively; a started but unfinished action leaves the
            // call with nothing to do.
            if (actions[indexAction].IsFinished() == true)
            {
                SetUpNextAction();
            }
            else if (actions[indexAction].IsInstalled() == false)
            {
                switch (actions[indexAction].state)
                {
                    case State.shot:
                        {
                            controller.SetUpShot();
                        }
                        break;
                    default:
                        break;
                }

                currentState = actions[indexAction].state;
                actions[indexAction].SetBeInstalled(true);
            }
        }
        else
        {
            // Running past the last action stops the sequence for good until Reset.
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

        if (indexAction >= 0 && indexAction < actions.Length)
        {
            actions[indexAction].SetFinish(true);

            // Invoked by name; e.g. a delay of 1.5 starts the next action 1.5 seconds later.
            Invoke("SetUpNextAction", actions[indexAction].timeDelayToNextAction);
        }
    }
}
