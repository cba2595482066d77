// Stand-in for LeanTween (LeanTween plug-in): the calls the game makes, and the hidden "~LeanTween" runner that advances
// every tween by Time.deltaTime each frame (so Time.timeScale 0 freezes them).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps all tweens in one list on a runner made on first use and kept across scene loads; each
/// call adds a tween with a new id, and removal marks it so a frame's pass over a copy of the list
/// skips it, while a destroyed object's tween ends without its callback.
/// </summary>
public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static int lastId;
	List<LTDescr> tweens = new List<LTDescr>();

	static List<LTDescr> Tweens {
		get {
			if (runner == null) {
				GameObject go = new GameObject("~LeanTween");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<LeanTween>();
			}
			return runner.tweens;
		}
	}

	public static LTDescr move(GameObject gameObject, Vector2 to, float time)
	{
		return Add(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time,
			t => t.position, (t, v) => t.position = v);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, new Vector3(to, 0f, 0f), time,
			t => new Vector3(t.position.x, 0f, 0f), (t, v) => t.position = new Vector3(v.x, t.position.y, t.position.z));
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, new Vector3(to, 0f, 0f), time,
			t => new Vector3(t.position.y, 0f, 0f), (t, v) => t.position = new Vector3(t.position.x, v.x, t.position.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, new Vector3(to, 0f, 0f), time,
			t => new Vector3(t.localPosition.y, 0f, 0f), (t, v) => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z));
	}

	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		LTDescr tween = Add(gameObject, new Vector3(to, 0f, 0f), time,
			t => new Vector3(t.eulerAngles.y, 0f, 0f), (t, v) => t.eulerAngles = new Vector3(t.eulerAngles.x, v.x, t.eulerAngles.z));
		tween.isRotation = true;
		return tween;
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		LTDescr tween = Add(gameObject, new Vector3(to, 0f, 0f), time,
			t => new Vector3(t.eulerAngles.z, 0f, 0f), (t, v) => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, v.x));
		tween.isRotation = true;
		return tween;
	}

	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr tween in Tweens.ToArray())
			if (tween.gameObject == gameObject)
				Remove(tween);
	}

	public static void cancel(GameObject gameObject, int id)
	{
		foreach (LTDescr tween in Tweens.ToArray())
			if (tween.id == id && tween.gameObject == gameObject)
				Remove(tween);
	}

	public static bool isTweening(GameObject gameObject)
	{
		return Tweens.Exists(tween => tween.gameObject == gameObject);
	}

	public static bool isTweening(int id)
	{
		return Tweens.Exists(tween => tween.id == id);
	}

	static LTDescr Add(GameObject gameObject, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
	{
		LTDescr tween = new LTDescr { id = ++lastId, gameObject = gameObject, to = to, time = time, get = get, set = set };
		Tweens.Add(tween);
		return tween;
	}

	static void Remove(LTDescr tween)
	{
		tween.removed = true;
		runner.tweens.Remove(tween);
	}

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray()) {
			if (tween.removed)
				continue;
			if (tween.gameObject == null)
				Remove(tween);
			else if (tween.Advance(Time.deltaTime)) {
				Remove(tween);
				tween.Complete();
			}
		}
	}
}
