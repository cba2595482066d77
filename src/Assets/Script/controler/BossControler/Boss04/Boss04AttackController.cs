/*
 * Steps the boss through an ordered list of actions. SetUpAction starts the current action once
 * through the controller. SetFinishAction marks that action done and schedules SetUpNextAction
 * after the action's own delay. SetUpNextAction then advances the index and calls SetUpAction
 * again. Reset rewinds the index, clears every action's flags and cancels pending invokes.
 */
using UnityEngine;

public class Boss04AttackController : MonoBehaviour
{
	//+ Enumeration

	public enum State
	{
		none,
		intro,
		move
	}

	//+ Public Variables

	public Boss04Action[] actions;
	public Boss04AttackController.State currentState;
	public Boss04Controller controller;

	//+ Private Variables

	private int indexAction;
	private bool isFinished;

	//+ Private Methods

	public void Reset ()
	{
		indexAction = 0;
		isFinished = false;

		if (indexAction >= 0 && indexAction < actions.Length)
		{
			currentState = actions [indexAction].state;
		}
		for (int i = 0; i < actions.Length; i++)
		{
			actions [i].SetFinish (false);
			actions [i].SetBeInstalled (false);
		}

		// Drops any SetUpNextAction still pending from SetFinishAction, so an old delay cannot
		// advance the restarted sequence.
		CancelInvoke ();
	}

	public void SetUpAction ()
	{
		if (isFinished)
		{
			StaticObj.PrintOut ("Finished!");
			return;
		}
		if (actions == null || actions.Length == 0)
		{
			StaticObj.PrintOut ("Actions is Null or actions.Length == 0!");
			return;
		}
		if (controller == null)
		{
			StaticObj.PrintOut ("Controller is Null!");
			return;
		}
		if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () == null)
		{
			StaticObj.PrintOut ("Player is Null!");
			return;
		}
		// An index past the end, such as 3 with three actions, marks the sequence finished, and
		// later calls return early.
		if (indexAction >= 0 && indexAction < actions.Length)
		{
			if (actions [indexAction].IsFinished ())
			{
				SetUpNextAction ();
			} else
			{
				// The installed flag makes repeated calls start each action only once.
				if (!actions [indexAction].IsInstalled ())
				{
					switch (actions [indexAction].state)
					{
					case State.none:
						break;
					case State.intro:
						controller.SetUpIntro ();
						break;
					case State.move:
						controller.SetUpMove ();
						break;
					}
					currentState = actions [indexAction].state;
					actions [indexAction].SetBeInstalled (true);
				}
			}
		} else
		{
			isFinished = true;
		}
	}

	void SetUpNextAction ()
	{
		indexAction++;
		SetUpAction ();
	}

	//+ Public Methods

	public void SetFinishAction ()
	{
		if (actions == null || actions.Length == 0)
		{
			return;
		}
		if (indexAction >= 0 && indexAction < actions.Length)
		{
			actions [indexAction].SetFinish (true);
			// The delay is read from the action that just finished, before the index moves on.
			Invoke ("SetUpNextAction", actions [indexAction].timeDelayToNextAction);
		}
	}
}
