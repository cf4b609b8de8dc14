// Stand-in for UnityEngine.Events (Unity engine): UnityEvent with runtime listeners and persistent calls from data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// A call set up in data (a scene or prefab): a method on a target object, given the event's
	// arguments or, when m_Argument is set, that one value converted to the method's parameter type.
	[Serializable]
	public class PersistentCall
	{
		[SerializeField] internal Object m_Target;
		[SerializeField] internal string m_MethodName;
		/// <summary>
		/// Unity keeps typed argument fields, a call mode and an on/off state for each persistent
		/// call; here one string is converted to the parameter type when the event fires.
		/// </summary>
		[SerializeField] internal string m_Argument;

		internal void Invoke(object[] args)
		{
			if (!m_Target || string.IsNullOrEmpty(m_MethodName)) return;
			MethodInfo fixedArg = null, noArg = null;
			for (var t = m_Target.GetType(); t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != m_MethodName) continue;
					var ps = m.GetParameters();
					if (m_Argument == null && Matches(ps, args)) { Call(m, args); return; }
					if (ps.Length == 0) noArg ??= m;
					else if (ps.Length == 1) fixedArg ??= m;
				}
			if (m_Argument != null && fixedArg != null) Call(fixedArg, new[] { Convert(m_Argument, fixedArg.GetParameters()[0].ParameterType) });
			else if (noArg != null) Call(noArg, Array.Empty<object>());
			else Debug.LogWarning($"UnityEvent: no method {m_MethodName} on {m_Target}");
		}

		static bool Matches(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length || ps.Length == 0) return false;
			for (int i = 0; i < ps.Length; i++)
				if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
			return true;
		}

		static object Convert(string value, Type type)
		{
			if (type == typeof(string)) return value;
			if (type.IsEnum) return Enum.Parse(type, value);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		void Call(MethodInfo m, object[] args)
		{
			try { m.Invoke(m_Target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		[NonSerialized] List<Delegate> m_Listeners;

		protected void AddDelegate(Delegate d)
		{
			if (d == null) return;
			(m_Listeners ??= new List<Delegate>()).Add(d);
		}

		/// <summary>
		/// Only the first equal delegate is dropped here, whereas Unity removes every registered
		/// copy of the same target and method.
		/// </summary>
		protected void RemoveDelegate(Delegate d) => m_Listeners?.Remove(d);

		public void RemoveAllListeners() => m_Listeners?.Clear();

		protected void InvokeAll(object[] args, Action<Delegate> call)
		{
			if (m_PersistentCalls != null)
				foreach (var p in m_PersistentCalls.ToArray()) p.Invoke(args);
			if (m_Listeners == null) return;
			foreach (var d in m_Listeners.ToArray()) call(d);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => AddDelegate(call);
		public void RemoveListener(UnityAction call) => RemoveDelegate(call);
		public void Invoke() => InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)());
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => AddDelegate(call);
		public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);
		public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => AddDelegate(call);
		public void RemoveListener(UnityAction<T0, T1> call) => RemoveDelegate(call);
		public void Invoke(T0 arg0, T1 arg1) => InvokeAll(new object[] { arg0, arg1 }, d => ((UnityAction<T0, T1>)d)(arg0, arg1));
	}
}
