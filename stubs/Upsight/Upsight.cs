// Stand-in for the Upsight SDK (Upsight, UpsightManager, UpsightPurchase): each request is printed; no billboard is ever shown, so its events stay unraised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Upsight
{
	public static void init()
	{
		Debug.Log("[Upsight] init");
	}

	public static void registerForPushNotifications()
	{
		Debug.Log("[Upsight] registerForPushNotifications");
	}

	public static void setUserAttributeString(string key, string value)
	{
		Debug.Log("[Upsight] setUserAttributeString " + key + "=" + value);
	}

	public static void recordMilestoneEvent(string scope, Dictionary<string, object> properties)
	{
		Debug.Log("[Upsight] recordMilestoneEvent " + scope + Format(properties));
	}

	public static void prepareBillboard(string scope)
	{
		Debug.Log("[Upsight] prepareBillboard " + scope);
	}

	public static void recordMonetizationEvent(double totalPrice, string currency, UpsightPurchaseResolution resolution, string product, double price, int quantity, Dictionary<string, object> properties)
	{
		Debug.Log("[Upsight] recordMonetizationEvent " + resolution + " " + product + " " + totalPrice + " " + currency + " price=" + price + " quantity=" + quantity + Format(properties));
	}

	public static void recordCustomEvent(string eventName, Dictionary<string, object> properties)
	{
		Debug.Log("[Upsight] recordCustomEvent " + eventName + Format(properties));
	}

	static string Format(Dictionary<string, object> properties)
	{
		return properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
	}
}

public static class UpsightManager
{
	public static event Action<UpsightPurchase> billboardDidReceivePurchaseEvent;
}

public class UpsightPurchase
{
}
