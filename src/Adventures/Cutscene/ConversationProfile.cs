using System;
using LanvaTia.GameKit.QuestSystem.Graph.Action;

namespace Adventures.Cutscene
{
    /// <summary>
    /// One line of a cutscene, said by characterId (an opponent) at characterPosition, or by no one
    /// when hasCharacter is false.
    /// </summary>
    [Serializable]
    public class ConversationProfile
    {
        public bool hasCharacter = true;
        public string characterId;
        public NarrativeCharPosAction characterPosition;
        public string characterAction;
        public LocalizeSetting localize = new LocalizeSetting();
    }
}
