/*
 * Debug-console commands over the quest system. Four of them print the active, completed,
 * abandoned or all quests to the console, one per line, and one moves a running quest graph to a
 * named state. The shared base injects the quest manager and graph FSM manager and provides empty
 * help text and an empty Execute for subclasses to override.
 */
using System.Collections.Generic;
using System.Linq;
using Zenject;
using LanvaTia.GameKit.QuestSystem.Core;
using LanvaTia.GameKit.QuestSystem.Graph;
using LanvaTia.GameKit.QuestSystem.Graph.State;
using LanvaTia.GameKit.QuestSystem.Model;

namespace LanvaTia.Console
{
    public abstract class QuestSystemCommand : DebugConsoleCommand
    {
        [Inject] protected QuestManager             _questMgr;
        [Inject] protected GraphFSMManager          _fsmManager;

        public override string HelpInfo()
        {
            return string.Empty;
        }

        public override void Execute(string[] args)
        {
           
        }
    }

    [Category("Quest System", "Printf"), Alias("Active Quest")]
    public class QuestActiveInfoCommand : QuestSystemCommand
    {
        public override void Execute(string[] args)
        {
            // Each quest's ToString is collected into m, one per line.
            var actives = _questMgr.GetActiveQuest();
            var m  = string.Empty;
            foreach (var active in actives)
            {
                m += active.ToString();
                m += "\n";
            }
            DebugConsole.LogNote(m);
        }

        public override string HelpInfo()
        {
            return "Print out list active quest";
        }
    }

    [Category("Quest System", "Printf"), Alias("Complete Quest")]
    public class QuestCompleteInfoCommand : QuestSystemCommand
    {
        
        public override void Execute(string[] args)
        {
            var completes = _questMgr.GetCompletedQuest();
            // With no quests in the list, m stays empty and an empty note is still logged.
            var m = string.Empty;
            foreach (var complete in completes)
            {
                m += complete.ToString();
                m += "\n";
            }
            DebugConsole.LogNote(m);
        }

        public override string HelpInfo()
        {
            return "Print out list completed quest";
        }
    }

    [Category("Quest System", "Printf"), Alias("Abandon Quest")]
    public class QuestAbandoneInfoCommand : QuestSystemCommand
    {
       
        public override void Execute(string[] args)
        {
            var abandons = _questMgr.GetAbandonedQuest();
            var m = string.Empty;
            foreach (var abandon in abandons)
            {
                m += abandon.ToString();
                m += "\n";
            }
            DebugConsole.LogNote(m);
        }

        public override string HelpInfo()
        {
            return "Print out list abandon quest";
        }
    }

    [Category("Quest System", "Printf"), Alias("All Quest")]
    public class QuestAllInfoCommand : QuestSystemCommand
    {
       
        public override void Execute(string[] args)
        {
            var alls = _questMgr.GetAllQuest();
            var m = string.Empty;
            foreach (var all in alls)
            {
                m += all.ToString();
                m += "\n";
            }
            DebugConsole.LogNote(m);
        }

        public override string HelpInfo()
        {
            return "Print out list all available quest";
        }
    }

    [Category("Quest System", "Progress"), Alias("Set State")]
    public class QuestMoveToCommand : QuestSystemCommand
    {
        public string graphName;
        public string stateName;
        public int actionIndex;

        public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "graphName")
            {
                // Only graphs with a currently running FSM are offered.
                return _fsmManager.GetRunningFSMs().Select(x => x.GraphName).ToList();
            }
            if (fieldName == "stateName")
            {
                // State choices depend on the graphName already selected; if no running graph has
                // that name, the method falls through and returns null.
                GraphFSM ginfo = _fsmManager.GetRunningFSM(graphName);
                if (ginfo != null)
                {
                    return ginfo.states.Select(x => x.StateName).ToList();
                }
            }
            return null;
        }

        public override void Execute(string[] args)
        {
            // Both names must be set and the graph must be running, otherwise nothing happens;
            // actionIndex is passed on unchanged.
            if (!string.IsNullOrEmpty(graphName) && !string.IsNullOrEmpty(stateName))
            {
                GraphFSM ginfo = _fsmManager.GetRunningFSM(graphName);
                if (ginfo != null)
                {
                    ginfo.AdvanceToState(stateName, actionIndex);
                }
            }
        }
    }
}
