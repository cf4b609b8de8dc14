/*
 * Emails the running card game's log. It reads the card game manager from the PlayMaker global
 * object "GameMgr", URL-escapes the subject and the log text, and opens a mailto link with the
 * system mail handler.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.Console
{
	[Category ("System")]
	[Alias ("Game log")]
	public class GameLogCommand : DebugConsoleCommand
	{
		public GameLogCommand ()
		{
		}

		public override void Execute (string[] args)
		{
			// Precondition: the PlayMaker global must hold a CardGameManager, because both the
			// cast and the GameLog access rely on it.
			var cardGameManager = (CardGameManager)FsmVariables.GlobalVariables.GetFsmObject ("GameMgr").Value;
			string mailto = "qa-team@studio.example";
			// Both parts are escaped so that spaces and reserved characters survive inside the
			// mailto query string.
			string subject = WWW.EscapeURL ("Debug Game Log");
			string body = WWW.EscapeURL (cardGameManager.GameLog.PrintLog ());
			Application.OpenURL (String.Format ("mailto:{0}?subject={1}&body={2}", mailto, subject, body));
		}

		public override string HelpInfo ()
		{
			return "GameLogCommand";
		}
	}
}
