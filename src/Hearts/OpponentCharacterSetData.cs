/*
 * Defines opponent characters loaded from a data manifest, with their animation names, message
 * pools and reward bundles, and the set that holds them. OpponentCharacterSet is global data that
 * is not saved. Its Find looks characters up by id. Each OpponentCharacter picks random lines from
 * semicolon-separated message groups and chooses a reward bundle either by id or by a weighted
 * random roll over the bundles' rates.
 */
using System;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Zenject;

namespace Hearts
{
    public class OpponentRewardBundle
    {
        [ManifestId]
        [ManifestReferenceId("GameRewardConfig", "bundles", "bundleId")]
        public string id;
        /// <summary>
        /// Weight used by GetRandomReward. Rates are summed in list order and compared with a roll
        /// between 0 and 1, so any part of that range the rates leave uncovered yields no reward.
        /// </summary>
        public float rate;
    }

    public class AnimType
    {
        public const string Idle = "Idle";
        public const string IdleLookup = "Idle - 2";
        public const string NegativeReaction = "Negative Reaction";
        public const string Personal = "Personal";
        public const string PlayCard = "Play Card";
        public const string PositiveReaction = "Positive Reaction";
        public const string Selection = "Selection";
        public const string Talking = "Talking";
        public const string Thinking = "Thinking";
    }

    public class OpponentCharacter
    {
        public const string ASSET_BUNDLE = "ai_avatar";
        public const string AVATAR = "avatars";
        [ManifestId]
        public string id;
        public string name;
        [ManifestResource("Hearts/Contexts/MainGameScene/Assets/AI_Avatar/Assets/AnimCharacter")]
        public string assetName;
        [ManifestLocalizeGroup]
        public string localizeGroup;
        [ManifestLocalize("localizeGroup")]
        public string localizeKey;
        public List<OpponentRewardBundle> rewardBundleIds;
        public Dictionary<string, string> messagePool;
        public int level;

        /// <summary>
        /// Splits the group on semicolons, drops empty pieces and returns one piece chosen
        /// uniformly; for "Hi;;Bye" the choice is between "Hi" and "Bye". Null, empty or
        /// separator-only input gives an empty string.
        /// </summary>
        public string GetMessage(string messageGroup)
        {
            if (string.IsNullOrEmpty(messageGroup))
                return string.Empty;
            string[] delimiter =  { ";" };
            string[] messages = messageGroup.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            if (messages == null)
                return string.Empty;
            if (messages.Length == 0)
                return string.Empty;
            return messages[UnityEngine.Random.Range(0, messages.Length)];
        }

        /// <summary>
        /// Returns the raw pool entry for the key, or an empty string when the key is absent.
        /// </summary>
        public string GetLocalizationMessagePool(string expressionKey)
        {
            if(messagePool.ContainsKey(expressionKey))
                return messagePool[expressionKey];
            return string.Empty;
        }

        /// <summary>
        /// With no id, returns the first bundle, or null if the list is empty; otherwise returns
        /// the first bundle whose id matches, or null.
        /// </summary>
        public OpponentRewardBundle ForcedGetReward(string bundleId = "")
        {
            if (string.IsNullOrEmpty(bundleId))
            {
                return rewardBundleIds.Count > 0 ? rewardBundleIds[0] : null;
            }
            
            foreach (var reward in rewardBundleIds)
            {
                if(reward.id == bundleId)
                    return reward;
            }
            return null;
        }

        /// <summary>
        /// Weighted pick: with rates 0.2 and 0.5, a roll of 0.6 passes the running total of 0.2 and
        /// stops at 0.7, returning the second bundle. A roll above the sum of all rates returns
        /// null.
        /// </summary>
        public OpponentRewardBundle GetRandomReward()
        {
            if (rewardBundleIds.Count == 0)
                return null;
            float totalRate = 0f;
            float rate = UnityEngine.Random.Range(0f, 1f);
            for (var i = 0; i < rewardBundleIds.Count; i++)
            {
                var reward = rewardBundleIds[i];
                totalRate += reward.rate;
                if (rate <= totalRate)
                {
                    return reward;
                }
            }

            return null;
        }

        public string GetRandomRewardId()
        {
            var randomReward = GetRandomReward();
            if (randomReward != null)
                return randomReward.id;
            return string.Empty;
        }
    }
    
    [Manifest()]
    [DontSave]
    public class OpponentCharacterSet : IGlobalData
    {
        public List<OpponentCharacter> opponentCharacters;
        
        public OpponentCharacter Find(string id)
        {
            return opponentCharacters.Find(c => c.id.Equals(id));
        }
    }
}
