/*
 * Sets up the game's concrete purchase manager, which registers six consumable gem tiers and turns
 * completed purchases into in-game currency. Each purchase also adds to an encrypted running
 * total. Every outcome is sent to the tracker.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppsCity : InAppCore
{
    /// <summary>
    /// Tier constants equal the product ids given in Awake, and AwardProduct compares product.id
    /// against them.
    /// </summary>
    public const int in_apps_tier_1 = 0;
    public const int in_apps_tier_2 = 1;
    public const int in_apps_tier_3 = 2;
    public const int in_apps_tier_4 = 3;
    public const int in_apps_tier_5 = 4;
    public const int in_apps_tier_6 = 5;

    public const int value_tier_1 = 600;
    public const int value_tier_2 = 2500;
    public const int value_tier_3 = 7000;
    public const int value_tier_4 = 24000;
    public const int value_tier_5 = 45000;
    public const int value_tier_6 = 100000;
    /// <summary>
    /// Raised by eventPricesRetrieved when it has at least one subscriber.
    /// </summary>
    public static event System.Action eventPricesShoulUpdate;
    protected override void Awake()
    {
        // base.Awake runs first so the singleton check happens before the catalogue is built and
        // Init is called.
        base.Awake();
        List<InAppProduct> products = new List<InAppProduct>();
        // Every product has a price of "-" rather than "0", so RequestPurchase always sends it to
        // the store. None is permanent, so the restore path never awards them.
        products.Add(new InAppProduct(0, "com.melrotia.tapventures.in_apps_tier_1", "t1_diamonds", "-",false, 2, 0.99f));
        products.Add(new InAppProduct(1, "com.melrotia.tapventures.in_apps_tier_2", "t2_diamonds", "-",false, 3, 3.99f));
        products.Add(new InAppProduct(2, "com.melrotia.tapventures.in_apps_tier_3", "t3_diamonds", "-",false, 4, 9.99f));
        products.Add(new InAppProduct(3, "com.melrotia.tapventures.in_apps_tier_4", "t4_diamonds", "-",false, 5, 29.99f));
        products.Add(new InAppProduct(4, "com.melrotia.tapventures.in_apps_tier_5", "t5_diamonds", "-", false, 6, 49.99f));
        products.Add(new InAppProduct(5, "com.melrotia.tapventures.in_apps_tier_6", "t6_diamonds", "-", false, 7, 99.99f));
        Init(products);
    }

    public void AwardProduct(InAppProduct product)
    {
        
        // Adds the tier's purchase_level to a stored total. For example, from 0, buying tier 3
        // (level 4) and then tier 1 (level 2) leaves 6.
        int userlevel = PlayerPrefsEncrypted.GetInt("userpurchaselevel", 0);
        userlevel += product.purchase_level;
        PlayerPrefsEncrypted.SetInt("userpurchaselevel", userlevel);
        PlayerPrefs.Save();

        Debug.Log("AwardProduct: " + product.name_id);
        // The id picks the currency amount: id 2 awards value_tier_3, 7000. An id outside 0 to 5
        // still adds to the level but awards nothing.
        if (product.id == in_apps_tier_1) {
            God.diamonds.awardCash(value_tier_1,true);
            Tracker.trackInAppPurchaseEvent("AwardProduct_1", 1);
        }
        else if (product.id == in_apps_tier_2) {
            God.diamonds.awardCash(value_tier_2, true);
            Tracker.trackInAppPurchaseEvent("AwardProduct_2", 1);
        }
        else if (product.id == in_apps_tier_3) {
            God.diamonds.awardCash(value_tier_3, true);
            Tracker.trackInAppPurchaseEvent("AwardProduct_3", 1);
        }
        else if (product.id == in_apps_tier_4) {
            God.diamonds.awardCash(value_tier_4, true);
            Tracker.trackInAppPurchaseEvent("AwardProduct_4", 1);
        }
        else if (product.id == in_apps_tier_5) {
            God.diamonds.awardCash(value_tier_5, true);
            Tracker.trackInAppPurchaseEvent("AwardProduct_5", 1);
        }
        else if (product.id == in_apps_tier_6) {
            God.diamonds.awardCash(value_tier_6, true);
            Tracker.trackInAppPurchaseEvent("AwardProduct_6", 1);
        }
    }



    protected override void eventPricesRetrieved() {
        if(eventPricesShoulUpdate!=null)
        eventPricesShoulUpdate();
    }

    protected override void eventPurchaseCompleted(InAppProduct product) {
		// A null product comes from a name_id that is not in the catalogue, and it is ignored
		// without an award or tracking.
		if (product == null) {
			return;
		}
		AwardProduct (product);
        Tracker.trackEvent("iap", "purchase complete", product.name_id,1);
    }

    protected override void eventRestoreCompleted(InAppProduct product)
    {
        if (product == null)
        {
            return;
        }
        AwardProduct(product);
        Tracker.trackEvent("iap", "restore complete", product.name_id, 1);
    }
    protected override void eventPurchaseCancelled(InAppProduct prod) {
        if (prod == null) {
            return;
        }
        Tracker.trackEvent("iap", "purchase cancel", prod.name_id, 0);
    }
    protected override void eventPurchaseError(InAppProduct prod) {
        if (prod == null) {
            return;
        }
        Tracker.trackEvent("iap", "purchase error", prod.name_id, 0);
    }
}
