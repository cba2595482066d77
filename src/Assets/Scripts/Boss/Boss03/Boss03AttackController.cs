/*
 * Steps a boss through its configured actions list one at a time. SetUpAction starts the current
 * action on Boss03Controller only once, guarded by the action's installed flag, or advances if
 * that action is already finished. SetFinishAction marks the current action finished and schedules
 * SetUpNextAction after that action's timeDelayToNextAction; SetUpNextAction then moves the index
 * forward and starts the next action. Once the index runs past the end, isFinished is set and no
 * further actions start. Reset rewinds to the first action and cancels any pending scheduled call.
 */
using UnityEngine;

[System.Serializable]
public class Boss03Action
{
	public Boss03AttackController.State state;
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

public class Boss03AttackController : MonoBehaviour {

	public enum State
	{
		none,
		intro,
		move,
		leave,
		
		summonMiniMeteors
	}
	
	public Boss03Action[] actions;
	
	int indexAction;
	public State currentState;
	
	public Boss03Controller controller;
	
	bool isFinished;
	
	public void Reset()
	{
		indexAction = 0;
		isFinished = false;
		
		if(indexAction >= 0 && indexAction < actions.Length)
		{
			currentState = actions[indexAction].state;
		}
		
		for( int i = 0; i < actions.Length; i++)
		{
			actions[i].SetFinish(false);
			actions[i].SetBeInstalled(false);
		}
		CancelInvoke();
	}
	
	public void SetUpAction()
	{
		if(isFinished)
		{
			StaticObj.PrintOut("Finished!");
			return;
		}
		
		if(actions == null || actions.Length == 0)
		{
			StaticObj.PrintOut("Actions is Null or actions.Length == 0!");
			return;
		}
		
		if(controller == null)
		{
			StaticObj.PrintOut("Controller is Null!");
			return;
		}
		
		// Stops only when a PcPlayerManager exists and has no player; if there is no manager at
		// all, the action goes ahead.
		if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer () == null)
		{
			StaticObj.PrintOut("Player is Null!");
			return;
		}
		
		if(indexAction >= 0 && indexAction < actions.Length)
		{
			if(actions[indexAction].IsFinished() == true)
			{
				SetUpNextAction();
			}
			else
			{
				if(!actions[indexAction].IsInstalled())
				{
					switch(actions[indexAction].state) {
					case State.intro:
						controller.SetUpIntro();
						break;
					case State.move:
						controller.SetUpMoveAndShot();
						break;
					case State.leave:
						controller.SetUpLeave();
						break;
					// States with no case here, such as none and summonMiniMeteors, call nothing
					// on the controller but are still marked installed, so only a SetFinishAction
					// call moves them on.
					default:
						break;
					}
					
					currentState = actions[indexAction].state;
					actions[indexAction].SetBeInstalled(true);
				}
			}
		}
		else
		{
			isFinished = true;
		}
	}
	
	void SetUpNextAction()
	{
		indexAction++;
		SetUpAction();
	}
	
	public void SetFinishAction()
	{
		if(actions == null || actions.Length == 0)
		{
			return;
		}
		
		if(indexAction >= 0 && indexAction < actions.Length)
		{
			actions[indexAction].SetFinish(true);
			// Invoked by name, so the CancelInvoke in Reset drops any pending step.
			Invoke("SetUpNextAction", actions[indexAction].timeDelayToNextAction);
		}
	}
	
	
}
