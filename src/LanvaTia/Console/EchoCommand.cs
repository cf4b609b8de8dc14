using System;

namespace LanvaTia.Console
{
	[Hide]
	class EchoCommand : DebugConsoleCommand
	{
		public EchoCommand()
		{
		}

		/// <summary>
		/// Takes no action; arguments are ignored.
		/// </summary>
		public override void Execute(string[] args)
		{
		}

		public override string HelpInfo()
		{
			return "Test command which will output to as a log message all arguments provided to it.";
		}
	}
}
