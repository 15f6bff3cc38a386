/*
 * Lists the outcomes a purchase can be recorded with: failure, success, cancellation or invalid
 * product.
 */
using ProBuilder2.Common;

namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
