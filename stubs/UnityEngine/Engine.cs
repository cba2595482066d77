// Stand-in for the Unity player loop (no Unity counterpart): the driver that the Player and the tests use to run
// frames, load scenes and hand work from other threads to the game; and the runtime's bookkeeping.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances the clocks by this fixed amount (times Time.timeScale for scaled
		/// time), however long the frame really took, unlike Unity, where the frame time follows
		/// the real clock.
		/// </summary>
		public static float frameTime = 1f / 60f;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static double time, fixedTime, unscaledTime;
		internal static float deltaTime;
		internal static int fixedSteps, frames;
		internal static bool inFixed;
		internal static List<string> sceneNames = new List<string>();
		internal static string sceneName;
		static string pendingScene;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			for (int i = 0; i < 5 && objects.Count > 0; i++)
			{
				foreach (GameObject go in objects.ToArray())
					if (go.transform._parent == null) DestroyTree(go);
				objects.RemoveAll(o => o.destroyed);
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			posted = new ConcurrentQueue<Action>();
			time = fixedTime = unscaledTime = 0;
			deltaTime = 0f;
			fixedSteps = 0;
			frames = 0;
			// The random generator restarts from seed 0 on every Reset, so a run can be repeated,
			// unlike Unity, which does not start each run from the same fixed seed.
			Random.rng = new System.Random(0);
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			sceneName = pendingScene = null;
			Resources.Clear();
			PlayerPrefs.cache = null;
			Input.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		internal static void LoadScene(string name)
		{
			if (scenes.ContainsKey(name)) pendingScene = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it");
		}

		// A coroutine on the frame loop from now (its owner, if any, stops it by going away).
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Resume();
			return c;
		}

		public static void Post(Action a)
		{
			posted.Enqueue(a);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Round(seconds / frameTime));
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds = 10f)
		{
			for (float t = 0f; t < maxSeconds && !done(); t += frameTime)
			{
				Step();
				Thread.Sleep(1);
			}
			return done();
		}

		// One frame: posted actions, Starts, FixedUpdate steps, Update, coroutines, Invokes, LateUpdate, end of frame,
		// destroys, then a scene load asked for during the frame (OnLevelWasLoaded once it is built).
		public static void Step()
		{
			frames++;
			deltaTime = frameTime * Time.timeScale;
			time += deltaTime;
			unscaledTime += frameTime;
			Input.NextFrame();
			Action a;
			while (posted.TryDequeue(out a)) Run(a);
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.started && b.awoken && !b.destroyed && b.gameObject.live)
					{
						b.started = true;
						again = true;
						Send(b, "Start");
					}
			}
			inFixed = true;
			while (Time.fixedDeltaTime > 0f && fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				fixedSteps++;
				SendAll("FixedUpdate");
				Physics2D.Step();
				Poll(Coroutine.Wait.Fixed);
			}
			inFixed = false;
			SendAll("Update");
			Poll(Coroutine.Wait.Frame);
			foreach (Invocation i in invokes.ToArray())
				if (i.at <= time + 1e-5 && invokes.Remove(i) && !i.owner.destroyed) Call(i.owner, i.method);
			SendAll("LateUpdate");
			Poll(Coroutine.Wait.EndOfFrame);
			for (int pass = 0; pass < 10 && destroyQueue.Count > 0; pass++)
			{
				var due = destroyQueue.FindAll(p => p.Value <= time + 1e-5);
				destroyQueue.RemoveAll(p => p.Value <= time + 1e-5);
				foreach (var p in due) Object.DestroyImmediate(p.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform._parent == null && !go.keep && !go.asset) DestroyTree(go);
				objects.RemoveAll(o => o.destroyed);
				sceneName = name;
				Run(scenes[name]);
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.destroyed && b.gameObject.live) Send(b, "OnLevelWasLoaded", sceneNames.IndexOf(name));
			}
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.gameObject.live) Send(b, message);
		}

		static void Poll(Coroutine.Wait phase)
		{
			for (int i = 0, n = coroutines.Count; i < n; i++) coroutines[i].Poll(phase);
		}

		static void Run(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// A message by name: a method without parameters (or with the one given), public or private, declared on the
		// script or a base class.
		internal static void Send(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), message, arg == null ? 0 : 1);
			if (m != null) Call(b, m, arg == null ? null : new[] { arg });
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = Method(b.GetType(), method);
			if (m != null) Call(b, m);
			else Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
		}

		static void Call(MonoBehaviour b, MethodInfo m, object[] args = null)
		{
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static MethodInfo Method(Type type, string name, int parameters = 0)
		{
			var key = (type, name + "/" + parameters);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == parameters)
					{
						m = mi;
						break;
					}
			return methods[key] = m;
		}

		internal static object New(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}

		// Awake (once) and OnEnable of a script whose object is in the scene and active.
		internal static void Activate(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.live) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (!b.onEnabled && !b.destroyed && b.gameObject.live)
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Activate(GameObject root)
		{
			var tree = new List<GameObject>();
			Collect(root.transform, tree);
			foreach (GameObject go in tree)
				if (go.live)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) Activate((MonoBehaviour)c);
		}

		static void Deactivate(MonoBehaviour b)
		{
			if (b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
			foreach (Coroutine c in coroutines)
				if (c.owner == b) c.Stop();
		}

		// The script is going away: OnDisable, OnDestroy (if it was ever awake), no more coroutines or Invokes.
		internal static void Destroyed(MonoBehaviour b)
		{
			Deactivate(b);
			if (b.awoken) Send(b, "OnDestroy");
			invokes.RemoveAll(i => i.owner == b);
		}

		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.children) Collect(c, list);
		}

		// Runs a change to an object's active state or place, then sends OnDisable/OnEnable (and a first Awake) to the
		// scripts of every object below it whose being in the scene and active changed.
		internal static void Change(GameObject root, Action change)
		{
			var tree = new List<GameObject>();
			Collect(root.transform, tree);
			var was = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) was[i] = tree[i].live;
			change();
			for (int i = 0; i < tree.Count; i++)
				if (was[i] && !tree[i].live)
					foreach (Component c in tree[i].components.ToArray())
						if (c is MonoBehaviour) Deactivate((MonoBehaviour)c);
			for (int i = 0; i < tree.Count; i++)
				if (!was[i] && tree[i].live)
					foreach (Component c in tree[i].components.ToArray())
						if (c is MonoBehaviour) Activate((MonoBehaviour)c);
						else if (c is Animator) ((Animator)c).lastTrigger = null;
		}

		internal static void DestroyTree(GameObject root)
		{
			if (root.destroyed) return;
			var tree = new List<GameObject>();
			Collect(root.transform, tree);
			foreach (GameObject go in tree)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) Destroyed((MonoBehaviour)c);
			foreach (GameObject go in tree)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			root.transform.Link(null);
		}
	}
}
