// Stand-in for the Audience Network SDK: ad services are not rebuilt. Every load answers at once
// through the ad's callbacks (loaded, or failed while AdSettings.NoFill is set); showing an ad, or
// removing a shown banner, prints one line.
using System;

namespace AudienceNetwork
{
    public static class AdSettings
    {
        /// <summary>
        /// Set by the host or a test: every load fails.
        /// </summary>
        public static bool NoFill;

        public static void AddTestDevice(string deviceId)
        {
            // Test devices make no difference to the stand-in.
        }

        internal static void Reset()
        {
            NoFill = false;
        }
    }

    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    /// <summary>
    /// A banner is shown when Show is called on it after it loaded.
    /// </summary>
    public class AdView
    {
        private bool loaded;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        public AdView(string placementId, AdSize size)
        {
        }

        public void Register(UnityEngine.GameObject gameObject)
        {
            // Nothing is drawn, so the view needs no object.
        }

        public void DisableAutoRefresh()
        {
            // The stand-in never reloads on its own.
        }

        public void LoadAd()
        {
            loaded = !AdSettings.NoFill;
            if (loaded)
            {
                AdViewDidLoad?.Invoke();
            }
            else
            {
                AdViewDidFailWithError?.Invoke("No fill");
            }
        }

        public void Show(double y)
        {
            if (!loaded) return;
            Console.WriteLine("facebook: banner shown at " + y);
        }

        public void Dispose()
        {
            if (loaded) Console.WriteLine("facebook: banner removed");
            loaded = false;
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;

        public InterstitialAd(string placementId)
        {
        }

        public void Register(UnityEngine.GameObject gameObject)
        {
            // Nothing is drawn, so the ad needs no object.
        }

        public void LoadAd()
        {
            loaded = !AdSettings.NoFill;
            if (loaded)
            {
                InterstitialAdDidLoad?.Invoke();
            }
            else
            {
                InterstitialAdDidFailWithError?.Invoke("No fill");
            }
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("facebook: interstitial shown");
        }
    }

    /// <summary>
    /// A shown video is watched to the end: complete, then closed.
    /// </summary>
    public class RewardedVideoAd
    {
        private bool loaded;

        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdWillLogImpression;
        public Action RewardedVideoAdDidClick;
        public Action rewardedVideoAdComplete;
        public Action rewardedVideoAdDidClose;

        public RewardedVideoAd(string placementId)
        {
        }

        public void Register(UnityEngine.GameObject gameObject)
        {
            // Nothing is drawn, so the ad needs no object.
        }

        public void LoadAd()
        {
            loaded = !AdSettings.NoFill;
            if (loaded)
            {
                RewardedVideoAdDidLoad?.Invoke();
            }
            else
            {
                RewardedVideoAdDidFailWithError?.Invoke("No fill");
            }
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("facebook: video shown");
            rewardedVideoAdComplete?.Invoke();
            rewardedVideoAdDidClose?.Invoke();
        }

        public void Dispose()
        {
            loaded = false;
        }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        /// <summary>
        /// The stand-in's screen height.
        /// </summary>
        public static double height()
        {
            return 640;
        }
    }
}
