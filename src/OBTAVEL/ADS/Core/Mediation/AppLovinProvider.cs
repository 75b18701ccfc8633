/*
 * Connects the AppLovin Unity plug-in to the ad managers. Create records each provider in a static
 * list, and ProcessParams turns the settings into the zone id, makes the event object, starts the
 * SDK and reports success at once. The TrySet methods each build the one agent of their type. The
 * static OnAd methods take the plug-in's events and use Route to hand each one to the matching
 * agent of every provider whose zone id is equal.
 */
using System;
using System.Collections.Generic;
using OBTAVEL.ADS.Core.Mediation.Agents;
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation
{
    /// <summary>
    /// AppLovin through its Unity plug-in. The settings are the zone id (demo: the default zone).
    /// The plug-in reports by message to the object of AppLovinEventListener, which hands each
    /// event to the static sinks here; they pass it to the agent of its ad type and zone. Events of
    /// no known type are dropped.
    /// </summary>
    [AdsProviderNet(AdNetwork.Applovin)]
    public class AppLovinProvider : AdProviderBase
    {
        const string listener_name = "AppLovinEventListener";

        /// <summary>
        /// Every provider made by Create stays here, so the static event sinks can reach its agents
        /// by zone.
        /// </summary>
        static readonly List<AppLovinProvider> created = new List<AppLovinProvider>();
        /// <summary>
        /// A destroyed object compares equal to null in Unity, so Listen builds a new one after a
        /// scene or script destroys it.
        /// </summary>
        static GameObject event_listener;

        string zone_id = string.Empty;
        BannerAgent banner;
        InterstitialAgent interstitial;
        RewardedAgent rewarded;

        private AppLovinProvider()
        {
        }

        public static AppLovinProvider Create()
        {
            AppLovinProvider provider = new AppLovinProvider();
            // The provider is added before it returns, so it receives events from its first
            // request on.
            created.Add(provider);
            return provider;
        }

        /// <summary>
        /// Makes the object that receives the plug-in's events, again after it was destroyed.
        /// </summary>
        static void Listen()
        {
            if (event_listener != null) return;
            event_listener = new GameObject(listener_name);
            // The object survives scene loads, so events that arrive after a scene switch still
            // reach the sinks.
            UnityEngine.Object.DontDestroyOnLoad(event_listener);
            event_listener.AddComponent<AppLovinEventListener>();
            // The plug-in sends its messages to the object by this name, so it must match the
            // object made just above.
            AppLovin.SetUnityAdListener(listener_name);
        }

        protected override string GetNetwork()
        {
            return AdNetwork.Applovin;
        }

        protected override void ProcessParams(string json_settings)
        {
            // Settings equal to demo_id, or null, give the empty zone id. Any other string is used
            // whole as the zone id, and the agents pass it to the plug-in as it is.
            zone_id = json_settings == demo_id || json_settings == null ? string.Empty : json_settings;
            Listen();
            AppLovin.InitializeSdk();
            // Success is reported right after the SDK call, without waiting for any answer from
            // the plug-in.
            OnInitialized(true, string.Empty);
        }

        protected override IBannerAgent GetBannerAgent()
        {
            return banner;
        }

        protected override IInterstitialAgent GetInterstitialAgent()
        {
            return interstitial;
        }

        protected override IRewardedAgent GetReweardedAgent()
        {
            return rewarded;
        }

        public override bool TrySetBannerListener(IBannerListener listener)
        {
            // Each call replaces the previous agent, and the result is always true, so this
            // provider serves banners, interstitials and rewarded videos.
            banner = new BannerAgent(listener);
            return true;
        }

        public override bool TrySetInterListener(IInterstitialListener listener)
        {
            // The zone id is copied into the agent now, so ProcessParams must run before this call
            // for the agent to use the configured zone rather than the empty one.
            interstitial = new InterstitialAgent(zone_id, listener);
            return true;
        }

        public override bool TrySetRewardedListener(IRewardedListener listener)
        {
            rewarded = new RewardedAgent(zone_id, listener);
            return true;
        }

        /// <summary>
        /// Passes an event to the agent of the type of every provider of the zone.
        /// </summary>
        static void Route(AdType type, string zone_id, Action<IAdAgent> deliver)
        {
            // Iterating over a copy keeps the loop valid if a delivered event leads to Create
            // adding a provider.
            foreach (AppLovinProvider provider in created.ToArray())
            {
                // A provider whose zone id differs in any character does not get the event.
                if (provider.zone_id != zone_id) continue;
                IAdAgent agent = null;
                switch (type)
                {
                    case AdType.Banner:
                        agent = provider.banner;
                        break;
                    case AdType.Interstitial:
                        agent = provider.interstitial;
                        break;
                    case AdType.Rewarded:
                        agent = provider.rewarded;
                        break;
                }
                // NativeBanner and any other type leave the agent null, as does a type whose agent
                // is not yet made, and then the event is dropped.
                if (agent != null) deliver(agent);
            }
        }

        public static void OnAdShown(AdType type, string zone_id)
        {
            // The cast yields null for an agent that is not an interstitial agent, and then
            // nothing is called.
            Route(type, zone_id, agent => (agent as IInterstitialAgent)?.AdShown());
        }

        public static void OnAdClosed(AdType type, string zone_id)
        {
            Route(type, zone_id, agent => (agent as IInterstitialAgent)?.AdClosed());
        }

        public static void OnAdReadyChanged(AdType type, string zone_id, bool loaded, string error)
        {
            Route(type, zone_id, agent => agent.AdReadyChanged(loaded, error));
        }

        public static void OnAdCompleted(AdType type, string zone_id)
        {
            // Only an agent that is a rewarded agent hears of a completed video.
            Route(type, zone_id, agent => (agent as IRewardedAgent)?.AdCompleted());
        }

        public static void OnAdClicked(AdType type, string zone_id)
        {
            Route(type, zone_id, agent => agent.AdClicked());
        }

        /// <summary>
        /// The plug-in's banner loads as it shows, so it is ready once asked for; it shows at the
        /// banner's place in the plug-in's terms.
        /// </summary>
        class BannerAgent : BannerBaseAgent
        {
            public BannerAgent(IBannerListener listener) : base(listener)
            {
            }

            public override void LoadAd(bool position_changed, bool size_changed)
            {
                base.LoadAd(position_changed, size_changed);
                // Calls the base first, then reports the banner ready at once, because the plug-in
                // loads it only when it shows.
                AdReadyChanged(true);
            }

            public override bool IsAdReady()
            {
                return ad_ready;
            }

            public override void ShowAd()
            {
                // Rebuilds the event object if it was destroyed, so the plug-in's events about
                // this banner still arrive.
                Listen();
                string x = AppLovin.AD_POSITION_CENTER, y = AppLovin.AD_POSITION_BOTTOM;
                // The first switch picks the row and the second the column; anything unmatched
                // stays centre-bottom. TopRight gives top and right, BottomLeft gives bottom and
                // left, and Bottom, None or Undefined give centre and bottom.
                switch (listener.GetPosition())
                {
                    case AdPosition.Top:
                    case AdPosition.TopLeft:
                    case AdPosition.TopRight:
                        y = AppLovin.AD_POSITION_TOP;
                        break;
                    case AdPosition.Center:
                    case AdPosition.CenterLeft:
                    case AdPosition.CenterRight:
                        y = AppLovin.AD_POSITION_CENTER;
                        break;
                }
                switch (listener.GetPosition())
                {
                    case AdPosition.TopLeft:
                    case AdPosition.BottomLeft:
                    case AdPosition.CenterLeft:
                        x = AppLovin.AD_POSITION_LEFT;
                        break;
                    case AdPosition.TopRight:
                    case AdPosition.BottomRight:
                    case AdPosition.CenterRight:
                        x = AppLovin.AD_POSITION_RIGHT;
                        break;
                }
                AppLovin.ShowAd(x, y);
            }

            public override void HideAd()
            {
                AppLovin.HideAd();
            }

            public override void DisposeAd()
            {
                // Clearing the flag makes IsAdReady false until the next LoadAd reports ready
                // again.
                ad_ready = false;
                AppLovin.HideAd();
            }
        }

        class InterstitialAgent : InterstitialBaseAgent
        {
            readonly string zone_id;

            public InterstitialAgent(string zone_id, IInterstitialListener listener) : base(listener)
            {
                this.zone_id = zone_id;
            }

            public override void LoadAd(bool position_changed, bool size_changed)
            {
                base.LoadAd(position_changed, size_changed);
                // The event object must exist before the preload, or the plug-in's load result
                // would have no receiver.
                Listen();
                AppLovin.PreloadInterstitial(zone_id);
            }

            public override bool IsAdReady()
            {
                // Readiness is asked of the plug-in each time rather than kept in a flag.
                return AppLovin.HasPreloadedInterstitial(zone_id);
            }

            public override void ShowAd()
            {
                Listen();
                AppLovin.ShowInterstitialForZoneId(zone_id);
            }

            /// <summary>
            /// The plug-in keeps a loaded ad until it is shown; there is nothing to let go.
            /// </summary>
            public override void DisposeAd()
            {
            }
        }

        class RewardedAgent : RewardedBaseAgent
        {
            readonly string zone_id;

            public RewardedAgent(string zone_id, IRewardedListener listener) : base(listener)
            {
                this.zone_id = zone_id;
            }

            public override void LoadAd(bool position_changed, bool size_changed)
            {
                base.LoadAd(position_changed, size_changed);
                Listen();
                // Loads this zone's rewarded video; its load result comes back through
                // OnAdReadyChanged.
                AppLovin.LoadRewardedInterstitial(zone_id);
            }

            public override bool IsAdReady()
            {
                // The plug-in's own check for a loaded rewarded video in this zone.
                return AppLovin.IsIncentInterstitialReady(zone_id);
            }

            public override void ShowAd()
            {
                Listen();
                // Completion and closing come back as separate events, through OnAdCompleted and
                // OnAdClosed.
                AppLovin.ShowRewardedInterstitialForZoneId(zone_id);
            }

            /// <summary>
            /// The plug-in keeps a loaded ad until it is shown; there is nothing to let go.
            /// </summary>
            public override void DisposeAd()
            {
            }
        }
    }
}
