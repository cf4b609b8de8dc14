// Stand-in for Firebase Analytics (Firebase.Analytics): each event is printed, nothing is sent.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly string Name;
		internal readonly object Value;

		public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

		public override string ToString() { return Name + "=" + Value; }
	}

	public static class FirebaseAnalytics
	{
		/// <summary>
		/// Event names are not checked here, whereas Firebase drops events whose name is over 40
		/// characters, uses characters other than letters, digits and underscores, or starts with a
		/// reserved prefix.
		/// </summary>
		public static void LogEvent(string name)
		{
			Debug.Log("[Firebase] LogEvent " + name);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue) { Print(name, parameterName, parameterValue); }
		public static void LogEvent(string name, string parameterName, int parameterValue) { Print(name, parameterName, parameterValue); }
		public static void LogEvent(string name, string parameterName, double parameterValue) { Print(name, parameterName, parameterValue); }

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			// Null entries (values the caller could not convert) are skipped.
			Debug.Log("[Firebase] LogEvent " + name + " {" + string.Join(", ", (parameters ?? new Parameter[0]).Where(p => p != null)) + "}");
		}

		static void Print(string name, string parameterName, object parameterValue)
		{
			Debug.Log("[Firebase] LogEvent " + name + " {" + parameterName + "=" + parameterValue + "}");
		}
	}
}
