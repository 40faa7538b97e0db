using System.Collections.Generic;
using UnityEngine;

namespace Elreno.Adrotator
{
    /// <summary>
    /// Rotates banners, interstitials and videos over the ad networks in the scene, always in the
    /// order Admob, Facebook, Chartboost, Unity Ads, Vungle. Each kind of ad is requested from the
    /// first network enabled for it; a load failure moves that kind to the next enabled network,
    /// once round the networks and no further.
    /// </summary>
    public class MyAdRotator : MonoBehaviour
    {
        //SETTINGS
        public bool TestMode;
        public bool EnableAdmobNativeBanners;
        public Align BannerAlign = Align.BOTTOM;
        public float RefreshInterval; //SECONDS BETWEEN BANNERS, 0 FOR NO REFRESH
        public bool UseAdmobMediation;

        //AD KINDS
        private const int BANNER = 0, INTERSTITIAL = 1, VIDEO = 2;

        /// <summary>
        /// For each kind, the network it was last requested from in the current round, or null when
        /// every network failed. Failures from any other network are ignored, since they can come
        /// late (the Unity Ads timeout).
        /// </summary>
        private readonly INetwork[] requestedAt = new INetwork[3];

        private INetwork bannerShown;
        private bool bannerWanted = false;
        private float bannerTime;

        /// <summary>
        /// Kept from ShowVideo until the video closes: the reward reaches it in between.
        /// </summary>
        private System.Action<int> onReward;

        //STATIC INSTANCE
        public static MyAdRotator current = null;

        //NAME OF THE NETWORK WHOSE BANNER IS SHOWN, NULL IF NONE
        public string BannerNetwork
        {
            get { return bannerShown == null ? null : bannerShown.GetName(); }
        }

        void Awake()
        {
            //ADROTATOR CURRENT - TO USE FROM ANOTHER FILES
            if (current == null) { current = this; }
        }

        void Start()
        {
            // Each adapter keeps its own inspector setting.
            if (Admob.current) Admob.current.SetEnabled(Admob.current.isEnabled);
            if (FacebookAds.current) FacebookAds.current.SetEnabled(FacebookAds.current.isEnabled);
            if (ChartboostAds.current) ChartboostAds.current.SetEnabled(ChartboostAds.current.isEnabled);
            if (UnityAds.current) UnityAds.current.SetEnabled(UnityAds.current.isEnabled);
            if (VungleAds.current) VungleAds.current.SetEnabled(VungleAds.current.isEnabled);

            RequestAfter(INTERSTITIAL, null);
            RequestAfter(VIDEO, null);
        }

        void Update()
        {
            //REFRESH BANNER
            if (bannerWanted && RefreshInterval > 0 && Time.time - bannerTime >= RefreshInterval)
            {
                ShowBanner();
            }
        }

        //THE NETWORKS IN THE SCENE, IN ROTATION ORDER
        private List<INetwork> Networks()
        {
            List<INetwork> networks = new List<INetwork>();
            if (Admob.current) networks.Add(Admob.current);
            if (FacebookAds.current) networks.Add(FacebookAds.current);
            if (ChartboostAds.current) networks.Add(ChartboostAds.current);
            if (UnityAds.current) networks.Add(UnityAds.current);
            if (VungleAds.current) networks.Add(VungleAds.current);
            return networks;
        }

        private bool IsEnabled(INetwork network, int kind)
        {
            if (kind == BANNER) return network.IsBannerEnabled();
            if (kind == INTERSTITIAL) return network.IsInterstitialEnabled();
            return network.IsVideoEnabled();
        }

        /// <summary>
        /// Requests the kind of ad from the first network after the given one (from the first
        /// network when null) that is enabled for it. The network is recorded before the request,
        /// because a failure can be reported before the request returns.
        /// </summary>
        private void RequestAfter(int kind, INetwork after)
        {
            List<INetwork> networks = Networks();
            INetwork next = null;
            for (int i = networks.IndexOf(after) + 1; i < networks.Count && next == null; i++)
            {
                if (IsEnabled(networks[i], kind)) next = networks[i];
            }

            requestedAt[kind] = next;
            if (next == null) return; //NO NETWORK LEFT

            if (kind == BANNER) next.CreateBanner();
            else if (kind == INTERSTITIAL) next.RequestInterstitial();
            else next.RequestVideo();
        }

        //EVENTS FROM THE NETWORKS: NAME-yes, NAME-no, NAME-interstitial-no, NAME-video-no
        public void OnAdEvent(string adEvent)
        {
            int dash = adEvent.IndexOf('-');
            string network = adEvent.Substring(0, dash);
            string result = adEvent.Substring(dash + 1);

            int kind = result == "interstitial-no" ? INTERSTITIAL : result == "video-no" ? VIDEO : BANNER;
            INetwork at = requestedAt[kind];
            if (at == null || at.GetName() != network) return; //NOT FROM THE CURRENT NETWORK

            if (result == "yes")
            {
                // A banner from another network takes the place of the one shown.
                if (bannerShown != null && bannerShown != at) bannerShown.DestroyBanner();
                bannerShown = at;
                return;
            }

            // A network that failed to load a banner has none to show.
            if (kind == BANNER && bannerShown == at) bannerShown = null;

            RequestAfter(kind, at);
        }

        // Show a banner, and again every RefreshInterval seconds
        public void ShowBanner()
        {
            bannerWanted = true;
            bannerTime = Time.time;
            RequestAfter(BANNER, null);
        }

        // Show an interstitial from the first network that has one, then request the next
        public void ShowInterstitial()
        {
            foreach (INetwork network in Networks())
            {
                if (network.IsInterstitialEnabled() && network.IsInterstitialReady())
                {
                    network.ShowInterstitial();
                    break;
                }
            }

            RequestAfter(INTERSTITIAL, null);
        }

        // Show a video from the first network that has one; onReward gets the reward amount
        public void ShowVideo(System.Action<int> onReward)
        {
            foreach (INetwork network in Networks())
            {
                if (network.IsVideoEnabled() && network.IsVideoReady())
                {
                    // The next video is requested when this one closes.
                    this.onReward = onReward;
                    network.ShowVideo();
                    return;
                }
            }

            RequestAfter(VIDEO, null);
        }

        //CALLBACK - VIDEO OPENED
        public void OnRewardedVideoOpen(string network)
        {
            // Nothing to do: the reward and the next request come with the later callbacks.
        }

        //CALLBACK - VIDEO REWARD
        public void OnVideoReward(int amount, string network)
        {
            if (onReward != null) onReward(amount);
        }

        //CALLBACK - VIDEO CLOSED
        public void OnRewardedVideoClosed(string network)
        {
            onReward = null;
            RequestAfter(VIDEO, null);
        }
    }
}
