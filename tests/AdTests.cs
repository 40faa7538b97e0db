/*
 * Checks the ad rotator through a GameScene's text commands and its Ads object. Each test switches
 * chosen networks to no fill, advances frames with Engine so networks can initialise and load,
 * then uses Output.Of to capture which network printed a banner, interstitial or video line. The
 * expected answering network is found by position in Networks.
 */
using Elreno.Adrotator;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// The order the tests expect networks to be tried in: with the first n at no fill, the
    /// theories expect Networks[n] to answer, e.g. n = 2 expects "chartboost".
    /// </summary>
    static readonly string[] Networks = { "admob", "facebook", "chartboost", "unity", "vungle" };

    readonly GameScene scene = new GameScene();

    /// <summary>
    /// The first networks are at no fill from the start; the rest of the ads are run through frames,
    /// long enough for Unity Ads' 10 s timeout.
    /// </summary>
    void StartWithNoFill(int networks)
    {
        for (int i = 0; i < networks; i++)
        {
            scene.Command($"nofill {Networks[i]} on");
        }
        // 11 * 60 = 660 frames, eleven seconds at 60 frames each.
        Engine.RunFrames(11 * 60);
    }

    [Fact]
    public void BannerIsShownThroughAdmobOrFacebookAtItsAlign()
    {
        Engine.RunFrame();
        // With nothing at no fill, admob answers and the default align is Bottom.
        Assert.Contains("admob: banner shown at Bottom", Output.Of(() => scene.Command("ad banner")));
        Assert.Equal("admob", scene.Ads.BannerNetwork);

        GameScene native = new GameScene();
        // Set before the first frame of this scene runs.
        native.Ads.EnableAdmobNativeBanners = true;
        Engine.RunFrame();
        Assert.Contains("admob: native banner shown", Output.Of(() => native.Command("ad banner")));

        GameScene top = new GameScene();
        top.Ads.BannerAlign = Align.TOP;
        // With admob at no fill, facebook supplies the banner at the top align.
        top.Command("nofill admob on");
        Engine.RunFrame();
        Assert.Contains("facebook: banner shown", Output.Of(() => top.Command("ad banner")));
        Assert.Equal("facebook", top.Ads.BannerNetwork);

        // Facebook's banner is removed when admob's takes its place, even after facebook was disabled.
        FacebookAds.current.SetEnabled(false);
        top.Command("nofill admob off");
        Assert.Contains("facebook: banner removed", Output.Of(() => top.Command("ad banner")));
    }

    [Fact]
    public void BannerIsReloadedEveryRefreshInterval()
    {
        Engine.RunFrame();
        scene.Command("ad banner");
        scene.Command("nofill admob on");
        // 29 * 60 frames stay just short of the refresh, so admob's banner is still up despite its
        // no fill; the next 60 frames cross the interval and the reload falls through to facebook.
        Engine.RunFrames(29 * 60);
        Assert.Equal("admob", scene.Ads.BannerNetwork);
        Engine.RunFrames(60);
        Assert.Equal("facebook", scene.Ads.BannerNetwork);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void InterstitialComesFromTheFirstNetworkThatFills(int noFill)
    {
        StartWithNoFill(noFill);
        // Equal rather than Contains: the command must print only this one line, so no earlier
        // network shows anything.
        Assert.Equal($"{Networks[noFill]}: interstitial shown\n", Output.Of(() => scene.Command("ad interstitial")));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void RewardedVideoIsWatchedAndRewardsTheCaller(int noFill)
    {
        StartWithNoFill(noFill);
        int reward = 0;
        Assert.Equal($"{Networks[noFill]}: video shown\n", Output.Of(() => scene.Ads.ShowVideo(amount => reward += amount)));
        // The callback receives 3 per completed video, and rewards add up: 3 here, 6 after the
        // second video.
        Assert.Equal(3, reward);

        // Closing it asked for the next video.
        Engine.RunFrames(11 * 60);
        Assert.Contains("video shown", Output.Of(() => scene.Ads.ShowVideo(amount => reward += amount)));
        Assert.Equal(6, reward);
    }

    [Fact]
    public void VungleLoadsBothAdsOnInitAndPassesPauseAndResumeOnceReady()
    {
        Engine.RunFrame();
        // After one frame with admob filling, pausing prints nothing; in the second scene, where
        // vungle is the first network that fills, pause and resume are passed on.
        Assert.Equal("", Output.Of(() => scene.Command("pause on")));
        VungleAds.current.RequestInterstitial();
        Assert.True(VungleAds.current.IsVideoReady());

        GameScene vungle = new GameScene();
        for (int i = 0; i < 4; i++)
        {
            vungle.Command($"nofill {Networks[i]} on");
        }
        Engine.RunFrames(11 * 60);
        Assert.Equal("vungle: paused\n", Output.Of(() => vungle.Command("pause on")));
        Assert.Equal("vungle: resumed\n", Output.Of(() => vungle.Command("pause off")));
    }

    [Fact]
    public void DisabledNetworksAreSkippedAndAllAtNoFillEndsQuietly()
    {
        Admob.current.isEnabled = false;
        UnityAds.current.isEnabled = false;
        Engine.RunFrame();
        Assert.Contains("facebook: banner shown", Output.Of(() => scene.Command("ad banner")));
        Assert.Equal("facebook: interstitial shown\n", Output.Of(() => scene.Command("ad interstitial")));
        Engine.RunFrames(3 * 60);
        // Admob and Unity Ads are disabled, so facebook answers both the banner and the
        // interstitial.
        Assert.False(UnityAds.current.IsInterstitialReady()); // never initialised, so never polled

        GameScene none = new GameScene();
        foreach (string network in Networks)
        {
            none.Command($"nofill {network} on");
        }
        Engine.RunFrames(11 * 60);
        // With all five at no fill, neither request nor eleven more seconds of frames print
        // anything.
        Assert.Equal("", Output.Of(() =>
        {
            none.Command("ad interstitial");
            none.Ads.ShowVideo(amount => { });
            Engine.RunFrames(11 * 60);
        }));
        none.Command("ad banner");
        // No network took the banner, so BannerNetwork stays null.
        Assert.Null(none.Ads.BannerNetwork);
    }
}
