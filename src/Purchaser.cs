/*
 * Sells in-app products through Unity IAP and applies each purchase to PlayerPrefs. Start
 * registers two non-consumables and three consumables with UnityPurchasing.Initialize unless a
 * controller already exists. The store then calls OnInitialized, which keeps the controller and
 * extension provider in static fields shared by every instance. Until then, purchases only log a
 * failure. Once ready, PurchaseItems maps a button key to a product ID and starts the purchase,
 * and the store later calls ProcessPurchase to grant coins, the level unlock and ad removal.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set by Start on each instance, so the most recently started Purchaser is the one reachable
    /// here.
    /// </summary>
    public static Purchaser instace;
    /// <summary>
    /// Static, so it outlives this component; it stays null until OnInitialized runs.
    /// </summary>
    private static IStoreController m_StoreController;
    public static string Product_RemoveAds = "com.ellevex.trickybike.bikerace.bikeracing.removeads";
    public static string Product_Unlock = "com.ellevex.trickybike.bikerace.bikeracing.unlockalllevels";
    public static string Product_first = "com.ellevex.trickybike.bikerace.bikeracing.firstcash";
    public static string Product_second = "com.ellevex.trickybike.bikerace.bikeracing.secondcash";
    public static string Product_third = "com.ellevex.trickybike.bikerace.bikeracing.thirdcash";

    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Only the unlock purchase sets this, and it is not saved, unlike the levels key written
    /// alongside it.
    /// </summary>
    public static bool unlockalllevels = false;


    private void Start()
    {
        instace = this;
        // Skips registration when an earlier instance already received a controller.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }



    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Ad removal and the level unlock are non-consumable, so the store treats them as owned
        // once; the three cash packs are consumable and can be bought repeatedly.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Product_RemoveAds, ProductType.NonConsumable);
        builder.AddProduct(Product_Unlock, ProductType.NonConsumable);
        builder.AddProduct(Product_first, ProductType.Consumable);
        builder.AddProduct(Product_second, ProductType.Consumable);
        builder.AddProduct(Product_third, ProductType.Consumable);
        // This call is asynchronous: the store answers later through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);

    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Takes the key a UI button passes, for example firstcash buys Product_first; an unknown key
    /// is ignored with no log.
    /// </summary>
    public void PurchaseItems(string btn)
    {
        if (btn == "removeads")
        {


            BuyProductID(Product_RemoveAds);
        }
        else if (btn == "unlockalllevels")
        {
            BuyProductID(Product_Unlock);
        }
        else if (btn == "firstcash")
        {
            BuyProductID(Product_first);
        }
        else if (btn == "secondcash")
        {
            BuyProductID(Product_second);
        }
        else if (btn == "thirdcash")
        {
            BuyProductID(Product_third);
        }
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an ID not registered in InitializePurchasing.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Success arrives later in ProcessPurchase, and failure in OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {

        Debug.Log("OnInitialized: PASS");


        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The controller stays null, so Start on any later instance tries initialization again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// The store calls this for each completed transaction. Every recognized product sets removeads
    /// to 3 and hides banners through AdsManager.Instance. Cash packs also add to total; for
    /// example, 1500 becomes 41500 after the first pack.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, Product_RemoveAds, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("removeads", 3);
            if (PlayerPrefs.GetInt("removeads") >= 3)
            {
                AdsManager.Instance.hideBannerbottomcentre();
                AdsManager.Instance.hideBannertopcentre();



            }
        }



        else if (String.Equals(args.purchasedProduct.definition.id, Product_Unlock, StringComparison.Ordinal))
        {
            // Writes 15 to the levels key and, like every pack here, also removes ads.
            PlayerPrefs.SetInt("levels", 15);
            PlayerPrefs.SetInt("removeads", 3);

            unlockalllevels = true;
            if (PlayerPrefs.GetInt("removeads") >= 3)
            {
                AdsManager.Instance.hideBannerbottomcentre();
                AdsManager.Instance.hideBannertopcentre();
                // The unlock and cash branches also hide the smart bottom banner, which the
                // remove-ads branch leaves shown.
                AdsManager.Instance.hidesmartBannerbottom();

            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Product_first, StringComparison.Ordinal))
        {

            // GetInt returns 0 when total was never saved, so a first purchase sets it to exactly
            // 40000.
            PlayerPrefs.SetInt("total", PlayerPrefs.GetInt("total") + 40000);
            PlayerPrefs.SetInt("removeads", 3);
            if (PlayerPrefs.GetInt("removeads") >= 3)
            {
                AdsManager.Instance.hideBannerbottomcentre();
                AdsManager.Instance.hideBannertopcentre();
                AdsManager.Instance.hidesmartBannerbottom();
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Product_second, StringComparison.Ordinal))
        {

           
            PlayerPrefs.SetInt("total", PlayerPrefs.GetInt("total") + 90000);
            PlayerPrefs.SetInt("removeads", 3);
            if (PlayerPrefs.GetInt("removeads") >= 3)
            {
                AdsManager.Instance.hideBannerbottomcentre();
                AdsManager.Instance.hideBannertopcentre();
                AdsManager.Instance.hidesmartBannerbottom();
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Product_third, StringComparison.Ordinal))
        {

            PlayerPrefs.SetInt("total", PlayerPrefs.GetInt("total") + 200000);
            PlayerPrefs.SetInt("removeads", 3);
            if (PlayerPrefs.GetInt("removeads") >= 3)
            {
                AdsManager.Instance.hideBannerbottomcentre();
                AdsManager.Instance.hideBannertopcentre();
                AdsManager.Instance.hidesmartBannerbottom();
            }
        }



        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }


        // Complete is returned for every product, unrecognized ones included, so the store treats
        // each transaction as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
