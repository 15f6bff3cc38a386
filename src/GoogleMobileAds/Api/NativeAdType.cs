/*
 * Lists native ad kinds; CustomTemplate is the only value.
 */
using ProBuilder2.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
