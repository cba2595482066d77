using UnityEngine;

// Shakes the camera it sits on, in world units
public class ShakeController : MonoBehaviour
{
	// dung khi strength = -1
	public float strengthDefault = 0.1f;

	bool isShaking;
	float timeShake;
	float strength;
	float countTime;
	Vector3 posOrigin;

	// _time = -1: rung cho den khi SetUpStopShake
	public void SetUpShakeWorldPoint (float _time, float _strength)
	{
		// The origin is taken only when a shake starts; retaking it mid-shake would save a shaken
		// position and leave the camera off its place.
		if (!isShaking) {
			isShaking = true;
			posOrigin = transform.position;
		}
		timeShake = _time;
		strength = _strength < 0 ? strengthDefault : _strength;
		countTime = 0;
	}

	public void SetUpStopShake ()
	{
		if (isShaking) {
			isShaking = false;
			transform.position = posOrigin;
		}
	}

	void LateUpdate ()
	{
		if (!isShaking) {
			return;
		}
		// A negative time never times out.
		if (timeShake >= 0 && countTime > timeShake) {
			SetUpStopShake ();
			return;
		}
		// chay ca khi timeScale = 0 (hoi dung final dash)
		countTime += Time.unscaledDeltaTime;
		// Each offset is from the origin, not the last frame, so the camera cannot drift.
		transform.position = posOrigin + new Vector3 (Random.Range (-strength, strength), Random.Range (-strength, strength), 0);
	}
}
