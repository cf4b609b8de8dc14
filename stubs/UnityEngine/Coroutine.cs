// Stand-in for Unity's coroutine handles, yield instructions and AsyncOperation (Unity engine, headless).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Routine, Async }

		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal IEnumerator m_Root;
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_WaitFrame;
		internal float m_WaitUntil;
		internal Coroutine m_WaitRoutine;
		internal AsyncOperation m_WaitAsync;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Yielding WaitForFixedUpdate falls to the default branch of Engine.Run in this stub, so the
	/// coroutine resumes after Update on the next frame, whereas Unity resumes it after the next
	/// FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_End;
		public WaitForSecondsRealtime(float time) { m_End = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup + 1E-04f < m_End;
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	// Completes on a following frame of the player loop (Engine.Schedule), then runs its work and raises completed.
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal bool m_IsSceneLoad;
		Action<AsyncOperation> m_Completed;

		public bool isDone => m_Done;
		/// <summary>
		/// Outside a held scene load, progress stays 0 until the operation completes and then jumps
		/// to 1, whereas Unity reports values in between while the work runs.
		/// </summary>
		public float progress => m_Done ? 1f : m_IsSceneLoad && !allowSceneActivation ? 0.9f : 0f;
		public bool allowSceneActivation { get; set; } = true;
		/// <summary>
		/// Priority is only stored in this stub, since Engine.Schedule takes no priority and
		/// RunPending handles work in the order it was added; Unity uses it to order pending
		/// asynchronous operations.
		/// </summary>
		public int priority { get; set; }
		public event Action<AsyncOperation> completed
		{
			add { if (m_Done) value(this); else m_Completed += value; }
			remove => m_Completed -= value;
		}

		internal void Complete()
		{
			m_Done = true;
			var c = m_Completed;
			m_Completed = null;
			c?.Invoke(this);
		}
	}
}
