// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the game's scripts. Messages (Awake, Start, Update...) are
// found by name and sent by the Engine's frame loop; coroutines and Invoke run on that loop too.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.routine == routine) c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this) c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.time + time });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(i => i.owner == this);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
