/*
 * Lists the ad networks and formats a caller can pick, with EMPTY first and therefore the default
 * value.
 */
using ProBuilder2.Common;


public enum AdNetwork
	{
    EMPTY,
    ADMOBINTERSTITIAL,
    ADMOBHOUSEINTERSTITIAL,
    UNITYADS,
    UNITYREWARDEDADS,
    ADCOLONY,
    SABLOINTERSTITIAL,
    APPLOVIN,
}
