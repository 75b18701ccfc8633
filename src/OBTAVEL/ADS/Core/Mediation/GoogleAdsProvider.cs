/*
 * Provides banner and interstitial ads on top of GoogleBaseProvider. ProcessParams lets the base
 * fill settings, then reports successful initialization when at least one of the banner or
 * interstitial units is present. Each listener setter builds a new agent and configures it through
 * TrySetAdParams with the matching unit, so settings must already be parsed. Banner agents are
 * also subscribed to the provider's private OnOrientationChanged event, and that subscription
 * moves to each replacement banner.
 */
using System;
using OBTAVEL.ADS.Core.Mediation.Agents;
using OBTAVEL.ADS.Core.Mediation.Common;
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation
{
	[AdsProviderNet(AdNetwork.Admob)]
	public class GoogleAdsProvider : GoogleBaseProvider
	{
		private const string network = AdNetwork.Admob;

		private GoogleAdsProvider() : base()
		{
		}

		private event Action OnOrientationChanged;

		/// <summary>
		/// Unlike GoogleRewardedProvider.Create, this builds a new instance on every call.
		/// </summary>
		public static GoogleAdsProvider Create()
		{
			return new GoogleAdsProvider();
		}

		protected override GoogleAdsParams GetDemoParams()
		{
			// Only the banner and interstitial units are filled; AppID and the rewarded unit stay
			// empty.
			return new GoogleAdsParams(string.Empty, demo_banner_ad_unit, demo_interstitial_ad_unit, string.Empty);
		}

		protected string demo_banner_ad_unit
		{
			get
			{
				// The iPhone player gets one demo unit and every other platform gets the other.
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					return "ca-app-pub-3940256099942544/2934735716";
				else
					return "ca-app-pub-3940256099942544/6300978111";
			}
		}

		protected string demo_interstitial_ad_unit
		{
			get
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					return "ca-app-pub-3940256099942544/4411468910";
				else
					return "ca-app-pub-3940256099942544/1033173712";
			}
		}

		protected override void ProcessParams(string json_settings)
		{
			base.ProcessParams(json_settings);

			// Example: a banner unit with an empty interstitial unit still succeeds; both empty
			// fails with the message below.
			if (!string.IsNullOrEmpty(settings.banner_AdUnit) || !string.IsNullOrEmpty(settings.inter_AdUnit))
				OnInitialized(true, string.Empty);
			else
				OnInitialized(false, "init failure, not all params received");
		}

		protected override string GetNetwork()
		{
			return network;
		}

		private bool TrySetBannerAdParams()
		{
			// Reads settings, which is null until ProcessParams has run, so calling this earlier
			// throws.
			return TrySetAdParams(banner, settings.banner_AdUnit);
		}
		private bool TrySetInterstitialAdParams()
		{
			return TrySetAdParams(interstitial, settings.inter_AdUnit);
		}

		private BannerAgent banner;
		protected override IBannerAgent GetBannerAgent() { return banner; }

		private InterstitialAgent interstitial;
		protected override IInterstitialAgent GetInterstitialAgent() { return interstitial; }

		public override bool TrySetBannerListener(IBannerListener listener)
		{
			// A new agent replaces any earlier one, which leaves OnOrientationChanged.
			if (banner != null)
				OnOrientationChanged -= banner.OnOrientationChanged;
			banner = new BannerAgent(listener);

			if (TrySetBannerAdParams())
			{
				OnOrientationChanged += banner.OnOrientationChanged;
				return true;
			}
			LogMessage("failed setting banner listener", true);
			return false;
		}

		/// <summary>
		/// The interstitial agent is not tied to orientation changes, so it is replaced without any
		/// unsubscribing.
		/// </summary>
		public override bool TrySetInterListener(IInterstitialListener listener)
		{
			interstitial = new InterstitialAgent(listener);

			if (TrySetInterstitialAdParams())
				return true;

			LogMessage("failed setting interstitial listener", true);
			return false;
		}

		protected class BannerAgent : GoogleAdAgent, IBannerAgent
		{
			public BannerAgent(IBannerListener listener) : base(listener) { }

			public override bool IsAdReady()
			{
				return false;
			}

			public override void LoadAd(bool position_changed, bool size_changed)
			{
				AdSize size = ConvertAdSize(listener.GetSize());
				AdPosition pos = ConvertAdPosition(listener.GetPosition());

				// Returns without reporting when the size changed, or when no ad is ready and none
				// is loading; only a ready ad reaches AdReadyChanged(true).
				if(size_changed == true || (!IsAdReady() && ad_loading == false))
				{
					return;
				}

				if (IsAdReady())
					AdReadyChanged(true, string.Empty);
			}

			public void OnOrientationChanged()
			{
				// A loading smart banner or any ready ad is disposed and reported not ready with
				// the reason "Orientation changed".
				if ((listener.GetSize().Equals(AdSize.Smart_banner) && ad_loading) ||
					IsAdReady())
				{
					DisposeAd();
					AdReadyChanged(false, "Orientation changed");
				}
			}

			public override void ShowAd()
			{
			}

			public void HideAd()
			{

			}

			public override void DisposeAd() { }

			public override string GetMediationName()
			{
				return string.Empty;
			}

			/// <summary>
			/// Every position maps to Bottom.
			/// </summary>
			AdPosition ConvertAdPosition(AdPosition pos)
			{
				return AdPosition.Bottom;
			}

			AdSize ConvertAdSize(AdSize ad_size)
			{
				// Copies width and height into a new AdSize.
				return new AdSize(ad_size.w, ad_size.h);
			}

			/// <summary>
			/// Handlers with the (sender, EventArgs) event signature that forward load and
			/// leave-application events to the base readiness and click reports.
			/// </summary>
			void Banner_OnAdLoaded(object sender, EventArgs e)
			{
				AdReadyChanged(true, string.Empty);
			}

			void Banner_OnAdLeavingApplication(object sender, EventArgs e)
			{
				AdClicked();
			}
		}

		protected class InterstitialAgent : GoogleAdAgent, IInterstitialAgent
		{
			public InterstitialAgent(IInterstitialListener listener) : base(listener) { }

			public void AdClosed()
			{
				// ad_ready is cleared before the listener's OnClosed runs.
				ad_ready = false;
				((IInterstitialListener)listener).OnClosed();
			}

			public void AdShown()
			{
				((IInterstitialListener)listener).OnShown();
			}

			public override bool IsAdReady()
			{
				return false;
			}

			public override void LoadAd(bool position_changed, bool size_changed)
			{
				// Nothing happens unless a load is already in progress, in which case an error is
				// logged instead of starting another.
				if(ad_loading == false)
				{
					return;
				}
				Debug.LogError("Can't load rewardedAd: " + (!ad_loading ? "rewarded is Null" : " another load is in  progress"));
			}

			public override void ShowAd()
			{
			}

			public override void DisposeAd()
			{
			}

			public override string GetMediationName()
			{
				return string.Empty;
			}

			void OnAdOpening(object sender, EventArgs e)
			{
				AdShown();
			}

			void OnAdLoaded(object sender, EventArgs e)
			{
				AdReadyChanged(true, string.Empty);
			}

			void OnAdLeavingApplication(object sender, EventArgs e)
			{
				AdClicked();
			}

			void OnAdClosed(object sender, EventArgs e)
			{
				AdClosed();
			}
		}
	}
}
