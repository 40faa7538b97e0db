using UnityEngine;
using AudienceNetwork;
using AudienceNetwork.Utility;

namespace Elreno.Adrotator
{
    /// <summary>
    /// Adapter for Facebook Audience Network. Banner, interstitial and video objects are created
    /// again for each load, with inline handlers.
    /// </summary>
    class FacebookAds : MonoBehaviour, INetwork
    {
        //VARIABLES
        private bool IsInit = false;

        private AdView adView; //Facebook banner
        private InterstitialAd interstitialAd; //Facebook interstitial
        private RewardedVideoAd rewardedVideoAd; //Facebook video

        public bool isEnabled = true; //ENABLED FOR THIS APP?
        public bool EnabledVideo = true; //VIDEO ENABLED FOR THIS APP?

        private bool isInterstitialReady = false;
        private bool isRewardVideoReady = false;

        /// <summary>
        /// Used to place the banner at the bottom. It must match the BANNER_HEIGHT_50 size used in
        /// CreateBanner.
        /// </summary>
        private int bannerHeight = 50;

        //DEVICE ID
        public string[] TestDevices = new string[] { };

        //STATIC INSTANCE
        public static FacebookAds current = null;

        // USE THIS FOR INITIALIZATION
        void Awake()
        {
            //FACEBOOK ADS CURRENT - TO USE FROM ANOTHER FILES
            if (current == null) { current = this; }
        }

        public string GetName()
        {
            return "facebook";
        }

        // Enable or disable Facebook
        public void SetEnabled(bool enabled)
        {
            isEnabled = enabled;
            if (enabled) Init(); // Try to Enable the network
        }

        // Init Facebook variables
        public void Init()
        {
            if (IsInit) return;
            // Set before test devices are added. Test mode is read only once, so turning test mode
            // on later adds no devices.
            IsInit = true;

            if(MyAdRotator.current.TestMode)
            {
                for (int c = 0; c < TestDevices.Length; c++)
                {
                    AdSettings.AddTestDevice(TestDevices[c]);
                }
            }
        }

        // Create Facebook banner
        public void CreateBanner()
        {
            //STOP IF FACEBOOK IS NOT READY
            if ((!IsInit) || (!isEnabled))
            {
                MyAdRotator.current.OnAdEvent("facebook-no");
                return;
            }

            // Any earlier banner is disposed first, so only one AdView exists at a time.
            if (adView != null)
            {
                adView.Dispose();
                adView = null;
            }

            adView = new AdView("YOUR_FACEBOOK_BANNER_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);
            adView.Register(this.gameObject);

            //DISABLE REFRESH - CONTROLLED BY ADROTATOR
            if (MyAdRotator.current.RefreshInterval > 0)
            {
                adView.DisableAutoRefresh();
            }

            adView.AdViewDidLoad = delegate ()
            {
                MyAdRotator.current.OnAdEvent("facebook-yes");
                // The Y offset is the screen height minus the banner height. For example, with a
                // screen height of 640 the banner is shown at 590.
                adView.Show(AdUtility.height() - bannerHeight);
            };

            adView.AdViewDidFailWithError = delegate (string error)
            {
                // The failed view is disposed here, as DestroyBanner has nothing left to dispose.
                adView.Dispose();
                adView = null;
                MyAdRotator.current.OnAdEvent("facebook-no");
            };

            adView.AdViewWillLogImpression = delegate ()
            {
            };

            adView.AdViewDidClick = delegate ()
            {
            };

            adView.LoadAd();
        }

        // Destroy Facebook banner
        public void DestroyBanner()
        {
            // Does nothing when not initialised. A banner created before SetEnabled(false) is
            // removed too.
            if (!IsInit) return;

            if (adView != null)
            {
                adView.Dispose();
                adView = null;
            }
        }

        // Request a new Facebook Interstitial
        public void RequestInterstitial()
        {
            //STOP IF INTERSTITIAL IS READY
            if (IsInterstitialReady()) return;

            //STOP IF FACEBOOK IS NOT READY
            if (IsInit)
            {
                // A new ad object replaces the earlier one on each request. Only the newest one's
                // callbacks count, as it is the one shown.
                InterstitialAd ad = interstitialAd = new InterstitialAd("YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID");

                interstitialAd.Register(this.gameObject);

                interstitialAd.InterstitialAdDidLoad = delegate ()
                {
                    if (ad == interstitialAd) isInterstitialReady = true;
                };

                interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
                {
                    if (ad != interstitialAd) return;
                    isInterstitialReady = false;
                    MyAdRotator.current.OnAdEvent("facebook-interstitial-no");
                };

                interstitialAd.InterstitialAdWillLogImpression = delegate ()
                {
                };

                interstitialAd.InterstitialAdDidClick = delegate ()
                {
                };

                interstitialAd.LoadAd();
            }
            else
            {
                MyAdRotator.current.OnAdEvent("facebook-interstitial-no");
            }
        }

        // Check if a Facebook Interstitial is ready
        public bool IsInterstitialReady()
        {
            //RETURN READY STATUS
            return isInterstitialReady;
        }

        // Display a Facebook Interstitial
        public void ShowInterstitial()
        {
            //VERIFY INIT, ENABLED AND READY
            if ((IsInit) && IsInterstitialReady())
            {
                // Here the flag is cleared after Show, unlike the other adapters. A second call
                // made from inside Show could still see the ad as ready.
                interstitialAd.Show();
                isInterstitialReady = false;
            }
        }

        // Request a new Facebook video
        public void RequestVideo()
        {
            //STOP IF VIDEO IS READY
            if (IsVideoReady()) return;

            //STOP IF FACEBOOK IS NOT READY
            if ((IsInit) && EnabledVideo)
            {
                // The earlier video is released, and only the newest one's callbacks count.
                if (rewardedVideoAd != null) rewardedVideoAd.Dispose();
                RewardedVideoAd ad = rewardedVideoAd = new RewardedVideoAd("YOUR_FACEBOOK_VIDEO_PLACEMENT_ID");
                rewardedVideoAd.Register(this.gameObject);


                // Handlers are attached before LoadAd, so no load or fail event is missed.
                rewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
                {
                    if (ad == rewardedVideoAd) isRewardVideoReady = true;
                };

                rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
                {
                    if (ad != rewardedVideoAd) return;
                    isRewardVideoReady = false;
                    MyAdRotator.current.OnAdEvent("facebook-video-no");
                };

                rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate ()
                {
                };

                rewardedVideoAd.RewardedVideoAdDidClick = delegate ()
                {
                };


                rewardedVideoAd.rewardedVideoAdComplete = delegate ()
                {
                    // The reward amount is fixed, because the completion callback has no amount.
                    MyAdRotator.current.OnVideoReward(3, GetName());
                };

                rewardedVideoAd.rewardedVideoAdDidClose = delegate ()
                {
                    MyAdRotator.current.OnRewardedVideoClosed(GetName());
                };

                rewardedVideoAd.LoadAd();
            }
            else
            {
                MyAdRotator.current.OnAdEvent("facebook-video-no");
            }
        }

        // Check if a Facebook video is ready
        public bool IsVideoReady()
        {
            return isRewardVideoReady;
        }

        // Display a Facebook Video
        public void ShowVideo()
        {
            if (!IsVideoReady()) return; //VIDEO IS READY?

            isRewardVideoReady = false;

            // Reports the opening before Show, because no open callback is handled for this SDK.
            MyAdRotator.current.OnRewardedVideoOpen(GetName());

            rewardedVideoAd.Show();
        }

        //-----------CALLBACKS

        //VALIDATE BANNER TO SHOW
        public bool IsBannerEnabled()
        {
            if (!isEnabled)
            {
                return false;
            }
            return true;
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

        }


    }
}
