using UnityEngine;
using LanvaTia.App.Core;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Go to")]
	[Alias("Store")]
	public class GotoStoreCommand : GotoCommand
	{
		public GotoStoreCommand()
		{
		}

		public override void Execute(string[] args)
		{
			base.Execute(new string[] {"store"});
		}

		public override string HelpInfo()
		{
			return "Go to store";
		}
	}
#endif
}
