/*
 * Wraps another Android ad provider's native calls through CytarenSdk. Native calls need Android,
 * ads not disabled and SDK type MGC, and the ad paths quit the app when isShowGameAd is false.
 * Interstitials are not throttled; only PlayFullVideoTime limits full videos, to one per 30
 * seconds of unscaled time.
 */
using UnityEngine;

public class MengGongChang
{
    /// <summary>
    /// Starting at 0 means PlayFullVideoTime cannot play until more than 30 seconds of unscaled
    /// time have passed.
    /// </summary>
    private static float last_fullVideo_time = 0f;

    private static int fullScreenLimitTime
    {
        get
        {
            int limit_time = 30;
            return limit_time;
        }
    }

    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(MGC)");
        CytarenSdk.SimAdsStatus("Interstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
        {
            return;
        }
        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }

    public static void ShowInterstitial()
    {
        ShowInter();
    }

    public static void PlayFullVideo()
    {
        CytarenSdk.LogD("PlayFullVideo(MGC)");
        CytarenSdk.SimAdsStatus("FullVideo");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
        {
            return;
        }
        CytarenSdk.UnityJo.CallStatic("playFullVideo");
    }

    public static void PlayFullVideoTime()
    {
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.MGC || CytarenSdk.Instance.TEST_MGC)
        {
            // The stamp updates before PlayFullVideo runs its own checks, so a blocked call still
            // starts the 30-second wait. PlayFullVideo also reports the log and the FullVideo
            // status a second time.
            if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
            {
                CytarenSdk.LogD("PlayFullVideoTime(MGC)");
                CytarenSdk.SimAdsStatus("FullVideo");
                last_fullVideo_time = Time.unscaledTime;
                PlayFullVideo();
            }
        }
    }

    private static void PlayRewardVideo()
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
        {
            return;
        }
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        CytarenSdk.UnityJo.CallStatic("playVideo");
    }

    public static void PlayVideo(System.Action _delegateEvent)
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
        {
            return;
        }
        // The callback is stored only after the guards pass, so on other platforms or SDK types it
        // is never set.
        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();
    }
}
