/*
 * Moves the object along an ellipse around a center object, one step per frame from a coroutine.
 * The center is read every frame, and starting a new move stops the previous one.
 */
using UnityEngine;
using System.Collections;

//Bay vong quanh 1 tam theo hinh elip
public class MoveAroundController : MonoBehaviour {

	private IEnumerator moveAction;

	//_numLoop < 0: bay mai mai
	public void SetUpMoveAround(float _radiusX, float _radiusY, float _startDegree, float _degreePerSecond, int _numLoop, GameObject _center) {
		StopMove();
		moveAction = DoActionMoveAround(_radiusX, _radiusY, _startDegree, _degreePerSecond, _numLoop, _center);
		StartCoroutine(moveAction);
	}

	IEnumerator DoActionMoveAround(float _radiusX, float _radiusY, float _startDegree, float _degreePerSecond, int _numLoop, GameObject _center) {
		float _degreeMoved = 0;
		// The loop ends once the absolute angle travelled reaches 360 times _numLoop, so a
		// negative speed also ends. A _numLoop of 0 ends before any position is set.
		while (_numLoop < 0 || Mathf.Abs(_degreeMoved) < 360f * _numLoop) {
			float _rad = (_startDegree + _degreeMoved) * Mathf.Deg2Rad;
			transform.position = new Vector3(_center.transform.position.x + _radiusX * Mathf.Cos(_rad), _center.transform.position.y + _radiusY * Mathf.Sin(_rad), transform.position.z);
			yield return null;
			_degreeMoved += _degreePerSecond * Time.deltaTime;
		}
		moveAction = null;
	}

	public void StopMove() {
		if (moveAction != null) {
			StopCoroutine(moveAction);
			moveAction = null;
		}
	}

	public void Reset() {
		StopMove();
	}
}
