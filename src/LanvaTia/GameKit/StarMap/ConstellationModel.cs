/*
 * Joins a constellation's shared definition, the player's saved progress and its asset with a list
 * of node models, and keeps the node unlock flags in step with the saved star count.
 * CompletedConstellationModel shows a constellation with every node unlocked and always reports it
 * as finished.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.GameKit.StarMap
{
    [System.Serializable]
    public class ConstellationModel
    {
        public Constellation global;
        public UserConstellation profile;
        public ConstellationAsset asset;
        public List<NodeModel> nodes;

        public ConstellationModel(Constellation global, UserConstellation profile, ConstellationAsset asset, List<NodeModel> nodes)
        {
            this.global = global;
            this.profile = profile;
            this.asset = asset;
            this.nodes = nodes;
            // Goes through the setter so the node unlock flags match the saved count from the
            // start.
            CurrentNode = profile.star;
        }

        public string Id { get { return global.id; } }

        public virtual bool IsFinished { get { return profile.isFinished; } }

        public int DisplayCurrentNode { get { return CurrentNode; } }

        public int TotalNodes { get {return nodes.Count; } }

        public int CurrentNode { 
            get { return profile.star; }
            set {
                profile.star = value;
                for (int i = 0; i < nodes.Count; i++) {
                    // Nodes below index value are unlocked and the rest are locked; with 5 nodes
                    // and value 2, nodes 0 and 1 unlock.
                    nodes [i].Unlock = i <= (value - 1);
                }
            }
        }

        public int RemainNode { get { return Mathf.Max(0, TotalNodes - CurrentNode); } }

        public NodeModel UnlockNextNode() {
            if (RemainNode <= 0) return null;
            CurrentNode++;
            return NodeBy (CurrentNode);
        }

        public NodeModel NodeBy (int star) {
            // Star numbers are 1-based, so star 1 is nodes[0]; 0 or less gives null.
            return (star > 0) ? nodes [star - 1] : null;
        }

        public void Finish() {
            profile.isFinished = true;
        }

        public void Reset() {
            profile.isFinished = false;
            // Setting 0 through the setter locks every node.
            CurrentNode = 0;
        }
    }

    public class CompletedConstellationModel : ConstellationModel {

        public CompletedConstellationModel(Constellation global, UserConstellation profile, ConstellationAsset asset, List<NodeModel> nodes) : base(global, profile, asset, nodes) 
        {
            // Runs after the base constructor has set the unlocks from the saved count, so every
            // node ends up unlocked whatever was saved.
            foreach (var node in nodes) {
                node.Unlock = true;
            }
        }

        public override bool IsFinished { get {return true;} }
    }
}
