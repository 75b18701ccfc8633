using System;
using System.IO;
using System.Linq;
using OBTAVEL;
using StandIn;
using UnityEngine;
using Xunit;

public class AdsTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "adstests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The phone is offline, so the ads order comes from the cache of the last download, which
    /// here names AppLovin's default zone for every ad type.
    /// </summary>
    public AdsTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "cache"));
        File.WriteAllText(Path.Combine(folder, "cache", "AdsRemoteOrder"),
            "{\"providers\":[{\"net\":\"AppLovin\",\"label\":\"\",\"settings\":\"demo\"}],\"Banner\":[0],\"Interstitial\":[0],\"Rewarded\":[0]}");
        Host.Boot(folder);
        Utils.SetCurrentTimeToPref("adsremotelasttime");
        Program.RegisterAll();
        Host.LoadScene("MainMenu");
        Host.RunSeconds(2);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SmallBannerShowsOnceLoadedAndHidesAtOnce()
    {
        int start = Host.Trace.Count;
        ManagerGoogle.ShowSmallBanner(false);
        // The banner manager holds a banner back until five seconds of game time have passed.
        Host.RunSeconds(3.1f);
        Assert.Contains(Host.Trace.Skip(start), line => line.EndsWith("ads AppLovin.ShowAd(center, bottom)"));
        Assert.Equal(new Vector2(320, 50), ManagerGoogle.GetBannerSizeInPX());

        int shown = Host.Trace.Count;
        ManagerGoogle.HideSmallBanner(true);
        Assert.Contains(Host.Trace.Skip(shown), line => line.EndsWith("ads AppLovin.HideAd()"));
        Assert.Equal(Vector2.zero, ManagerGoogle.GetBannerSizeInPX());
    }
}
