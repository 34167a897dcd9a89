// Stand-ins for two ad services, AdmobAd (banner ads) and ChartBoostAndroid (interstitial ads): no ad is
// shown; each call prints one line saying what it would show or remove.
using System;

public class AdmobAd
{
    public enum BannerAdType { SMART_BANNER }

    public enum AdLayout { BOTTOM }

    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() => instance;

    public void LoadBannerAd(BannerAdType type, AdLayout layout) => Console.WriteLine($"[ad] banner {type} loaded at {layout}");
    public void ShowBannerAd() => Console.WriteLine("[ad] banner shown");
    public void HideBannerAd() => Console.WriteLine("[ad] banner hidden");
    public void DestroyBannerAd() => Console.WriteLine("[ad] banner removed");
}

public static class ChartBoostAndroid
{
    public static void showInterstitial(string location) => Console.WriteLine("[ad] interstitial shown");
}
