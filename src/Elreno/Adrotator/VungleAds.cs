using UnityEngine;
using System.Collections.Generic;

namespace Elreno.Adrotator
{
    /// <summary>
    /// Adapter for Vungle. Ads can be loaded only after the SDK's initialize event, which sets
    /// isReady. isInit only records that init was called.
    /// </summary>
    class VungleAds : MonoBehaviour, INetwork
    {
        public bool isEnabled = true; //ENABLED FOR THIS APP?

        private bool isReady = false; //VUNGLE ADS IS READY?
        private bool isInit = false;  //AD STATUS
        private bool isInterstitialReady = false;
        private bool isVideoReady = false;

        //STATIC VUNGLE INSTANCE
        public static VungleAds current = null;

        // Use this for initialization
        void Awake()
        {
            //VUNGLE ADS CURRENT - TO USE FROM ANOTHER FILES
            if (current == null)
            {
                current = this;

                // The SDK events are attached only by the first instance. The handlers are never
                // detached.
                Vungle.onInitializeEvent += delegate ()
                {
                    // Loads both ads on the first initialize event only. isReady is set before
                    // the requests, which return at once while it is false. A repeated event
                    // changes nothing.
                    if (!isReady)
                    {
                        //CHANGE INIT STATUS
                        isReady = true;

                        //REQUEST AD ON INIT
                        RequestInterstitial();
                        RequestVideo();
                    }
                };

                Vungle.adPlayableEvent += delegate (string placementID, bool adPlayable)
                {
                    //IF A AD ISNT READY TO PLAY CALL ADROTATOR ERROR LISTENER

                    if ((placementID == "INTERST54536") || (placementID == "INTERST50929"))
                    {
                        isInterstitialReady = adPlayable; //READY STATUS
                                                          //LOAD ANOTHER AD
                        if (!adPlayable)
                        {
                            // A placement that is not playable is reported as a failure so the
                            // rotator can switch networks.
                            MyAdRotator.current.OnAdEvent("vungle-interstitial-no");
                        }
                    }

                    if ((placementID == "REWARDE17466") || (placementID == "REWARDE79756"))
                    {
                        isVideoReady = adPlayable; //READY STATUS
                                                   //LOAD ANOTHER AD
                        if (!adPlayable)
                        {
                            MyAdRotator.current.OnAdEvent("vungle-video-no");
                        }
                    }
                };

                Vungle.onAdStartedEvent += delegate (string placementID)
                {

                    //callback when an advertisement is started with the specified placementID.

                    if ((placementID == "REWARDE17466") || (placementID == "REWARDE79756"))
                    {
                        MyAdRotator.current.OnRewardedVideoOpen(GetName());
                    }

                };

                Vungle.onAdFinishedEvent += delegate (string placementID, AdFinishedEventArgs args)
                {

                    //callback when an advertisement is completed.
                    if ((placementID == "REWARDE17466") || (placementID == "REWARDE79756"))
                    {
                        //CHECK IF THE USER WATCH ALL THE VIDEO
                        if (args.IsCompletedView)
                        {
                            MyAdRotator.current.OnVideoReward(3, GetName());
                        }

                        MyAdRotator.current.OnRewardedVideoClosed(GetName());
                    }
                };
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // Pause and resume are passed on only after the SDK has initialised.
            if (isReady)
            {
                if (pauseStatus)
                {
                    Vungle.onPause();
                }
                else
                {
                    Vungle.onResume();
                }
            }
        }

        public string GetName()
        {
            return "vungle";
        }

        // Enable or disable Vungle
        public void SetEnabled(bool enabled)
        {
            //CHECK IF VUNGLE IS ENABLED FOR THIS TO ADD TO THE LIST
            isEnabled = enabled;
        }

        // Init Vungle variables
        public void Init()
        {
            // Init also refuses to run while disabled, so requests made while disabled never start
            // the SDK.
            if (isInit || !isEnabled) return;

            //CHANGE INIT STATUS
            isInit = true;

            string appID = "YOUR_VUNGLE_APP_ID";


            Dictionary<string, bool> placementsIDWithCache = new Dictionary<string, bool>
            {
                { "INTERST54536", false },
                { "REWARDE17466", false }
            };
            // The placement keys are copied into an array for Vungle.init. The cache flags in the
            // dictionary are not used.
            string[] placementsID = new string[placementsIDWithCache.Keys.Count];
            placementsIDWithCache.Keys.CopyTo(placementsID, 0);

            Vungle.init(appID, placementsID);
        }

        // Create Vungle banner
        public void CreateBanner()
        {
            //VUNGLE DO NOT SUPPORT BANNER
        }

        // Destroy Vungle banner
        public void DestroyBanner()
        {
            //VUNGLE DO NOT SUPPORT BANNER
        }

        // Request a new Vungle Interstitial
        public void RequestInterstitial()
        {
            //INIT IF NOT IS READY
            if (!isInit) Init();

            //STOP IF VUNGLE ISNT INIT
            if (!isReady) return;

            //STOP IF AD IS READY
            if (IsInterstitialReady()) return;

            Vungle.loadAd("INTERST54536");

        }

        // Display a Vungle Interstitial
        public void ShowInterstitial()
        {
            if (IsInterstitialReady())
            {
                // Cleared before playing. Only a new adPlayable event can set it again.
                isInterstitialReady = false;
                Vungle.playAd("INTERST54536");
            }
        }

        // Check if a Vungle Interstitial is ready
        public bool IsInterstitialReady()
        {
            //CHECK CURRENT INIT
            if (!isReady) return false;

            //RETURN AD STATUS
            return isInterstitialReady;
        }

        // Request a new Vungle Video
        public void RequestVideo()
        {
            //INIT IF NOT IS READY
            if (!isInit) Init();

            //STOP IF VUNGLE ISNT INIT
            if (!isReady) return;

            //STOP IF AD IS READY
            if (IsVideoReady()) return;

            Vungle.loadAd("REWARDE17466");

        }

        // Check if a Vungle Video is ready
        public bool IsVideoReady()
        {
            //CHECK CURRENT INIT
            if (!isReady) return false;

            //RETURN AD STATUS
            return isVideoReady;
        }

        // Display a Vungle Video
        public void ShowVideo()
        {
            if (IsVideoReady())
            {
                isVideoReady = false;
                Vungle.playAd("REWARDE17466");
            }
        }

        //-----------CALLBACKS

        //NOT VALIDATE BANNER - VUNGLE NOT SUPPORT BANNER
        public bool IsBannerEnabled()
        {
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

        //DESTROY
        public void Destroy()
        {
            //NEW VERSION OF VUNGLEAPP DOESNT SUPPORT DESTROY METHOD
        }
    }
}
