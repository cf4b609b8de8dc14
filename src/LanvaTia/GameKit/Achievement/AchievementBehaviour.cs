using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.Achievement.Mission;
using LanvaTia.GameKit.Achievement.UnlockSystem;
using LanvaTia.GameKit.Match;

namespace LanvaTia.GameKit.Achievement
{
	/// <summary>
	/// Base of the trackers that turn game events into progress for the active missions of one
	/// type (_trackingType). Listens from Start; after a handled event the missions are re-checked.
	/// </summary>
	public class AchievementBehaviour : MonoBehaviour, IGameEventHandler
	{
		[Inject] protected GameEventManager _gameEvent;
		[Inject] protected MatchManager _matchManager;
		[Inject] protected AchievementManager _achievementManager;
		[Inject] protected MissionManager _missionManager;

		protected MissionType _trackingType;

		/// <summary>
		/// The mission category and the first part of every counter id, e.g. "win".
		/// </summary>
		protected string TrackingTypeString
		{
			get { return _trackingType.ToString().ToLower(); }
		}

		protected virtual void Start()
		{
			_gameEvent.AddListener(this);
		}

		protected virtual void OnDestroy()
		{
			_gameEvent.RemoveListener(this);
		}

		public virtual void HandleEvent(int eventId, object data)
		{
			_missionManager.ForceUpdateProgress();
		}

		protected BaseAchievement[] GetActiveMission()
		{
			return _missionManager.ActiveMissions.GetMissionWithCategory(TrackingTypeString);
		}
	}
}
