using UnityEngine;
using LanvaTia.App.Core;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Go to")]
	[Alias("ScoreResult")]
	public class GotoScoreResultCommand : GotoCommand
	{
		public GotoScoreResultCommand()
		{
		}

		public override void Execute(string[] args)
		{
			base.Execute(new string[] {"scoreresult"});
		}

		public override string HelpInfo()
		{
			return "Go to store";
		}
	}
#endif
}
