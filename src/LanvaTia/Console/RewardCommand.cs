#if ENABLE_DEBUG_CONSOLE
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Localization;
using Zenject;

namespace LanvaTia.Console
{
	public abstract class RewardCommand : DebugConsoleCommand
	{
		[Inject]
		protected GameData _gameData;

		[Inject]
		protected LocalizationManager _localization;

		[Inject]
		protected RewardManager _rewardManager;

		[Inject]
		protected GameItemDatabase _itemDatabase;

		[Inject]
		protected PlayerStorage _playerStorage;


		public override void Execute(string[] args)
		{
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}
    }
	#region Print Information Reward Bundle
	[Category("Reward")]
	[Alias("Info")]
	public class RewardInfoCommand : RewardCommand
	{
		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			foreach (var bundle in bundles)
			{
			}
	       }

		public override string HelpInfo()
		{
			return "Print out list bundle information";
        }
    }
	#endregion Print Information Reward Bundle

	#region Unlock Reward Bundle
	[Category("Reward")]
	[Alias("Unlock")]
	public class RewardUnlockCommand : RewardCommand
	{
		public string bundleId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "bundleId")
			{
                GameRewardConfig config = _gameData.GetGlobalData<GameRewardConfig>();
                return config.bundles.Select(x => x.BundleId).ToList();
            }
			return base.ValuesOf(fieldName);
        }

		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			if (string.IsNullOrEmpty(bundleId))
			{
				bundleId = bundles[0].BundleId;
			}

			RewardBundle rewardBundle = _rewardManager.GetBundle(bundleId);

			if (rewardBundle != null)
			{
				RewardBundle bundle = _rewardManager.GetBundle(rewardBundle.BundleId);

				List<Reward> rewardsSet = bundle == null ? new List<Reward>() : _rewardManager.GetRewards( rewardBundle.BundleId, "debug");
				
				_rewardManager.CacheChestForAnimation(rewardBundle.bundleId, rewardsSet);

                _rewardManager.QueryForRewardAnimation( BundleRewardGiveType.POPUP_SEQUENCE, () =>
				{
				});

				int count = 0;
				foreach (var reward in rewardsSet)
				{
					GameItem item = _itemDatabase.GetItemWithId(reward.RewardId);
					string typeName = item.ItemType.TypeName;
					long itemQuantity = reward.GetItemQuantity(true);
					++count;
				}
			}
			else
			{
			}
	       }

		public override string HelpInfo()
		{
			return "Simulation given selected reward for player";
        }
    }
	#endregion Unlock Reward Bundle

	#region Give Random Reward
	[Category("Reward")]
	[Alias("Give Random Reward")]
	public class RewardGiveRandomCommand : RewardCommand
	{
		public int bundleCount;
		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

            for(int i = 0; i < bundleCount; ++i)
            {
                RewardBundle rewardBundle = bundles[Random.Range(0, bundles.Length)];

			    if(rewardBundle!=null)
			    {
			        List<Reward> rewardsSet = _playerStorage.AddRewardBundle(rewardBundle.BundleId, "debug");

			        int count = 0;
			        foreach (var reward in rewardsSet)
			        {
				        GameItem item = _itemDatabase.GetItemWithId(reward.RewardId);
				        string typeName = item.ItemType.TypeName;
				        long itemQuantity = reward.GetItemQuantity(true);
				        ++count;
			        }
			    }
            }
       }

		public override string HelpInfo()
		{
			return "Simulation given random reward for player";
	    }
    }

	#endregion Give Random Reward

	#region Give Selected Reward
	[Category("Reward")]
	[Alias("Give")]
	public class RewardGiveCommand : RewardCommand
	{
		public string bundleId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "bundleId")
			{
                GameRewardConfig config = _gameData.GetGlobalData<GameRewardConfig>();
                return config.bundles.Select(x => x.BundleId).ToList();
            }
			return base.ValuesOf(fieldName);
        }

		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			if (string.IsNullOrEmpty(bundleId))
			{
				bundleId = bundles[0].BundleId;
			}

			RewardBundle rewardBundle = _rewardManager.GetBundle(bundleId);

			if (rewardBundle != null)
			{
				List<Reward> rewardsSet = _playerStorage.AddRewardBundle(rewardBundle.BundleId, "debug");

				_rewardManager.CacheChestForAnimation(rewardBundle.bundleId, rewardsSet);

                _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE, () =>
				{
				});

				int count = 0;
				foreach (var reward in rewardsSet)
				{
					GameItem item = _itemDatabase.GetItemWithId(reward.RewardId);
					string typeName = item.ItemType.TypeName;
					long itemQuantity = reward.GetItemQuantity(true);
					++count;
				}
			}
			else
			{
			}
       }

		public override string HelpInfo()
		{
			return "Simulation given selected reward for player";
	    }
    }

	#endregion Give Reward

	#region Override Reward
	[Category("Reward")]
	[Alias("Override")]
	public class RewardOverrideCommand : RewardCommand
	{
		public string bundleId;
		public int rewardTier;
		public int rewardIndex;
		public float probability;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "bundleId")
			{
                GameRewardConfig config = _gameData.GetGlobalData<GameRewardConfig>();
                return config.bundles.Select(x => x.BundleId).ToList();
            }
			return base.ValuesOf(fieldName);
        }

		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			if (string.IsNullOrEmpty(bundleId))
			{
				bundleId = bundles[0].BundleId;
			}

			int tier = rewardTier;
			int index = rewardIndex;

			RewardBundle rewardBundle = _rewardManager.GetBundle(bundleId);
			List<RewardTier> tierOfBundle = rewardBundle.GetRewardTiers;
			if (tierOfBundle != null && tier >= 0 && tier < tierOfBundle.Count)
			{
				RewardTier tierOfIndex = tierOfBundle[tier];
				if (index >= 0 && index < tierOfIndex.Rewards.Count)
				{
					Reward reward = tierOfIndex.Rewards[index];
					if (probability != -1)
					{
                    }
				}
			}
        }

		public override string HelpInfo()
		{
			return "Override some probability for reward bundle";
        }
    }
	#endregion Override Reward

	#region Test Reward Probability
	[Category("Reward", "Unit Test")]
	[Alias("Test Probability")]
	public class RewardTestProbabilityCommand : RewardCommand
	{
		public string bundleId;
		public int iteration;
		public bool needAddToInventory;
		public bool showChestAnimtion;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "bundleId")
			{
                GameRewardConfig config = _gameData.GetGlobalData<GameRewardConfig>();
                return config.bundles.Select(x => x.BundleId).ToList();
            }
			return base.ValuesOf(fieldName);
        }

		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			if (string.IsNullOrEmpty(bundleId))
			{
				bundleId = bundles[0].BundleId;
			}

			Dictionary<int, Dictionary<string, int>> tracker = new Dictionary<int, Dictionary<string, int>>();
			int tierCount = _rewardManager.GetBundle(bundleId).GetRewardTiers.Count;
			for (int i = 0; i < tierCount; ++i)
			{
				tracker.Add(i, new Dictionary<string, int>());
			}

			for (int i = 0; i < iteration; ++i)
			{
				if (needAddToInventory)
				{
					List<Reward> rewards = _playerStorage.AddRewardBundle(bundleId, "debug");
					int index = 0;
					foreach (var reward in rewards)
					{
						if (tracker.ContainsKey(index))
						{
							if (tracker[index].ContainsKey(reward.RewardId))
							{
								++tracker[index][reward.RewardId];
							}
							else
							{
								tracker[index][reward.RewardId] = 1;
							}
						}
						++index;
                        if (index > 1)
                        {
							index = 0;
                        }
					}
					if (showChestAnimtion)
					{
						_rewardManager.CacheChestForAnimation(bundleId, rewards);
					}
				}
				else
				{
					List<Reward> rewards = _rewardManager.GetRewards(bundleId, "debug");
					int index = 0;
					foreach (var reward in rewards)
					{
						if (tracker.ContainsKey(index))
						{
							if (tracker[index].ContainsKey(reward.RewardId))
							{
								++tracker[index][reward.RewardId];
							}
							else
							{
								tracker[index][reward.RewardId] = 1;
							}
						}
						++index;
                        if (index > 1)
                        {
							index = 0;
                        }
                    }
				}
			}

			foreach (var item in tracker)
			{
				foreach(var i in item.Value)
				{
                }
            }

			if (showChestAnimtion)
			{
	            _rewardManager.QueryForRewardAnimation( BundleRewardGiveType.POPUP_SEQUENCE, null);
			}
        }

		public override string HelpInfo()
		{
			return "Unit test for given reward";
        }
    }
	#endregion Test Reward Probability

	#region Test Reward Fallback
	[Category("Reward", "Unit Test")]
	[Alias("Test Fallback")]
	public class RewardTestFallbackCommand : RewardCommand
	{
		public string bundleId;
		public int iteration;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "bundleId")
			{
                GameRewardConfig config = _gameData.GetGlobalData<GameRewardConfig>();
                return config.bundles.Select(x => x.BundleId).ToList();
            }
			return base.ValuesOf(fieldName);
        }

		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			if (string.IsNullOrEmpty(bundleId))
			{
				bundleId = bundles[0].BundleId;
			}

			Dictionary<int, Dictionary<string, int>> tracker = new Dictionary<int, Dictionary<string, int>>();
			int tierCount = _rewardManager.GetBundle(bundleId).GetRewardTiers.Count;
			for (int i = 0; i < tierCount; ++i)
			{
				tracker.Add(i, new Dictionary<string, int>());
			}

			for (int i = 0; i < iteration; ++i)
			{
				List<Reward> rewards = _playerStorage.AddRewardBundle(bundleId, "debug");
				int index = 0;
				foreach (var reward in rewards)
				{
					if (tracker.ContainsKey(index))
					{
						if (tracker[index].ContainsKey(reward.RewardId))
						{
							++tracker[index][reward.RewardId];
						}
						else
						{
							tracker[index][reward.RewardId] = 1;
						}
					}
					++index;
                    if (index > 1)
                    {
						index = 0;
                    }
				}
			}

			foreach (var item in tracker)
			{
				foreach(var i in item.Value)
				{
                }
            }
        }

		public override string HelpInfo()
		{
			return "Unit test for get fallback reward";
        }
    }
	#endregion Test Reward Fallback

	#region Test Reward Opponent
	[Category("Reward", "Unit Test")]
	[Alias("Test Opponent Give Reward")]
	public class RewardTestOpponentGiveRewardCommand : RewardCommand
	{
		public string opponentId;
		public int iteration;

		[Inject]
		private LanvaTia.GameKit.Collection.CollectionRewardManager _collectionReward;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "opponentId")
			{
                var config = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
                return config.opponentCharacters.Select(x => x.id).ToList();
            }
			return base.ValuesOf(fieldName);
        }

		public override void Execute(string[] args)
		{
			RewardBundle[] bundles = _rewardManager.RewardDatabase.Bundles;
			if (bundles.Length == 0)
			{
				return;
			}

			Dictionary<int, Dictionary<string, int>> tracker = new Dictionary<int, Dictionary<string, int>>();

			for (int i = 0; i < iteration; ++i)
			{
				Hearts.OpponentRewardBundle rewardBundle = _collectionReward.GetCollectionRewardForOpponent(opponentId, true);
				if (rewardBundle == null)
				{
					continue;
				}
                string bundleId = rewardBundle.id;

				List<Reward> rewards = _playerStorage.AddRewardBundle(bundleId, "debug");
				int index = 0;
				foreach (var reward in rewards)
				{
					if (tracker.ContainsKey(index))
					{
						if (tracker[index].ContainsKey(reward.RewardId))
						{
							++tracker[index][reward.RewardId];
						}
						else
						{
							tracker[index][reward.RewardId] = 1;
						}
					}
					else
					{
						tracker.Add(index, new Dictionary<string, int>() { { reward.RewardId, 1 } });
					}
					++index;
                    if (index > 1)
                    {
						index = 0;
                    }
				}
			}

			foreach (var item in tracker)
			{
				foreach(var i in item.Value)
				{
                }
            }
        }

		public override string HelpInfo()
		{
			return "Unit test for given opponent reward";
        }
    }
	#endregion Test Reward Opponent
}
#endif
