// Stand-in for the Chartboost SDK: ad services are not rebuilt. Caching answers at once through the
// static events (cached, or failed while Chartboost.NoFill is set) and showing an ad prints one line.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public enum CBImpressionError
    {
        NO_AD_FOUND
    }

    public enum CBMediation
    {
        AdMob
    }

    public static class Chartboost
    {
        /// <summary>
        /// Set by the host or a test: every cache request fails.
        /// </summary>
        public static bool NoFill;

        /// <summary>
        /// The reward a watched video gives, as an app would set it up with the SDK.
        /// </summary>
        private const int VideoReward = 3;

        private static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> videos = new HashSet<CBLocation>();

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;

        public static void setAutoCacheAds(bool autoCacheAds)
        {
            // The stand-in caches only when asked.
        }

        public static void setMediation(CBMediation mediation, string version)
        {
            // Mediation makes no difference to the stand-in.
        }

        public static void cacheInterstitial(CBLocation location)
        {
            if (NoFill)
            {
                interstitials.Remove(location);
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NO_AD_FOUND);
                return;
            }
            interstitials.Add(location);
            didCacheInterstitial?.Invoke(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitials.Remove(location)) return;
            Console.WriteLine("chartboost: interstitial shown");
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            if (NoFill)
            {
                videos.Remove(location);
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NO_AD_FOUND);
                return;
            }
            videos.Add(location);
            didCacheRewardedVideo?.Invoke(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return videos.Contains(location);
        }

        /// <summary>
        /// The video is watched to the end: completed with the reward, then closed.
        /// </summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (!videos.Remove(location)) return;
            Console.WriteLine("chartboost: video shown");
            didCompleteRewardedVideo?.Invoke(location, VideoReward);
            didCloseRewardedVideo?.Invoke(location);
        }

        internal static void Reset()
        {
            NoFill = false;
            interstitials.Clear();
            videos.Clear();
            didFailToLoadInterstitial = null;
            didCacheInterstitial = null;
            didFailToLoadRewardedVideo = null;
            didCacheRewardedVideo = null;
            didCompleteRewardedVideo = null;
            didCloseRewardedVideo = null;
        }
    }
}
