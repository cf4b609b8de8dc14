/*
 * Callback signatures for collection events, each keyed by collection ID: a bare notice, a
 * progress message, completion with its reward list, and item fills with their fill details.
 */
using System.Collections.Generic;
using LanvaTia.GameKit.Collection.Model;
using LanvaTia.GameKit.RewardSystem.Reward;

namespace LanvaTia.GameKit.Collection
{
    public delegate void CollectionCallback(string collectionId);
    public delegate void CollectionMessageUpdate(string collectionId, CollectionProgressMessage message);
    public delegate void CollectionCompleteCallback(string collectionId, List<Reward> rewards);
    public delegate void CollectionItemFilled(string collectionId, List<CollectionFillInfo> fillInfo);
}
