// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, stepped by the Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Other }

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal Wait wait;
		internal int frame, fixedStep;
		internal double until;
		internal Coroutine other, nested;
		List<Coroutine> waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Resume()
		{
			if (done) return;
			try
			{
				if (!routine.MoveNext())
				{
					Finish();
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish();
				return;
			}
			object y = routine.Current;
			frame = Engine.frames;
			fixedStep = Engine.fixedSteps;
			// Anything not matched below waits one frame in this stub, an AsyncOperation included;
			// Unity waits for an AsyncOperation to finish.
			wait = Wait.Frame;
			if (y is WaitForSeconds)
			{
				wait = Wait.Seconds;
				until = Engine.time + ((WaitForSeconds)y).seconds;
			}
			else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
			else if (y is WaitForFixedUpdate) wait = Wait.Fixed;
			else if (y is IEnumerator)
			{
				nested = new Coroutine(owner, (IEnumerator)y);
				Engine.coroutines.Add(nested);
				nested.Resume();
				WaitFor(nested);
			}
			else if (y is Coroutine) WaitFor((Coroutine)y);
		}

		void WaitFor(Coroutine c)
		{
			if (c.done) return;
			wait = Wait.Other;
			other = c;
			if (c.waiters == null) c.waiters = new List<Coroutine>();
			c.waiters.Add(this);
		}

		// Resumes this coroutine if what it waits for has come about at this point of the frame (Frame: after Update).
		internal void Poll(Wait phase)
		{
			if (done) return;
			switch (wait)
			{
				case Wait.Frame: if (phase != Wait.Frame || frame == Engine.frames) return; break;
				case Wait.Seconds: if (phase != Wait.Frame || frame == Engine.frames || Engine.time + 1e-5 < until) return; break;
				case Wait.Fixed: if (phase != Wait.Fixed || fixedStep == Engine.fixedSteps) return; break;
				case Wait.EndOfFrame: if (phase != Wait.EndOfFrame) return; break;
				default: return;
			}
			Resume();
		}

		void Finish()
		{
			done = true;
			if (waiters == null) return;
			foreach (Coroutine w in waiters.ToArray())
				if (!w.done && w.wait == Wait.Other && w.other == this) w.Resume();
		}

		internal void Stop()
		{
			done = true;
			if (nested != null && !nested.done) nested.Stop();
		}
	}
}
