using System.Collections.Generic;

namespace LanvaTia.GameKit.Achievement
{
	/// <summary>
	/// A trackable achievement: named counters (Properties, keyed by id) that are all met when it is
	/// achieved. Saved in the profile with the missions that own it.
	/// </summary>
	public class BaseAchievement
	{
		public string Name;
		public string Description;
		public string Category;
		public int Tier;
		public bool Completed;
		public bool Cancelled;
		public AchievementMeta Metadata;
		public Dictionary<string, BaseAchievementProperties> Properties = new Dictionary<string, BaseAchievementProperties>();

		public void Initialize(string name, string description, List<BaseAchievementProperties> properties, string category, int tier)
		{
			Name = name;
			Description = description;
			Category = category;
			Tier = tier;
			Properties.Clear();
			foreach (BaseAchievementProperties property in properties)
			{
				Properties[property.Id] = property;
			}
		}

		public bool CheckAchievement()
		{
			if (Properties.Count == 0)
				return false;
			foreach (BaseAchievementProperties property in Properties.Values)
			{
				if (!property.IsActive)
					return false;
			}
			return true;
		}

		public void SetAllProgress(float value)
		{
			foreach (BaseAchievementProperties property in Properties.Values)
			{
				property.SetValue(value);
			}
		}

		/// <summary>
		/// Commits the progress; an achievement whose targets are all reached becomes Completed.
		/// </summary>
		public void SaveAllProgress()
		{
			foreach (BaseAchievementProperties property in Properties.Values)
			{
				property.Save();
			}
			if (CheckAchievement())
				Completed = true;
		}

		public void UpdateOldValue()
		{
			foreach (BaseAchievementProperties property in Properties.Values)
			{
				property.UpdateOldValue();
			}
		}

		/// <summary>
		/// "name: id current/target, ..." and its state, e.g. "mission_win_match: win 0/1".
		/// </summary>
		public override string ToString()
		{
			string text = Name + ":";
			foreach (BaseAchievementProperties property in Properties.Values)
				text += " " + property.Id + " " + property.CurrentValue + "/" + property.TargetValue;
			return text + (Completed ? " completed" : "") + (Cancelled ? " cancelled" : "") + "\n";
		}
	}
}
