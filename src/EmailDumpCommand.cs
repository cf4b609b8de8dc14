/*
 * Finds the first active DebugConsoleView in the scene and asks it to email its log dump. With no
 * view present, the command does nothing.
 */
using UnityEngine;
using LanvaTia.Console;

[Category ("System", "Email")]
[Alias ("Dump")]
public class EmailDumpCommand : DebugConsoleCommand
{
	public EmailDumpCommand ()
	{
	}

	public override void Execute (string[] args)
	{
		var consoleView = GameObject.FindObjectOfType<DebugConsoleView> ();
		if (consoleView != null) {
			consoleView.EmailDump ();
		}
	}

	public override string HelpInfo ()
	{
		return "Send log to email";
	}
}
