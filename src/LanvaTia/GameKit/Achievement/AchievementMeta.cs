using System.Collections.Generic;
using LanvaTia.GameKit.Achievement.Mission;

namespace LanvaTia.GameKit.Achievement
{
	/// <summary>
	/// The mission data an issued achievement keeps: reward, goal and description parameters.
	/// Current is a baseline added to Target when the goal is shown.
	/// </summary>
	public class AchievementMeta
	{
		public int Tier;
		public float Target;
		public float Current;
		public string RewardId;
		public MissionType Type;
		public string LocalizationGroupKey;
		public Dictionary<string, string> Goal = new Dictionary<string, string>();
		public List<MissionLocalizedParams> DescLocalizationParams = new List<MissionLocalizedParams>();
	}
}
