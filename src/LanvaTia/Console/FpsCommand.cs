using System;
using UnityEngine;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("System", "Fps")]
	[Alias("On")]
	class FpsOnCommand : DebugConsoleCommand
	{
		public FpsOnCommand()
		{
		}

		public override void Execute(string[] arg)
		{
			FPSCounter fps = UnityEngine.Object.FindObjectOfType<FPSCounter>();
			PlayerPrefs.SetInt("FPSCounter",1);
			PlayerPrefs.Save();
			if (fps != null)
			{
				fps.gameObject.GetComponent<FPSCounter>().TurnOn();
			}
		}

		public override string HelpInfo()
		{
			return "'fps on' to turn on FPSCounter\n'fps off' to turn off FPSCounter";
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("System", "Fps")]
	[Alias("Off")]
	class FpsOffCommand : DebugConsoleCommand
	{
		public FpsOffCommand()
		{
		}

		public override void Execute(string[] arg)
		{
			FPSCounter fps = UnityEngine.Object.FindObjectOfType<FPSCounter>();
			PlayerPrefs.SetInt("FPSCounter",0);
			PlayerPrefs.Save();

			if (fps != null)
			{
				fps.gameObject.GetComponent<FPSCounter>().TurnOff();
			}
		}

		public override string HelpInfo()
		{
			return "'fps on' to turn on FPSCounter\n'fps off' to turn off FPSCounter";
		}
	}
#endif
}
