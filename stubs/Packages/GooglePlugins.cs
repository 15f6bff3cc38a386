// Stand-ins for the types of the mobile-ads and play-games plugins that the game's interfaces name.
// Nothing in the game calls them; they carry no service.
using System;
using Com.Google.Android.Gms.Common.Api;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
    public class CustomNativeEventArgs : EventArgs { }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { Success = 0, Error = 13 }
    public class PlayerStats { }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal abstract class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public class PendingResult<R> where R : Result { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
    {
        public Status getStatus() { return null; }
        public PlayerStats getPlayerStats() { return null; }
    }
}
