/*
 * Runs a boss's attack pattern as an ordered list of actions, each naming a Boss05Controller move
 * and a delay before the next action. SetUpAction starts the current action's move once, guarded
 * by its installed flag. When the move is reported done through SetFinishAction, the action is
 * marked finished and SetUpNextAction is invoked after the delay; it advances the index and starts
 * the next move. Once the index passes the last action, the sequence is flagged finished and
 * further calls only log.
 */
using UnityEngine;

[System.Serializable]
public class Boss05Action
{
	public Boss05AttackController.State state;
	public float timeDelayToNextAction;
	/// <summary>
	/// Set once the action's move has been started, so repeated SetUpAction calls do not start it
	/// again.
	/// </summary>
	private bool isInstalled;
	private bool isFinished;

	public bool IsFinished ()
	{
		return isFinished;
	}

	public void SetFinish (bool _flag)
	{
		isFinished = _flag;
	}

	public bool IsInstalled ()
	{
		return isInstalled;
	}

	public void SetBeInstalled (bool _flag)
	{
		isInstalled = _flag;
	}
}

public class Boss05AttackController : MonoBehaviour
{
	//+ Enumeration

	public enum State
	{
		none,
		intro,
		shotSpreadOnLeft,
		shotSpreadOnRight,
		shotSpreadOnCenter,
		shotSpreadAllOnCenter,
		shotSpiral,
		shotSpreadAndPursue,
		changeElement,
		kamekameha3Times,
		leave
	}

	//+ Public Variables

	public Boss05Action[] actions;
	public Boss05AttackController.State currentState;
	public Boss05Controller controller;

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

		// Cancels any pending SetUpNextAction so a reset boss does not skip ahead.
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
		// Stops when a player manager exists but has no player; if there is no manager at all, the
		// action still runs.
		if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () == null)
		{
			StaticObj.PrintOut ("Player is Null!");
			return;
		}
		if (indexAction >= 0 && indexAction < actions.Length)
		{
			// A finished action that is still current moves the sequence on at once.
			if (actions [indexAction].IsFinished ())
			{
				SetUpNextAction ();
			} else
			{
				if (!actions [indexAction].IsInstalled ())
				{
					switch (actions [indexAction].state)
					{
					case State.none:
						break;
					case State.intro:
						controller.SetUpIntro ();
						break;
					case State.shotSpreadOnLeft:
						controller.SetUpShotSpreadOnLeft ();
						break;
					case State.shotSpreadOnRight:
						controller.SetUpShotSpreadOnRight ();
						break;
					case State.shotSpreadOnCenter:
						controller.SetUpShotSpreadOnCenter ();
						break;
					case State.shotSpiral:
						controller.SetUpShotSpiral ();
						break;
					case State.changeElement:
						controller.SetUpChangeElement ();
						break;
					case State.shotSpreadAndPursue:
						controller.SetUpShotSpreadAndPursue ();
						break;
					case State.kamekameha3Times:
						controller.SetUpSkillKamekameha3Times ();
						break;
					case State.shotSpreadAllOnCenter:
						controller.SetUpShotSpreadAllOnCenter ();
						break;
					case State.leave:
						controller.SetUpLeave ();
						break;
					}
					currentState = actions [indexAction].state;
					actions [indexAction].SetBeInstalled (true);
				}
			}
		} else
		{
			// An index past the end marks the whole sequence finished, and later calls return at
			// the first check.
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
			// Example: a delay of 1.5 starts the next action 1.5 seconds after this one is
			// reported done; Reset cancels the call if it has not yet fired.
			Invoke ("SetUpNextAction", actions [indexAction].timeDelayToNextAction);
		}
	}
}
