// Unity engine stand-in: the log, written to the console.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}
}
