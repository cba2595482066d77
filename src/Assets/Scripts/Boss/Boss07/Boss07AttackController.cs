/*
 * Runs the boss fight as an ordered script of Boss07Action entries. SetUpAction installs the
 * current entry once by calling the matching controller SetUp method. SetFinishAction marks that
 * entry finished and, after its timeDelayToNextAction seconds, SetUpNextAction advances the index
 * and installs the next entry. When the index passes the end, the sequence is marked finished and
 * later calls only log. Reset rewinds the index and all per-action flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class Boss07Action {
    public Boss07AttackController.State state;
    public float timeDelayToNextAction;

    /// <summary>
    /// These flags are private, so Unity does not serialize them; they track runtime progress only,
    /// while state and the delay come from the Inspector.
    /// </summary>
    private bool isInstalled = false;
    private bool isFinished = false;

    public bool IsFinished() {
        return isFinished;
    }

    public void SetFinish(bool _flag) {
        isFinished = _flag;
    }

    public bool IsInstalled() {
        return isInstalled;
    }

    public void SetBeInstalled(bool _flag) {
        isInstalled = _flag;
    }
}

public class Boss07AttackController : MonoBehaviour {

    public enum State {
        none,
        intro,
        shotSpreadOnLeft,
        shotSpreadOnRight,
        shotSpiralOnCenter,
        shotOrientateOnLeft,
        shotOrientateOnRight,
        summonMonster,
        shotSpreadRandomOnCenter,
        leave
    }

    public Boss07Action[] actions;
    public State currentState;
    public Boss07Controller controller;

    /// <summary>
    /// Position in actions; it reaches actions.Length only after the last entry, which is when
    /// SetUpAction sets isFinished.
    /// </summary>
    private int indexAction = 0;
    private bool isFinished = false;

    public void Reset() {
        indexAction = 0;
        isFinished = false;

        // Shows the first entry's state as currentState before anything is installed.
        if (indexAction >= 0 && indexAction < actions.Length) {
            currentState = actions[indexAction].state;
        }

        for (int i = 0; i < actions.Length; ++i) {
            actions[i].SetFinish(false);
            actions[i].SetBeInstalled(false);
        }

        // Drops any pending delayed SetUpNextAction, so a delay scheduled before the rewind cannot
        // skip an action afterwards.
        CancelInvoke();
    }

    public void SetUpAction() {
        if (isFinished) {
            StaticObj.PrintOut("Finished!");
            return;
        }
        if (actions == null || actions.Length == 0) {
            StaticObj.PrintOut("Actions is Null or actions.Length == 0!");
            return;
        }
        if (controller == null) {
            StaticObj.PrintOut("Controller is Null!");
            return;
        }
        // Blocks only when the player manager exists but has no player; with no manager at all,
        // setup goes ahead.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() == null) {
            StaticObj.PrintOut("Player is Null!");
            return;
        }

        if (indexAction >= 0 && indexAction < actions.Length) {
            // SetUpNextAction calls back into this method, so several finished entries in a row
            // are skipped within one call.
            if (actions[indexAction].IsFinished()) {
                SetUpNextAction();
            }
            else {
                // The install flag makes repeated calls on the same entry do nothing until it is
                // finished.
                if (!actions[indexAction].IsInstalled()) {
                    switch (actions[indexAction].state) {
                        // A none entry calls nothing but is still marked installed, so it waits
                        // for SetFinishAction like any other entry.
                        case State.none:
                            break;
                        case State.intro:
                            controller.SetUpIntro();
                            break;
                        case State.shotSpreadOnLeft:
                            controller.SetUpShotSpreadOnLeft();
                            break;
                        case State.shotSpreadOnRight:
                            controller.SetUpShotSpreadOnRight();
                            break;
                        case State.shotSpiralOnCenter:
                            controller.SetUpShotSpiralOnCenter();
                            break;
                        case State.shotOrientateOnLeft:
                            controller.SetUpShotOrientateOnLeft();
                            break;
                        case State.shotOrientateOnRight:
                            controller.SetUpShotOrientateOnRight();
                            break;
                        case State.summonMonster:
                            controller.SetUpSummonMiniMonster();
                            break;
                        case State.shotSpreadRandomOnCenter:
                            controller.SetUpShotSpreadRandomOnCenter();
                            break;
                        case State.leave:
                            controller.SetUpLeave();
                            break;
                    }
                    currentState = actions[indexAction].state;
                    actions[indexAction].SetBeInstalled(true);
                }
            }
        }
        else {
            isFinished = true;
        }
    }

    /// <summary>
    /// Called by name through Invoke, so the string in SetFinishAction must match this method's
    /// name.
    /// </summary>
    private void SetUpNextAction() {
        indexAction++;
        SetUpAction();
    }

    public void SetFinishAction() {
        if (actions == null || actions.Length == 0) {
            return;
        }
        if (indexAction >= 0 && indexAction < actions.Length) {
            actions[indexAction].SetFinish(true);
            // For example, a delay of 1.5 advances to the next entry and installs it 1.5 seconds
            // after this call.
            Invoke("SetUpNextAction", actions[indexAction].timeDelayToNextAction);
        }
    }
}
