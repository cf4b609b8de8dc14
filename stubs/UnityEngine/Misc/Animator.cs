// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimationEvent and StateMachineBehaviour (Unity engine, headless):
// parameters are kept; a state that is entered (Play, or a trigger naming a clip of the controller) completes at once:
// its clip's animation events are sent on the animator's next update and its state reads normalizedTime 1.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class AnimationEvent
	{
		public string functionName;
		public float time;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public struct AnimatorStateInfo
	{
		readonly string m_Name;
		internal AnimatorStateInfo(string name) { m_Name = name; }

		public bool IsName(string name) => !string.IsNullOrEmpty(name) && name == m_Name;
		public float normalizedTime => 1f;
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		string m_State;
		List<AnimationEvent> m_Pending = new List<AnimationEvent>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetTrigger(string name) => Enter(name, 0f);
		public void SetBool(string name, bool value) => m_Bools[name] = value;

		/// <summary>
		/// The layer argument is ignored here; one current state stands for every layer.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Enter(stateName, normalizedTime);

		/// <summary>
		/// layerIndex is ignored here, unlike Unity, where each layer reports its own state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);

		void Enter(string state, float normalizedTime)
		{
			AnimationClip clip = null;
			var clips = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : null;
			if (clips != null)
				foreach (var c in clips)
					if (c != null && c.name == state) clip = c;
			m_State = state;
			m_Pending = new List<AnimationEvent>();
			if (clip?.events == null) return;
			foreach (var e in clip.events)
				if (e != null && e.time >= normalizedTime * clip.length) m_Pending.Add(e);
			m_Pending.Sort((a, b) => a.time.CompareTo(b.time));
		}

		void Update()
		{
			if (m_Pending.Count == 0) return;
			var events = m_Pending;
			m_Pending = new List<AnimationEvent>();
			foreach (var e in events)
				foreach (var mb in GetComponents<MonoBehaviour>())
				{
					var m = Engine.FindMethod(mb.GetType(), e.functionName);
					if (m == null || mb.m_Destroyed) continue;
					var ps = m.GetParameters();
					object arg = ps.Length == 0 ? null
						: ps[0].ParameterType == typeof(string) ? e.stringParameter
						: ps[0].ParameterType == typeof(float) ? e.floatParameter
						: ps[0].ParameterType == typeof(int) ? e.intParameter
						: ps[0].ParameterType == typeof(AnimationEvent) ? e
						: (object)e.objectReferenceParameter;
					Engine.Call(mb, m, arg);
				}
		}
	}
}
