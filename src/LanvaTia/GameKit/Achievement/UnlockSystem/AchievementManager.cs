using System.Collections.Generic;
using LanvaTia.App.Core;

namespace LanvaTia.GameKit.Achievement.UnlockSystem
{
	/// <summary>
	/// Keeps the achievements being tracked, by name, and routes progress to their counters:
	/// UpdateProgress stages a change, SaveProgress commits it and raises OnAchievementSaved
	/// (achievement name, counter id); an achievement whose targets are all reached then becomes
	/// Completed. Completed achievements take no more progress.
	/// </summary>
	public class AchievementManager : AbstractGameSystem
	{
		private readonly Dictionary<string, BaseAchievement> _tracked = new Dictionary<string, BaseAchievement>();

		public event System.Action<string, string> OnAchievementSaved;

		public void TrackAchievement(BaseAchievement achievement)
		{
			if (achievement != null)
				_tracked[achievement.Name] = achievement;
		}

		/// <summary>
		/// Stops tracking the completed (or cancelled) achievements.
		/// </summary>
		public void Cleanup()
		{
			List<string> done = new List<string>();
			foreach (KeyValuePair<string, BaseAchievement> entry in _tracked)
			{
				if (entry.Value.Completed || entry.Value.Cancelled)
					done.Add(entry.Key);
			}
			foreach (string name in done)
			{
				_tracked.Remove(name);
			}
		}

		public void UpdateProgress(string achievementName, string propertyName, float value)
		{
			BaseAchievement achievement = GetActive(achievementName);
			BaseAchievementProperties property;
			if (achievement != null && achievement.Properties.TryGetValue(propertyName, out property))
			{
				property.AddValue(value);
			}
		}

		public void SaveProgress(string achievementName)
		{
			BaseAchievement achievement = GetActive(achievementName);
			if (achievement == null)
				return;
			foreach (BaseAchievementProperties property in achievement.Properties.Values)
			{
				property.Save();
				Saved(achievementName, property.Id);
			}
		}

		public void SaveProgress(string achievementName, string propertyName)
		{
			BaseAchievement achievement = GetActive(achievementName);
			BaseAchievementProperties property;
			if (achievement != null && achievement.Properties.TryGetValue(propertyName, out property))
			{
				property.Save();
				Saved(achievementName, propertyName);
			}
		}

		private BaseAchievement GetActive(string achievementName)
		{
			BaseAchievement achievement;
			if (_tracked.TryGetValue(achievementName, out achievement) && !achievement.Completed && !achievement.Cancelled)
				return achievement;
			return null;
		}

		private void Saved(string achievementName, string propertyName)
		{
			if (_tracked[achievementName].CheckAchievement())
				_tracked[achievementName].Completed = true;
			if (OnAchievementSaved != null)
				OnAchievementSaved(achievementName, propertyName);
		}
	}
}
