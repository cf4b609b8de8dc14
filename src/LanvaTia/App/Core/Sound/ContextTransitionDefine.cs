/*
 * A serializable pair of context names that the music handlers compare against the "old_context"
 * and "new_context" entries of transition event data.
 */
namespace LanvaTia.App.Core.Sound
{
    using System;
	[Serializable]
	public class ContextTransitionDefine
	{
		public string oldContext;
		public string newContext;
	}
}
