// Stands in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an ad "shows" by a printed line
// ("[Ads] ...") on standard output. Loading succeeds at once; a rewarded ad ends with its reward.
// AdPosition, Gender and NativeAdType are the game's own (src/), so positions come in as System.Enum.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdSize
    {
        AdSize() { }
        public static readonly AdSize Banner = new AdSize();
    }

    public static class MobileAds
    {
        /// <summary>
        /// Only prints a line here. The real SDK starts its ad services and takes no app id string
        /// in its newer versions.
        /// </summary>
        public static void Initialize(string appId) => Console.WriteLine($"[Ads] initialized {appId}");
    }

    public class BannerView
    {
        readonly string m_Unit;
        readonly Enum m_Position;
        bool m_Loaded;

        public BannerView(string adUnitId, AdSize size, Enum position)
        {
            m_Unit = adUnitId;
            m_Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Marks the ad ready at once with no network, and raises no load events. The real SDK
            // loads asynchronously and can fail to load.
            m_Loaded = true;
        }

        public void Show()
        {
            if (!m_Loaded) { Console.WriteLine($"[Ads] banner {m_Unit}: nothing ready"); return; }
            Console.WriteLine($"[Ads] banner {m_Unit} shown at {m_Position}");
        }

        public void Hide()
        {
            if (m_Loaded) Console.WriteLine("[Ads] banner hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string m_Unit;
        bool m_Loaded;

        public InterstitialAd(string adUnitId) { m_Unit = adUnitId; }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
        }

        public bool IsLoaded() => m_Loaded;

        public void Show()
        {
            if (!m_Loaded) { Console.WriteLine($"[Ads] interstitial {m_Unit}: nothing ready"); return; }
            m_Loaded = false;
            Console.WriteLine($"[Ads] interstitial {m_Unit} shown");
            // OnAdClosed fires inside Show, before it returns. In the real SDK it fires later,
            // when the user closes the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        RewardBasedVideoAd() { }
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        string m_Unit;
        bool m_Loaded;

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_Unit = adUnitId;
            m_Loaded = true;
        }

        public bool IsLoaded() => m_Loaded;

        public void Show()
        {
            if (!m_Loaded) { Console.WriteLine($"[Ads] rewarded {m_Unit}: nothing ready"); return; }
            m_Loaded = false;
            Console.WriteLine($"[Ads] rewarded {m_Unit} shown");
            // Always rewards, with a fixed type and amount, and fires at once. The real SDK
            // rewards only a watched ad, with the type and amount set for its ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
