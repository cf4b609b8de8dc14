/*
 * Calls Clear on the injected cutscene manager when run from the debug console. The manager is
 * field-injected by Zenject, so it is unset until injection has run.
 */
using Adventures.Cutscene;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.Console;
using Zenject;

[Category("Feature", "Cutscene")]
[Alias("Clear")]
public class CutsceneCommand : DebugConsoleCommand
{
	[Inject]
	protected CutsceneManager _cutsceneMgr;

	public CutsceneCommand()
	{
	}

	public override void Execute(string[] args)
	{
		_cutsceneMgr.Clear();
	}

	public override string HelpInfo()
	{
		return "Clear all the cut scene had been queue";
	}
}
