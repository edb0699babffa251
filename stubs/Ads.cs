// Plain stand-ins for the ad SDKs: Unity Ads, Heyzap, StartApp and the AdMob plugin. No ad server is
// reachable here, so each call is printed (and kept in Host.Effects), and no ad is ready or available
// until a test or the example sets the stand-in's own public flag.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready;
        public static void Initialize(string gameId) => Host.Effect($"Advertisement.Initialize(\"{gameId}\")");
        public static bool IsReady() => ready;
        public static void Show() => Host.Effect("Advertisement.Show()" + (ready ? "" : ": no ad ready"));
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int flags) => Host.Effect($"HeyzapAds.Start(\"{publisherId}\", {flags})");
    }

    public static class HZInterstitialAd
    {
        public static bool available;
        public static bool IsAvailable() => available;
        public static void Show() => Host.Effect("HZInterstitialAd.Show()" + (available ? "" : ": no ad available"));
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() => Host.Effect("StartAppWrapper.init()");
        public static void loadAd() => Host.Effect("StartAppWrapper.loadAd()");
        public static void showAd() => Host.Effect("StartAppWrapper.showAd()");
    }
}

// The AdMob plugin shows an interstitial when the game sets showInterstitial.
public static class Admob
{
    internal static bool asked;

    public static bool showInterstitial
    {
        get => asked;
        set
        {
            asked = value;
            if (value)
                Host.Effect("Admob.showInterstitial = true");
        }
    }
}
