using System;
using System.Collections.Generic;
using System.Linq;
using Hearts;
using Hearts.UI.GenericDialog;
using LanvaTia.App.AssetManagement;
using LanvaTia.App.Core;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Go to")]
	[Alias("InGame")]
	public class GotoInGameCommand : GotoCommand
	{
		public string modeId;
		public string opponentId_1;
		public string opponentId_2;
		public string opponentId_3;
		public GotoInGameCommand()
		{
		}

		protected override void ParseDataForScene()
		{
			if (string.IsNullOrEmpty(modeId))
			{
				modeId = "game_mode_classic";
			}
			var opponentsData = _gameData.GetGlobalData<OpponentCharacterSet>();
			var ramdomIds = opponentsData.opponentCharacters.Select (o => o.id).ToList ();
			_matchManager.SetPlayingMode(modeId);
			var valuesGive = new List<string>();
			if (!string.IsNullOrEmpty(opponentId_1))
			{
				valuesGive.Add(opponentId_1);
			}
			if (!string.IsNullOrEmpty(opponentId_2))
			{
				valuesGive.Add(opponentId_2);
			}
			if (!string.IsNullOrEmpty(opponentId_3))
			{
				valuesGive.Add(opponentId_3);
			}
			foreach (var id in valuesGive)
			{
				var item = opponentsData.opponentCharacters.FirstOrDefault(x => x.id.Equals(id));
				string rewardBundleId = string.Empty;
				var oppo = _collectionReward.GetCollectionRewardForOpponent(item.id, false);
				if (oppo != null)
				{
					rewardBundleId = oppo.id;
				}
				_matchManager.AddChoosenOpponent(id, rewardBundleId);
				ramdomIds.Remove (id);
			}
			for (int i = 0, n = 3 - _matchManager.GetChoosenOpponents().Count; i < n; i++)
			{
				if (ramdomIds.Count > 0)
				{
					var id = ramdomIds[UnityEngine.Random.Range(0, ramdomIds.Count)];
					var item = opponentsData.opponentCharacters.FirstOrDefault(x => x.id.Equals(id));
					string rewardBundleId = string.Empty;
					var oppo = _collectionReward.GetCollectionRewardForOpponent(item.id, false);
					if (oppo != null)
					{
						rewardBundleId = oppo.id;
					}
					_matchManager.AddChoosenOpponent(id, rewardBundleId);
					ramdomIds.Remove (id);
				}
			}
		}

		public override void Execute(string[] args)
		{
			if (_modules.IsPresenting(Scenes.BackGround))
			{
				_modules.Hide(Scenes.BackGround);
			}
			base.Execute(new string[] {"ingame"});
		}

		public override string HelpInfo()
		{
			return "Go to in game scene";
		}
	}
#endif
}
