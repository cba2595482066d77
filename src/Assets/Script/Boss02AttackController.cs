/*
 * Runs a boss's attack pattern as an ordered list of actions, one at a time. SetUpAction starts
 * the current action once by mapping its state to a setup call on the controller. SetFinishAction
 * marks the action finished and, after that action's delay, SetUpNextAction moves the index
 * forward and calls SetUpAction again. When the index passes the end, the sequence is marked
 * finished. Reset rewinds the sequence and cancels any pending step.
 */
using UnityEngine;

public class Boss02AttackController : MonoBehaviour {
    public enum State {none, bombsIntro, bossIntro, bossShotLaser, bossShotSpread, moveLeft, moveCenter, moveRight, bossShotSpreadRandomSpeed, bossShake, bossShotSpreadFinal, dissapear }
    public Boss02Action[] actions;
    public State currentState;
    /// <summary>
    /// Points at the current action; a value equal to actions.Length means every action has been
    /// passed.
    /// </summary>
    int indexAction;
    bool isFinished;
    public Boss02Controller controller;
    public void Reset()
    {
        indexAction = 0;
        isFinished = false;
        // Right after being set to 0, this check fails only for an empty array, which leaves
        // currentState unchanged.
        if (indexAction >= 0 && indexAction < actions.Length)
        {
            currentState = actions[indexAction].state;
        }
        for (int i = 0; i < actions.Length; i++)
        {
            actions[i].SetFinish(false);
            actions[i].SetBeInstalled(false);
        }
        // Drops any SetUpNextAction call still scheduled by SetFinishAction, so an old delay
        // cannot move the rewound sequence forward.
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
        // Stops only when a player manager exists but has no player; a missing manager does not
        // block setup.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            StaticObj.PrintOut("Player is Null!");
            return;
        }
        if (indexAction >= 0 && indexAction < actions.Length)
        {
            // An action that is already finished is skipped at once instead of being set up again.
            if (actions[indexAction].IsFinished())
            {
                SetUpNextAction();
                return;
            }
            // The installed flag makes repeated calls harmless, so the controller setup runs once
            // per action.
            if (!actions[indexAction].IsInstalled())
            {
                switch (actions[indexAction].state)
                {
                    case State.none:
                        break;
                    case State.bombsIntro:
                        {
                            controller.SetUpBombIntro();
                            break;
                        }
                    case State.bossIntro:
                        {
                            controller.SetUpIntro();
                            break;
                        }
                    case State.bossShotLaser:
                        {
                            controller.SetUpShotLaser();
                            break;
                        }
                    case State.bossShotSpread:
                        {
                            controller.SetUpShotSpread();
                            break;
                        }
                    case State.moveLeft:
                        {
                            controller.SetUpMoveX(-4);
                            break;
                        }
                    case State.moveCenter:
                        {
                            controller.SetUpMoveX(0);
                            break;
                        }
                    case State.moveRight:
                        {
                            controller.SetUpMoveX(4);
                            break;
                        }
                    case State.bossShotSpreadRandomSpeed:
                        {
                            controller.SetUpShotSpreadRandom();
                            break;
                        }
                    case State.bossShake:
                        {
                            // This is the only case that hands the action's own delay to the
                            // controller.
                            controller.SetUpShake(actions[indexAction].timeDelayToNextAction);
                            break;
                        }
                    case State.bossShotSpreadFinal:
                        {
                            controller.SetUpShotSpreadFinal();
                            break;
                        }
                    case State.dissapear:
                        {
                            controller.SetUpDissapear();
                            break;
                        }
                    default:
                        break;
                }
                // currentState is updated for every state, none included, once setup has been
                // requested.
                currentState = actions[indexAction].state;
                actions[indexAction].SetBeInstalled(true);
            }
        }
        else
        {
            // An index past the end marks the sequence done, and later calls return at the first
            // check until Reset.
            isFinished = true;
        }
    }
    void SetUpNextAction()
    {
        // Each finished action found by SetUpAction calls back here, so a run of finished actions
        // is skipped in one chain.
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
            // The delay is in seconds, so a delay of 2 starts the next action 2 seconds after this
            // call.
            Invoke("SetUpNextAction", actions[indexAction].timeDelayToNextAction);
        }
    }
}
