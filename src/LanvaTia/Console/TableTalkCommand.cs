/*
 * Debug console commands to inspect and switch table talk groups. Each reads the group definitions
 * from global data (TableTalk) and the per-profile state (ProfileTableTalk, whose groupsActive
 * holds active group ids) through GameData. Activating and deactivating go through
 * GameData.TableTalkActive and TableTalkDeactive; the two print commands build text with a
 * StringBuilder and send it to DebugConsole.LogNote.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;
using Zenject;

using LanvaTia.Console;
using LanvaTia.App.Core.Data;

namespace LanvaTia.Console
{
    [Category("Feature", "Table Talk")]
    [Alias("Active Group")]
    public class TableTalkActiveCommand : DebugConsoleCommand
    {
        public string group;

        [Inject] GameData _gameData;

        /// <summary>
        /// Fetched from GameData on every access rather than cached, so each read sees the current
        /// data.
        /// </summary>
        TableTalk tableTalk {
            get{
                return _gameData.GetGlobalData<TableTalk>();
            }
        }

        ProfileTableTalk profileTableTalk {
            get{
                return _gameData.GetProfileData<ProfileTableTalk>();
            }
        }

        /// <summary>
        /// Activates the group without checking whether it is already active; only the deactivate
        /// command makes such a check.
        /// </summary>
        public override void Execute(string[] args)
        {
            _gameData.TableTalkActive(group);
        }
        public override List<string> ValuesOf(string fieldName)
        {
            var result = new List<string>();
            switch(fieldName)
            {
                case "group":
                // Offers only groups not yet active: with groups a, b, c and b active, the choices
                // are a and c.
                var groups = tableTalk.groups.Where( g => !(profileTableTalk.groupsActive.Contains(g.id) ) ).Select( g => g.id );
                result.AddRange(groups);
                break;
            }
            // An unknown field name gets an empty list, not null.
            return result;
        }

        public override string HelpInfo()
        {
            // Lists the active group ids after the label, each prefixed by " | ".
            var strBuilder = new StringBuilder();
            strBuilder.Append(" Groups Active");
            foreach(var g in profileTableTalk.groupsActive)
            {
                strBuilder.AppendFormat(" | {0}", g);
            }
            return strBuilder.ToString();
        }
    }

     [Category("Feature", "Table Talk")]
    [Alias("Deactive Group")]
    public class TableTalkDeactiveCommand : DebugConsoleCommand
    {
        public string group;

        [Inject] GameData _gameData;

        TableTalk tableTalk {
            get{
                return _gameData.GetGlobalData<TableTalk>();
            }
        }

        ProfileTableTalk profileTableTalk {
            get{
                return _gameData.GetProfileData<ProfileTableTalk>();
            }
        }

        public override void Execute(string[] args)
        {
            // Only a group listed as active is deactivated; any other name just logs a warning.
            if(profileTableTalk.groupsActive.Contains(group)){
                 _gameData.TableTalkDeactive(group);
            }
            else{
                Debug.LogWarning("Groups not active");
            }
        }
        public override List<string> ValuesOf(string fieldName)
        {
            var result = new List<string>();
            switch(fieldName)
            {
                case "group":
                // The choices are exactly the active group ids, so with none active there is
                // nothing to pick.
                result.AddRange(profileTableTalk.groupsActive);
                break;
            }
            return result;
        }

        public override string HelpInfo()
        {
            var strBuilder = new StringBuilder();
            // With no active groups a short notice replaces the list.
            if(profileTableTalk.groupsActive.Count == 0)
            {
                strBuilder.Append("Not group active");
            }
            else
            {
                strBuilder.Append(" Groups Active");
                foreach(var g in profileTableTalk.groupsActive)
                {
                    strBuilder.AppendFormat(" | {0}", g);
                }
            }
            return strBuilder.ToString();
        }
    }

    [Category("Feature", "Table Talk")]
    [Alias("All Table")]
    public class TableTalkPrintAllCommand : DebugConsoleCommand
    {
        [Inject] GameData _gameData;

        TableTalk tableTalk {
            get{
                return _gameData.GetGlobalData<TableTalk>();
            }
        }

        ProfileTableTalk profileTableTalk {
            get{
                return _gameData.GetProfileData<ProfileTableTalk>();
            }
        }

        public override void Execute(string[] args)
        {
            // Prints every defined group with its active state and each message's settings, adding
            // a current weight derived from the profile's miss value.
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine(" ******* Table Talk ******* " );

            foreach(var g in tableTalk.groups)
            {
                var profileGroup = profileTableTalk.GroupBy(g.id) as ProfileTableTalkGroup;
                var active = profileTableTalk.groupsActive.Contains(g.id);
                strBuilder.AppendLine(string.Format("---- Group {0} : {1} ----",g.id, active ? "Active" : "Deactive" ));
                foreach(var m in g.messages)
                {
                    var profileMessage = profileGroup.MessageBy(m.id) as ProfileTableTalkMessage;
                    // Current weight is the base weight times the profile's miss value times 2:
                    // weight 3 with miss 2 prints 12.
                    var currentWeight = m.weight * profileMessage.miss * 2;
					strBuilder.AppendLine(string.Format("-- Message: {0} - Position: {1} - Character: {2} - Anim: {3} - Duration: {4} - Message: {5} - Weight: {6} - Current Weight: {7}", 
						m.id, m.position, m.character, m.animation, m.duration, m.messageKey, m.weight, currentWeight
					));
                }
            }
            DebugConsole.LogNote(strBuilder.ToString());
        }
        public override string HelpInfo()
        {
            return "Print all tables";
        }
    }

    [Category("Feature", "Table Talk")]
    [Alias("Print Active Groups")]
    public class TableTalkPrintActiveGroupsCommand : DebugConsoleCommand
    {
        [Inject] GameData _gameData;

        TableTalk tableTalk {
            get{
                return _gameData.GetGlobalData<TableTalk>();
            }
        }

        ProfileTableTalk profileTableTalk {
            get{
                return _gameData.GetProfileData<ProfileTableTalk>();
            }
        }

        public override void Execute(string[] args)
        {
            // Same text as the activate command's HelpInfo, but sent to the console when executed.
            var strBuilder = new StringBuilder();
            strBuilder.Append(" Groups Active");
            foreach(var g in profileTableTalk.groupsActive)
            {
                strBuilder.AppendFormat(" | {0}", g);
            }
            DebugConsole.LogNote(strBuilder.ToString());
        }
        public override string HelpInfo()
        {
           return "Print Active tables";
        }
    }
}
