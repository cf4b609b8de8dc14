using Zenject;

namespace LanvaTia.Console
{
	[Alias("Check Available")]
	[Category(new string[] { "Feature", "Advertisement" })]
	public class CheckAdAvailableCommand : DebugConsoleCommand
	{
		[Inject] private AdvertisementManager _adManager;

		public override void Execute(string[] args)
		{

		}

		public override string HelpInfo()
		{
			return string.Empty;
		}
	}
}
