#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

namespace LanvaTia.Console
{
    [Category("Feature", "Overlay")]
    [Alias("Narrative")]
    public class NarrativeCommand : DebugConsoleCommand
    {
        [Inject] protected GameData _gameData;
        [Inject] protected LocalizationManager _localization;
        [Inject] protected ModuleManager _modules;

        public string characterId;
        public string text;
        public bool useLocalize;
        public NarrativeCharPosCmd Position;
        public string animationName;

        public NarrativeCommand()
        {
        }

        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "characterId")
            {
                var virtualGoodsConfig = _gameData.GetGlobalData<VirtualGoodsConfig>();
                var characters = virtualGoodsConfig.virtualGoods.FindAll(x => x.ItemType.TypeName == "Opponent");
                return characters.Select(y => y.ItemId).ToList();
            }
            else if(fieldName == "animationName")
            {
                return new List<string>()
                    {
                        "Idle",
                        "Negative Reaction",
                        "Personal",
                        "Play Card",
                        "Positive Reaction",
                        "Selection",
                        "Talking",
                        "Thinking"
                    };
            }

            return null;
        }

        public override void Execute(string[] args)
        {
            _modules.Show(Dialogs.NarrativeDialog, text, useLocalize, characterId, Position == NarrativeCharPosCmd.LEFT ? "left" : "right", animationName);
        }

        public override string HelpInfo()
        {
            return string.Empty;
        }
    }
}

#endif
