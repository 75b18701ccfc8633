using System;
using System.Collections.Generic;

namespace OBTAVEL.ADS
{
    /// <summary>
    /// The front door between the game and the ads manager: it holds the manager, carries the
    /// banner and ads-enabled events, and keeps which provider has an ad ready for each type.
    /// </summary>
    public static class AdsInterop
    {
        static readonly Dictionary<(AdType, string), bool> ready = new Dictionary<(AdType, string), bool>();

        public static IAdsManager manager { get; set; }

        /// <summary>
        /// Ads were switched on or off (for instance by a no-ads purchase).
        /// </summary>
        public static event Action<bool> OnAdsEnabled;

        public static event Action OnHideBannerAd;

        /// <summary>
        /// The banner is asked to show; the argument says whether at once.
        /// </summary>
        public static event Action<bool> OnShowBannerAd;

        /// <summary>
        /// The banner moves or changes size; AdPosition.None or a null size keeps that part.
        /// </summary>
        public static event Action<AdPosition, AdSize> OnRefreshBannerAd;

        public static event Action OnInterstitialShown;

        public static event Action OnInterstitialClosed;

        /// <summary>
        /// A rewarded video was watched to its end; OnRewardedClosed follows when it closes.
        /// </summary>
        public static event Action OnRewardedCompleted;

        public static event Action OnRewardedClosed;

        public static void ShowBanner(bool show_instantly)
        {
            OnShowBannerAd?.Invoke(show_instantly);
        }

        public static void HideBanner()
        {
            OnHideBannerAd?.Invoke();
        }

        public static void RefreshBanner(AdPosition position, AdSize size)
        {
            OnRefreshBannerAd?.Invoke(position, size);
        }

        /// <summary>
        /// Records whether the provider with this identifier has an ad of the type ready.
        /// </summary>
        public static void SetStatus(AdType type, string identifier, bool is_ready)
        {
            lock (ready)
            {
                ready[(type, identifier)] = is_ready;
            }
        }

        /// <summary>
        /// True when some provider has an ad of the type ready.
        /// </summary>
        public static bool IsReady(AdType type)
        {
            lock (ready)
            {
                foreach (KeyValuePair<(AdType, string), bool> pair in ready)
                {
                    if (pair.Key.Item1 == type && pair.Value) return true;
                }
            }
            return false;
        }

        public static void InterstitialShown()
        {
            OnInterstitialShown?.Invoke();
        }

        public static void InterstitialClosed()
        {
            OnInterstitialClosed?.Invoke();
        }

        public static void RewardedCompleted()
        {
            OnRewardedCompleted?.Invoke();
        }

        public static void RewardedClosed()
        {
            OnRewardedClosed?.Invoke();
        }
    }
}
