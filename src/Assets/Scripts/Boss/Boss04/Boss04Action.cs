/*
 * A serializable step in the Boss04 attack sequence, holding an attack state, the delay before the
 * next step, and flags for whether the step has started and finished.
 */
using UnityEngine;

[System.Serializable]
public class Boss04Action
{
    // -- Fields --
    public Boss04AttackController.State state;
    public float timeDelayToNextAction;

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
