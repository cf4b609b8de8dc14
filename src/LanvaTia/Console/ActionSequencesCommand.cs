using LanvaTia.GameKit.QuestSystem.Graph;
using Zenject;
#if ENABLE_DEBUG_CONSOLE

namespace LanvaTia.Console
{
	[Category("Quest System", "Action")]
	[Alias("Run Action Sequences")]
    public class ActionRunSequencesCommand : DebugConsoleCommand
	{
		[Inject]
		private GraphFSMManager _manager;

		public string sequenceName;

        public override string HelpInfo()
		{
            return "Run the sequences of action based of name";
		}

		public override void Execute(string[] args)
		{
			_manager.RunGraph(sequenceName, "none");
		}
	}

	[Category("Quest System", "Action")]
	[Alias("Get All Characters")]
	public class ActionGiveAllCharacterCommand : DebugConsoleCommand
	{
		[Inject]
		private GraphFSMManager _manager;

		public override string HelpInfo()
		{
			return "Run the sequences that give all the characters";
		}

		public override void Execute(string[] args)
		{
			_manager.RunGraph("GiveAllCharacters", "none");
		}
	}
}

#endif
