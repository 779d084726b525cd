/*
 * Provides a single persistent in-app purchase manager that keeps a catalogue of products and
 * sends purchase, restore and price requests to platform hooks that subclasses implement. A
 * subclass calls Init with its products, usually from Awake. Init then starts the native layer,
 * asks for prices and runs an automatic restore. Store results come back through the protected
 * callbacks, which run the matching native hook and then the abstract event with the product
 * looked up by its name_id.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public abstract class InAppBase : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance that ran Awake; GetInstance returns it, or null before any Awake.
    /// </summary>
    static private InAppBase instance = null;
    protected List<InAppProduct> productsList = new List<InAppProduct>();
    /// <summary>
    /// Set at the end of Init, so later Init calls on the same instance do nothing.
    /// </summary>
    private bool initialized=false;
    /// <summary>
    /// A price of "0" lets a purchase skip the store, and only products with permanent set are
    /// passed on by a restore.
    /// </summary>
    public class InAppProduct
    {
        public int id;
        public string name_id;
        public string name_literal;
        public string desc_literal;
        public string price;
        public float price_euros;
        public bool permanent;
        public int purchase_level;
        public InAppProduct(int _id, string _nameId, string _literal,string _price,bool _permanent,int _level,float euros)
        {
            id = _id;
            name_id = _nameId;
            name_literal = _literal;
            price = _price;
            permanent = _permanent;
            purchase_level = _level;
            price_euros = euros;
        }
    }

    protected InAppBase () {
	}

	static public InAppBase GetInstance(){
		return instance;
	}

	protected virtual void Awake()
	{
		// A second manager, for example one in a reloaded scene, destroys its own GameObject, so
		// only the first one survives scene loads.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	public virtual void Start () {
    }

    public List<InAppProduct> getProductList()
    {
        return productsList;
    }

    /// <summary>
    /// Linear scan that returns the first product whose name_id matches, or null when none does, so
    /// an unknown id reaches the events as null.
    /// </summary>
    public InAppProduct getProductByNameID(string name_id)
    {
        for (int c = 0; c < productsList.Count; c++)
        {
            if (productsList[c].name_id == name_id)
                return productsList[c];
        }
        return null;
    }
    public InAppProduct getProductByID(int id)
    {
        for (int c = 0; c < productsList.Count; c++)
        {
            if (productsList[c].id == id)
                return productsList[c];
        }
        return null;
    }

    public void Init(List<InAppProduct> _products)
    {
        // The order matters: the list must be filled before the native calls run, because the
        // price and restore hooks may report back by name_id.
        if (initialized)
            return;
        productsList.Clear();
        productsList.AddRange(_products);
        InitNative();
        retrieveInAppPrices();
        RequestRestore(true);
        initialized = true;        
    }

	public void RequestPurchase(string name) {
        // A price string of exactly "0" completes the purchase at once without asking the store.
        // Any other text, such as "-", goes to the native layer.
        if (getProductByNameID(name).price!="0")
        {
            RequestPurchaseNative(name);
            Tracker.trackInAppPurchaseEvent(name, 1);
        }         
        else
        {
            purchaseCompleteCallback(name);
        }
    }

	/// <summary>
	/// Same routing as the name overload, keyed by numeric id, but it logs each step and does not
	/// send the tracker event.
	/// </summary>
	public void RequestPurchase(int id) {
        Debug.Log(id);
        InAppProduct prod = getProductByID(id);
        Debug.Log(prod.name_id);
        Debug.Log(prod.price);
        if (prod.price != "0")
        {
            Debug.Log("RequestPurchaseNative");
            RequestPurchaseNative(prod.name_id);
        }
		else
        {
            Debug.Log("purchaseCompleteCallback");
            purchaseCompleteCallback(prod.name_id);
        }
	}

    /// <summary>
    /// Init passes true for the automatic restore at start-up. A call with no argument sends false.
    /// </summary>
    public void RequestRestore(bool auto=false)
    {
        RequestRestoreNative(auto);
    }
    private void retrieveInAppPrices() 
    {
        retrieveInAppPricesNative();
    }

    /**
* Callback from native code
* @param product Id of product
*/
    protected void purchaseCompleteCallback(string productId) {
        // The native hook runs before the game event, and the perks panel is refreshed last so it
        // shows what the event awarded.
        purchaseCompleteCallbackNative(productId);
        eventPurchaseCompleted(getProductByNameID(productId));
        God.instance.ui.uiGlobal.uiGame.panelPerks.GetComponent<UIPerks>().updateData();
	}

    /**
     * Callback from native code
     * @param product Id of product
     */
	protected void purchaseCancelledCallback(string productId) {
        purchaseCancelledCallbackNative(productId);
        eventPurchaseCancelled(getProductByNameID(productId));
    }
    /**
     * Callback from native code
     * @param product Id of product
     */
	protected void purchaseErrorCallback(string productId) {
        purchaseErrorCallbackNative(productId);
        eventPurchaseError(getProductByNameID(productId));
    }

	/**
	 * Callback from native code when a product has been restored
	 * @param product Id of product restored
	 */
	protected void purchaseRestoreCallback(string productId) {
        // Restores of unknown or non-permanent products are dropped here without any event.
        InAppProduct prod = getProductByNameID(productId);
        if (prod != null)
        {
            if (prod.permanent)
            {
                eventRestoreCompleted(prod);
            }
        }
        
    }    
    //base methods

    protected abstract void eventPricesRetrieved();
    protected abstract void eventPurchaseCompleted(InAppProduct prod);
    protected abstract void eventPurchaseCancelled(InAppProduct prod);
    protected abstract void eventPurchaseError(InAppProduct prod);
    protected abstract void eventRestoreCompleted(InAppProduct prod);

    protected abstract void InitNative();
    protected abstract void RequestPurchaseNative(string name);
    protected abstract void RequestRestoreNative(bool auto=false);
    protected abstract void retrieveInAppPricesNative();
    protected abstract void purchaseCompleteCallbackNative(string productId);
    protected abstract void purchaseCancelledCallbackNative(string productId);
    protected abstract void purchaseErrorCallbackNative(string productId);
    protected abstract void purchaseRestoreCallbackNative(string productList);

}
