/*
 * Runs coroutines outside Unity's own scheduler: each is wrapped in a ManagedCoroutine, filed
 * under a scope, and stepped on every fixed update and again after the camera renders, unless
 * paused. A routine advances when its yielded instruction reports done, when a nested enumerator
 * it yielded finishes, or at the next step for any other yielded value. Finished routines are
 * dropped after each pass, the Level and Context scopes are emptied on level reset and context
 * unload, and pausing the app halts all stepping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;


namespace LanvaTia.App.Core
{
	public class CoroutineManager : AbstractGameSystem
	{
		[SerializeField]
		private CameraEndOfFrameDelegate m_CameraEndOfFrameDelegate;

		[Inject]
		private Logger m_Logger;

		/// <summary>
		/// Holds one list per scope, all created in Awake; RunCoroutine with a scope missing from
		/// this dictionary throws KeyNotFoundException.
		/// </summary>
		private Dictionary<CoroutineScope, List<ManagedCoroutine>> m_Routines;

		private bool m_IsPaused;

		void Awake()
		{
			m_Routines = new Dictionary<CoroutineScope, List<ManagedCoroutine>>
			{
				{CoroutineScope.Application, new List<ManagedCoroutine>()},
				{CoroutineScope.Context, new List<ManagedCoroutine>()},
				{CoroutineScope.Level, new List<ManagedCoroutine>()}
			};

			m_CameraEndOfFrameDelegate.endOfFrameEvent += OnEndOfFrame;
		}

		void OnDestroy()
		{
			m_CameraEndOfFrameDelegate.endOfFrameEvent -= OnEndOfFrame;
			m_Routines.Clear();
		}

		void FixedUpdate()
		{
			if (!m_IsPaused)
			{
				foreach (KeyValuePair<CoroutineScope, List<ManagedCoroutine>> keyValue in m_Routines)
				{
					// Iterates over a copy so that a routine starting another routine in this
					// scope does not change the list during the loop.
					new List<ManagedCoroutine>(keyValue.Value).ForEach((routine) => routine.FixedUpdate(Time.fixedDeltaTime));

					// Finished routines are removed after the pass, so they are not stepped again
					// by the end-of-frame pass.
					keyValue.Value.RemoveAll(routine => { return routine.IsDone; });
				}
			}
		}

		void OnEndOfFrame()
		{
			if (!m_IsPaused)
			{
				foreach (KeyValuePair<CoroutineScope, List<ManagedCoroutine>> keyValue in m_Routines)
				{
					new List<ManagedCoroutine>(keyValue.Value).ForEach((routine) => routine.EndFrameUpdate(Time.deltaTime));

					keyValue.Value.RemoveAll(routine => { return routine.IsDone; });
				}
			}
		}

		public void RunCoroutine(IEnumerator routine, CoroutineScope scope)
		{
			// The ManagedCoroutine constructor runs the routine up to its first yield at once, so
			// code before that yield executes inside this call.
			m_Routines[scope]
				.Add(new ManagedCoroutine(routine));
		}

		public override void OnLevelLoaded(Level aLevel)
		{
		}

		public override void OnLevelReset(Level aLevel)
		{
			m_Logger.LogMessage("Level reset, clearing all Level scoped coroutines.", "CoroutineManager");
			// Dropping the entries stops those routines; they are never resumed.
			m_Routines[CoroutineScope.Level].Clear();
		}

		public override void OnContextLoaded(Context aContext)
		{
		}

		public override void OnContextUnloaded(Context aContext)
		{
			m_Logger.LogMessage("Context unloaded, clearing all Context scoped coroutines.", "CoroutineManager");
			m_Routines[CoroutineScope.Context].Clear();
		}

		public override void OnAppPaused()
		{
			m_Logger.LogMessage("Application paused, pausing all coroutines.", "CoroutineManager");
			m_IsPaused = true;
		}

		public override void OnAppResumed()
		{
			m_Logger.LogMessage("Application resumed, unpausing all coroutines.", "CoroutineManager");
			m_IsPaused = false;
		}
	}

	class ManagedCoroutine
	{
		IEnumerator m_Routine;

		ManagedCoroutine m_SubRoutine;

		AbstractYieldInstruction m_CurrentInstruction;

		public bool IsDone { get; private set; }

		public ManagedCoroutine(IEnumerator routine)
		{
			m_Routine = routine;
			MoveNext();
		}

		void MoveNext()
		{
			// Clears both wait slots first, so a bare yield value such as null leaves nothing to
			// wait on and the routine advances at the next step.
			m_CurrentInstruction = null;
			m_SubRoutine = null;

			if (m_Routine.MoveNext())
			{
				if (m_Routine.Current is AbstractYieldInstruction)
				{
					m_CurrentInstruction = m_Routine.Current as AbstractYieldInstruction;
				}
				else if (m_Routine.Current is IEnumerator)
				{
					// A yielded enumerator becomes a nested routine that also starts at once; the
					// parent resumes only after the nested one reports done.
					m_SubRoutine = new ManagedCoroutine(m_Routine.Current as IEnumerator);
				}
			}
			else
			{
				IsDone = true;
			}
		}

		public void FixedUpdate(float fixedDeltaTime)
		{
			if (m_CurrentInstruction != null)
			{
				m_CurrentInstruction.FixedUpdate(fixedDeltaTime);

				if (m_CurrentInstruction.IsDone)
				{
					MoveNext();
				}
			}
			else if (m_SubRoutine != null)
			{
				m_SubRoutine.FixedUpdate(fixedDeltaTime);

				if (m_SubRoutine.IsDone)
				{
					MoveNext();
				}
			}
			else
			{
				// Nothing to wait on, so advance; a bare yield therefore resumes at whichever
				// update comes next, fixed or end of frame.
				MoveNext();
			}
		}

		public void EndFrameUpdate(float deltaTime)
		{
			if (m_CurrentInstruction != null)
			{
				m_CurrentInstruction.EndFrameUpdate(deltaTime);

				if (m_CurrentInstruction.IsDone)
				{
					MoveNext();
				}
			}
			else if (m_SubRoutine != null)
			{
				m_SubRoutine.EndFrameUpdate(deltaTime);

				if (m_SubRoutine.IsDone)
				{
					MoveNext();
				}
			}
			else
			{
				MoveNext();
			}
		}
	}

	public abstract class AbstractYieldInstruction
	{
		public bool IsDone { get; protected set; }

		public virtual void FixedUpdate(float fixedDeltaTime)
		{
		}

		public virtual void EndFrameUpdate(float deltaTime)
		{
		}
	}

	public class YieldForEndOfFrame : AbstractYieldInstruction
	{
		/// <summary>
		/// Finishes on the first end-of-frame call after being yielded; fixed updates do not count
		/// down.
		/// </summary>
		int m_Frames = 1;

		public override void EndFrameUpdate(float deltaTime)
		{
			if (--m_Frames <= 0)
			{
				IsDone = true;
			}
		}
	}

	public class YieldForFixedUpdate : AbstractYieldInstruction
	{
		/// <summary>
		/// Finishes on the first fixed update after being yielded; end-of-frame calls do not count
		/// down.
		/// </summary>
		int m_Frames = 1;

		public override void FixedUpdate(float fixedDeltaTime)
		{
			if (--m_Frames <= 0)
			{
				IsDone = true;
			}
		}
	}

	public class YieldForHttpRequest : AbstractYieldInstruction
	{
		WWW m_Request;

		public YieldForHttpRequest(WWW request)
		{
			m_Request = request;
		}

		public override void FixedUpdate(float fixedDeltaTime)
		{
			// Polled only during fixed updates, so completion is noticed at the next fixed step
			// after the request ends.
			IsDone = m_Request.isDone;
		}
	}

	public class YieldForSeconds : AbstractYieldInstruction
	{
		float m_Seconds;

		public YieldForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}

		/// <summary>
		/// Counts down by fixed steps only; for example, with a 0.02 second step, 0.05 seconds
		/// finishes on the third call (0.03, 0.01, then -0.01).
		/// </summary>
		public override void FixedUpdate(float fixedDeltaTime)
		{
			m_Seconds -= fixedDeltaTime;

			if (m_Seconds <= 0.0f)
			{
				IsDone = true;
			}
		}
	}
}
