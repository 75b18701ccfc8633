/*
 * Shared types for the Audience Network ad bridges: banner placement and size values, callback
 * delegates for banner, interstitial, native and rewarded video ads, a settings bridge contract
 * and native ad kinds.
 */
namespace AudienceNetwork
{
    public enum AdPosition
    {
        /// <summary>
        /// CUSTOM is 0, so an unset AdPosition field reads as CUSTOM rather than TOP or BOTTOM.
        /// </summary>
        CUSTOM = 0,
        TOP = 1,
        BOTTOM = 2,
    }

    public enum AdSize
    {
        BANNER_HEIGHT_50 = 0,
        BANNER_HEIGHT_90 = 1,
        RECTANGLE_HEIGHT_250 = 2,
    }

    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    /// <summary>
    /// Each ad format has public callbacks, either plain or with an error string, and internal
    /// forms of the same shape that take a leading int uniqueId.
    /// </summary>
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);

    /// <summary>
    /// GetBidderToken is the only member that returns a value; the other three only configure
    /// settings.
    /// </summary>
    internal interface IAdSettingsBridge
    {
        void AddTestDevice(string deviceID);
        void SetUrlPrefix(string urlPrefix);
        void SetIsChildDirected(bool childDirected);
        string GetBidderToken();
    }

    internal enum NativeAdType
    {
        NativeAd = 0,
        NativeBannerAd = 1,
    }
}
