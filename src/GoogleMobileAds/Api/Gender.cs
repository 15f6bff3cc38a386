/*
 * Lists gender values for the ads API; Unknown comes first and is therefore the default.
 */
using ProBuilder2.Common;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
