/*
 * A console command like the level-based simulation command, except that each of the four AIs is
 * described directly by a strategy, four weights and a minimum simulation count instead of a level
 * number. Execute copies those fields into four new level configs, adds them in order 0 to 3 and
 * opens the simulation dialog with them, the game mode and the game count. Only the game mode
 * field offers a list of choices.
 */
using UnityEngine;
using Hearts.AI;
using Zenject;
using System.Linq;
using System.Collections.Generic;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.App.Core.Data;

namespace LanvaTia.Console
{
	[Alias("Option Lv")]
	[Category(new string[] { "System", "AI Simulation" })]
	public class SimulationOptionCommand : DebugConsoleCommand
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

			LevelConfig aiConfig_0 = new LevelConfig();
			// Every config here gets the fixed level 999; its behaviour comes from the fields
			// below, not from a lookup in the AI data.
			aiConfig_0.level = 999;
			aiConfig_0.strategy = AI_0_strategy;
			aiConfig_0.firstWeight = AI_0_firstWeight;
			aiConfig_0.secondWeight = AI_0_secondWeight;
			aiConfig_0.thirdWeight = AI_0_thirdWeight;
			aiConfig_0.fourthWeight = AI_0_fourthWeight;
			aiConfig_0.minSimulation = AI_0_minSimulation;
			// The order of adding decides which AI each config belongs to: the first added is
			// index 0, matching AI 0.
			argument.aiLevel.Add(aiConfig_0);

			LevelConfig aiConfig_1 = new LevelConfig();
			aiConfig_1.level = 999;
			aiConfig_1.strategy = AI_1_strategy;
			aiConfig_1.firstWeight = AI_1_firstWeight;
			aiConfig_1.secondWeight = AI_1_secondWeight;
			aiConfig_1.thirdWeight = AI_1_thirdWeight;
			aiConfig_1.fourthWeight = AI_1_fourthWeight;
			aiConfig_1.minSimulation = AI_1_minSimulation;
			argument.aiLevel.Add(aiConfig_1);

			LevelConfig aiConfig_2 = new LevelConfig();
			aiConfig_2.level = 999;
			aiConfig_2.strategy = AI_2_strategy;
			aiConfig_2.firstWeight = AI_2_firstWeight;
			aiConfig_2.secondWeight = AI_2_secondWeight;
			aiConfig_2.thirdWeight = AI_2_thirdWeight;
			aiConfig_2.fourthWeight = AI_2_fourthWeight;
			aiConfig_2.minSimulation = AI_2_minSimulation;
			argument.aiLevel.Add(aiConfig_2);

			LevelConfig aiConfig_3 = new LevelConfig();
			aiConfig_3.level = 999;
			aiConfig_3.strategy = AI_3_strategy;
			aiConfig_3.firstWeight = AI_3_firstWeight;
			aiConfig_3.secondWeight = AI_3_secondWeight;
			aiConfig_3.thirdWeight = AI_3_thirdWeight;
			aiConfig_3.fourthWeight = AI_3_fourthWeight;
			aiConfig_3.minSimulation = AI_3_minSimulation;
			argument.aiLevel.Add(aiConfig_3);

			// Shows the same simulation dialog as the level-based command, so both commands
			// produce arguments of the same shape.
			_module.Show(Dialogs.Simulation, argument);
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}

		public string gameMode;
		// Defaults to 100 games when no other count is entered.
		public int numberGame = 100;

		public LevelConfig.Strategy AI_0_strategy;
		public float AI_0_firstWeight;
		public float AI_0_secondWeight;
		public float AI_0_thirdWeight;
		public float AI_0_fourthWeight;
		public int AI_0_minSimulation;

		public LevelConfig.Strategy AI_1_strategy;
		public float AI_1_firstWeight;
		public float AI_1_secondWeight;
		public float AI_1_thirdWeight;
		public float AI_1_fourthWeight;
		public int AI_1_minSimulation;

		public LevelConfig.Strategy AI_2_strategy;
		public float AI_2_firstWeight;
		public float AI_2_secondWeight;
		public float AI_2_thirdWeight;
		public float AI_2_fourthWeight;
		public int AI_2_minSimulation;

		public LevelConfig.Strategy AI_3_strategy;
		public float AI_3_firstWeight;
		public float AI_3_secondWeight;
		public float AI_3_thirdWeight;
		public float AI_3_fourthWeight;
		public int AI_3_minSimulation;

		// Returns null for every field except gameMode, including the strategy and weight fields.
		public override List<string> ValuesOf(string fieldName)
		{
			switch (fieldName)
			{
				case "gameMode":
					return _data.GetGlobalData<GameModeConfig>().Modes.Select(m => m.ModeId).ToList();
			}

			return null;
		}
	}
}
