// Stand-in for the ad network: prints each call; no ad and no rewarded video is served.
using System;
using UnityEngine;

public class AdHandler : MonoBehaviour
{
    public void ShowBanner()
    {
        Console.WriteLine("Ad: show banner");
    }

    public void HideBanner()
    {
        Console.WriteLine("Ad: hide banner");
    }

    public void ShowInterstisial()
    {
        Console.WriteLine("Ad: interstitial");
    }

    public void RequestNativeExpressAdView()
    {
        Console.WriteLine("Ad: request native");
    }

    public void DestroyNative()
    {
        Console.WriteLine("Ad: destroy native");
    }

    public void ShowNative()
    {
        Console.WriteLine("Ad: show native");
    }

    public void ShowVideoReward()
    {
        Console.WriteLine("Ad: no rewarded video is available");
    }
}
