using System.Collections.Generic;
using DG.Tweening;

public static class TweenerListExt
{
	/// <summary>
	/// Kills the tweens still running (completing them when complete is true), then empties the list.
	/// </summary>
	public static void Clear(this List<Tweener> tweeners, bool complete)
	{
		foreach (Tweener tweener in tweeners)
		{
			if (!tweener.IsComplete())
			{
				tweener.Kill(complete);
			}
		}
		tweeners.Clear();
	}
}
