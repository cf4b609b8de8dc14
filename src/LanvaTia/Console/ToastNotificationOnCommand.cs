/*
 * Debug console command that shows a toast through ModuleManager with the Message field, an icon
 * name picked from a fixed list, and the toast time read from AnimationConfig.
 */
using System.Collections.Generic;

using UnityEngine;
using Zenject;

using LanvaTia.Console;
using LanvaTia.App.Core.Data;

using Hearts.Config;

namespace LanvaTia.Console
{
    [Category("Feature", "Overlay")]
    [Alias("Toast")]
    public class ToastNotificationOnCommand : DebugConsoleCommand
    {
        [Inject] GameData _gameData;
        [Inject] ModuleManager _moduleManager;


        AnimationConfig _animationConfig;
        public string Message;
        public string ItemIcon;

        /// <summary>
        /// For ItemIcon the choices are a fixed list with "None" first; any other field gets null.
        /// </summary>
        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "ItemIcon")
            {
                var itemIconList = new List<string>()
                {
                    "None", "Icon_Bundle_Chest_Gem_Large", "Icon_Bundle_Chest_Gem_Medium", "Icon_Bundle_Chest_Gem_Small", "Icon_Bundle_Gem_Large", "Icon_Bundle_Gem_Medium", "Icon_Bundle_Gem_Small", "Icon_Chest_Gold", "Icon_Chest_Silver", "icon_disable_ads", "Icon_Gem_Gray_Large", "Icon_Gem_Gray_Medium", "Icon_Gem_Gray_Small", "Icon_Gem_Large", "Icon_Gem_Medium", "Icon_Gem_Small", "Icon_Star_Gray_Large", "Icon_Star_Gray_Medium", "Icon_Star_Gray_Small", "Icon_Star_Large", "Icon_Star_Medium", "Icon_Star_Small"
                };
                return itemIconList;
            }
            return null;
        }


        public override void Execute(string[] arg)
        {
            // The "None" choice becomes an empty icon name, and the field itself is overwritten,
            // so it stays empty afterwards. A null ItemIcon passes through unchanged, because
            // Compare orders null before "None".
            if(string.Compare(ItemIcon, "None") == 0)
            {
                ItemIcon = string.Empty;   
            }

            // AnimationConfig is read again on each Execute.
            _animationConfig = _gameData.GetGlobalData<AnimationConfig>();
            _moduleManager.Show(Notifications.ToastNotificationImage, Message, ItemIcon, _animationConfig.TimeToastNotification);

        }

        public override string HelpInfo()
        {
            return "Toast notification on show notifiction ";
        }
    }
}
