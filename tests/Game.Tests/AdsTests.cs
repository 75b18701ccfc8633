/*
 * Drives the game's ad code through the StandIn host. Each test instance boots on its own
 * temporary folder, registers the game, loads MainMenu and runs two seconds of game time. The
 * tests then call the ad entry points and read the host's trace lines to see which calls reached
 * the ad networks or the Android bridge. The game's statics survive from one boot to the next, so
 * Dispose resets the two CytarenSdk flags that tests change before it deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.ADS.Core;
using OBTAVEL.ADS.Core.Mediation;
using StandIn;
using UnityEngine;
using Xunit;

public class AdsTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance, so no test reads another test's cached order file or prefs.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "adstests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The player's start: the ads order download gets no answer, so the shipped settings
    /// (AppLovin, then Facebook) start the ads.
    /// </summary>
    public AdsTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "cache"));
        Host.Boot(folder);
        Program.RegisterAll();
        Host.LoadScene("MainMenu");
        Host.RunSeconds(2);
    }

    public void Dispose()
    {
        // Both flags are static, so a test that blocks or refuses ads would otherwise leave them
        // set for every later test.
        CytarenSdk.IsNoAds = false;
        CytarenSdk.isShowGameAd = true;
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The game's statics outlive the host's boots, unlike a phone's process; moving the banner
    /// also drops a banner switch left waiting by an earlier test's start.
    /// </summary>
    [Fact]
    public void TheSmallBannerShowsMovesAndHides()
    {
        // Only trace lines written from here on count, since the constructor's start has already
        // logged ad calls.
        int start = Host.Trace.Count;
        ManagerGoogle.ShowSmallBanner(false);
        ManagerGoogle.RefreshSmallBanner(AdPosition.Top, null);
        // The banner manager holds a banner back until five seconds of game time have passed.
        Host.RunSeconds(3.1f);
        Assert.Contains(Host.Trace.Skip(start), line => line.EndsWith("ads AppLovin.ShowAd(center, top)"));
        Assert.Equal(new Vector2(320, 50), ManagerGoogle.GetBannerSizeInPX());

        int moved = Host.Trace.Count;
        ManagerGoogle.RefreshSmallBanner(AdPosition.Bottom, null);
        Host.RunSeconds(0.1f);
        Assert.Contains(Host.Trace.Skip(moved), line => line.EndsWith("ads AppLovin.ShowAd(center, bottom)"));

        int shown = Host.Trace.Count;
        ManagerGoogle.HideSmallBanner(true);
        Assert.Contains(Host.Trace.Skip(shown), line => line.EndsWith("ads AppLovin.HideAd()"));
        // While shown the banner reports 320 by 50 pixels. Hiding it drops the size to zero.
        Assert.Equal(Vector2.zero, ManagerGoogle.GetBannerSizeInPX());
    }

    /// <summary>
    /// The button is pressed every 5 seconds for 5 minutes.
    /// </summary>
    [Fact]
    public void TheSettingsButtonsFullScreenAdShowsAtMostOnceAMinute()
    {
        ADButtonClick button = new GameObject("Settings").AddComponent<ADButtonClick>();
        List<float> shown = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            int from = Host.Trace.Count;
            button.OnClickSettingButton();
            // A press counts as showing the full-screen ad when its trace holds the Android
            // playFullVideo call. The unscaled time is recorded so the gaps between shows can be
            // measured.
            if (Host.Trace.Skip(from).Any(line => line.Contains("android com.cytaren.sdk.CytarenSdk.playFullVideo()"))) shown.Add(Time.unscaledTime);
            Host.RunSeconds(5);
        }
        Assert.True(shown.Count >= 3);
        // Each gap must be at least 60 s and at most 65.1 s, which is one 5-second press interval
        // past the minute plus a tenth of slack.
        Assert.All(shown.Zip(shown.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 60f, 65.1f));
    }

    [Fact]
    public void ARewardedVideoRewardsOnceWatchedAndFailsWhenNoneIsLoaded()
    {
        string first = null, second = null;
        // The first call returns true but defers its callbacks, so neither has run yet.
        Assert.True(ManagerGoogle.TryShowRewardedVideoAd(() => first = "reward", () => first = "fail", true, false));
        Assert.Null(first);
        // The one loaded video is the one playing.
        Assert.False(ManagerGoogle.TryShowRewardedVideoAd(() => second = "reward", () => second = "fail", true, false));
        Assert.Equal("fail", second);

        // A tenth of a second of game time lets the playing video finish and call back with the
        // reward.
        Host.RunSeconds(0.1f);
        Assert.Equal("reward", first);
        Assert.Contains(Host.Trace, line => line.EndsWith("REWARDAPPROVEDINFO|"));
    }

    [Fact]
    public void NoAdsBlocksEveryAdOfTheHub()
    {
        bool rewarded = false;
        CytarenSdk.PlayVideo(() => rewarded = true);
        Assert.True(rewarded);

        CytarenSdk.IsNoAds = true;
        rewarded = false;
        int start = Host.Trace.Count;
        CytarenSdk.PlayVideo(() => rewarded = true);
        CytarenSdk.PlayFullVideoTime();
        // The interstitial is tried twice, 61 seconds apart, so a once-a-minute limit cannot be
        // what keeps it off the trace.
        CytarenSdk.Instance.ShowInterstitial();
        Host.RunSeconds(61);
        CytarenSdk.Instance.ShowInterstitial();
        Assert.False(rewarded);
        // Any call through the Android bridge would appear as a trace line containing " android ".
        Assert.DoesNotContain(Host.Trace.Skip(start), line => line.Contains(" android "));
    }

    [Fact]
    public void AnAdCallQuitsWhenTheServiceRefusesTheGameItsAds()
    {
        CytarenSdk.isShowGameAd = false;
        bool rewarded = false;
        CytarenSdk.PlayVideo(() => rewarded = true);
        // The refusal ends the run before any reward is given.
        Assert.True(Host.Quit);
        Assert.False(rewarded);
    }

    [Fact]
    public void AProviderThatHasNotStartedInTwentySecondsTimesOut()
    {
        // A Facebook provider started on its own, outside any mediation order, so only its start
        // timer decides its state.
        ProviderStatus facebook = new ProviderStatus(FacebookProvider.Create(), new MediationInfo("Facebook"));
        facebook.Init();
        // At 19.9 s it is still Loading. After 0.2 s more, past 20 s, it is Timeout.
        Host.RunSeconds(19.9f);
        Assert.Equal(AdStatus.Loading, facebook.state);
        Host.RunSeconds(0.2f);
        Assert.Equal(AdStatus.Timeout, facebook.state);
    }

    [Fact]
    public void ACachedOrderUnderAnHourOldIsTakenWithTheHouseEntryLast()
    {
        // The same two-network list serves all three ad types, and the house entry is not in the
        // file.
        string entries = "[{\"net\":\"AppLovin\",\"label\":\"\",\"settings\":\"demo\"},{\"net\":\"Facebook\",\"label\":\"\",\"settings\":\"demo\"}]";
        File.WriteAllText(Path.Combine(Application.temporaryCachePath, "AdsRemoteOrder"),
            "{\"Banner\":" + entries + ",\"Interstitial\":" + entries + ",\"Rewarded\":" + entries + "}");
        // Stamping the current time makes the cached order count as under an hour old, so Load
        // takes it instead of the download.
        Utils.SetCurrentTimeToPref("adsremotelasttime");
        AdsSettingsData loaded = null;
        AdsSettings.Load(settings => loaded = settings);
        // Banner holds indexes into providers. Mapped to identifiers, they give the file's two
        // networks followed by OBTAVELTargetLow.
        Assert.Equal(new[] { "AppLovin", "Facebook", "OBTAVELTargetLow" }, loaded.Banner.Select(i => loaded.providers[i].identifier));
    }

    /// <summary>
    /// The ads reload on a cached order that names no banners, after a start that made them: the
    /// banners go on as they were. The settings' banners are put back, as the statics outlive the test.
    /// </summary>
    [Fact]
    public void AnOrderWithoutBannersReloadsTheAdsAndKeepsTheBanners()
    {
        int[] banners = AdsSettings.settings.Banner;
        File.WriteAllText(Path.Combine(Application.temporaryCachePath, "AdsRemoteOrder"),
            "{\"providers\":[{\"net\":\"AppLovin\",\"label\":\"\",\"settings\":\"demo\"},{\"net\":\"Facebook\",\"label\":\"\",\"settings\":\"demo\"}," +
            "{\"net\":\"OBTAVELTarget\",\"label\":\"Low\",\"settings\":\"\"}],\"Interstitial\":[0,1,2],\"Rewarded\":[0,1,2]}");
        Utils.SetCurrentTimeToPref("adsremotelasttime");
        // This order has a providers list and index lists for Interstitial and Rewarded, but no
        // Banner key.
        AdsInterop.manager.InitAds(true, true, true, true);
        AdsSettings.settings.Banner = banners;
        Assert.Equal(2, AdsInterop.manager.GetStatus(AdType.Banner).Length);
    }

    [Fact]
    public void AnOrderWithNoListsKeepsOnlyTheHouseEntry()
    {
        AdsSettingsData order = ScriptableObject.CreateInstance<AdsSettingsData>();
        // Overwrite accepts all three lists even when they are empty.
        Assert.True(order.Overwrite("{\"Banner\":[],\"Interstitial\":[],\"Rewarded\":[]}"));
        Assert.Equal(new[] { "OBTAVELTargetLow" }, order.providers.Select(p => p.identifier));
        Assert.Empty(order.Banner);
    }

    [Fact]
    public void TheAdsStartWithoutConsentToPersonalizedAds()
    {
        Assert.False(AdsSettings.settings.userConsent);
    }
}
