/*
 * Wraps a third Android ad provider's native calls with waits in unscaled seconds that depend on
 * CytarenSdk.serviceAdStatus. Statuses 1 and 3 use the long default waits and status 4 uses the
 * short ones. Native calls need Android, ads not disabled and the MOMOYU SDK type, and the ad
 * paths quit the app when isShowGameAd is false. Banners are limited by the time since the last
 * close, which must be reported through UpdateLastClosedBannerTime.
 */
using UnityEngine;

public class Momoyu
{ 
    /// <summary>
    /// Each stamp starts one default wait in the past, so the first request passes as soon as any
    /// unscaled time has elapsed.
    /// </summary>
    private static float last_interstitial_time = -300f;
    public static float last_closed_banner_time = -180f;
    private static float last_fullVideo_time = -180f;
    public static bool IsNormal { get { return CytarenSdk.serviceAdStatus == 1 || CytarenSdk.serviceAdStatus == 3; } }
    public static bool IsFrequant { get { return CytarenSdk.serviceAdStatus == 4; } }

    public static void getServiceId()
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
        {
            return;
        }
        CytarenSdk.serviceId = CytarenSdk.UnityJo.CallStatic<string>("getServiceId");
    }


    /// <summary>
    /// Throttles itself to 180 seconds normally and 30 under status 4. The stamp is set before the
    /// quit and platform checks, so a blocked call still starts the wait.
    /// </summary>
    public static void PlayFullVideo()
    {
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            last_fullVideo_time = Time.unscaledTime;
            CytarenSdk.LogD("PlayFullVideo(Momoyu)");
            CytarenSdk.SimAdsStatus("FullVideo");
            if (!CytarenSdk.isShowGameAd)
            {
                Application.Quit();
                return;
            }
            if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            {
                return;
            }
            CytarenSdk.UnityJo.CallStatic("playFullVideo");
        }
    }

    private static void PlayRewardVideo()
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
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
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
        {
            return;
        }
        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();
    }

    private static int interLimitTime
    {
        get
        {
            int limit_time = 300;
            if (IsNormal)
            {
                limit_time = 300;
            }
            if (IsFrequant)
            {
                limit_time = 60;
            }
            return limit_time;
        }
    }

    private static int fullScreenLimitTime
    {
        get
        {
            int limit_time = 180;
            if (IsNormal)
            {
                limit_time = 180;
            }
            if (IsFrequant)
            {
                limit_time = 30;
            }
            return limit_time;
        }
    }


    private static int bannerLimitTime
    {
        get
        {
            int limit_time = 180;
            if (IsNormal)
            {
                limit_time = 180;
            }
            if (IsFrequant)
            {
                limit_time = 30;
            }
            return limit_time;
        }
    }

    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(Momoyu)");
        CytarenSdk.SimAdsStatus("Interstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
        {
            return;
        }
        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }

    public static void ShowInterstitial()
    {
        // Under status 4, an interstitial at 100 s and a request at 150 s give 50, which is not
        // above 60, so nothing shows.
        if (Time.unscaledTime - last_interstitial_time > interLimitTime)
        {
            // Range(0,100) yields 0 to 99, so 0–49 picks the classic interstitial and 50–99 the
            // new one, an even split.
            var rand_num = UnityEngine.Random.Range(0, 100);
            if(rand_num < 50)
            {
                ShowInter();
            }
            else
            {
                ShowNewInterstitial();
            }
            // The stamp is set even if the chosen call returned early.
            last_interstitial_time = Time.unscaledTime;
        }
    }
    public static void ShowNewInterstitial()
    {
        CytarenSdk.LogD("NewInterstitial(Momoyu)");
        CytarenSdk.SimAdsStatus("NewInterstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
        {
            return;
        }
        CytarenSdk.UnityJo.CallStatic("showNewInterstitialAd");
    }

    /// <summary>
    /// Shows a banner at the given offset once the banner wait since the last recorded close has
    /// passed. Showing does not update the stamp, so repeated calls inside an open window all reach
    /// the native side.
    /// </summary>
    public static void ShowBanner(int offset)
    {
        if (Time.unscaledTime - last_closed_banner_time > bannerLimitTime)
        {
            if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            {
                return;
            }
            CytarenSdk.UnityJo.CallStatic("showBanner", new object[] { offset });
        }
    }

    /// <summary>
    /// Restarts the banner wait. Without this call the stamp stays at its start value, so banners
    /// are never held back.
    /// </summary>
    public static void UpdateLastClosedBannerTime()
    {
        Debug.Log("********* UpdateLastClosedBannerTime");
        last_closed_banner_time = Time.unscaledTime;
    }

}
