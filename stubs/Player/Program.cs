// Stand-in for the Unity player: starts the game at the Login scene, runs frames in real time and passes on typed
// lines: click Type.Method [args] [on TEXT], key KeyCode, drag x1 y1 x2 y2, type TEXT, wait seconds, show, quit (end of
// input quits too).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var lines = new BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = Console.ReadLine()) != null) lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			Scenes.Register();
			Application.LoadLevel(Constant.kSceneLogin);
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			double waitUntil = 0;
			long readFrame = 1; // the first frame builds the Login scene; after a key or a drag, the next line waits for the frames that take its input
			for (long frame = 1; ; frame++)
			{
				string command;
				while (clock.Elapsed.TotalSeconds >= waitUntil && frame > readFrame && lines.TryTake(out command))
				{
					string[] words = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0) continue;
					if (words[0] == "quit") return;
					if (words[0] == "wait") waitUntil = clock.Elapsed.TotalSeconds + Number(words[1]);
					else Run(words);
					if (words[0] == "key" || words[0] == "drag") readFrame = frame + (words[0] == "drag" ? 10 : 0); // a drag takes 11 frames
				}
				if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil && frame > readFrame) return;
				Engine.Step();
				double ahead = frame * Engine.frameTime - clock.Elapsed.TotalSeconds;
				if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}

		static float Number(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		public static void Run(string[] words)
		{
			try
			{
				switch (words[0])
				{
					case "click": Click(words[1], words.Skip(2).ToArray()); break;
					case "key": Input.PushKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
					case "drag": Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4]))); break;
					case "type": Type(string.Join(" ", words.Skip(1))); break;
					case "show": Show(); break;
					default: Console.WriteLine("Unknown command: " + string.Join(" ", words)); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Can't do \"" + string.Join(" ", words) + "\": " + e.Message);
			}
		}

		// As a Button's OnClick would: the public method on the scene's active component of that type that is on the screen
		// (of several, the newest: the one on top; after "on", the one that shows that text, as a row does).
		public static void Click(string typeAndMethod, string[] args)
		{
			string[] parts = typeAndMethod.Split('.');
			int on = Array.IndexOf(args, "on");
			string shown = on < 0 ? null : string.Join(" ", args.Skip(on + 1));
			if (on >= 0) args = args.Take(on).ToArray();
			Behaviour target = OnTop<Behaviour>(b => b.GetType().Name == parts[0]
				&& (shown == null || b.GetComponentsInChildren<Text>().Any(t => t.text == shown && Visible(t))));
			if (target == null) throw new Exception("no active " + parts[0] + (shown == null ? "" : " showing " + shown) + " in the scene");
			MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
			if (method == null) throw new Exception(parts[0] + " has no public method " + parts[1] + " taking " + args.Length + " argument(s)");
			object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i], true)
				: Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			Call(target, method, values);
		}

		static void Call(Behaviour target, MethodInfo method, object[] values)
		{
			try
			{
				method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		// One touch from the first point to the second over ten frames, as the game's input reads it. A list on the screen
		// under the first point (of several, the newest) scrolls with it; the scenes' canvas is centred on the screen.
		public static void Drag(Vector2 from, Vector2 to)
		{
			Vector2 onCanvas = from - new Vector2(Screen.width, Screen.height) * 0.5f;
			ScrollRect list = OnTop<ScrollRect>(s => RectTransformUtility.RectangleContainsScreenPoint((RectTransform)s.transform, onCanvas, null));
			if (list != null) list.Drag(to - from);
			Input.PushTouch(from, TouchPhase.Began);
			for (int i = 1; i < 10; i++) Input.PushTouch(from + (to - from) * (i / 10f), TouchPhase.Moved);
			Input.PushTouch(to, TouchPhase.Ended);
		}

		// As a player's keyboard would: the active input field's text set, then its value-changed and end-edit handlers.
		public static void Type(string text)
		{
			InputField field = Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.isActiveAndEnabled);
			if (field == null) throw new Exception("no active input field in the scene");
			field.text = text;
			foreach (string handler in new[] { field.onValueChangedMethod, field.onEndEditMethod })
				if (!string.IsNullOrEmpty(handler))
					Call(field.eventTarget, field.eventTarget.GetType().GetMethod(handler), new object[] { field.text });
		}

		// On the screen unless the Hide clip of an animator on it or a parent, or of a parent panel's animator, has taken
		// it out of view.
		static bool Visible(Component c)
		{
			return !c.GetComponentsInParent<Component>(true).Any(part => part is Animator ? ((Animator)part).hidden
				: part.GetType().GetFields().Where(f => f.FieldType == typeof(Animator)).Any(f => f.GetValue(part) is Animator a && a.hidden));
		}

		// Of the scene's active components of that type that are on the screen and match, the newest: the one on top.
		static T OnTop<T>(Func<T, bool> match) where T : Behaviour
		{
			return Object.FindObjectsOfType<T>().LastOrDefault(b => b.isActiveAndEnabled && Visible(b) && match(b));
		}

		// The screen: the active UI texts on it with their object names.
		public static void Show()
		{
			Console.WriteLine("---- screen ----");
			foreach (Text text in Object.FindObjectsOfType<Text>())
				if (Visible(text))
					Console.WriteLine(text.name + ": " + text.text);
			Console.WriteLine("----------------");
		}
	}
}
