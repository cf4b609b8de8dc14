/// <summary>
/// Mission condition keys: opponent, mode, rank bounds, chest type and currency type.
/// </summary>
public enum MissionObjectKeys
{
	opponentId = 0,
	modeId,
	atleastRank,
	mustbeRank,
	chestType,
	currencyType
}
