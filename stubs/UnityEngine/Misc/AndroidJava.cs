// Stand-in for UnityEngine.AndroidJavaClass (Android plugin bridge): there is no Java here; calls print what
// they were asked and return default values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		public void CallStatic(string methodName, params object[] args) => Log(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return default;
		}

		void Log(string methodName, object[] args) =>
			Debug.Log($"[AndroidJava] {m_ClassName}.{methodName}({string.Join(", ", args ?? new object[0])})");

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
