/*
 * Connects game events to the Upsight SDK. Start initializes the SDK, registers for push
 * notifications, subscribes to billboard purchase callbacks and joins the game event bus. Screen
 * views, finished matches and Upsight banner clicks become placements that record a milestone and
 * prepare a billboard under the same id. Completed and user-cancelled purchases become
 * monetization events, restores become a custom event, and user-data initialization sets a user
 * attribute.
 */
using Hearts.UI.BannerNotification.Data;
using Hearts.UI.GenericDialog;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.InAppPurchaser.Data;
using LanvaTia.App.InAppPurchaser.Events;
using LanvaTia.App.Localization;
using Zenject;

public class UpsightHandler : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler
{
    [Inject] private LocalizationManager _localization;
    [Inject] private DialogManager _dialogMgr;
    [Inject] private GameEventManager _eventManager;
    [Inject] private PurchaseManager _purchaser;
    [Inject] private DialogManager _dialogManager;
    [Inject] private GameData _gameData;

    /// <summary>
    /// Lets the main-menu placement fire only on the first "main_menu_view" this instance sees.
    /// </summary>
    private bool _first_time_main_menu = true;
    public UpsightHandler()
    {
    }

    public void Start()
    {
        Upsight.init();
        Upsight.registerForPushNotifications();
        UpsightManager.billboardDidReceivePurchaseEvent += DidReceivePurchase;
        _eventManager.AddListener(this);
    }

    /// <summary>
    /// Billboard purchase callbacks are subscribed but take no action.
    /// </summary>
    private void DidReceivePurchase(UpsightPurchase obj)
    {
    }

    /// <summary>
    /// Records the id as a milestone, then prepares the billboard for that same id.
    /// </summary>
    private void HandlePlacement(string id)
    {
        Upsight.recordMilestoneEvent(id, null);
        Upsight.prepareBillboard(id);
    }

    public void HandleEvent(int eventId, object data)
    {
        string itemName = string.Empty;
        double itemCost = 0;
        switch (eventId)
        {
            case EventId.INIT_USER_DATA:
                Upsight.setUserAttributeString("jalnodor_id", Jalnodor.Libraries.DarkMatter.DarkMatter.Instance.userID);
                break;
            case EventId.EVENT_UPSIGHT_VIEWED:
                string screenName = (string)data;
                if (_first_time_main_menu && screenName == "main_menu_view")
                {
                    _first_time_main_menu = false;
                    HandlePlacement("on_launch_main_menu");
                }
                break;
            case EventId.FINISH_GAME:
                HandlePlacement("post_match");
                break;
            case EventId.BANNER_READY_CLICK:
                BannerClickEvent bannerClickEvent = (BannerClickEvent)data;
                // Only banners typed as Upsight trigger a placement, using the hook the banner
                // carries.
                if (bannerClickEvent.type == BannerType.Upsight)
                {
                    HandlePlacement(bannerClickEvent.upsightHook);
                }
                break;
            case EventId.PURCHASE_COMPLETED:
                // The payload's "metadata" entry supplies the title, price and currency code; the
                // price is cast to double for the SDK call.
                Dictionary<string, object> para = data as Dictionary<string, object>;
                ProductMetadata product = para["metadata"] as ProductMetadata;
                itemName = product.localizedTitle;
                itemCost = (double)product.localizedPrice;
                Upsight.recordMonetizationEvent(itemCost, product.isoCurrencyCode, UpsightPurchaseResolution.Buy, itemName, -1d, -1, null);
                break;
            case EventId.FAIL_TO_PURCHASE:
                Dictionary<string, object> data2 = data as Dictionary<string, object>;
                // Only cancellations by the user are recorded; other failure reasons send nothing.
                if ((PurchaseFailedReason)data2["reason"] == PurchaseFailedReason.UserCancelled)
                {
                    ProductMetadata product2 = data2["metadata"] as ProductMetadata;
                    itemName = product2.localizedTitle;
                    itemCost = (double)product2.localizedPrice;
                    Upsight.recordMonetizationEvent(itemCost, product2.isoCurrencyCode, UpsightPurchaseResolution.Cancel, itemName, -1d, -1, null);
                }
                break;
            case EventId.RESTORE_COMPLETED:
                Dictionary<string, object> param = data as Dictionary<string, object>;
                ProductMetadata product3 = param["metadata"] as ProductMetadata;
                itemName = product3.localizedTitle;
                itemCost = (double)product3.localizedPrice;
                // The whole payload dictionary is passed through as the event's parameters.
                Upsight.recordCustomEvent("purchase_restored", param);
                break;
            default:
                break;
        }
    }
}
