namespace Elreno.Adrotator
{
    /// <summary>
    /// What every ad network adapter offers the rotator. Load results come back through
    /// MyAdRotator.current.OnAdEvent and the video callbacks.
    /// </summary>
    public interface INetwork
    {
        string GetName();
        void SetEnabled(bool enabled);
        void Init();
        void CreateBanner();
        void DestroyBanner();
        void RequestInterstitial();
        void ShowInterstitial();
        bool IsInterstitialReady();
        void RequestVideo();
        bool IsVideoReady();
        void ShowVideo();
        bool IsBannerEnabled();
        bool IsInterstitialEnabled();
        bool IsVideoEnabled();
        void Destroy();
    }
}
