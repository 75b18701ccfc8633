/*
 * Provides rewarded ads on top of GoogleBaseProvider. Create hands out a single instance, and
 * ProcessParams lets the base fill settings and then succeeds only when the rewarded unit is
 * present. TrySetRewardedListener builds a new agent and configures it with that unit. The agent
 * reports shown, closed and completed events back to its listener.
 */
using OBTAVEL.ADS.Core.Mediation.Agents;
using OBTAVEL.ADS.Core.Mediation.Common;
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation
{
	[AdsProviderNet(AdNetwork.AdmobRewarded)]
	public class GoogleRewardedProvider : GoogleBaseProvider
	{
		public const string network = AdNetwork.AdmobRewarded;
		private RewardedAgent rewarded;

		#region common members
		private static GoogleRewardedProvider instance;

		private GoogleRewardedProvider() : base() { }
		protected string demo_rewarded_ad_unit
		{
			get
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					return "ca-app-pub-3940256099942544/1712485313";
				else
					return "ca-app-pub-3940256099942544/5224354917";
			}
		}

		/// <summary>
		/// Only the first call creates and keeps an instance; every later call returns null, so
		/// callers must handle null.
		/// </summary>
		public static GoogleRewardedProvider Create()
		{
			if (instance == null)
				return instance = new GoogleRewardedProvider();
			return null;
		}

		protected override void ProcessParams(string json_settings)
		{
			base.ProcessParams(json_settings);

			// Example: banner and interstitial units alone do not count, so with an empty
			// reward_AdUnit initialization fails.
			if (!string.IsNullOrEmpty(settings.reward_AdUnit))
				OnInitialized(true, string.Empty);
			else
				OnInitialized(false, "init failure, not all params received");
		}

		protected override GoogleAdsParams GetDemoParams()
		{
			// Only the rewarded unit is filled.
			return new GoogleAdsParams(string.Empty, string.Empty, string.Empty, demo_rewarded_ad_unit);
		}

		protected override string GetNetwork()
		{
			return network;
		}

		#region ad request :: setting up
		private bool TrySetRewardedAdParams()
		{
			// settings must already be parsed by ProcessParams, or reading reward_AdUnit throws.
			return TrySetAdParams(rewarded, settings.reward_AdUnit);
        }
		#endregion //ad request :: setting up
		#endregion //common members


		protected override IRewardedAgent GetReweardedAgent() { return rewarded; }

		public override bool TrySetRewardedListener(IRewardedListener listener)
		{
			rewarded = new RewardedAgent(listener);

			if (TrySetRewardedAdParams())
				return true;

			LogMessage("failed setting rewarded listener", true);
			return false;
		}

		/// <summary>
		/// Shown and closed events cast listener to IInterstitialListener and completion casts it
		/// to IRewardedListener, so the stored listener must implement both for every event to
		/// reach it.
		/// </summary>
		protected class RewardedAgent : GoogleAdAgent, IInterstitialAgent, IRewardedAgent
		{
			public RewardedAgent(IRewardedListener listener) : base(listener) { }

			public void AdClosed()
			{
				ad_ready = false;
				((IInterstitialListener)listener).OnClosed();
			}

			public void AdShown()
			{
				((IInterstitialListener)listener).OnShown();
			}

			public void AdCompleted()
			{
				((IRewardedListener)listener).OnCompleted();
			}

			public override bool IsAdReady()
			{
				return false;
			}

			public override void LoadAd(bool position_changed, bool size_changed)
			{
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

			void OnAdOpening(object sender, System.EventArgs e)
			{
				AdShown();
			}

			void OnAdLoaded(object sender, System.EventArgs e)
			{
				AdReadyChanged(true, string.Empty);
			}

			void OnAdLeavingApplication(object sender, System.EventArgs e)
			{
				AdClicked();
			}

			void OnAdClosed(object sender, System.EventArgs e)
			{
				AdClosed();
			}
		}
	}
}
