// Stand-in for UnityEngine.Input (Unity engine): keys, one touch and the mouse, from a queue the Player and tests fill.
// Each Push is the input of one frame, in order; Engine.Step calls NextFrame at the start of every frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Queue<object> queue = new Queue<object>();
		static KeyCode? key;
		static Touch? touch;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

		public static void PushKeyDown(KeyCode k) { queue.Enqueue(k); }
		public static void PushTouch(Vector2 position, TouchPhase phase) { queue.Enqueue(new Touch { position = position, phase = phase }); }

		internal static void NextFrame()
		{
			key = null;
			touch = null;
			if (queue.Count == 0)
				return;
			object e = queue.Dequeue();
			if (e is KeyCode)
				key = (KeyCode)e;
			else
			{
				touch = (Touch)e;
				mousePosition = touch.Value.position;
			}
		}

		internal static void Reset()
		{
			queue.Clear();
			key = null;
			touch = null;
			mousePosition = Vector3.zero;
		}

		public static bool GetKeyDown(KeyCode k) { return key == k; }
		public static Touch GetTouch(int index) { return touch.Value; }

		// The touch is the left button: held from Began until its Ended frame.
		public static bool GetMouseButton(int button)
		{
			return button == 0 && touch.HasValue && touch.Value.phase != TouchPhase.Ended;
		}
	}
}
