// Stand-in for the Unity engine: Application, Debug and Resources
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		/// <summary>
		/// Fixed at Android whatever the host, unlike Unity, which reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Console.Out.WriteLine("open url: " + url); }
		public static void CaptureScreenshot(string filename) { Console.Out.WriteLine("screenshot: " + filename); }

		internal static void Log(string prefix, string condition, string stackTrace, LogType type)
		{
			Console.Out.WriteLine(prefix + ": " + condition);
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		internal static void Reset()
		{
			logMessageReceived = null;
		}
	}

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		/// <summary>
		/// The stack trace passed on is always empty in this stub, where Unity gives the caller's.
		/// </summary>
		public static void Log(object message) { Application.Log("log", Text(message), "", LogType.Log); }
		public static void LogWarning(object message) { Application.Log("warning", Text(message), "", LogType.Warning); }
		public static void LogError(object message) { Application.Log("error", Text(message), "", LogType.Error); }
		public static void LogException(Exception exception) { Application.Log("error", exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
	}

	public static class Resources
	{
		/// <summary>Every live object of the type, inactive ones and prefabs included.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.Find(type, true, false).ToArray(); }
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.Find(typeof(T), true, false).ConvertAll(o => (T)o).ToArray(); }
	}
}
