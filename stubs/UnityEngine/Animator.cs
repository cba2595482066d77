// Stand-in for UnityEngine.Animator (Unity engine): no state machine or clips here. It keeps its parameters; a state
// counts as entered and played to its end once a trigger whose name ends the state's name (case aside: "Hide" ends
// "Details Hide") is the last one set since it was enabled (a panel shown again waits for its "Hide" again). What the
// animator controller (content, not in the repository) adds is given by the builder that makes the prefab, as plain
// tables: the state reached by itself after a trigger, and the methods that a trigger's clip calls on the animator's
// object as animation events (on the next frame, or at the event's time into the clip, in scaled seconds, while that
// clip still plays: no other trigger set, the animator not disabled meanwhile).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal string lastTrigger; // since it was enabled

		// Stand-in members: the animator controller's content, set by the builders.
		public Dictionary<string, string> stateAfterTrigger = new Dictionary<string, string>();
		public Dictionary<string, string[]> eventsOfTrigger = new Dictionary<string, string[]>();
		public Dictionary<string, float> timeOfEvent = new Dictionary<string, float>(); // by method; else the next frame
		int triggersSet;

		public void SetTrigger(string name)
		{
			parameters[name] = true;
			lastTrigger = name;
			int clip = ++triggersSet;
			string[] methods;
			if (eventsOfTrigger.TryGetValue(name, out methods))
				foreach (string method in methods)
				{
					float time;
					if (!timeOfEvent.TryGetValue(method, out time))
						Engine.Post(() => gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver));
					else
						Engine.StartCoroutine(null, Event(method, time, clip));
				}
		}

		IEnumerator Event(string method, float time, int clip)
		{
			yield return new WaitForSeconds(time);
			if (clip == triggersSet && lastTrigger != null && gameObject.live)
				gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }

		public void Play(string stateName) { }
		public void Update(float deltaTime) { }

		// Stand-in member for the Player's screen: a "Hide" clip has taken the animator's object out of view.
		public bool hidden { get { return Reached("Hide"); } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(this); }

		internal bool Reached(string stateName)
		{
			string state;
			return lastTrigger != null && (stateName.EndsWith(lastTrigger, StringComparison.OrdinalIgnoreCase)
				|| stateAfterTrigger.TryGetValue(lastTrigger, out state) && state == stateName);
		}
	}
}
