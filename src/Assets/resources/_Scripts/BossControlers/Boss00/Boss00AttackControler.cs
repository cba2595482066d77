/*
 * Runs the boss's attack steps in order. SetUpAction starts the current step once through the
 * controller. SetFinishAction, called for example after the triple shot, marks the step finished
 * and invokes SetUpNextAction after the step's delay, which advances the index and starts the next
 * step. Past the last step the sequence is flagged finished and further calls do nothing. Reset
 * rewinds everything.
 */
using UnityEngine;

public class Boss00AttackControler : MonoBehaviour
{
    public Boss00Action[] actions;
    public Boss00AttackControler.State currentState;
    public Boss00Controler controller;

    /// <summary>
    /// Index of the current step in actions. Reaching actions.Length ends the sequence.
    /// </summary>
    private int indexAction;
    private bool isFinished;

    public enum State
    {
        none,
        intro,
        shot4Times,
        tripleShot,
        summonMiniMonster,
        leave
    }

    public void Reset()
    {
        this.indexAction = 0;
        this.isFinished = false;
        // The range check covers an empty array, in which case currentState keeps its old value.
        if (this.indexAction >= 0 && this.indexAction < this.actions.Length)
        {
            this.currentState = this.actions[this.indexAction].state;
        }
        for (int i = 0; i < this.actions.Length; i++)
        {
            this.actions[i].SetFinish(false);
            this.actions[i].SetBeInstalled(false);
        }
        // Cancels any pending SetUpNextAction from an earlier SetFinishAction, so it cannot
        // advance the rewound sequence.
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
        // Waits while no player exists. A missing PcPlayerManager does not block the step.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            StaticObj.PrintOut("Player is Null!");
            return;
        }
        if (this.indexAction >= 0 && this.indexAction < this.actions.Length)
        {
            // If the current step is already finished, this call moves to the next step right
            // away.
            if (this.actions[this.indexAction].IsFinished())
            {
                this.SetUpNextAction();
                return;
            }
            if (!this.actions[this.indexAction].IsInstalled())
            {
                // The state none starts nothing but still counts as installed, so the sequence
                // stays on that step until SetFinishAction is called.
                switch (this.actions[this.indexAction].state)
                {
                case Boss00AttackControler.State.none:
                    break;
                case Boss00AttackControler.State.intro:
                    this.controller.SetUpIntro();
                    break;
                case Boss00AttackControler.State.shot4Times:
                    this.controller.SetUpShot4Times();
                    break;
                case Boss00AttackControler.State.tripleShot:
                    this.controller.SetUpTripleShot();
                    break;
                case Boss00AttackControler.State.summonMiniMonster:
                    this.controller.SetUpSummonMiniMonster();
                    break;
                case Boss00AttackControler.State.leave:
                    this.controller.SetUpLeave();
                    break;
                }
                this.currentState = this.actions[this.indexAction].state;
                // Marking the step installed makes repeated calls during it return without
                // restarting it.
                this.actions[this.indexAction].SetBeInstalled(true);
                return;
            }
        }
        else
        {
            this.isFinished = true;
        }
    }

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
            // SetUpNextAction is invoked by name after this step's timeDelayToNextAction seconds;
            // for example, 1.5 waits 1.5 s.
            base.Invoke("SetUpNextAction", this.actions[this.indexAction].timeDelayToNextAction);
        }
    }
}
