// Stand-in for RSG C# promises (Promise, Promise<T>): callbacks run as soon as a promise settles, on the caller's thread.
using System;
using System.Collections.Generic;

namespace RSG
{
	public interface IPromise
	{
		IPromise Then(Action onResolved);
		IPromise Then(Func<IPromise> onResolved);
		IPromise<TConverted> Then<TConverted>(Func<IPromise<TConverted>> onResolved);
		IPromise Catch(Action<Exception> onRejected);
		void Done();
		void Done(Action onResolved);
	}

	public interface IPromise<TPromised>
	{
		IPromise<TPromised> Then(Action<TPromised> onResolved);
		IPromise Then(Func<TPromised, IPromise> onResolved);
		IPromise<TConverted> Then<TConverted>(Func<TPromised, IPromise<TConverted>> onResolved);
		IPromise<TPromised> Catch(Action<Exception> onRejected);
		void Done();
		void Done(Action<TPromised> onResolved);
		void Done(Action<TPromised> onResolved, Action<Exception> onRejected);
	}

	internal enum PromiseState { Pending, Rejected, Resolved }

	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; }
	}

	/// <summary>
	/// State and waiting callbacks shared by both promise kinds. A rejection carries a "handled" mark once a
	/// Catch callback has seen it: it still rejects the rest of the chain, but Done does not report it again.
	/// </summary>
	internal sealed class Settlement<T>
	{
		public PromiseState State;
		T m_Value;
		Exception m_Error;
		bool m_Handled;
		List<(Action<T> resolved, Action<Exception, bool> rejected)> m_Waiting = new List<(Action<T>, Action<Exception, bool>)>();

		public void Resolve(T value)
		{
			Settle(PromiseState.Resolved);
			m_Value = value;
			Flush();
		}

		public void Reject(Exception error, bool handled)
		{
			Settle(PromiseState.Rejected);
			m_Error = error ?? new ArgumentNullException(nameof(error));
			m_Handled = handled;
			Flush();
		}

		void Settle(PromiseState state)
		{
			if (State != PromiseState.Pending)
				throw new InvalidOperationException("Attempt to settle a promise that is already " + State + ".");
			State = state;
		}

		public void Subscribe(Action<T> resolved, Action<Exception, bool> rejected)
		{
			if (State == PromiseState.Pending) m_Waiting.Add((resolved, rejected));
			else if (State == PromiseState.Resolved) resolved(m_Value);
			else rejected(m_Error, m_Handled);
		}

		void Flush()
		{
			var waiting = m_Waiting;
			m_Waiting = null;
			foreach (var (resolved, rejected) in waiting)
			{
				if (State == PromiseState.Resolved) resolved(m_Value);
				else rejected(m_Error, m_Handled);
			}
		}

		// Runs a callback; a throw rejects the given chained promise instead of escaping.
		public static bool Try(Action action, Action<Exception, bool> reject)
		{
			try
			{
				action();
				return true;
			}
			catch (Exception ex)
			{
				reject(ex, false);
				return false;
			}
		}

		public static void Follow(IPromise next, Promise result)
		{
			if (next is Promise p) p.Core.Subscribe(_ => result.Resolve(), result.Core.Reject);
			else result.Reject(new InvalidOperationException("A Then callback returned no promise."));
		}

		public static void Follow<TNext>(IPromise<TNext> next, Promise<TNext> result)
		{
			if (next is Promise<TNext> p) p.Core.Subscribe(result.Resolve, result.Core.Reject);
			else result.Reject(new InvalidOperationException("A Then callback returned no promise."));
		}

		// With onRejected given, a rejection goes to it instead of being reported.
		public void Done(Action<T> onResolved, Action<Exception> onRejected = null)
		{
			Subscribe(v =>
			{
				try { onResolved?.Invoke(v); }
				catch (Exception ex) { Promise.ReportUnhandled(ex); }
			}, (ex, handled) =>
			{
				if (onRejected == null)
				{
					if (!handled) Promise.ReportUnhandled(ex);
					return;
				}
				try { onRejected(ex); }
				catch (Exception thrown) { Promise.ReportUnhandled(thrown); }
			});
		}
	}

	public class Promise : IPromise
	{
		internal readonly Settlement<bool> Core = new Settlement<bool>();

		/// <summary>Raised for a rejection that reaches Done without a Catch, or a throw inside a Done callback.</summary>
		public static event EventHandler<ExceptionEventArgs> UnhandledException;

		internal static void ReportUnhandled(Exception ex)
		{
			// This also writes every report to the console; RSG only raises the UnhandledException
			// event.
			Console.WriteLine("Unhandled promise rejection: " + ex);
			UnhandledException?.Invoke(null, new ExceptionEventArgs(ex));
		}

		public void Resolve() => Core.Resolve(true);
		public void Reject(Exception ex) => Core.Reject(ex, false);

		public static IPromise Resolved()
		{
			var p = new Promise();
			p.Resolve();
			return p;
		}

		/// <summary>Runs each factory after the previous promise resolves; the first rejection ends the sequence.</summary>
		public static IPromise Sequence(IEnumerable<Func<IPromise>> factories)
		{
			IPromise chain = Resolved();
			foreach (var factory in factories) chain = chain.Then(factory);
			return chain;
		}

		public IPromise Then(Action onResolved)
		{
			var result = new Promise();
			Core.Subscribe(_ =>
			{
				if (Settlement<bool>.Try(onResolved, result.Core.Reject)) result.Resolve();
			}, result.Core.Reject);
			return result;
		}

		public IPromise Then(Func<IPromise> onResolved)
		{
			var result = new Promise();
			Core.Subscribe(_ =>
			{
				IPromise next = null;
				if (Settlement<bool>.Try(() => next = onResolved(), result.Core.Reject)) Settlement<bool>.Follow(next, result);
			}, result.Core.Reject);
			return result;
		}

		public IPromise<TConverted> Then<TConverted>(Func<IPromise<TConverted>> onResolved)
		{
			var result = new Promise<TConverted>();
			Core.Subscribe(_ =>
			{
				IPromise<TConverted> next = null;
				if (Settlement<bool>.Try(() => next = onResolved(), result.Core.Reject)) Settlement<bool>.Follow(next, result);
			}, result.Core.Reject);
			return result;
		}

		public IPromise Catch(Action<Exception> onRejected)
		{
			var result = new Promise();
			Core.Subscribe(_ => result.Resolve(), (ex, handled) =>
			{
				// After onRejected returns, the returned promise is rejected again with the same
				// error, marked handled; RSG's Catch resolves it instead, so later Then callbacks
				// run there but not here.
				if (Settlement<bool>.Try(() => onRejected(ex), result.Core.Reject)) result.Core.Reject(ex, true);
			});
			return result;
		}

		public void Done() => Core.Done(null);
		public void Done(Action onResolved) => Core.Done(_ => onResolved());
	}

	public class Promise<TPromised> : IPromise<TPromised>
	{
		internal readonly Settlement<TPromised> Core = new Settlement<TPromised>();

		public void Resolve(TPromised value) => Core.Resolve(value);
		public void Reject(Exception ex) => Core.Reject(ex, false);

		public static IPromise<TPromised> Resolved(TPromised value)
		{
			var p = new Promise<TPromised>();
			p.Resolve(value);
			return p;
		}

		public static IPromise<TPromised> Rejected(Exception ex)
		{
			var p = new Promise<TPromised>();
			p.Reject(ex);
			return p;
		}

		public IPromise<TPromised> Then(Action<TPromised> onResolved)
		{
			var result = new Promise<TPromised>();
			Core.Subscribe(v =>
			{
				if (Settlement<TPromised>.Try(() => onResolved(v), result.Core.Reject)) result.Resolve(v);
			}, result.Core.Reject);
			return result;
		}

		public IPromise Then(Func<TPromised, IPromise> onResolved)
		{
			var result = new Promise();
			Core.Subscribe(v =>
			{
				IPromise next = null;
				if (Settlement<TPromised>.Try(() => next = onResolved(v), result.Core.Reject)) Settlement<bool>.Follow(next, result);
			}, result.Core.Reject);
			return result;
		}

		public IPromise<TConverted> Then<TConverted>(Func<TPromised, IPromise<TConverted>> onResolved)
		{
			var result = new Promise<TConverted>();
			Core.Subscribe(v =>
			{
				IPromise<TConverted> next = null;
				if (Settlement<TPromised>.Try(() => next = onResolved(v), result.Core.Reject)) Settlement<bool>.Follow(next, result);
			}, result.Core.Reject);
			return result;
		}

		public IPromise<TPromised> Catch(Action<Exception> onRejected)
		{
			var result = new Promise<TPromised>();
			Core.Subscribe(result.Resolve, (ex, handled) =>
			{
				if (Settlement<TPromised>.Try(() => onRejected(ex), result.Core.Reject)) result.Core.Reject(ex, true);
			});
			return result;
		}

		public void Done() => Core.Done(null);
		public void Done(Action<TPromised> onResolved) => Core.Done(onResolved);
		public void Done(Action<TPromised> onResolved, Action<Exception> onRejected) => Core.Done(onResolved, onRejected);
	}
}
