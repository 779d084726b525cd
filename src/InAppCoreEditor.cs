using UnityEngine;

//
//	editor Class for IAP, purchases complete immediately
//
public abstract class InAppCoreEditor : InAppBase {

    protected InAppCoreEditor() {

	}
    //
    //	Native code initialization
    //
	protected override void InitNative()
	{
    }

	/**
     * Pay product
     * @param product Id of product
     */
    protected override void RequestPurchaseNative(string name) {
        // Goes straight back into the base completion callback, so eventPurchaseCompleted runs
        // during the purchase call and the perks panel refreshes too.
        purchaseCompleteCallback(name);
    }

	/**
	 *	sends a restore purchase 
	 */
    protected override void RequestRestoreNative(bool auto=false) {        
	}


	
	/**
	* Callback from native code when a product has been restored
	* @param product Id of product restored
	*/
	protected override void purchaseRestoreCallbackNative(string productId) {    
	}
    protected override void retrieveInAppPricesNative()
    {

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


}
