/*
 * One step of the boss attack sequence: the state to run, plus runtime flags that mark the step as
 * started (installed) and as completed.
 */
using System;
using UnityEngine;

[Serializable]
public class Boss06Action
{
    public Boss06AttackController.State state;
    /// <summary>
    /// Seconds the attack controller waits after this step finishes before it sets up the next one.
    /// </summary>
    public float timeDelayToNextAction; 

    private bool isInstalled;
    private bool isFinished;
    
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
