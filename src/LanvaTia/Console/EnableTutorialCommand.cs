using System;
using HutongGames.PlayMaker;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature")]
	[Alias("Enable tutorial")]
	public class EnableTutorialCommand : DebugConsoleCommand
	{
		public EnableTutorialCommand()
		{
		}

		public override void Execute(string[] args)
		{
            var isPlayTutorialBefore = FsmVariables.GlobalVariables.GetFsmBool("isPlayTutorialBefore");
            isPlayTutorialBefore.Value = false;
		}

		public override string HelpInfo()
		{
			return "Enable tutorial flow";
		}
	}
#endif
}
