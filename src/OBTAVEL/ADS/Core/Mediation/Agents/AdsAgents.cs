/*
 * Base classes for per-format ad agents. AdAgent tracks ready and loading flags and forwards
 * events to a listener, and the banner, interstitial and rewarded bases add hide, show/close and
 * completion callbacks. The listener is stored as IBannerListener, so the derived bases cast it
 * back to the type their constructor accepted.
 */
using System;

using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation.Agents
{
	public abstract class AdAgent : IAdAgent
	{
		protected bool previous_ad_state;
		protected bool ad_ready;
		protected bool ad_loading;
		protected IBannerListener listener;
		protected bool consent = true;
		public AdAgent(IBannerListener listener)
		{
			// Rejecting null here lets every callback use listener without checks.
			if (listener == null) {
				throw new ArgumentNullException("listener", "You are not allowed to create AdAgent without listener");
			}
			this.listener = listener;
		}
		public abstract void ShowAd();
		public virtual void SetConsent(bool consent)
		{
			this.consent = consent;
		}
		public abstract bool IsAdReady();
		public abstract void DisposeAd();
		/// <summary>
		/// Stores the previous state and clears loading. OnAdReadyChanged then maps true to
		/// OnLoaded and false to OnFailedToLoad with the error text.
		/// </summary>
		public virtual void AdReadyChanged(bool ready, string error = "")
		{
			previous_ad_state = ad_ready;
			ad_ready = ready;
			ad_loading = false;
			OnAdReadyChanged(ad_ready, error);
		}

		public virtual void OnAdReadyChanged(bool ready, string error = "")
		{
			if (ready) {
				listener.OnLoaded();
			} else {
				listener.OnFailedToLoad(error);
			}
		}

		public virtual void AdClicked()
		{
			listener.OnClick();
		}

		public virtual void LoadAd(bool position_changed, bool size_changed)
		{
			ad_loading = true;
		}

		public virtual string GetMediationName()
		{
			return System.String.Empty;
		}
	}

	public abstract class BannerBaseAgent : AdAgent, IBannerAgent
	{
		public BannerBaseAgent(IBannerListener listener) : base(listener){ }
		public abstract void HideAd();
	}
	
	public abstract class InterstitialBaseAgent : AdAgent, IInterstitialAgent
	{
		public InterstitialBaseAgent(IInterstitialListener listener) : base(listener){}
		public virtual void AdClosed()
		{
			// Readiness is re-read from the subclass before the listener is told the ad closed.
			ad_ready = IsAdReady();
			((IInterstitialListener)listener).OnClosed();
		}

		public virtual void AdShown()
		{
			((IInterstitialListener)listener).OnShown();
		}
	}
	public abstract class RewardedBaseAgent : InterstitialBaseAgent, IRewardedAgent
	{
		public RewardedBaseAgent(IRewardedListener listener) : base(listener){}
		public void AdCompleted()
		{
			((IRewardedListener)listener).OnCompleted();
		}
	}
}
