using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// One created provider and its start-up state, shared by the managers of all ad types. The
    /// managers subscribe before Init and each gets CreateListener once the provider has started,
    /// failed, or not answered within the start-up time.
    /// </summary>
    public class ProviderStatus : IAdProviderListener
    {
        /// <summary>
        /// Seconds a provider may take to start.
        /// </summary>
        const float init_timeout = 20f;

        public readonly IAdProvider provider;
        public readonly IAdAgentFactory factory;
        public readonly MediationInfo info;
        public AdStatus state = AdStatus.NotCreated;

        /// <summary>
        /// The position the loaded banner was asked for, and whether the banner size has changed
        /// since.
        /// </summary>
        public AdPosition banner_loaded_position = AdPosition.Undefined;
        public bool banner_size_changed;

        readonly List<AdManagerBase> subscribers = new List<AdManagerBase>();

        public ProviderStatus(IAdProvider provider, MediationInfo info)
        {
            this.provider = provider;
            this.info = info;
            factory = provider as IAdAgentFactory;
        }

        internal void SubscribeOnInit(AdManagerBase manager)
        {
            if (!subscribers.Contains(manager)) subscribers.Add(manager);
        }

        public void Init()
        {
            if (state != AdStatus.NotCreated) return;
            state = AdStatus.Loading;
            DelayedCallHandler.Invoke(this, CheckTimeout, init_timeout, true, true);
            try
            {
                provider.Init(info, this, AdsSettings.settings.childrenTagged, AdsSettings.settings.forFamilies);
            }
            catch (Exception e)
            {
                Utils.LogException(e, AdsManager.error_tag);
                OnInitialized(false, provider, e.Message);
            }
        }

        void CheckTimeout()
        {
            if (state != AdStatus.Loading) return;
            state = AdStatus.Timeout;
            Log("Initialization timeout");
            NotifySubscribers();
        }

        /// <summary>
        /// Asks the provider for an ad; a banner request also says whether the banner's position
        /// or size changed since its last load.
        /// </summary>
        public bool Request(AdType type, AdPosition position)
        {
            if (type != AdType.Banner) return provider.RequestAd(type, false, false);
            bool position_changed = position != banner_loaded_position;
            bool size_changed = banner_size_changed;
            banner_loaded_position = position;
            banner_size_changed = false;
            return provider.RequestAd(type, position_changed, size_changed);
        }

        /// <summary>
        /// Shows the provider's ad, remembers it as the last shown for the type and gives the
        /// mediation name.
        /// </summary>
        public string ShowAd(AdType type)
        {
            provider.ShowAd(type);
            PlayerPrefs.SetString(AdsManager.last_info_prefs + type.ToString(), info.identifier);
            return provider.GetMediationName(type);
        }

        public string GetName()
        {
            return info.identifier;
        }

        public void OnInitialized(bool success, IAdProvider provider, string message)
        {
            state = success ? AdStatus.Ready : AdStatus.Error;
            Log((success ? "Initialized " : "Initialization failed ") + message);
            NotifySubscribers();
        }

        void NotifySubscribers()
        {
            foreach (AdManagerBase manager in subscribers.ToArray())
            {
                manager.CreateListener(this);
            }
        }

        public void Log(string message)
        {
            AdsManager.Log(GetName() + ": " + message);
        }
    }
}
