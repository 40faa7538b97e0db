// Part of the stand-ins, not of any SDK: clears the ad SDK stand-ins' static state when the host starts
// a new scene.
namespace UnityEngine
{
    static class StandIns
    {
        internal static void Reset()
        {
            GoogleMobileAds.Api.MobileAds.Reset();
            AudienceNetwork.AdSettings.Reset();
            ChartboostSDK.Chartboost.Reset();
            Advertisements.Advertisement.Reset();
            Vungle.Reset();
        }
    }
}
