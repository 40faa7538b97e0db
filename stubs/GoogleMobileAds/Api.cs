// Stand-in for the Google Mobile Ads SDK: ad services are not rebuilt. Every load answers at once
// (loaded, or failed while MobileAds.NoFill is set) and showing an ad prints one line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Set by the host or a test: every load fails.
        /// </summary>
        public static bool NoFill;

        internal static void Reset()
        {
            NoFill = false;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdRequest
    {
        public List<string> TestDevices = new List<string>();

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public AdSize(int width, int height)
        {
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    /// <summary>
    /// A banner is shown as soon as it loads.
    /// </summary>
    public class BannerView
    {
        private readonly string kind;
        private readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position) : this("banner", position)
        {
        }

        protected BannerView(string kind, AdPosition position)
        {
            this.kind = kind;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            if (MobileAds.NoFill)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            Console.WriteLine("admob: " + kind + " shown at " + position);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            // Nothing is drawn, so there is nothing to take down.
        }
    }

    /// <summary>
    /// Like BannerView: shown as soon as it loads.
    /// </summary>
    public class NativeExpressAdView : BannerView
    {
        public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) : base("native banner", position)
        {
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !MobileAds.NoFill;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("admob: interstitial shown");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    /// <summary>
    /// One shared instance. A shown video is watched to the end: opening, reward, then closed.
    /// </summary>
    public class RewardBasedVideoAd
    {
        private bool loaded;

        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        internal RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = !MobileAds.NoFill;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("admob: video shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
