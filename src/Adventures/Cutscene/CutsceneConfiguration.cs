using System;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace Adventures.Cutscene
{
    /// <summary>
    /// One cutscene: its conversations are played in order, each a narrative line.
    /// </summary>
    [Serializable]
    public class CutsceneConfiguration
    {
        [ManifestId]
        public string id;
        public List<ConversationProfile> conversations = new List<ConversationProfile>();
    }
}
