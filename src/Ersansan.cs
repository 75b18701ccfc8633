/*
 * Wraps one Android ad provider's native calls and rate-limits them with Time.unscaledTime stamps
 * kept in static fields. Every native call first requires Android, ads not disabled and
 * CytarenSdk's current SDK type ERSANSAN. Several paths quit the app when CytarenSdk.isShowGameAd
 * is false. Reward videos store the caller's callback in CytarenSdk.videoComplete before the
 * native call.
 */
using UnityEngine;

public class Ersansan
{
    private static float last_reward_video_time = 0f;

    /// <summary>
    /// Starting at -60 lets the first interstitial pass as soon as unscaledTime exceeds 0 under a
    /// 60-second limit.
    /// </summary>
    private static float last_interstitial_time = -60f;
    public static bool requireThreeMinutes = false;
    private static float last_fullVideo_time = 0f;
    private static float last_inter_fullVideo_time = 0f;

    public static bool IsPingCeZhong { get { return CytarenSdk.serviceAdStatus == 3; } }
    public static bool IsPingCeOver { get { return CytarenSdk.serviceAdStatus == 4; } }

    /// <summary>
    /// Copies the string from the native getServiceId into CytarenSdk.serviceId; on other platforms
    /// or SDK types the field keeps its value.
    /// </summary>
    public static void getServiceId()
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
        {
            return;
        }
        CytarenSdk.serviceId = CytarenSdk.UnityJo.CallStatic<string>("getServiceId");
    }

    private static void PlayFullVideo()
    {
        CytarenSdk.LogD("PlayFullVideo(233)");
        CytarenSdk.SimAdsStatus("FullVideo");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
        {
            return;
        }
        CytarenSdk.UnityJo.CallStatic("playFullVideo");
    }

    private static void PlayRewardVideo()
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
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
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
        {
            return;
        }
        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();
    }

    /// <summary>
    /// Allows one reward video per 180 seconds, and a stored 0 means none has played yet. The stamp
    /// is set before the platform check, so a call that shows nothing still starts the wait.
    /// videoComplete is cleared, so no reward callback runs.
    /// </summary>
    public static void PlayVideoTime()
    {
        if (Time.unscaledTime - last_reward_video_time < 180 && last_reward_video_time != 0)
        {
            return;
        }
        last_reward_video_time = Time.unscaledTime;
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
        {
            return;
        }
        CytarenSdk.videoComplete = null;
        PlayRewardVideo();
    }

    private static int interLimitTime
    {
        get
        {
            int limit_time = 60;
            if (IsPingCeOver)
            {
                limit_time = 60;
            }
            if (IsPingCeZhong)
            {
                limit_time = 10;
            }
            return limit_time;
        }
    }
    /// <summary>
    /// Returns 10 seconds under status 3, 90 under status 4 and 60 otherwise; interLimitTime
    /// differs only by staying 60 under status 4.
    /// </summary>
    private static int fullScreenLimitTime
    {
        get
        {
            int limit_time = 60;
            if (IsPingCeOver)
            {
                limit_time = 90;
            }
            if (IsPingCeZhong)
            {
                limit_time = 10;
            }
            return limit_time;
        }
    }

    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(233)");
        CytarenSdk.SimAdsStatus("Interstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
        {
            return;
        }
        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }

    /// <summary>
    /// Prefers a full-screen video once its wait has expired, and otherwise shows an interstitial
    /// under its own wait. With neither status set: at t=30, 30-0 is not over 60 but 30-(-60)=90
    /// is, so an interstitial shows; at t=100 the full video plays.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            PlayFullVideo();
            last_fullVideo_time = Time.unscaledTime;
        }
        else
        {
            if (Time.unscaledTime - last_interstitial_time > interLimitTime)
            {
                ShowInter();
                last_interstitial_time = Time.unscaledTime;
            }
        }
    }

    public static void PlayFullVideoTime()
    {
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN || CytarenSdk.Instance.TEST_ERSANSAN)
        {
            if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
            {
                CytarenSdk.LogD("PlayFullVideoTime(233)");
                CytarenSdk.SimAdsStatus("FullVideo");
                // The wait restarts before the quit and platform checks, so a blocked call still
                // uses up the window.
                last_fullVideo_time = Time.unscaledTime;
                if (!CytarenSdk.isShowGameAd)
                {
                    Application.Quit();
                    return;
                }

                if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
                {
                    return;
                }

                CytarenSdk.UnityJo.CallStatic("playFullVideo");
            }
        }

    }

    /// <summary>
    /// Requires requireThreeMinutes and status 4, then allows one full video per 180 seconds. It
    /// keeps its own stamp, apart from the one ShowInterstitial uses, so the first play needs
    /// unscaledTime of at least 180.
    /// </summary>
    public static void CheckShowInterSanfenZhong()
    {
        if (!requireThreeMinutes)
        {
            return;
        }
        if (!IsPingCeOver)
        {
            return;
        }
        var limit_time = 180;
        if (Time.unscaledTime - last_inter_fullVideo_time < limit_time)
        {
            return;
        }
        last_inter_fullVideo_time = Time.unscaledTime;
        PlayFullVideo();
    }
}
