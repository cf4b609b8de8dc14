using UnityEngine;
using LanvaTia.App.Core;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Go to")]
	[Alias("Scoreboard")]
	public class GotoScoreboardCommand : GotoCommand
	{
		public GotoScoreboardCommand()
		{
		}

		public override void Execute(string[] args)
		{
			base.Execute(new string[] {"scoreboard"});
		}

		public override string HelpInfo()
		{
			return "Go to store";
		}
	}
#endif
}
