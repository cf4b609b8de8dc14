using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Match.GameMode;

/// <summary>
/// Manifest section listing the game modes; MatchManager loads them when the global data is loaded.
/// </summary>
[Manifest]
[DontSave]
public class GameModeConfig : IGlobalData
{
    public List<GameModeData> Modes = new List<GameModeData>();
}
