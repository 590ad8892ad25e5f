/*
 * Reports the outcome of a PlayHaven virtual-goods purchase back to PlayHavenManager.
 */
using UnityEngine;
using PlayHaven;

public class PlayHavenPurchaseManager : MonoBehaviour
{

    PlayHavenManager playHaven;

    public static void OnPurchaseWithPlayHavenVGPCompleted(PurchaseResolution resolution, string productIdentifier, string transactionIdentifier, int quantity)
    {
        // Only a Buy sends purchase tracking, using the transaction ID as the receipt; the
        // resolution request below is sent for every outcome.
        if (resolution.Equals(PurchaseResolution.Buy))
        {
            Purchase purchase = new Purchase();
            purchase.productIdentifier = productIdentifier;
            purchase.receipt = transactionIdentifier;
            purchase.quantity = quantity;
            PlayHavenManager.instance.ProductPurchaseTrackingRequest(purchase, resolution);
        }

        PlayHavenManager.instance.ProductPurchaseResolutionRequest(resolution);  
    }

}
