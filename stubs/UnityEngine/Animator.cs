// Stand-in for UnityEngine.Animator (Unity engine): no state machine or clips here. It keeps the parameters and
// triggers it is given, and any state asked after counts as entered and played to its end.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }

		public void Play(string stateName) { }
		public void Update(float deltaTime) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}
}
