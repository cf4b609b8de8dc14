/*
 * Finds the first active DebugConsoleView in the scene and asks it to email only the logged
 * errors. With no view present, the command does nothing.
 */
using UnityEngine;
using LanvaTia.Console;

[Category("System", "Email")]
[Alias("Errors")]
public class EmailErrorsCommand : DebugConsoleCommand
{
	public EmailErrorsCommand()
	{
	}

	public override void Execute(string[] args)
	{
		var consoleView = GameObject.FindObjectOfType<DebugConsoleView>();
		if (consoleView != null)
		{
			consoleView.EmailErrors();
		}
	}

	public override string HelpInfo()
	{
		return "Send log errors to email";
	}
}
