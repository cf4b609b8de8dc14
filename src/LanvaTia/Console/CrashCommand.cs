/*
 * Crashes the app on purpose through Fabric Crashlytics so that a crash report reaches the
 * dashboard. Execute ignores its arguments.
 */
using System;

namespace LanvaTia.Console
{
	[Category("System")]
	[Alias("Crash")]
	public class CrashCommand : DebugConsoleCommand
	{
		public CrashCommand()
		{
		}

		public override void Execute(string[] args)
		{
			Fabric.Crashlytics.Crashlytics.Crash();
		}

		public override string HelpInfo()
		{
			return "Trigger a crash to be report to the dashboard";
		}
	}
}
