/*
 * Lists the banner ad sizes a caller can request, from Banner to SmartBanner.
 */
using ProBuilder2.Common;


public enum BannerSize
{
    Banner,
    MediumRectangle,
    IABBanner,
    Leaderboard,
    SmartBanner
}
