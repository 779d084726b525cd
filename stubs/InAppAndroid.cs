// Stand-in for the Android store billing layer under InAppBase: prices come from the products' own
// list prices; every purchase ends unpaid (cancelled) unless a test has called SucceedNextPurchase();
// restore finds nothing to restore.
using System;
using System.Globalization;

public abstract class InAppAndroid : InAppBase
{
	static bool succeedNextPurchase;

	protected InAppAndroid()
	{
	}

	// Only tests call this: the next purchase is paid.
	public static void SucceedNextPurchase()
	{
		succeedNextPurchase = true;
	}

	protected override void InitNative()
	{
		Console.WriteLine("InAppAndroid billing ready");
	}

	protected override void RequestPurchaseNative(string name)
	{
		bool paid = succeedNextPurchase;
		succeedNextPurchase = false;
		Console.WriteLine("InAppAndroid purchase " + name + (paid ? " paid" : " not paid"));
		if (paid)
			purchaseCompleteCallback(name);
		else
			purchaseCancelledCallback(name);
	}

	protected override void RequestRestoreNative(bool auto = false)
	{
		// nothing was bought before, so nothing is restored
	}

	// The store answers each product's list price.
	protected override void retrieveInAppPricesNative()
	{
		foreach (InAppProduct p in productsList)
			p.price = p.price_euros.ToString("0.00", CultureInfo.InvariantCulture) + " €";
		eventPricesRetrieved();
	}

	protected override void purchaseCompleteCallbackNative(string productId)
	{
	}

	protected override void purchaseCancelledCallbackNative(string productId)
	{
	}

	protected override void purchaseErrorCallbackNative(string productId)
	{
	}

	protected override void purchaseRestoreCallbackNative(string productList)
	{
	}
}
