using System;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// A switch over a Type: runs the action of the first case whose type is exactly the given type
	/// (no base types or interfaces), else the default action if one is given.
	/// </summary>
	public static class TypeSwitch
	{
		public class CaseInfo
		{
			public bool IsDefault;
			public Type Target;
			public System.Action Action;
		}

		public static void Do(Type source, params CaseInfo[] cases)
		{
			CaseInfo fallback = null;
			foreach (CaseInfo entry in cases)
			{
				if (entry == null)
					continue;
				if (entry.IsDefault)
				{
					if (fallback == null)
						fallback = entry;
				}
				else if (entry.Target == source)
				{
					entry.Action?.Invoke();
					return;
				}
			}
			fallback?.Action?.Invoke();
		}

		public static CaseInfo Case<T>(System.Action action)
		{
			return new CaseInfo { Target = typeof(T), Action = action };
		}

		public static CaseInfo Default(System.Action action)
		{
			return new CaseInfo { IsDefault = true, Action = action };
		}
	}
}
