/*
 * A console command that opens the simulation dialog with a game mode, a game count and four AI
 * levels, each looked up by number from the AI data. The choices offered for its fields come from
 * the same data.
 */
using UnityEngine;
using Hearts.AI;
using Zenject;
using System.Linq;
using System.Collections.Generic;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;

namespace LanvaTia.Console
{
	[Alias("Manifest Lv")]
	[Category(new string[] { "System", "AI Simulation" })]
	public class SimulationCommand : DebugConsoleCommand
	{
		[Inject]
		private ModuleManager _module;

		[Inject]
		private GameData _data;

		public override void Execute(string[] args)
		{
			SimulationGame.Argument argument = new SimulationGame.Argument();
			argument.gameModeId = gameMode;
			argument.numberSimulation = numberGame;

			AIData aiData = _data.GetGlobalData<AIData>();
			
			// The levels are added in order 0 to 3, so each list index matches the AI number in
			// the field name.
			argument.aiLevel.Add(aiData.Level(AI_0_Level));
			argument.aiLevel.Add(aiData.Level(AI_1_Level));
			argument.aiLevel.Add(aiData.Level(AI_2_Level));
			argument.aiLevel.Add(aiData.Level(AI_3_Level));
		    _module.Show(Dialogs.Simulation, argument);
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}

		public string gameMode;
		// Defaults to 100 games when no other count is entered.
		public int numberGame = 100;
		public int AI_0_Level;
		public int AI_1_Level;
		public int AI_2_Level;
		public int AI_3_Level;

		public override List<string> ValuesOf(string fieldName)
		{
			switch (fieldName)
			{
				case "AI_0_Level":
				case "AI_1_Level":
				case "AI_2_Level":
				case "AI_3_Level":
					// All four AI level fields offer the same list, the level numbers present in
					// the AI data.
					return _data.GetGlobalData<AIData>().levelConfig.Select(l => l.level.ToString()).ToList();

				case "gameMode":
					return _data.GetGlobalData<GameModeConfig>().Modes.Select(m => m.ModeId).ToList();
			}

			// Fields with no listed choices, such as numberGame, get null.
			return null;
		}
	}
}
