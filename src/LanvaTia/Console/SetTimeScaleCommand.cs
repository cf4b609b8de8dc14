using UnityEngine;

#if ENABLE_DEBUG_CONSOLE
namespace LanvaTia.Console
{
	[Category("System")]
	[Alias("Set time scale")]
	public class SetTimeScaleCommand : DebugConsoleCommand
	{
		public float timeScale;

		public override void Execute(string[] args)
		{
            Time.timeScale = timeScale;
        }

		public override string HelpInfo()
		{
			return "0< timeScale < 100";
        }
    }
}
#endif
