// Stand-in for UnityEngine.Debug (Unity engine): the game's log, printed to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			// Unity marks a log type and adds no text prefix.
			Log("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Log("Exception: " + exception);
		}
	}
}
