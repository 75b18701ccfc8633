// Stand-in for AppLovin's Unity plug-in (the class AppLovin): no network and no ad SDK. Each call
// is one line of the trace ("ads"). An ad loads at once; a shown one is displayed and closed at
// once, and a rewarded video is watched to its end. The plug-in reports as on the phone: an event
// text "<EVENT>|<zone id>" sent as a message (onAppLovinEventReceived) to the object named by
// SetUnityAdListener.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public class AppLovin
{
    public const string AD_POSITION_CENTER = "center";
    public const string AD_POSITION_LEFT = "left";
    public const string AD_POSITION_RIGHT = "right";
    public const string AD_POSITION_TOP = "top";
    public const string AD_POSITION_BOTTOM = "bottom";

    static string listener;
    static readonly HashSet<string> interstitials = new HashSet<string>(), rewarded = new HashSet<string>();

    static void Call(string call)
    {
        Engine.Trace("ads", "AppLovin." + call);
    }

    static void Report(string ev, string zoneId)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null) Engine.Message(target, "onAppLovinEventReceived", ev + "|" + zoneId);
    }

    public static void SetUnityAdListener(string gameObjectToNotify)
    {
        Call("SetUnityAdListener(" + gameObjectToNotify + ")");
        listener = gameObjectToNotify;
    }

    public static void InitializeSdk()
    {
        Call("InitializeSdk()");
    }

    public static void ShowAd(string adPosX, string adPosY)
    {
        Call("ShowAd(" + adPosX + ", " + adPosY + ")");
        Report("DISPLAYEDBANNER", "");
    }

    public static void HideAd()
    {
        Call("HideAd()");
        Report("HIDDENBANNER", "");
    }

    public static void PreloadInterstitial(string zoneId)
    {
        Call("PreloadInterstitial(" + zoneId + ")");
        interstitials.Add(zoneId);
        Report("LOADEDINTER", zoneId);
    }

    public static bool HasPreloadedInterstitial(string zoneId)
    {
        return interstitials.Contains(zoneId);
    }

    public static void ShowInterstitialForZoneId(string zoneId)
    {
        Call("ShowInterstitialForZoneId(" + zoneId + ")");
        if (!interstitials.Remove(zoneId)) return;
        Report("DISPLAYEDINTER", zoneId);
        Report("HIDDENINTER", zoneId);
    }

    public static void LoadRewardedInterstitial(string zoneId)
    {
        Call("LoadRewardedInterstitial(" + zoneId + ")");
        rewarded.Add(zoneId);
        Report("LOADEDREWARDED", zoneId);
    }

    public static bool IsIncentInterstitialReady(string zoneId)
    {
        return rewarded.Contains(zoneId);
    }

    public static void ShowRewardedInterstitialForZoneId(string zoneId)
    {
        Call("ShowRewardedInterstitialForZoneId(" + zoneId + ")");
        if (!rewarded.Remove(zoneId)) return;
        Report("DISPLAYEDREWARDED", zoneId);
        Report("REWARDAPPROVEDINFO", zoneId);
        Report("HIDDENREWARDED", zoneId);
    }
}
