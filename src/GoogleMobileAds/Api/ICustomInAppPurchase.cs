/*
 * Declares an in-app purchase that exposes its product id and a way to record how it ended.
 */
using UnityEngine;
namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);   
    }
}
