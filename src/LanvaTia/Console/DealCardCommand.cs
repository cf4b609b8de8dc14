using System;
using UnityEngine;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("In game")]
	[Alias("Deal card")]
	public class DealCardCommand : DebugConsoleCommand
	{
		public string dealerID;

		public DealCardCommand()
		{
		}

		public override void Execute(string[] args)
		{
			if (!string.IsNullOrEmpty(dealerID))
			{
				dealerID = dealerID.Trim().ToLower();
				PlayerPrefs.SetString("CHEAT_DEALER_TEMPLATE_ID", dealerID);
				PlayerPrefs.Save();
			}
		}

		public override string HelpInfo()
		{
			return "Deal predefine card from manifest to specific player";
		}
	}
#endif
}
