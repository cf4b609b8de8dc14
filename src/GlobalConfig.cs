using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using Zenject;

/// <summary>
/// Static access to the config sections (GameData's global data) for code that is not injected.
/// Set once this game system is injected.
/// </summary>
public class GlobalConfig : AbstractGameSystem
{
	private static GameData s_GameData;

	[Inject]
	private void Construct(GameData gameData)
	{
		s_GameData = gameData;
	}

	public static T GetGlobalData<T>()
	{
		return s_GameData.GetGlobalData<T>();
	}
}
