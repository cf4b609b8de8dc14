using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.QuestSystem.Model;

namespace LanvaTia.GameKit.QuestSystem
{
    /// <summary>
    /// The quests of the game: each names the quest graph (a GraphFSM asset) it runs, found in the
    /// asset bundle AssetBundleGroupName.
    /// </summary>
    [Manifest]
    [DontSave]
    public class QuestConfig : IGlobalData
    {
        public string AssetBundleGroupName;
        public List<QuestModel> quest = new List<QuestModel>();
    }
}
