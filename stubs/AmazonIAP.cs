// Stand-in for the Amazon in-app purchasing plug-in (AmazonIAP, AmazonIAPManager): a store that
// answers unpaid unless a test's own call sets pays.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AmazonItem { public string sku; public override string ToString() { return "AmazonItem " + sku; } }
public class AmazonReceipt { public string sku; public override string ToString() { return "AmazonReceipt " + sku; } }

public static class AmazonIAPManager
{
	public static Action itemDataRequestFailedEvent;
	public static Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static Action purchaseUpdatesRequestFailedEvent;
	public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static Action<bool> onSdkAvailableEvent;
	public static Action<string> onGetUserIdResponseEvent;
}

public static class AmazonIAP
{
	public static bool pays;

	/// <summary>
	/// Answers inside the call and lists every requested SKU as found. No purchase-update event is
	/// ever raised here.
	/// </summary>
	public static void initiateItemDataRequest(string[] skus)
	{
		AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(new List<string>(), skus.Select(s => new AmazonItem { sku = s }).ToList());
	}

	public static void initiatePurchaseRequest(string sku)
	{
		if (pays) AmazonIAPManager.purchaseSuccessfulEvent?.Invoke(new AmazonReceipt { sku = sku });
		else AmazonIAPManager.purchaseFailedEvent?.Invoke("not paid: " + sku);
	}

	public static void Log(string message) { Debug.Log(message); }
}
