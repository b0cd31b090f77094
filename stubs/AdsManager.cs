// Stand-in for the ad plug-in: it shows no ad and only says which one the game asked for.
using UnityEngine;

public class AdsManager
{
    static readonly AdsManager shared = new AdsManager();
    public static AdsManager SharedObject() => shared;
    public void ShowAdBuddizInterstitial() => Engine.output.WriteLine("ad interstitial");
    public void ShowBanner() => Engine.output.WriteLine("ad banner shown");
    public void HideBanner() => Engine.output.WriteLine("ad banner hidden");
}
