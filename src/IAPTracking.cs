/*
 * Forwards checkout and restore-purchase events from the game event bus to analytics. It registers
 * as a listener on Start. A checkout sends the product id as an "Initiated Checkout" event. A
 * restore's success or failure goes through LogPurchase as a "Restore Purchase" custom event with
 * status, product id and default price.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Analytic;
using Zenject;

public class IAPTracking : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler {

	#region Setup 
    [Inject] private GameEventManager _eventManager;
    [Inject] private AnalyticManager _analyticManager;

	void Start () {
		_eventManager.AddListener(this);
	}

	public void HandleEvent (int eventId, object data)
	{
		switch (eventId)
        {
			case EventId.ON_INITIATE_CHECKOUT:
					Dictionary<string, object> temp = (Dictionary<string, object>)data;
					string id = (string)temp["productId"];
					_analyticManager.SendAnalyticsEvent("Initiated Checkout", string.Empty, string.Empty, string.Empty, id);
				break;		
			// Purchase failures and IAP connection failures are accepted but send nothing.
			case EventId.FAIL_TO_PURCHASE:
				break;
			case EventId.ON_CONNECT_IAP_FAILED:
				break;
			case EventId.RESTORE_COMPLETED:
				Dictionary<string, object> temp4 = (Dictionary<string, object>)data;
				string success = "success";
				string defaultPrice = (string)temp4["defaultPrice"];
				string productId = (string)temp4["productId"];
                LogPurchase("Restore Purchase", success, productId, defaultPrice);
				break;
			case EventId.RESTORE_FAILED:
				string failed = "failed";
                // A failed restore carries no product data, so product id and price are sent
                // empty.
                LogPurchase("Restore Purchase", failed, string.Empty, string.Empty);
				break;		
			}
	}

    void LogPurchase(string eventName, string status, string productID, string defaultPrice)
    {
        Dictionary<string, object> logPara = new Dictionary<string, object>();
        logPara["Status"] = status;
        logPara["productID"] = productID;
        logPara["defaultPrice"] = defaultPrice;
		_analyticManager.LogCustomEvent(eventName, logPara);
    }
	#endregion
}
