/*
 * Routes ad calls for the banner, interstitial and rewarded formats to one static manager each,
 * all built from a shared static provider table. StaticAwake installs an instance as
 * AdsInterop.manager. InitAds stores the enabled flag and consent options, subscribes EnableAds to
 * AdsInterop.OnAdsEnabled and hands CreateOrUpdateProviders to AdsSettings.Load. That callback
 * rebuilds the provider table, reusing ProviderStatus objects whose info matches, then rebuilds
 * each manager with the previous one passed in, so listeners and state carry over. Calls for a
 * format with no manager return false or empty results.
 */
using OBTAVEL.ADS.Core;
using System;
using UnityEngine;
using OBTAVEL.ADS;

namespace OBTAVEL.ADS.Core
{
    internal sealed class AdsManager : IAdsManager
    {
        internal const string error_tag = "@ AdsError @ ";

        internal const float minumum_request_interval = 20;

        /// <summary>
        /// Key prefix for PlayerPrefs; the format name is appended, giving for example
        /// lastadsinfoshowmediationBanner.
        /// </summary>
        internal const string last_info_prefs = "lastadsinfoshowmediation";

        static BannerManager banner_manager;
        static InterstitialManager interstitial_manager;
        static RewardedManager rewarded_manager;

        /// <summary>
        /// Last value set by InitAds or EnableAds; it decides whether rebuilt banner and
        /// interstitial managers are enabled.
        /// </summary>
        static bool enabled;
        public static ProviderStatus[] all_providers;

        [AwakeStatic(false)]
        public static void StaticAwake()
        {
            AwakeStatic.Done(typeof(AdsManager));

            AdsInterop.manager = new AdsManager();
        }

        /// <summary>
        /// Only the banner and interstitial managers are toggled here; the rewarded manager is
        /// enabled whenever providers are rebuilt. Disabling disposes each slot's current ad.
        /// </summary>
        private static void EnableAds(bool enabled)
        {
            Log("Enable status: " + enabled);

            AdsManager.enabled = enabled;

            if (enabled)
            {
                if (banner_manager != null)
                {
                    banner_manager.OnEnable();
                }

                if (interstitial_manager != null)
                {
                    interstitial_manager.OnEnable();
                }
            }
            else
            {

                if (banner_manager != null)
                {
                    banner_manager.OnDisable();
                }

                if (interstitial_manager != null)
                {
                    interstitial_manager.OnDisable();
                }
            }
        }

        public static void Log(string message)
        {
            if (OBTAVELSettings.settings.ads_manager_debug)
            {
                Debug.Log("@ Ads @ " + message);
            }
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning("@ Ads @ " + message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(error_tag + message);
        }

        private AdManagerBase GetManager(AdType type)
        {
            switch (type)
            {
                case AdType.Banner:
                    return banner_manager;
                case AdType.Interstitial:
                    return interstitial_manager;
                case AdType.Rewarded:
                    return rewarded_manager;
            }
            return null;
        }

        /// <summary>
        /// Runs as the settings load callback; each run replaces all_providers and rebuilds any
        /// manager whose order array is non-null.
        /// </summary>
        private void CreateOrUpdateProviders(AdsSettingsData settings)
        {
            // Checked through the settings object's bool conversion; a false result throws before
            // any state changes.
            if (!settings)
            {
                throw new System.ArgumentNullException("Settings", error_tag + "initialization canceled!");
            }

            var infos = settings.providers;
            var num_infos = infos.Length;

            Func<IAdProvider>[] creators = null;
            var previous_providers = all_providers;
            all_providers = new ProviderStatus[num_infos];

            for (int i = 0; i < num_infos; i++)
            {
                var info = infos[i];

                if (info != null)
                {
                    // A provider whose info Equals a new entry is reused with its state. A
                    // non-empty new settings string replaces the old one, while an empty or null
                    // one keeps it.
                    if (previous_providers != null)
                    {
                        foreach (var provider in previous_providers)
                        {
                            if (provider != null && info.Equals(provider.info))
                            {
                                string new_settings = info.settings;
                                if (!string.IsNullOrEmpty(new_settings))
                                {
                                    provider.info.settings = new_settings;
                                }

                                all_providers[i] = provider;

                                break;
                            }
                        }
                    }

                    // Only unmatched entries with a non-null settings string are created; the
                    // creator table is looked up once, on the first such entry.
                    if (all_providers[i] == null && info.settings != null)
                    {
                        if (creators == null)
                        {
                            creators = new Func<IAdProvider>[num_infos];
                            AdsSettings.FindCreateProviders(infos, creators);
                        }

                        if (creators[i] == null)
                        {
                            Log("Initialization [" + info.identifier + "] provider class are not found");
                        }
                        else
                        {
                            // A throwing or null-returning creator leaves the slot null, and the
                            // managers skip null providers.
                            try
                            {
                                var provider = creators[i]();
                                if (provider != null)
                                {
                                    all_providers[i] = new ProviderStatus(provider, info);
                                }
                            }
                            catch (Exception e)
                            {
                                Utils.LogException(e, error_tag + "Initialization " + info.identifier + " canceled");
                            }
                        }
                    }
                }
            }

            // The location goes to every provider in the table, whether reused or new.
            if (!string.IsNullOrEmpty(settings.Location))
            {
                for (int i = 0; i < num_infos; i++)
                {
                    var provider = all_providers[i];
                    if (provider != null)
                    {
                        provider.provider.SetLocation(settings.Location);
                    }
                }
            }

            // ref int[] links to manager settings data
            var new_banner = settings.Banner;
            // A manager is rebuilt only when its order array is non-null; the previous manager is
            // passed in so that its listeners and active slot carry over and its check loop is
            // stopped.
            if (new_banner != null || (new_banner != null && new_banner.Length > 0))
            {
                banner_manager = new BannerManager(new_banner, all_providers, banner_manager);
            }

            var new_inter = settings.Interstitial;
            if (new_inter != null || (new_inter != null && new_inter.Length > 0))
            {
                interstitial_manager = new InterstitialManager(new_inter, all_providers, interstitial_manager);
            }

            var new_reward = settings.Rewarded;
            if (new_reward != null || (new_reward != null && new_reward.Length > 0))
            {
                rewarded_manager = new RewardedManager(new_reward, all_providers, rewarded_manager);
            }

            // Enabling schedules a delayed UpdateStack for banner and interstitial; rewarded is
            // scheduled whether or not ads are enabled.
            if (enabled)
            {
                EnableAds(true);
            }

            if (rewarded_manager != null)
            {
                rewarded_manager.OnEnable();
            }
        }

        public void InitAds(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized)
        {
            // The options are stored on the shared settings before Load, so the provider rebuild
            // sees them; non_personalized is stored inverted, as userConsent.
            enabled = ads_enabled;

            AdsInterop.OnAdsEnabled += EnableAds;

            var settings = AdsSettings.settings;
            settings.childrenTagged = children_tagged;
            settings.forFamilies = for_families;
            settings.userConsent = !non_personalized;

            AdsSettings.Load(CreateOrUpdateProviders);
        }

        /// <summary>
        /// The value is saved in settings for providers created later and pushed now only to
        /// providers that have left NotCreated; an exception from one provider is logged and the
        /// rest still get the value.
        /// </summary>
        public void SetConsent(bool consent)
        {
            AdsSettings.settings.userConsent = consent;
            for (int i = 0; all_providers != null && i < all_providers.Length; i++)
            {
                try
                {
                    var provider = all_providers[i];
                    if (provider != null && provider.state != AdStatus.NotCreated)
                    {
                        provider.provider.SetConsent(consent);
                    }
                }
                catch (Exception e)
                {
                    Utils.LogException(e, error_tag);
                }
            }
        }

        public bool ShowAd(AdType type)
        {
            var manager = GetManager(type);
            return manager != null && manager.Show();
        }

        public bool HideAd(AdType type)
        {
            var manager = GetManager(type);
            return manager != null && manager.Hide();
        }

        public bool IsAdLoaded(AdType type)
        {
            var manager = GetManager(type);
            return manager != null && manager.IsReady();
        }

        /// <summary>
        /// Uses the identifier and mediation name of the shown or carried-over slot. With no active
        /// slot, the label comes from PlayerPrefs under the prefixed key, or is empty when missing,
        /// and mediation is empty.
        /// </summary>
        public void GetLastInfo(AdType type, out string label, out string mediation)
        {
            var manager = GetManager(type);
            if (manager == null)
            {
                label = string.Empty;
                mediation = string.Empty;
                return;
            }

            if (manager.active_index > -1)
            {
                label = manager[manager.active_index].info.identifier;
                mediation = manager.last_mediation_name;
            }
            else
            {
                label = PlayerPrefs.GetString(last_info_prefs + type.ToString());
                mediation = string.Empty;
            }
        }

        /// <summary>
        /// Returns the manager's live array, or a new empty one when the format has no manager.
        /// </summary>
        public IAdStatus[] GetStatus(AdType type)
        {
            var manager = GetManager(type);
            if (manager != null)
            {
                return manager.GetStatus();
            }
            else
            {
                return new IAdStatus[0];
            }
        }

        public void InitAds(bool ads_enabled)
        {
        }
    }
}
