using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Hearts;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Collection
{
	/// <summary>
	/// Rolls the reward bundle an opponent carries into a match from its weighted rewardBundleIds.
	/// </summary>
	public class CollectionRewardManager : AbstractGameSystem
	{
		[Inject] private GameData _gameData;

		/// <summary>
		/// Each bundle comes with its rate; the rest of 1 gives no bundle (null). With forceReward the
		/// draw is made over the rates only, so a bundle always comes when the opponent has one.
		/// </summary>
		public OpponentRewardBundle GetCollectionRewardForOpponent(string opponentId, bool forceReward = false)
		{
			OpponentCharacter opponent = _gameData.GetGlobalData<OpponentCharacterSet>().Find(opponentId);
			if (opponent == null || opponent.rewardBundleIds == null)
				return null;

			List<OpponentRewardBundle> bundles = opponent.rewardBundleIds;
			float total = 0f;
			foreach (OpponentRewardBundle bundle in bundles)
			{
				total += bundle.rate;
			}

			float draw = Random.value * (forceReward ? total : Mathf.Max(1f, total));
			foreach (OpponentRewardBundle bundle in bundles)
			{
				if (draw < bundle.rate)
					return bundle;
				draw -= bundle.rate;
			}
			return forceReward && bundles.Count > 0 ? bundles[bundles.Count - 1] : null;
		}
	}
}
