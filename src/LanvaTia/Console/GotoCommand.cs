/*
 * Base for console commands that move the app to a named destination. Execute looks the first
 * argument up in SUPPORTED_TRANSITION_SCENE and either shows a dialog through the dialog manager
 * or finds the ContextData with the mapped name on the scene's AppHub and loads it. Subclasses
 * pass a fixed key and may override ParseDataForScene. That hook runs just before the context load
 * and is skipped for dialog targets. Services are field-injected through Zenject and shared with
 * subclasses.
 */
using System;
using LanvaTia.Console;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.ScreenManagement;
using Hearts;
using LanvaTia.GameKit.Match;
using LanvaTia.App.Localization;
using System.Collections.Generic;
using Hearts.UI.GenericDialog;
using LanvaTia.App.AssetManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.VirtualGoods;
using UnityEngine;
using LanvaTia.GameKit.Collection;
using Zenject;

namespace LanvaTia.Console
{
	public abstract class GotoCommand : DebugConsoleCommand
	{
		public const string CHEAT_GOTO_NEXT_SCENE = "GotoScene";

		[Inject]
		protected GameData _gameData;
		[Inject]
		protected UIScreenManager _uiSceneManager;
		[Inject]
		protected MatchManager _matchManager;
		[Inject]
		protected LocalizationManager _localization;
		[Inject]
		protected ModuleManager _modules;
		[SerializeField]
		protected AppHub m_Application;
		[Inject]
		protected DialogManager _dialogManager;
		[Inject]
		protected ResourceLoader _resources;
		[Inject]
		protected RewardManager _rewardManager;
		[Inject]
		protected GameItemDatabase _itemDatabase;
		[Inject]
		protected LanvaTia.GameKit.InventoryManagement.PlayerStorage _playerStorage;
		[Inject]
		protected CollectionRewardManager _collectionReward;
		/// <summary>
		/// Maps console keys to context names in AppHub.contextDataList. "store", "scoreboard" and
		/// "scoreresult" open dialogs instead, so only "mainmenu", "ingame" and "endofmatch" reach
		/// the context lookup. Keys are case-sensitive.
		/// </summary>
		protected static Dictionary<string, string> SUPPORTED_TRANSITION_SCENE = new Dictionary<string, string>() 
		{
			{ "mainmenu", "Main Menu Scene" },
			{ "ingame", "Main Game Scene" },
			{ "endofmatch", "EndOfMatchScene" },
			{ "scoreboard", "ScoreboardLayer" },
			{ "store", string.Empty },
			{ "scoreresult", "ScoreboardResult" },
		};

		protected GotoCommand()
		{
		}

		public override void Execute(string[] args)
		{
			// The AppHub is found on each run rather than injected, and only the context branch
			// below dereferences it.
			var app = (AppHub) UnityEngine.Object.FindObjectOfType(typeof(AppHub));
			// No arguments, or a key missing from the table, make the call a no-op.
			if (args.Length > 0)
			{
				string target = args[0];
				if (SUPPORTED_TRANSITION_SCENE.ContainsKey(target))
				{
					if (target.Equals("store"))
					{
						_dialogManager.Show(Dialogs.Store);
                    }
                    else if (target.Equals("scoreboard"))
                    {
						_dialogManager.Show(Dialogs.Scoreboard);
                    }
                    else if (target.Equals("scoreresult"))
                    {
						_dialogManager.Show(Dialogs.ScoreboardResultLayer);
                    }
                    else
					{
						var contextName = SUPPORTED_TRANSITION_SCENE[target];
						ContextData contextData = null;
						// Example: "mainmenu" maps to "Main Menu Scene", and the first ContextData
						// whose contextName equals that string exactly is chosen.
						foreach (ContextData item in app.contextDataList)
						{
							if (item.contextName.Equals(contextName))
							{
								contextData = item;
								break;
							}
						}

						// Returning before ParseDataForScene means subclass setup is skipped
						// whenever the target context cannot be found.
						if (contextData == null)
						{
							return;
						}
						ParseDataForScene();
						app.LoadContext(contextData, false);
					}
				}
			}
		}

		protected virtual void ParseDataForScene()
		{

		}

		public override string HelpInfo()
		{
			return "Use to go to any scene we want\n'goto.[scene_name]' to go to the specific scene\n\t'[ingame] mode:game_mode_id enemy:oppo_id_1,oppo_id_2...' to go into in-game scene with specific settings\n\t'[endofmatch] mode:game_mode_id rank:player_rank(0-3) enemy:oppo_id_1,oppo_id_2...' to go into end of match scene with specific settings\n\tNOTE: You can use any of the params with the keyword before it, others param if not present will be default\n\tExample : 'goto.endofmatch rank:0' will move to the end of match with player rank is first place and others value is default\n\t'goto.endofmatch enemy:001,002 rank:1 mode:game_mode_classic' will move the the end of match with player rank is second place and with enemy ID 001 and game mode is classic , other value is default\n";
		}
	}
}
