using System;
using UnityEngine;

/// <summary>
/// The hub of the publisher's ad SDKs: which SDK this build uses, the service's switches, and the
/// Java side (UnityJo) through which the wrappers Ersansan, Momoyu and MengGongChang show ads.
/// Made on first use on an object that no scene load destroys.
/// </summary>
public class CytarenSdk : MonoBehaviour
{
    static CytarenSdk instance;

    public static CytarenSdk Instance
    {
        get
        {
            if (instance == null)
            {
                // The Java side reports back to this object by its name.
                GameObject holder = new GameObject("CytarenSdk");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<CytarenSdk>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The Java class of the publisher's ad plug-in.
    /// </summary>
    public static AndroidJavaClass UnityJo = new AndroidJavaClass("com.cytaren.sdk.CytarenSdk");

    /// <summary>
    /// The ad SDK of this build.
    /// </summary>
    public AdSdkType CurrentSdkType = AdSdkType.ERSANSAN;

    /// <summary>
    /// Let the full-screen timing of ERSANSAN or MGC run while another SDK is active.
    /// </summary>
    public bool TEST_ERSANSAN, TEST_MGC;

    /// <summary>
    /// The prefab of the video's loading panel.
    /// </summary>
    public LoadingVideoAdsProcess loadingAdPref;

    /// <summary>
    /// The no-ads purchase is made: every ad call returns.
    /// </summary>
    public static bool IsNoAds;

    /// <summary>
    /// The publisher's service lets the game show its ads; when it says no, an ad call quits the
    /// game.
    /// </summary>
    public static bool isShowGameAd = true;

    /// <summary>
    /// The service's ad status: 1 and 3 normal, 4 frequent; 0 until the service answers.
    /// </summary>
    public static int serviceAdStatus;

    public static string serviceId;

    /// <summary>
    /// Runs when the rewarded video playing now has been watched to its end.
    /// </summary>
    public static Action videoComplete;

    public static void LogD(string message)
    {
        Debug.Log("[CytarenSdk] " + message);
    }

    /// <summary>
    /// Off the phone no Java side shows the ad: the log says which one would show.
    /// </summary>
    public static void SimAdsStatus(string kind)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            LogD("Simulated ad: " + kind);
        }
    }

    public static void showToast(string message)
    {
        UnityJo.CallStatic("showToast", message);
    }

    /// <summary>
    /// A full-screen video at most as often as the active SDK's wrapper allows.
    /// </summary>
    public static void PlayFullVideoTime()
    {
        // Each of these two checks its own SDK type or test switch.
        Ersansan.PlayFullVideoTime();
        MengGongChang.PlayFullVideoTime();
        if (Instance.CurrentSdkType == AdSdkType.MOMOYU)
        {
            Momoyu.PlayFullVideo();
        }
    }

    /// <summary>
    /// A rewarded video; onComplete runs only when it has been watched to its end.
    /// </summary>
    public static void PlayVideo(Action onComplete)
    {
        switch (Instance.CurrentSdkType)
        {
            case AdSdkType.ERSANSAN:
                Ersansan.PlayVideo(onComplete);
                break;
            case AdSdkType.MOMOYU:
                Momoyu.PlayVideo(onComplete);
                break;
            case AdSdkType.MGC:
                MengGongChang.PlayVideo(onComplete);
                break;
        }
    }

    public void ShowInterstitial()
    {
        switch (CurrentSdkType)
        {
            case AdSdkType.ERSANSAN:
                Ersansan.ShowInterstitial();
                break;
            case AdSdkType.MOMOYU:
                Momoyu.ShowInterstitial();
                break;
            case AdSdkType.MGC:
                MengGongChang.ShowInterstitial();
                break;
        }
    }

    /// <summary>
    /// The Java side's message: the rewarded video has been watched to its end.
    /// </summary>
    void onVideoComplete(string message)
    {
        Action done = videoComplete;
        videoComplete = null;
        if (done != null)
        {
            done();
        }
    }
}
