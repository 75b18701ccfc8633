using System;
using OBTAVEL.ADS;
using UnityEngine;

/// <summary>
/// The game's ads front: rewarded videos with a callback for the reward and one for its loss,
/// and the small banner (show, hide, move, its size and place for the layout). It starts the ads
/// manager once the first scene has loaded: ads on, for children and families, not personalized.
/// </summary>
public static class ManagerGoogle
{
    static bool banner_shown;
    static AdPosition banner_position = AdPosition.Bottom;
    static AdSize banner_size = AdSize.Standard_banner_320x50;
    static Action rewarded_success, rewarded_fail;
    static bool rewarded;

    /// <summary>
    /// Ads were switched on or off: the same event as AdsInterop.OnAdsEnabled.
    /// </summary>
    public static event Action<bool> OnAdsEnabled
    {
        add { AdsInterop.OnAdsEnabled += value; }
        remove { AdsInterop.OnAdsEnabled -= value; }
    }

    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        if (AdsInterop.manager != null) AdsInterop.manager.InitAds(true, true, true, true);
        AdsInterop.OnRewardedCompleted -= RewardedCompleted;
        AdsInterop.OnRewardedCompleted += RewardedCompleted;
        AdsInterop.OnRewardedClosed -= RewardedClosed;
        AdsInterop.OnRewardedClosed += RewardedClosed;
    }

    /// <summary>
    /// Shows a rewarded video if one is loaded: on_success comes when it closes after being
    /// watched to its end, on_fail when it closes before. With no video to show it returns false
    /// and calls on_fail only when fail_when_not_shown, on_success only when
    /// reward_when_not_shown.
    /// </summary>
    public static bool TryShowRewardedVideoAd(Action on_success, Action on_fail, bool fail_when_not_shown, bool reward_when_not_shown)
    {
        if (AdsInterop.manager != null && AdsInterop.manager.ShowAd(AdType.Rewarded))
        {
            rewarded_success = on_success;
            rewarded_fail = on_fail;
            rewarded = false;
            return true;
        }
        if (fail_when_not_shown) on_fail?.Invoke();
        else if (reward_when_not_shown) on_success?.Invoke();
        return false;
    }

    static void RewardedCompleted()
    {
        rewarded = true;
    }

    static void RewardedClosed()
    {
        Action done = rewarded ? rewarded_success : rewarded_fail;
        rewarded_success = rewarded_fail = null;
        rewarded = false;
        done?.Invoke();
    }

    public static void ShowSmallBanner(bool show_instantly)
    {
        banner_shown = true;
        if (AdsInterop.manager != null) AdsInterop.manager.ShowAd(AdType.Banner);
        AdsInterop.ShowBanner(show_instantly);
    }

    public static void HideSmallBanner(bool hide_instantly)
    {
        banner_shown = false;
        if (AdsInterop.manager != null) AdsInterop.manager.HideAd(AdType.Banner);
        AdsInterop.HideBanner();
    }

    /// <summary>
    /// Moves or resizes the small banner; AdPosition.None or a null size keeps that part.
    /// </summary>
    public static void RefreshSmallBanner(AdPosition position, AdSize size)
    {
        if (position != AdPosition.None) banner_position = position;
        if (size != null) banner_size = size;
        AdsInterop.RefreshBanner(position, size);
    }

    /// <summary>
    /// The banner's size on the screen in pixels, at 160 pixels an inch; zero while no banner
    /// shows.
    /// </summary>
    public static Vector2 GetBannerSizeInPX()
    {
        if (!banner_shown || !AdsInterop.IsReady(AdType.Banner)) return Vector2.zero;
        return new Vector2(banner_size.w, banner_size.h);
    }

    public static AdPosition GetAdPos()
    {
        return banner_position;
    }
}
