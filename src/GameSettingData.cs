/*
 * Game settings: AI difficulty, end-of-game config index, music and sound switches, speed, and
 * rule set, which defaults to the Classic name from GameType.
 */
using Hearts.AI;
using LanvaTia.App.Core.Data;

[Manifest]
public class GameSettingData : IGlobalData
{
    public CardGameAI.BaseDifficulty gameDifficult;
    public int endOfGameConfigIndex = 0;
    public bool musicEnable = true;
    public bool soundEnable = true;
    public GameSpeed gameSpeed = GameSpeed.Normal;
    public string gameType = GameType.Classic;
}

public class GameType
{
    public const string Classic = "Classic";
    public const string Omnibus = "Omnibus";
}
