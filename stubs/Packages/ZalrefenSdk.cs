// Stand-in for the ads and analytics SDK: it shows no ads and sends nothing; it logs each banner,
// native, sequence, event and screen call, and gives the store links of its own settings.
using UnityEngine;

public class ZalrefenSdk
{
    public static ZalrefenSdk Instance { get; } = new ZalrefenSdk();

    public string moreFunLink = "https://play.google.com/store/apps";
    public string rateUsLink = "https://play.google.com/store/apps/details";

    public void ShowBanner() { Debug.Log("ads: ShowBanner"); }
    public void HideBanner() { Debug.Log("ads: HideBanner"); }
    public void ShowNative() { Debug.Log("ads: ShowNative"); }
    public void HideNative() { Debug.Log("ads: HideNative"); }
    public void ShowSequence(int index) { Debug.Log("ads: ShowSequence " + index); }
    public void LogScreen(string screenName) { Debug.Log("analytics: screen " + screenName); }
    public void LogEvent(string category, string action, string label, long value) { Debug.Log("analytics: event " + category + "/" + action + "/" + label + "/" + value); }
    public string MoreFunURL() { return moreFunLink; }
    public string RateUsURL() { return rateUsLink; }
}
