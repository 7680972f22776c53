/*
 * Callback contract for a purchase handler; each call carries the SKU of the product whose
 * purchase succeeded or failed.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public interface IGSSInAppPurchases
{

    /// <summary>
    /// Called when [purchase successful].
    /// </summary>
    /// <param name="sku"></param>
    void PurchaseSuccessful(string sku);

    /// <summary>
    /// Called when [purchase failed]
    /// </summary>
    /// <param name="sku"></param>
    void PurchaseFailed(string sku);
}
