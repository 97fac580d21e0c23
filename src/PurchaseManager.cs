using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sets the store up with the two non-consumable products the shop sells, "noads" and "allcube",
/// and tells MenuManager when one is bought.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;
    public static event System.Action<PurchaseEventArgs> OnPurchaseNonConsumable;

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct("noads", ProductType.NonConsumable);
        builder.AddProduct("allcube", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// True when the store reports a receipt for the product; false before the store is ready.
    /// </summary>
    public static bool CheckBuyState(string id)
    {
        if (m_StoreController == null)
            return false;
        Product product = m_StoreController.products.WithID(id);
        return product != null && product.hasReceipt;
    }

    /// <summary>
    /// Called by the shop's Buy buttons with the product id.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (m_StoreController == null)
        {
            Debug.Log("Purchase failed: the store is not ready");
            return;
        }
        m_StoreController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.type == ProductType.NonConsumable && OnPurchaseNonConsumable != null)
            OnPurchaseNonConsumable(args);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase failed: " + (product == null ? "unknown product" : product.definition.id) + ", " + failureReason);
    }
}
