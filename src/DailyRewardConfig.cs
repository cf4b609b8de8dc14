using LanvaTia.App.Core.Data;

/// <summary>
/// The main menu's daily reward: the bundle it gives, offered only while the player holds fewer gems
/// than limitValue.
/// </summary>
[Manifest]
[DontSave]
public class DailyRewardConfig : IGlobalData
{
	public string rewardBundle;
	public float limitValue;
}
