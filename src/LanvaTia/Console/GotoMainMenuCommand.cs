using System;
using LanvaTia.Console;
using LanvaTia.App.Core;
using UnityEngine;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Go to")]
	[Alias("Main Menu")]
	public class GotoMainMenuCommand : GotoCommand
	{
		public GotoMainMenuCommand()
		{
		}

		public override void Execute(string[] args)
		{
			base.Execute(new string[] {"mainmenu"});
		}

		public override string HelpInfo()
		{
			return "Go to main menu";
		}
	}
#endif
}
