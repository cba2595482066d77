/*
 * Steps a boss through a configured list of actions, one at a time. SetUpAction installs the
 * action at indexAction once, by calling the matching SetUp method on controller and recording its
 * state. Once SetFinishAction is called, that action is marked finished and SetUpNextAction runs
 * after its delay, advancing the index and installing the next action. Past the last action
 * isFinished latches, and Reset rewinds the index, clears every action's flags and cancels any
 * pending advance.
 */
using System;
using UnityEngine;

/// <summary>
/// One step of the sequence; its two runtime flags are private, so the inspector sets only the
/// state and the delay before the next step.
/// </summary>
[Serializable]
public class Boss01Action
{
    public Boss01AttackController.State state;
    public float timeDelayToNextAction;

    private bool isInstalled;
    private bool isFinished;

    public bool IsFinished()
    {
        return this.isFinished;
    }

    public void SetFinish(bool _flag)
    {
        this.isFinished = _flag;
    }

    public bool IsInstalled()
    {
        return this.isInstalled;
    }

    public void SetBeInstalled(bool _flag)
    {
        this.isInstalled = _flag;
    }
}

public class Boss01AttackController : MonoBehaviour
{
    public Boss01Action[] actions;
    public Boss01AttackController.State currentState;
    public Boss01Controller controller;

    private int indexAction;
    private bool isFinished;

    public enum State
    {
        none,
        intro,
        shotSpreadOnLeft,
        shotSpreadOnRight,
        shotNormalBothSides,
        getEnergyAndShotSpreadAll,
        leave
    }
    
	public void Reset()
    {
        this.indexAction = 0;
        this.isFinished = false;
        // After the reset this fails only for an empty array, which leaves currentState as it was.
        if (this.indexAction >= 0 && this.indexAction < this.actions.Length)
        {
            this.currentState = this.actions[this.indexAction].state;
        }
        for (int i = 0; i < this.actions.Length; i++)
        {
            this.actions[i].SetFinish(false);
            this.actions[i].SetBeInstalled(false);
        }
        // Drops a pending SetUpNextAction so that a delay started before the reset cannot advance
        // past the first action.
        base.CancelInvoke();
    }

    public void SetUpAction()
    {
        if (this.isFinished)
        {
            StaticObj.PrintOut("Finished!");
            return;
        }
        if (this.actions == null || this.actions.Length == 0)
        {
            StaticObj.PrintOut("Actions is Null or actions.Length == 0!");
            return;
        }
        if (this.controller == null)
        {
            StaticObj.PrintOut("Controller is Null!");
            return;
        }
        // Setup stops only when a manager exists but has no player; if GetInstance returns null,
        // the sequence still proceeds.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            StaticObj.PrintOut("Player is Null!");
            return;
        }
        if (this.indexAction >= 0 && this.indexAction < this.actions.Length)
        {
            if (this.actions[this.indexAction].IsFinished())
            {
                this.SetUpNextAction();
                return;
            }
            // The installed flag makes repeated calls harmless: an installed but unfinished action
            // is left running and the call does nothing.
            if (!this.actions[this.indexAction].IsInstalled())
            {
                switch (this.actions[this.indexAction].state)
                {
                case Boss01AttackController.State.none:
                    // Installs nothing, yet it is still marked installed below, so the sequence
                    // waits until SetFinishAction is called.
                    break;
                case Boss01AttackController.State.intro:
                    this.controller.SetUpIntro();
                    break;
                case Boss01AttackController.State.shotSpreadOnLeft:
                    this.controller.SetUpShotSpreadOnLeft();
                    break;
                case Boss01AttackController.State.shotSpreadOnRight:
                    this.controller.SetUpShotSpreadOnRight();
                    break;
                case Boss01AttackController.State.shotNormalBothSides:
                    this.controller.SetUpShotBothSides();
                    break;
                case Boss01AttackController.State.getEnergyAndShotSpreadAll:
                    this.controller.SetUpGetEnergy();
                    break;
                case Boss01AttackController.State.leave:
                    this.controller.SetUpLeave();
                    break;
                }
                this.currentState = this.actions[this.indexAction].state;
                this.actions[this.indexAction].SetBeInstalled(true);
                return;
            }
        }
        else
        {
            // With three actions, indexAction 3 lands here, and the latch makes every later call
            // return at the first check.
            this.isFinished = true;
        }
    }

    /// <summary>
    /// Called by name through Invoke in SetFinishAction, so the method name must match that string.
    /// </summary>
    private void SetUpNextAction()
    {
        this.indexAction++;
        this.SetUpAction();
    }

    public void SetFinishAction()
    {
        if (this.actions == null || this.actions.Length == 0)
        {
            return;
        }
        if (this.indexAction >= 0 && this.indexAction < this.actions.Length)
        {
            this.actions[this.indexAction].SetFinish(true);
            base.Invoke("SetUpNextAction", this.actions[this.indexAction].timeDelayToNextAction);
        }
    }
}
