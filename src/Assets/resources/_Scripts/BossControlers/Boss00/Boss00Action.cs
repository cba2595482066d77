/*
 * One step of the boss's attack script: the state to play, the delay before the next step, and
 * flags for whether the step was started and finished.
 */
using System;

[Serializable]
public class Boss00Action
{
    public Boss00AttackControler.State state;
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
