using System;

/// <summary>
/// Null-safe invoke for callbacks.
/// </summary>
public static class ActionExt
{
	public static void Do(this Action action)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void Do<T>(this Action<T> action, T arg)
	{
		if (action != null)
		{
			action(arg);
		}
	}
}
