/*
 * Handle generator whose generated handle class is named GlobalWindowHandles.
 */
namespace LanvaTia.App.Core.ScreenManagement
{
	public class GlobalWindowHandleGenerator : LanvaTia.App.Core.HandleGeneration.HandleGenerator
	{
		public override string GetHandleClassName()
		{
			return "GlobalWindowHandles";
		}
	}
}
