// Stand-in for PlayMaker's state machine (HutongGames.PlayMaker): states with actions and transitions, given as data.
// Entering a state runs its actions' OnEnter in order; when all have finished the state raises FINISHED.
// An event moves to the target state at once, inside the call.
using System;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

	[Serializable]
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject;
	}

	[Serializable]
	public class FsmEvent
	{
		public string Name;
	}

	[Serializable]
	public class FsmTransition
	{
		public string EventName;
		public string ToState;
	}

	[Serializable]
	public class FsmState
	{
		public string Name;
		public FsmStateAction[] Actions = new FsmStateAction[0];
		public FsmTransition[] Transitions = new FsmTransition[0];
	}

	[Serializable]
	public abstract class FsmStateAction
	{
		[NonSerialized] internal bool finished;

		[field: NonSerialized] public Fsm Fsm { get; internal set; }

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public virtual void OnExit() { }

		public void Finish() => finished = true;
		public void LogWarning(string text) => Debug.LogWarning(text);
	}

	[Serializable]
	public class Fsm
	{
		const string FinishedEvent = "FINISHED";

		public string Name = "FSM";
		public string StartState;
		public FsmState[] States = new FsmState[0];
		public FsmTransition[] GlobalTransitions = new FsmTransition[0];
		public FsmVariables Variables = new FsmVariables();
		// PlayMaker's "Reset On Disable": disabling the component leaves the state; enabling it starts over.
		public bool RestartOnEnable = true;

		[NonSerialized] PlayMakerFSM owner;
		[NonSerialized] FsmState active;
		[NonSerialized] bool initialized, started, finishRaised;
		[NonSerialized] internal bool ranBefore;
		[NonSerialized] int entries;

		public bool Initialized => initialized;
		public string ActiveStateName => active?.Name;
		public GameObject GameObject => owner != null ? owner.gameObject : null;

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault) =>
			ownerDefault == null || ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject?.Value;

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) SendEvent(fsmEvent.Name);
		}

		internal void Init(PlayMakerFSM fsmOwner)
		{
			if (initialized && ReferenceEquals(owner, fsmOwner)) return;
			// A copy made from an FSM that already ran starts afresh under its own owner.
			initialized = true;
			owner = fsmOwner;
			started = ranBefore = false;
			active = null;
			States ??= new FsmState[0];
			GlobalTransitions ??= new FsmTransition[0];
			Variables ??= new FsmVariables();
			foreach (var state in States)
			{
				if (state == null) continue;
				state.Actions ??= new FsmStateAction[0];
				state.Transitions ??= new FsmTransition[0];
				foreach (var action in state.Actions)
					if (action != null) { action.Fsm = this; Bind(action); }
			}
		}

		// Variables are bound in the action's fields and in the [Serializable] objects and lists it holds
		// (e.g. ApplicationAction's parameter list).
		void Bind(object action, bool held = false)
		{
			for (var t = action.GetType(); t != typeof(FsmStateAction) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(NamedVariable).IsAssignableFrom(f.FieldType))
					{
						var value = !held && f.FieldType.IsClass && f.FieldType != typeof(string) && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) ? f.GetValue(action) : null;
						if (value is System.Collections.IList list)
						{
							foreach (var item in list)
								if (item != null && item.GetType().IsDefined(typeof(SerializableAttribute), false) && !(item is NamedVariable)) Bind(item, true);
						}
						else if (value != null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !(value is FsmEvent) && !(value is FsmOwnerDefault))
							Bind(value, true);
						continue;
					}
					if (f.FieldType.IsAbstract || f.IsInitOnly) continue;
					var v = (NamedVariable)f.GetValue(action);
					if (v == null)
					{
						v = (NamedVariable)Activator.CreateInstance(f.FieldType);
						v.UseVariable = true;
						f.SetValue(action, v);
					}
					else if (!v.IsNone && v.UseVariable)
						f.SetValue(action, Variables.Lookup(f.FieldType, v.Name, false)
							?? FsmVariables.GlobalVariables.Lookup(f.FieldType, v.Name, true));
				}
		}

		internal void Start()
		{
			if (started) return;
			started = ranBefore = true;
			var first = Find(StartState) ?? (States.Length > 0 ? States[0] : null);
			if (first != null) Enter(first);
		}

		internal void Stop()
		{
			if (!started) return;
			var last = active;
			started = false;
			active = null;
			entries++;
			if (last != null)
				foreach (var a in last.Actions)
					a?.OnExit();
		}

		internal void SendEvent(string eventName)
		{
			if (!initialized || string.IsNullOrEmpty(eventName)) return;
			if (!started) Start();
			if (active == null) return;
			string to = Target(active.Transitions, eventName) ?? Target(GlobalTransitions, eventName);
			if (to == null) return;
			var next = Find(to);
			if (next == null)
			{
				Debug.LogWarning($"FSM {Name}: no state '{to}' for event '{eventName}'");
				return;
			}
			foreach (var a in active.Actions)
				a?.OnExit();
			Enter(next);
		}

		internal void Update()
		{
			if (active == null) return;
			int entry = entries;
			foreach (var a in active.Actions)
			{
				if (a == null || a.finished) continue;
				a.OnUpdate();
				if (entries != entry) return;
			}
			CheckFinished();
		}

		/// <summary>
		/// When every action of a state finishes on entry, the state raises FINISHED inside this
		/// call, so states that lead into one another that way recurse here with no limit.
		/// PlayMaker instead stops such a loop at the FSM's maximum loop count, which is 1000 by
		/// default.
		/// </summary>
		void Enter(FsmState state)
		{
			active = state;
			finishRaised = false;
			int entry = ++entries;
			foreach (var a in state.Actions)
				if (a != null) a.finished = false;
			foreach (var a in state.Actions)
			{
				a?.OnEnter();
				if (entries != entry) return;
			}
			CheckFinished();
		}

		void CheckFinished()
		{
			if (finishRaised) return;
			foreach (var a in active.Actions)
				if (a != null && !a.finished) return;
			finishRaised = true;
			SendEvent(FinishedEvent);
		}

		FsmState Find(string name)
		{
			foreach (var s in States)
				if (s != null && s.Name == name) return s;
			return null;
		}

		static string Target(FsmTransition[] transitions, string eventName)
		{
			foreach (var t in transitions)
				if (t != null && t.EventName == eventName) return t.ToState;
			return null;
		}
	}

	public static class ReflectionUtils
	{
		// A type by its full name, from any loaded assembly.
		public static Type GetGlobalType(string typeName)
		{
			if (string.IsNullOrEmpty(typeName)) return null;
			var type = Type.GetType(typeName);
			if (type != null) return type;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				if ((type = asm.GetType(typeName)) != null) return type;
			return null;
		}
	}
}
