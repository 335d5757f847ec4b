/*
 * Connects the game to Unity IAP. InitializePurchasing registers the given product IDs and starts
 * the store with this object as its listener. OnInitialized keeps the controller that price
 * lookups and purchases need. A paid purchase goes to the data file service to unlock its pack; a
 * failed one shows a toast.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store: each locked pack is a non-consumable product.
/// </summary>
public class IAPServices : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Null until the store reports it is ready; BuyNonConsumable needs it to be set.
    /// </summary>
    private IStoreController storeController;

    public void InitializePurchasing(List<string> _productIDs)
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string productID in _productIDs)
        {
            builder.AddProduct(productID, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController _controller)
    {
        storeController = _controller;
    }

    /// <summary>
    /// "NA" where the store has no such product.
    /// </summary>
    public string GetProductPriceByID(string _productID)
    {
        // Before the store is ready, this also gives "NA".
        Product product = storeController == null ? null : storeController.products.WithID(_productID);
        return product == null ? "NA" : product.metadata.localizedPriceString;
    }

    public void BuyNonConsumable(string _productID)
    {
        storeController.InitiatePurchase(storeController.products.WithID(_productID));
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args)
    {
        Debug.Log("purchase is paid: " + _args.purchasedProduct.definition.id);
        Services.GetInstance().GetDataFileSevices().UnlockPhrasePackByBuying(_args.purchasedProduct.definition.id);
        // Complete tells the store the purchase is done; by then the unlock has already been
        // written to the file synchronously.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason)
    {
        Services.GetInstance().appManger.showToastOnUiThread("Purchase failed: " + _reason, "Sorry");
    }
}
