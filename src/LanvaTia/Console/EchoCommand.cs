/*
 * Hidden test command that logs all its arguments as one note, joined by single spaces. With no
 * arguments, it logs an empty string.
 */
using System;

namespace LanvaTia.Console
{
	[Hide]
	class EchoCommand : DebugConsoleCommand
	{
		public EchoCommand()
		{
		}

		public override void Execute(string[] args)
		{
			DebugConsole.LogNote(string.Join(" ", args));
		}

		public override string HelpInfo()
		{
			return "Test command which will output to as a log message all arguments provided to it.";
		}
	}
}
