/*
 * Reports how the tutorial ended, with the number of pages viewed. Start resets the count and each
 * page switch adds one. Finishing, skipping or reporting an earlier play of the game each send a
 * "tc" event with a reason, and only the last of these marks hasPlayedBefore as "yes".
 */
using UnityEngine;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Event;
using Zenject;

[DisallowMultipleComponent]
public class TutorialTracking : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler
{
	#region Setup 
	[Inject] private GameEventManager _eventManager;
	[Inject] private AnalyticManager _analyticManager;

	private int viewedPageCount;
	
	void Start () {
		_eventManager.AddListener(this);
	}

	public void HandleEvent (int eventId, object data)
	{
		string reason = string.Empty;
		string hasPlayedBefore = "no";
		switch (eventId)
		{
			case EventId.TUTORIAL_HAVE_PLAYED_BEFORE:
				reason = "played hearts before";
				hasPlayedBefore = "yes";
			break;	
			case EventId.TUTORIAL_START_SHOW:
				viewedPageCount = 0;
			break;	
			case EventId.TUTORIAL_PAGE_SWITCH:
				viewedPageCount++;
			break;	
			case EventId.TUTORIAL_FINISH:
				reason = "finished tutorial";
			break;	
			case EventId.TUTORIAL_SKIP:
				reason = "closed early";
			break;					
		}
		// Start and page-switch events leave the reason empty, so they send nothing.
		if(!string.IsNullOrEmpty(reason))
			_analyticManager.SendAnalyticsEvent("tc", reason, string.Empty, string.Empty, viewedPageCount, hasPlayedBefore);
	}
	
	#endregion
}
