using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

namespace Elreno.Adrotator
{
    /// <summary>
    /// Adapter for Unity Ads. It has no load callbacks, so readiness comes from polling, and a
    /// request fails through a 10 second timeout.
    /// </summary>
    class UnityAds : MonoBehaviour, INetwork
    {
        //VARIABLES
        public bool isEnabled = true; //ENABLED FOR THIS APP?

        private bool isInit = false; //UNITY ADS IS READY?
        private string gameId = string.Empty;
        private string interstitialZoneId = string.Empty;
        private string videoZoneId = string.Empty;

        private bool isInterstitialReady = false;
        private bool isVideoReady = false;

        public static UnityAds current = null;//STATIC UNITY ADS INSTANCE

        // Use this for initialization
        void Awake()
        {
            //UNITY ADS CURRENT - TO USE FROM ANOTHER FILES
            if (current == null)
            {
                current = this;
                gameId = "YOUR_UNITY_ADS_GAME_ID"; //Unity Ads App Key
                // Zone ids passed to Advertisement.Show. They are set only on the instance that
                // becomes current.
                interstitialZoneId = "video"; //Unity Ads Interstitial Zone ID
                videoZoneId = "rewardedVideo"; //Unity Ads Video Zone ID
            }
        }

        public string GetName()
        {
            return "unity";
        }

        // Enable or disable Unity Ads
        public void SetEnabled(bool enabled)
        {
            //CHECK IF UNITY IS ENABLED FOR THIS TO ADD TO THE LIST
            isEnabled = enabled;

            // Init is skipped when AdMob mediation is used. The Request and Show methods still
            // call Init if it has not run.
            if (!MyAdRotator.current.UseAdmobMediation) Init();
        }

        // Init Unity Ads variables
        public void Init()
        {
            //STOP IF ALREADY IS INITIALIZED OR IS DISABLED
            if (isInit || !isEnabled) return;

            if (MyAdRotator.current.TestMode)
            {
                //RUN TEST MODE ON UNITY ADS
                Advertisement.Initialize(gameId, true);
            }
            else
            {
                //RUN UNITY ADS API
                Advertisement.Initialize(gameId);
            }

            //CHECK UNITY ADS STATUS EVERY 2 SECONDS
            StartCoroutine(CheckAdStatus());

            //CHANGE INIT STATUS
            isInit = true;
        }

        // Coroutine to check if Unity Ads is ready
        IEnumerator CheckAdStatus()
        {
            while (true)
            {
                if (isInit)
                {

                    //IF INTERSTITIAL AND VIDEO ARE READY STOP
                    if (!isVideoReady && !isInterstitialReady)
                    {
                        // One SDK-wide IsReady value sets both flags. Showing either ad clears
                        // both, and polling starts again only when both are false.
                        isVideoReady = isInterstitialReady = Advertisement.IsReady();
                    }
                }
                else
                {
                    //UNITY ADS IS NOT INIT, SET VARIABLES TO FALSE
                    isInterstitialReady = isVideoReady = false;
                }

                // The coroutine never ends. It belongs to this MonoBehaviour and stops only when
                // the object is disabled or destroyed.
                yield return new WaitForSeconds(2);
            }
        }

        // Create Unity Ads banner
        public void CreateBanner()
        {
            //UNITY ADS NOT SUPPORT BANNER ADS
        }

        // Destroy Unity Ads banner
        public void DestroyBanner()
        {
            //UNITY ADS NOT SUPPORT BANNER ADS
        }

        // Request a new Unity Ads Interstitial
        public void RequestInterstitial()
        {
            //INIT IF NOT IS READY
            if (!isInit) Init();

            if (IsInterstitialReady()) return;

            // Each call starts its own timeout. Repeated requests within 10 seconds can each
            // report a failure.
            StartCoroutine(_CheckRequestInterstitial());
        }

        //CHEK IF A INTERSTITIAL WAS LOADED - CALLBACK CHECK LOST
        IEnumerator _CheckRequestInterstitial()
        {
            //WAIT 10 SECONDS
            yield return new WaitForSeconds(10);

            // Checked once after 10 seconds. For example, if polling first sees readiness at 12
            // seconds, a failure has already been reported.
            if (!IsInterstitialReady()) //CHECK INTERSTITIAL
            {
                MyAdRotator.current.OnAdEvent("unity-interstitial-no"); //LOAD AN OTHER AD
            }

            yield return null;
        }

        // Display an Unity Ads Interstitial
        public void ShowInterstitial()
        {
            if (IsInterstitialReady())
            {
                // Both flags are cleared because they share one readiness value.
                isInterstitialReady = isVideoReady = false;

                Advertisement.Show(interstitialZoneId);
            }
        }

        // Check if a Unity Ads Interstitial is ready
        public bool IsInterstitialReady()
        {
            //CHECK INIT STATUS
            if (!isInit) return false;

            //RETURN AD READY
            return isInterstitialReady;
        }

        // Request a new Unity Ads video
        public void RequestVideo()
        {
            //INIT IF NOT IS READY
            if (!isInit) Init();

            if (IsVideoReady()) return;

            StartCoroutine(_CheckRequestVideo());
        }

        //CHEK IF A VIDEO WAS LOADED - CALLBACK CHECK LOST
        IEnumerator _CheckRequestVideo()
        {
            //WAIT 10 SECONDS
            yield return new WaitForSeconds(10);

            if (!IsVideoReady()) //CHECK VIDEO
            {
                MyAdRotator.current.OnAdEvent("unity-video-no"); //LOAD AN OTHER AD
            }

            yield return null;
        }

        // Check if a Unity Ads video is ready
        public bool IsVideoReady()
        {
            //CHECK INIT STATUS
            if (!isInit) return false; 

            //RETURN AD STATUS
            return isVideoReady;
        }

        // Display a Unity Ads Video
        public void ShowVideo()
        {
            //RUN INITIALIZE IF NOT EXIST
            if (!isInit) Init(); 

            if (IsVideoReady())
            {
                // Clears both flags before showing, for the same shared readiness reason.
                isInterstitialReady = isVideoReady = false;

                //CALLBACK OPEN VIDEO EVENT
                MyAdRotator.current.OnRewardedVideoOpen(GetName()); 

                //SET CALLBACK EVENT TO GET VIDEO STATUS
                Advertisement.Show(
                    videoZoneId, new ShowOptions
                    {
                        resultCallback = delegate (ShowResult result)
                        {
                            //CHECK IF VIDEO WAS WATCHED FROM START TO END
                            if (result.ToString() == "Finished")
                            {
                                MyAdRotator.current.OnVideoReward(3, GetName());
                            }

                            MyAdRotator.current.OnRewardedVideoClosed(GetName());
                        }
                    }
                );
            }
        }

        //-----------CALLBACKS

        //NOT VALIDATE BANNER - UNITY ADS NOT SUPPORT BANNER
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
            //NEW VERSION OF UNITYADS DOES NOT SUPPORT DESTROY METHOD
        }
    }
}
