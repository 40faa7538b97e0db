using ChartboostSDK;
using UnityEngine;

namespace Elreno.Adrotator
{
    /// <summary>
    /// Adapter for Chartboost. It has no banner support. Ads are cached only when asked for,
    /// because auto cache is turned off in Init.
    /// </summary>
    class ChartboostAds : MonoBehaviour, INetwork
    {
        //VARIABLES
        private bool IsInit = false;//CHARTBOOST IS READY?

        public bool isEnabled = true; //ENABLED FOR THIS APP?
        public bool EnabledVideo = true; //VIDEO ENABLED FOR THIS APP?

        //AD STATUS
        private bool isInterstitialReady = false;
        private bool isRewardVideoReady = false;
        /// <summary>
        /// Set when a video starts and cleared when it closes. Nothing in this class reads it.
        /// </summary>
        private bool isRewardedVideoPlaying = false;

        public static ChartboostAds current = null; //STATIC CHARTBOOST INSTANCE

        // Use this for initialization
        void Awake()
        {
            //CHARTBOOST CURRENT - TO USE FROM ANOTHER FILES
            if (current == null) { current = this; }
        }

        public string GetName()
        {
            return "chartboost";
        }

        // Enable or disable Chartboost
        public void SetEnabled(bool enabled)
        {
            isEnabled = enabled;
            if (enabled) Init(); // Try to Enable the network
        }

        // Init Chartboost variables
        public void Init()
        {
            if (IsInit) return;

            //CHARTBOOST INIT
            Chartboost.setAutoCacheAds(false); //DISABLE AUTO CACHE
            Chartboost.setMediation(CBMediation.AdMob, "1.0"); //mediation for Chartboost interstitial ads

            IsInit = true;
        }

        // Create Chartboost banner
        public void CreateBanner()
        {
            //NOT YET SUPPORTED
        }

        // Destroy Chartboost banner
        public void DestroyBanner()
        {
            //NOT YET SUPPORTED
        }

        // Add or Remove event list when the gameobject is enabled or disabled
        void OnEnable()
        {
            // The SDK events are static. Handlers are attached in OnEnable and detached in
            // OnDisable, so a disabled object receives no callbacks and is not attached twice.
            Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
            Chartboost.didCacheInterstitial += didCacheInterstitial;

            Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
            Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
            Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
            Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        }

        void OnDisable()
        {
            Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
            Chartboost.didCacheInterstitial -= didCacheInterstitial;

            Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
            Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
            Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
            Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        }

        // Request a new Chartboost Interstitial
        public void RequestInterstitial()
        {
            // Skips caching while a cached interstitial is still unused.
            if (IsInterstitialReady()) return;//INTERSTITIAL READY

            //PRE-CACHE
            if ((IsInit))
            {
                Chartboost.cacheInterstitial(CBLocation.Default); //mediation interstitial ads
            }
            else
            {
                MyAdRotator.current.OnAdEvent("chartboost-interstitial-no");
            }
        }

        // Check if a Chartboost Interstitial is ready
        public bool IsInterstitialReady()
        {
            return isInterstitialReady;
        }

        // Display a Chartboost Interstitial
        public void ShowInterstitial()
        {
            //VERIFY INIT, ENABLED AND READY
            if ((IsInit) && IsInterstitialReady())
            {
                // Cleared before showing, so only a new didCacheInterstitial event can make
                // another interstitial ready.
                isInterstitialReady = false;
                Chartboost.showInterstitial(CBLocation.Default); //mediation interstitial ads
            }
        }

        // Request a new Chartboost video
        public void RequestVideo()
        {
            // Unlike the interstitial, the video also needs EnabledVideo. When it is off, a
            // failure is reported at once.
            if (IsVideoReady()) return; //VIDEO IS READY

            //PRE-CACHE
            if ((IsInit) && EnabledVideo)
            {
                Chartboost.cacheRewardedVideo(CBLocation.Default);
            }
            else
            {
                MyAdRotator.current.OnAdEvent("chartboost-video-no");
            }
        }

        // Check if a Chartboost video is ready
        public bool IsVideoReady()
        {
            return isRewardVideoReady;
        }

        // Display a Chartboost Video
        public void ShowVideo()
        {
            if (!IsVideoReady()) return; //VIDEO IS READY?

            // Reports the opening before showing, because no open event from the SDK is handled
            // here.
            isRewardVideoReady = false; isRewardedVideoPlaying = true;

            //OPEN VIDEO
            MyAdRotator.current.OnRewardedVideoOpen(GetName());

            //SHOW VIDEO
            Chartboost.showRewardedVideo(CBLocation.Default);
        }

        //-----------CALLBACKS

        //VALIDATE BANNER TO SHOW
        public bool IsBannerEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            // Always returns false, so the rotator never picks Chartboost for banners.
            return false;
        }

        //VALIDATE INTERSTITIAL TO SHOW
        public bool IsInterstitialEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            return true;
        }

        //VALIDATE VIDEO TO SHOW
        public bool IsVideoEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            return true;
        }

        public void Destroy()
        {
            //NOT YET SUPPORTED
        }

        //CALLBACKS INTERSTITIAL
        void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
        {
            isInterstitialReady = false;
            MyAdRotator.current.OnAdEvent("chartboost-interstitial-no");
        }
        void didCacheInterstitial(CBLocation location)
        {
            isInterstitialReady = true;
        }

        //CALLBACK VIDEO
        void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
        {
            isRewardVideoReady = false;
            MyAdRotator.current.OnAdEvent("chartboost-video-no");
        }
        void didCacheRewardedVideo(CBLocation location)
        {
            // The cache event alone is not trusted. hasRewardedVideo must confirm it, or a failure
            // is reported.
            if (Chartboost.hasRewardedVideo(CBLocation.Default))
            {
                isRewardVideoReady = true;
            }
            else
            {
                isRewardVideoReady = false;
                MyAdRotator.current.OnAdEvent("chartboost-video-no");
            }
        }
        void didCompleteRewardedVideo(CBLocation location, int reward)
        {
            // Passes on the reward amount given by the SDK, unlike the other adapters, which pass
            // a fixed amount.
            MyAdRotator.current.OnVideoReward(reward, GetName());
        }
        void didCloseRewardedVideo(CBLocation location)
        {
            isRewardedVideoPlaying = false;
            MyAdRotator.current.OnRewardedVideoClosed(GetName());
        }
    }
}
