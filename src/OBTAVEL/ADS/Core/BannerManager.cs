/*
 * Runs the banner waterfall on top of AdManagerBase. UpdateStack requests or refreshes loads in
 * provider order until count_int_stack slots are filled. UpdateVisible shows the first ready idle
 * provider loaded at the current position and hides the previous one. The AdsInterop refresh event
 * changes position or size and restarts loading. A banner that was just shown waits out a
 * five-second minimum before DelayedUpdateVisible swaps it.
 */
using System;
using System.Text;
using OBTAVEL;
using OBTAVEL.ADS;
using UnityEngine;

namespace OBTAVEL.ADS.Core
{
	sealed class BannerManager : AdManagerBase
	{
		const float minimum_visible_time = 5f;
		AdPosition position;
		AdSize size;
		bool visible;
		float last_shown_timestamp;
		Coroutine update_visible_delayed;
		/// <summary>
		/// When a source manager is replaced, its refresh handler is removed first, so only this
		/// manager reacts to OnRefreshBannerAd. With no providers the constructor returns before
		/// subscribing.
		/// </summary>
		public BannerManager(int[] settings, ProviderStatus[] available_providers, BannerManager source = null)
			: base(AdType.Banner, settings, available_providers, source) {
			if (source != null) {
				AdsInterop.OnRefreshBannerAd -= source.RefreshBannerAd;
			}
			if (providers.Length == 0) {
				return;
			}
			if (source == null) {
				// A fresh manager takes its starting position and size from SmallBannerLifecycle.
				var lifecycle = new SmallBannerLifecycle();
				position = lifecycle.GetPosition();
				size = lifecycle.GetSize();
			} else {
				this.position = source.position;
				this.size = source.size;
				this.visible = source.visible;
				this.last_shown_timestamp = source.last_shown_timestamp;
				this.update_visible_delayed = source.update_visible_delayed;
			}
			AdsInterop.OnRefreshBannerAd += RefreshBannerAd;
		}
		protected override float GetMinimumRequestInterval()
		{
			return AdsManager.minumum_request_interval;
		}
		public override AdPosition GetPosition()
		{
			return position;
		}
		public override AdSize GetSize()
		{
			return size;
		}

		/// <summary>
		/// The version is bumped at the end of each pass. A mismatch inside the loop means
		/// UpdateStack ran again during this pass, so the outdated pass returns before restarting
		/// timers or bumping the version.
		/// </summary>
		public override void UpdateStack()
		{
			int fill = 0;
			bool loading_new = false;
			var version = update_stack_version;
			for (int i = 0; i < providers.Length && fill < count_int_stack; i++) {
				var provider = providers[i];
				if (provider == null) {
					continue;
				}
				if (version != update_stack_version) {
					return;
				}
				var handler = status[i];
				switch (handler.type) {
					case AdStatus.Idle:
					case AdStatus.Loading:
					case AdStatus.Loaded: {
						try {
							// Providers that are loading, loaded or holding a ready ad are
							// re-requested only when their banner was loaded at another position
							// or the size changed. A provider that is not loading counts as
							// filled.
							if (handler.type == AdStatus.Loaded || handler.type == AdStatus.Loading || provider.provider.IsAdReady(type)) {
								bool need_refresh_position = provider.banner_loaded_position != position;
								bool need_refresh_size = provider.banner_size_changed && size != null;
								if (need_refresh_position || need_refresh_size) {
									StringBuilder str = new StringBuilder("Request Refresh");
									if (need_refresh_position) {
										str.Append(" Position(").Append(position.ToString()).Append(")");
									}
									if (need_refresh_size) {
										str.Append(" Size").Append(size.ToString());
									}
									Log(str.ToString(), i);
									loading_new = true;
									handler.SetLoadingState();
									// If the refresh request is refused, the state is rolled back
									// and break leaves the switch without counting this provider.
									if (!provider.Request(type, position)) {
										handler.CancelLoadingState();
										break;
									}
								}
								if (handler.type != AdStatus.Loading) {
									++fill;
								}
							} else if (handler.type == AdStatus.Idle) {
								Log("Request Position(" + position.ToString() + ") Size" + size.ToString(), i);
								loading_new = true;
								++fill;
								handler.SetLoadingState();
								if (!provider.Request(type, position)) {
									--fill;
									handler.CancelLoadingState();
								}
							}
						}
						catch (Exception e) {
							Utils.LogException(e, AdsManager.error_tag);
							if (handler.type == AdStatus.Loaded) {
								--fill;
							}
							handler.SetErrorState();
							handler.error = e.Message;
						}
					}
					break;
					// A provider not yet attached to this manager is handled by its state. An idle
					// one gets a listener and a loaded one counts. An errored one is disabled
					// here, and an uninitialized one is started and counted as pending.
					case AdStatus.NotInitialized: {
						switch (provider.state) {
							case AdStatus.Idle: {
								CreateListener(i);
							}
							break;
							case AdStatus.Loaded: {
								++fill;
							}
							break;
							case AdStatus.Error: {
								handler.type = AdStatus.Disabled;
							}
							break;
							case AdStatus.NotInitialized: {
								provider.SubscribeOnInit(this);
								provider.Init();
								++fill;
							}
							break;
						}
					}
					break;
				}
			}
			// Example: count_int_stack 2 with 5 providers needs a fill of 2, and with 1 provider
			// needs 1. Timers restart when something new was requested or the stack is short.
			var min_fill = System.Math.Min(count_int_stack, providers.Length);
			Log("Update Stack status. Is filled: " + fill + "/" + min_fill, -1);
			if (loading_new || fill < min_fill) {
				StartHandlerIntervals();
			}
			update_stack_version = (update_stack_version + 1) % 1000;
		}

		public void Show(bool ignored) { Show(); }
		/// <summary>
		/// Always returns true. It acts only on a change from hidden to visible, going through the
		/// delayed path.
		/// </summary>
		public override bool Show()
		{
			if (!visible) {
				visible = true;
				DelayedUpdateVisible();
			}
			return true;
		}

		public override bool Hide()
		{
			if (visible) {
				visible = false;
				UpdateVisible();
			}
			return true;
		}

		/// <summary>
		/// Picks the first provider that is idle, ready and loaded at the current position. The
		/// previously active provider is hidden unless it is picked again. If ShowAd throws, that
		/// provider goes to error state and selection reruns, so the next candidate is tried.
		/// </summary>
		private void UpdateVisible()
		{
			CancelDelayedUpdateVisible();
			var was_active = active_index;
			active_index = -1;
			for (int i = 0; i < status.Length; i++) {
				try {
					var provider = providers[i];
					if (provider == null) {
						continue;
					}
					if (visible && active_index < 0 && status[i].type == AdStatus.Idle && provider.banner_loaded_position == position && provider.provider.IsAdReady(type)) {
						active_index = i;
					} else if (was_active == i) {
						provider.provider.HideAd(type);
					}
				}
				catch (Exception e) {
					Utils.LogException(e, AdsManager.error_tag);
					if (active_index == i) {
						active_index = -1;
					}
				}
			}
			if (active_index > -1) {
				try {
					last_mediation_name = providers[active_index].ShowAd(type);
					AnalyticsLog("Shown", active_index);
					last_shown_timestamp = Time.time;
				}
				catch (Exception e) {
					Utils.LogException(e, AdsManager.error_tag);
					status[active_index].error = e.Message;
					status[active_index].SetErrorState();
					UpdateVisible();
					return;
				}
			}
			Log("Update Visible = " + visible, active_index);
		}

		/// <summary>
		/// AdPosition.None and a null size mean keep the current value. A size change flags every
		/// provider for reload. Any change hides the shown banner and reloads at once, skipping the
		/// five-second minimum.
		/// </summary>
		private void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size)
		{
			bool any_changed = false;
			if (ad_pos != AdPosition.None && position != ad_pos) {
				this.position = ad_pos;
				any_changed = true;
			}
			if (ad_size != null && size != ad_size) {
				this.size = ad_size;
				for (int i = 0; i < providers.Length; i++) {
					var pr = providers[i];
					if (pr != null) {
						pr.banner_size_changed = true;
					}
				}
				any_changed = true;
			}
			if (any_changed) {
				try {
					if (active_index > -1) {
						providers[active_index].provider.HideAd(type);
					}
				}
				catch (Exception e) {
					Utils.LogException(e, AdsManager.error_tag);
				}
				active_index = -1;
				CancelDelayedUpdateVisible();
				UpdateStack();
			}
		}

		protected override void OnLoaded(StatusListener handler)
		{
			base.OnLoaded(handler);
			// Rechecks visibility when nothing is shown or the loaded provider ranks earlier, e.g.
			// active index 3 and provider 1 loads.
			if (active_index < 0 || active_index > handler.index) {
				DelayedUpdateVisible();
			}
		}

		protected override void OnFailedToLoad(StatusListener handler)
		{
			base.OnFailedToLoad(handler);
			// Only a failure of the provider on screen forces an immediate reselection.
			if (active_index == handler.index) {
				UpdateVisible();
			}
		}

		private void CancelDelayedUpdateVisible()
		{
			CoroutineHandler.Stop(update_visible_delayed);
			update_visible_delayed = null;
			last_shown_timestamp = 0;
		}

		/// <summary>
		/// wait = last shown time + 5 - now; e.g. shown at 10 s and called at 12 s gives a 3 s
		/// delay. While a delayed call is pending, further calls do nothing.
		/// </summary>
		private void DelayedUpdateVisible()
		{
			if (update_visible_delayed == null) {
				var wait = last_shown_timestamp - Time.time + minimum_visible_time;
				if (wait > 0) {
					update_visible_delayed = DelayedCallHandler.Invoke(this, UpdateVisible, wait, true, true);
				} else {
					UpdateVisible();
				}
			}
		}
	}
}
