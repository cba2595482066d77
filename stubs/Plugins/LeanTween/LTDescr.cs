// Stand-in for LTDescr (LeanTween plug-in): one tween: its target, values, ease, ping-pong loops and completion callback.
using System;
using UnityEngine;

public class LTDescr
{
	public int id;
	internal GameObject gameObject;
	internal Func<Transform, Vector3> get;
	internal Action<Transform, Vector3> set;
	internal bool isRotation;
	internal Vector3 from;
	internal Vector3 to;
	internal float time;
	internal bool removed;
	LeanTweenType ease = LeanTweenType.linear;
	Action onComplete;
	bool started;
	float passed;
	float direction = 1f;
	bool pingPong;
	int loopCount;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setLoopPingPong(int loops)
	{
		pingPong = true;
		loopCount = loops == 0 ? 1 : loops;
		return this;
	}

	// Moves the tween on by dt seconds; true when it has ended.
	internal bool Advance(float dt)
	{
		Transform transform = gameObject.transform;
		if (!started) {
			started = true;
			from = get(transform);
			if (isRotation)
				to.x = ClosestRot(from.x, to.x);
		}
		passed = Math.Clamp(passed + dt * direction, 0f, Math.Max(time, 0f)); // no time left: at its end at once
		float ratio = time > 0f ? passed / time : 1f;
		set(transform, from + (to - from) * Ease(ratio));
		if (direction > 0f ? ratio < 1f : ratio > 0f)
			return false;
		if (!pingPong)
			return true;
		if (loopCount > 0)
			loopCount--;
		direction = -direction;
		return loopCount == 0;
	}

	internal void Complete()
	{
		if (onComplete != null)
			onComplete();
	}

	float Ease(float t)
	{
		switch (ease) {
		case LeanTweenType.easeOutQuad: return t * (2f - t);
		case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case LeanTweenType.easeInCubic: return t * t * t;
		case LeanTweenType.easeInSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
		case LeanTweenType.easeInOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
		case LeanTweenType.easeInCirc: return 1f - MathF.Sqrt(1f - t * t);
		case LeanTweenType.easeOutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
		default: return t;
		}
	}

	// The angle equal to `to` (mod 360) nearest to `from`, as LeanTween turns the short way.
	static float ClosestRot(float from, float to)
	{
		float minusWhole = to - 360f;
		float plusWhole = to + 360f;
		float toDiff = Math.Abs(to - from);
		float minusDiff = Math.Abs(minusWhole - from);
		float plusDiff = Math.Abs(plusWhole - from);
		if (toDiff < minusDiff && toDiff < plusDiff)
			return to;
		return minusDiff < plusDiff ? minusWhole : plusWhole;
	}
}
