using LanvaTia.App.Core.HandleGeneration;

namespace LanvaTia.App.Core.Handles
{
	/// <summary>
	/// What GlobalWindowHandleGenerator emits: one handle per UIWindow of the global window scenes,
	/// its id being the window's GameObject name. The list must match the windows of those scenes in data/.
	/// </summary>
	public class GlobalWindowHandles : HandleCollection
	{
		public static readonly GlobalWindowHandles Instance = new GlobalWindowHandles();

		private GlobalWindowHandles()
		{
			foreach (var windowName in new[] { "LoadingScreen", "ErrorDialog" })
			{
				new Handle(windowName, windowName, this);
			}
		}
	}
}
