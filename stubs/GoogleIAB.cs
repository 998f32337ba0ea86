// Stand-in for the Google in-app billing plug-in (GoogleIAB, GoogleIABManager, Prime31.Utils): a
// store that answers unpaid unless a test's own call sets pays. A purchase answers on a later frame,
// as the store's purchase screen does; a consumption answers at once from what is owned then.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace P31.RestKit { class Placeholder {} }

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(string.Join(", ", ((IEnumerable)obj).Cast<object>())); }
	}
}

public class GooglePurchase { public string productId; public override string ToString() { return "GooglePurchase " + productId; } }
public class GoogleSkuInfo { public string productId; public override string ToString() { return "GoogleSkuInfo " + productId; } }

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	public static bool pays;
	internal static readonly List<string> owned = new List<string>();

	/// <summary>
	/// Any non-empty key counts as supported. The key is never checked.
	/// </summary>
	public static void init(string publicKey)
	{
		if (string.IsNullOrEmpty(publicKey)) GoogleIABManager.billingNotSupportedEvent?.Invoke("no public key");
		else GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	/// <summary>
	/// Answers at once. It reports every requested SKU as available and everything bought here as
	/// owned, whether requested or not, until Engine.Reset.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.Select(s => new GooglePurchase { productId = s }).ToList(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
	}

	public static void purchaseProduct(string sku)
	{
		Engine.later.Add(() =>
		{
			if (!pays) { GoogleIABManager.purchaseFailedEvent?.Invoke("not paid: " + sku, 1); return; }
			owned.Add(sku);
			GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		});
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku)) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku);
	}
}
