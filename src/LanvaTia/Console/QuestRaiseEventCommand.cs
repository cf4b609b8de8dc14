#if ENABLE_DEBUG_CONSOLE

using LanvaTia.App.Core.Event;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace LanvaTia.Console
{
	[Category("Quest System")]
	[Alias("Raise Event")]
    public class QuestRaiseEventCommand : QuestSystemCommand
    {
		[Inject]
		private GameEventManager gameEvent;
        public string eventName;
        public string eventValue;

		public override List<string> ValuesOf(string fieldName)
        {
            if (fieldName == "eventName")
            {
                return GameEvent.All.all.Values.ToList();
            }
            return null;
        }

        public override void Execute(string[] args)
        {
            var values = GameEvent.All.all.FirstOrDefault(x => x.Value == eventName);
            if (values.Value == eventName)
            {
                gameEvent.Track(values.Key, eventValue);
            }
        }

        public override string HelpInfo()
	    {
            return "Raise an event to eventmanager";
	    }
	}
}

#endif
