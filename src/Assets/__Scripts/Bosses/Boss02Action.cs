/*
 * Holds one step of a boss attack sequence: a controller state, a delay before the next step, and
 * installed and finished flags that both start false.
 */
using UnityEngine;
using System;

[Serializable]
public class Boss02Action {
	public Boss02AttackController.State state;
	public float timeDelayToNextAction;

	private bool isInstalled = false;
	private bool isFinished = false;

	public bool IsFinished () {
		return isFinished;
	}

	public void SetFinish (bool _flag) {
		isFinished = _flag;
	}

	public bool IsInstalled () {
		return isInstalled;
	}

	public void SetBeInstalled (bool _flag) {
		isInstalled = _flag;
	}
}
