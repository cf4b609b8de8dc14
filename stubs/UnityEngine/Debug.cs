// Stand-in for UnityEngine.Debug and LogType (Unity engine, headless): messages go to standard output and Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		static readonly object s_Lock = new object();

		/// <summary>
		/// Always true in this stub; in Unity it is true in the editor and in development builds
		/// and false in release builds.
		/// </summary>
		public static bool isDebugBuild => true;

		static string Text(object message) => message == null ? "Null" : message.ToString();

		static void Write(LogType type, string text, string stackTrace)
		{
			string prefix = type switch
			{
				LogType.Error => "Error: ", LogType.Assert => "Assert: ", LogType.Warning => "Warning: ", LogType.Exception => "Exception: ", _ => ""
			};
			lock (s_Lock)
			{
				Console.Out.WriteLine(prefix + text);
				Console.Out.Flush();
			}
			// Like Unity, logMessageReceived is raised on the main thread only: other threads' messages wait for the next frame.
			if (Environment.CurrentManagedThreadId == Engine.s_MainThread) Application.RaiseLog(text, stackTrace ?? "", type);
			else Engine.s_ThreadLogs.Enqueue((text, stackTrace ?? "", type));
		}

		public static void Log(object message) => Write(LogType.Log, Text(message), null);
		/// <summary>
		/// The context object is ignored by every overload that takes one in this stub; in Unity it
		/// links the console entry to that object.
		/// </summary>
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, Text(message), null);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, Text(message), null);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.ToString(), exception.StackTrace);
		public static void LogException(Exception exception, Object context) => LogException(exception);
		/// <summary>
		/// Does nothing in this stub, whereas in Unity it pauses the editor.
		/// </summary>
		public static void Break() { }
	}
}
