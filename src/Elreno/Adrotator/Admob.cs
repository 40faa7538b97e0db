using UnityEngine;
using GoogleMobileAds.Api;

namespace Elreno.Adrotator
{
    /// <summary>
    /// Adapter for Google Mobile Ads. The rotator reaches it through the INetwork methods and
    /// through the static current instance. Every load failure is reported as "admob-no",
    /// "admob-interstitial-no" or "admob-video-no", so the rotator can move to another network.
    /// </summary>
    class Admob : MonoBehaviour, INetwork
    {

        //AD UNIT IDS
        private string bannerId = "YOUR_ADMOB_BANNER_ID";
        private string nativeBannerId = "YOUR_ADMOB_NATIVE_BANNER_ID";
        private string interstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
        private string videoId = "YOUR_ADMOB_VIDEO_ID";

        //VARIABLES
        private BannerView bannerView; //Banner
        private InterstitialAd interstitial; //Interstitial
        /// <summary>
        /// The reward video is the SDK's shared singleton, taken in Init. It stays null until Init
        /// runs, so IsVideoReady returns false before then.
        /// </summary>
        RewardBasedVideoAd rewardVideo; //Video
        private NativeExpressAdView nativeAd; //NATIVE BANNER

        public bool isEnabled = true;

        /// <summary>
        /// Guards Init so the video event handlers are attached only once. Attaching them again
        /// would make each callback fire several times per ad.
        /// </summary>
        private bool isInit = false;

        //DEVICE ID
        public string[] TestDevices = new string[] { };

        //AD STATUS
        private bool isInterstitialLoaded = false;
        /// <summary>
        /// These flags are cleared when an ad is shown. A shown ad therefore never counts as ready
        /// again until a new load callback arrives.
        /// </summary>
        private bool isVideoLoaded = false;

        //STATIC ADMOB INSTANCE
        public static Admob current = null;

        // Use this for initialization
        void Awake()
        {
            //ADMOB CURRENT - TO USE FROM ANOTHER FILES
            if (current == null) { current = this; }
        }

        public string GetName()
        {
            return "admob";
        }

        // Enable or disable admob
        public void SetEnabled(bool enabled)
        {
            isEnabled = enabled;

            // Disabling only clears the flag. Already created ads and attached handlers are left
            // in place.
            if (enabled) { Init(); } //Try to Enable the network
        }

        // Init admob variables
        public void Init()
        {
            // Calling SetEnabled(true) more than once must not stack duplicate handlers on the
            // shared video instance.
            if (isInit) return;

            //ADMOB VIDEO
            //Instance video ad
            this.rewardVideo = RewardBasedVideoAd.Instance;

            //Add listeners
            this.rewardVideo.OnAdLoaded += this.OnVideoLoaded;
            this.rewardVideo.OnAdFailedToLoad += this.OnVideoFailed;
            this.rewardVideo.OnAdRewarded += this.OnVideoReward;
            this.rewardVideo.OnAdClosed += this.OnVideoClosed;

            //Add video opened event
            this.rewardVideo.OnAdOpening += this.OnVideoOpening;

            // Set only after every handler is attached. CreateBanner and the Request methods rely
            // on this flag to know the video instance exists.
            isInit = true;
        }

        // Create Admob Ad Request
        AdRequest createAdRequest()
        {
            //AD REQUEST
            AdRequest request = new AdRequest.Builder().Build();

            //ADD TEST DEVICES FOR TEST MODE
            if (MyAdRotator.current.TestMode)
            {
                // Test devices are added only when the rotator is in test mode. An empty array
                // leaves the request unchanged.
                for (int c = 0; c < TestDevices.Length; c++)
                {
                    request.TestDevices.Add(TestDevices[c]);
                }
            }

            return request;
        }

        // Create admob banner
        public void CreateBanner()
        {
            //STOP IF ADMOB IS NOT ENABLED OR READY
            if (!isEnabled || !isInit)
            {
                // Reports a failure right away so the rotator can pick another banner network
                // instead of waiting for a callback.
                MyAdRotator.current.OnAdEvent("admob-no");
                return;
            }

            //ADMOB NATIVE BANNER
            if (MyAdRotator.current.EnableAdmobNativeBanners)
            {
                // The native view is built only once. Later calls reload the same view, so its
                // handlers are not attached again.
                if (nativeAd == null)
                {
                    this.nativeAd = new NativeExpressAdView(nativeBannerId, new AdSize(320, 80), AdPosition.Bottom);
                    this.nativeAd.OnAdLoaded += this.OnNativeAdLoaded;
                    this.nativeAd.OnAdFailedToLoad += this.OnNativeAdFailed;
                }

                // A fresh request is built for each load, so the current test mode setting is
                // picked up every time.
                nativeAd.LoadAd(this.createAdRequest());
            }
            else
            {
                //ADMOB BANNER
                if (this.bannerView == null)
                {
                    // Position is read only when the view is created. A later change to
                    // BannerAlign does not move an existing banner until DestroyBanner clears it.
                    this.bannerView = new BannerView(bannerId, AdSize.SmartBanner, GetPosition());
                    this.bannerView.OnAdLoaded += this.OnBannerLoaded;
                    this.bannerView.OnAdFailedToLoad += this.OnBannerFailed;
                }

                bannerView.LoadAd(this.createAdRequest());
            }
        }

        //Admob Native Ad Loaded
        private void OnNativeAdLoaded(object sender, System.EventArgs args)
        {
            MyAdRotator.current.OnAdEvent("admob-yes");
        }

        //Admob Native Ad Loading Failed
        private void OnNativeAdFailed(object sender, System.EventArgs args)
        {
            MyAdRotator.current.OnAdEvent("admob-no");

            // The failed native view is destroyed and nulled, so the next CreateBanner builds a
            // new one with new handlers.
            if (nativeAd != null)
            {
                nativeAd.Destroy();
                nativeAd = null;
            }
        }

        // Destroy admob banner
        public void DestroyBanner()
        {
            //NATIVE BANNER
            if (MyAdRotator.current.EnableAdmobNativeBanners)
            {
                // Only the banner kind matching the current EnableAdmobNativeBanners setting is
                // destroyed. A view of the other kind survives if the setting changed in between.
                if (nativeAd != null)
                {
                    nativeAd.Destroy();
                    nativeAd = null;
                }
            }
            else
            {

                if (this.bannerView != null)
                {
                    this.bannerView.Destroy();
                    this.bannerView = null;
                }
            }
        }

        // Request a new admob interstitial
        public void RequestInterstitial()
        {

            //STOP IF ADMOB IS NOT ENABLED OR READY
            if (!isEnabled || !isInit)
            {
                MyAdRotator.current.OnAdEvent("admob-interstitial-no");
                return;
            }
            // Does not request again while a loaded interstitial is waiting, so that ad is not
            // replaced.
            if (this.IsInterstitialReady()) return;

            //REQUEST INTERSTITIAL, RELEASING THE EARLIER ONE
            if (interstitial != null) interstitial.Destroy();
            interstitial = new InterstitialAd(interstitialId);

            //ADD LISTENERS
            interstitial.OnAdLoaded += this.OnInterstitialLoaded;
            interstitial.OnAdFailedToLoad += this.OnInterstitialFailed;

            //LOAD AD
            interstitial.LoadAd(this.createAdRequest());
        }

        // Display an admob interstitial
        public void ShowInterstitial()
        {
            if (!IsInterstitialReady()) return;

            // Cleared before Show, so a second ShowInterstitial call cannot show the same ad
            // twice.
            isInterstitialLoaded = false;

            interstitial.Show();

        }

        // Check if an admob interstitial is ready
        public bool IsInterstitialReady()
        {
            if (interstitial == null) return false;

            return this.isInterstitialLoaded;
        }

        // Request a new admob video
        public void RequestVideo()
        {

            //STOP IF ADMOB IS NOT ENABLED OR READY
            if (!isEnabled || !isInit)
            {
                MyAdRotator.current.OnAdEvent("admob-video-no");
                return;
            }

            // Does not reload while a loaded video is waiting to be shown.
            if (this.IsVideoReady()) return; //VIDEO IS READY

            this.rewardVideo.LoadAd(this.createAdRequest(), videoId);
        }

        // Check if admob video is ready
        public bool IsVideoReady()
        {
            if (rewardVideo == null) return false;

            return this.isVideoLoaded;
        }

        // Display an admob video
        public void ShowVideo()
        {
            if (!IsVideoReady()) return;

            // Cleared before Show. The rotator must call RequestVideo again to get the next video.
            isVideoLoaded = false;

            rewardVideo.Show();
        }

        // Check if admob banner is enabled
        public bool IsBannerEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            return true;
        }

        // Check if admob interstitial is enabled
        public bool IsInterstitialEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            return true;
        }

        // Check if admob video is enabled
        public bool IsVideoEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            return true;
        }

        //BANNER POSITION
        private AdPosition GetPosition()
        {
            if (MyAdRotator.current.BannerAlign == Align.TOP)
            {
                return AdPosition.Top;
            }
            else
            {
                return AdPosition.Bottom;
            }
        }

        public void Destroy()
        {

        }

        //CALLBACK - BANNER LOADED
        public void OnBannerLoaded(object sender, System.EventArgs args)
        {
            MyAdRotator.current.OnAdEvent("admob-yes");
        }

        //CALLBACK -BANNER FAILED
        public void OnBannerFailed(object sender, AdFailedToLoadEventArgs args)
        {
            MyAdRotator.current.OnAdEvent("admob-no");
        }

        //CALLBACK - INTERSTITIAL LOADED
        public void OnInterstitialLoaded(object sender, System.EventArgs args)
        {
            // Readiness is taken from the SDK's own IsLoaded result, not from the fact that the
            // event fired.
            if (interstitial.IsLoaded())
            {
                isInterstitialLoaded = true;
            }
            else
            {
                isInterstitialLoaded = false;
            }
        }

        //CALLBACK - INTERSTITIAL FAILED
        public void OnInterstitialFailed(object sender, AdFailedToLoadEventArgs args)
        {
            isInterstitialLoaded = false;

            MyAdRotator.current.OnAdEvent("admob-interstitial-no");
        }

        //CALLBACK - VIDEO LOADED
        public void OnVideoLoaded(object sender, System.EventArgs args)
        {
            if (rewardVideo.IsLoaded())
            {
                isVideoLoaded = true;
            }
            else
            {
                isVideoLoaded = false;
            }
        }

        //CALLBACK - VIDEO FAILED
        public void OnVideoFailed(object sender, AdFailedToLoadEventArgs args)
        {
            isVideoLoaded = false;

            MyAdRotator.current.OnAdEvent("admob-video-no");
        }

        //CALLBACK - VIDEO OPENED
        void OnVideoOpening(object sender, System.EventArgs args)
        {
            // Opening and closing are reported by SDK events here. Some other adapters report the
            // opening themselves when Show is called.
            MyAdRotator.current.OnRewardedVideoOpen(GetName());
        }

        //CALLBACK - VIDEO CLOSED
        public void OnVideoClosed(object sender, System.EventArgs args)
        {
            MyAdRotator.current.OnRewardedVideoClosed(GetName());
        }

        //CALLBACK - VIDEO REWARD
        public void OnVideoReward(object sender, Reward args)
        {
            // The reward amount is fixed, whatever the Reward argument holds.
            MyAdRotator.current.OnVideoReward(3, GetName());
        }
    }
}
