/*
 * Keeps one ad format filled from an ordered list of provider slots, holding up to two slots
 * loading or loaded at once, in list order. Each slot pairs a shared ProviderStatus with a
 * StatusListener. The listener receives the SDK callbacks, tracks a state and a deadline for its
 * slot, and calls back into the manager. UpdateStack walks the slots and, for each one, requests
 * an ad, starts provider init or attaches the listener. When the stack is short or a slot changed,
 * a one-second repeating check runs CheckState on every listener and reruns UpdateStack when a
 * lapsed deadline returns a slot to Ready. A replacement manager takes over the previous one's
 * listeners, active slot and mediation name, and stops its check loop.
 */
using System;
using OBTAVEL.ADS;
using UnityEngine;
using System.Collections.Generic;
using OBTAVEL;
using UnityEngine.Events;

namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// Subclasses supply the minimum request interval and may override showing, hiding, position,
    /// size and the event hooks.
    /// </summary>
    internal abstract class AdManagerBase
    {
        /// <summary>
        /// Target number of slots that should be loading or holding a loaded ad at once;
        /// UpdateStack stops walking once this many are counted.
        /// </summary>
        protected const int count_int_stack = 2;
        protected const float update_stack_interval = 5;

        public readonly AdType type;
        
        /// <summary>
        /// Parallel to status: slot i of both arrays describes the same provider, and the
        /// constructor trims both to the same length.
        /// </summary>
        protected readonly ProviderStatus[] providers;
        protected readonly StatusListener[] status;

        /// <summary>
        /// Bumped at the end of each UpdateStack run; a running pass compares it with the value it
        /// started with to detect that a nested UpdateStack has already finished.
        /// </summary>
        public int update_stack_version = 0;
        /// <summary>
        /// Slot last used by Show, or the carried-over slot of a previous manager; -1 until then.
        /// </summary>
        public int active_index = -1;
        public string last_mediation_name;

        /// <summary>
        /// Handle of the repeating HandleIntervals call; it is null while the loop is not running,
        /// and StartHandlerIntervals relies on that to avoid starting a second loop.
        /// </summary>
        Coroutine check_intervals_loop;

        /// <summary>
        /// Starting value of every listener's request_interval, read again whenever SetManager
        /// binds a listener.
        /// </summary>
        protected abstract float GetMinimumRequestInterval();

        /// <summary>
        /// settings holds indices into available_providers in priority order; out-of-range indices
        /// and null providers are dropped, and the kept ones are packed to the front. For example,
        /// settings {2, 0, 5} with three available providers, where entry 0 is null, keeps only
        /// provider 2, as slot 0.
        /// </summary>
        public AdManagerBase(AdType type, int[] settings, ProviderStatus[] available_providers, AdManagerBase source)
        {
            this.type = type;

            // A null settings or provider array gives a manager with no slots.
            int length = available_providers != null && settings != null ? settings.Length : 0;

            providers = new ProviderStatus[length];
            status = new StatusListener[length];

            int count = 0;
            for (int i = 0; i < length; i++)
            {
                int index = settings[i];

                if (index < available_providers.Length)
                {
                    var provider = available_providers[index];

                    if (provider != null)
                    {
                        try
                        {
                            StatusListener holder = null;

                            // A provider already held by the previous manager keeps its listener;
                            // SetManager rebinds that listener to this manager and its new slot,
                            // and resets its learned request interval.
                            int source_index = source != null ? source.IndexOf(provider) : -1;
                            if (source_index > -1)
                            {
                                holder = source.status[source_index];
                                if (holder != null)
                                {
                                    holder.SetManager(this, count);

                                    // Keeps GetLastInfo pointing at the same provider after its
                                    // slot number changes.
                                    if (source.active_index == source_index)
                                    {
                                        active_index = count;
                                    }
                                }
                            }

                            if (holder == null)
                            {
                                holder = new StatusListener();
                                holder.SetManager(this, count);
                            } 

                            providers[count] = provider;                      
                            status[count] = holder;

                            // count advances only after both arrays are written, so an exception
                            // leaves no half-filled slot.
                            count++;
                        }
                        catch (Exception e)
                        {
                            Utils.LogException(e, AdsManager.error_tag);
                        }
                    }
                }
            }

            // Trims both arrays to the filled count so that Length matches the usable slots
            // everywhere else.
            if (count == 0 && providers.Length != 0)
            {
                providers = new ProviderStatus[0];
                status = new StatusListener[0];
            }
            else if (providers.Length != count)
            {
                var converted_provider = new ProviderStatus[count];
                Array.Copy(providers, 0, converted_provider, 0, count);
                providers = converted_provider;

                var converted_status = new StatusListener[count];
                Array.Copy(status, 0, converted_status, 0, count);
                status = converted_status;
            }

            if (source != null)
            {
                last_mediation_name = source.last_mediation_name;
                // The old manager's check loop is stopped here; this manager starts its own loop
                // when UpdateStack needs it.
                CoroutineHandler.Stop(source.check_intervals_loop);
            }

            Log("Init " + count + " providers");
        }

        /// <summary>
        /// Looks up the slot by provider and does nothing for a provider this manager does not
        /// hold.
        /// </summary>
        public void CreateListener(ProviderStatus provider)
        {
            int index = IndexOf(provider);
            if(index > -1)
            {
                CreateListener(index);
            }
        }

        /// <summary>
        /// Updates a slot's listener from the provider's init state: an errored provider disables
        /// the slot, a timed-out one only records an error text, and a ready one gets the listener
        /// attached for this ad format. NotCreated and Loading providers leave the slot untouched.
        /// </summary>
        protected void CreateListener(int index)
        {
            var provider = providers[index];
            if (provider != null && status[index] != null)
            {
                AdStatus state = provider.state;

                if (state == AdStatus.Error)
                {
                    status[index].type = AdStatus.Disabled;
                    return;
                }
                else if (state == AdStatus.Timeout)
                {
                    status[index].error = "Initialization timeout";
                    return;
                }
                else if (state == AdStatus.Ready)
                {

                    // An exception from the factory leaves this false, so the slot is skipped just
                    // as when the factory refuses.
                    bool set_listener = false;
                    try
                    {
                        switch (type)
                        {
                            case AdType.Banner:
                                set_listener = provider.factory.TrySetBannerListener(status[index]);
                                break;
                            case AdType.Interstitial:
                                set_listener = provider.factory.TrySetInterListener(status[index]);
                                break;
                            case AdType.Rewarded:
                                set_listener = provider.factory.TrySetRewardedListener(status[index]);
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        Utils.LogException(e, AdsManager.error_tag);
                    }

                    if (set_listener)
                    {
                        status[index].type = AdStatus.Ready;
                        status[index].error = null;

                        // A newly usable slot may be requested at once. When this is called from
                        // UpdateStack, it nests a full pass, which the version check there
                        // detects.
                        UpdateStack();
                    }
                    else
                    {
                        status[index].type = AdStatus.Skipped;
                        Log(provider.GetName() + "Set listener failed. Provider will be skipped.");
                    }
                }
            }
        }

        public ProviderStatus this[int index]
        {
            get
            {
                return providers[index];
            }
        }

        public int IndexOf(ProviderStatus provider)
        {
            for (int i = 0; i < providers.Length; i++)
            {
                if (provider == providers[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Schedules UpdateStack about one second later through DelayedCallHandler instead of
        /// running it inline.
        /// </summary>
        public void OnEnable()
        {
            DelayedCallHandler.Invoke(this, UpdateStack, 1.0f, true, true);
        }

        /// <summary>
        /// Disposes the current ad of every slot; listener states are left as they are.
        /// </summary>
        public void OnDisable()
        {
            for (int i = 0; i < providers.Length; i++)
            {
                SafeDisposeAd(i);
            }
        }

        /// <summary>
        /// Exceptions from the provider are logged, so one failing slot does not stop the rest.
        /// </summary>
        private void SafeDisposeAd(int index)
        {
            try
            {
                if (providers[index] != null)
                {
                    providers[index].provider.DisposeAd(type);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(e, AdsManager.error_tag);
            }
        }

        /// <summary>
        /// Walks the slots in priority order until count_int_stack of them are resolved, meaning
        /// they hold a loaded ad, have a request in flight or have a provider initializing. For
        /// example, with slots A (ad loaded), B (listener Ready, no ad) and C: A counts as 1, B is
        /// requested and counts as 2, and C is not visited.
        /// </summary>
        public virtual void UpdateStack()
        {
            int resolved = 0;
            bool status_changed = false;
            int curr_version = update_stack_version;

            for (int i = 0; i < providers.Length && resolved < count_int_stack; i++)
            {
                var provider = providers[i];
                if (provider != null)
                {
                    // A nested UpdateStack, reached through CreateListener, has already advanced
                    // the version and done a full pass, so this stale pass stops without logging
                    // or starting the check loop.
                    if (curr_version != update_stack_version)
                    {
                        return;
                    }
                    var status_curr = this.status[i];

                    // Listener states not handled below, such as Error, Timeout, Wait, Ignored,
                    // Skipped and Disabled, are passed over without counting, so a later slot
                    // takes their place in the stack.
                    switch (status_curr.type)
                    {
                        case AdStatus.Ready:

                            try
                            {
                                // A Ready listener whose provider has no loaded ad needs a fresh
                                // request; a loaded ad only counts toward the stack.
                                if (provider.provider.IsAdReady(type) == false)
                                {
                                    Log("Request", i);

                                    SafeDisposeAd(i);
                                    status_changed = true;
                                    resolved++;

                                    // The loading state and its deadline are set before Request. A
                                    // false return rolls back both the count and the state, to
                                    // Ready.
                                    this.status[i].SetLoadingState();
                                    if (provider.Request(type, AdPosition.Undefined) == false)
                                    {
                                        resolved--;
                                        this.status[i].CancelLoadingState();
                                    }
                                }
                                else
                                {
                                    resolved++;
                                }
                            }
                            catch (Exception e)
                            {
                                Utils.LogException(e, AdsManager.error_tag);

                                // Only a slot that reached SetLoadingState was counted, so only
                                // then is the count undone; the error state gives the slot a retry
                                // deadline one request interval away.
                                if (this.status[i].type == AdStatus.Loading)
                                {
                                    resolved--;
                                }

                                this.status[i].SetErrorState();
                                this.status[i].error = e.Message;
                            }

                            break;
                        // An in-flight request counts, and it also marks a change so that the
                        // check loop runs to catch its timeout.
                        case AdStatus.Loading:
                            {
                                status_changed = true;
                                resolved++;
                                break;
                            }
                        // The listener has never been attached, so the provider's own init state
                        // decides. Ready attaches now, Loading counts as filling, and Error
                        // disables the slot. NotCreated subscribes this manager to the init result
                        // before starting init, and counts the slot.
                        case AdStatus.NotCreated:
                            switch (provider.state)
                            {
                                case AdStatus.Ready:
                                    CreateListener(i);
                                    break;
                                case AdStatus.Loading:
                                    resolved++;
                                    break;
                                case AdStatus.Error:
                                    status[i].type = AdStatus.Disabled;
                                    break;
                                case AdStatus.NotCreated:
                                    provider.SubscribeOnInit(this);
                                    provider.Init();
                                    resolved++;
                                    break;
                            }
                            break;
                    }
                }
            }

            // With one provider need_fill is 1, so a single resolved slot fills the stack; with
            // five providers it is 2.
            int need_fill = Math.Min(count_int_stack, providers.Length);
            Log("Update Stack status. Is filled: " + resolved + "/" + need_fill);

            // The loop is started but never stopped here; only OnLoaded tries to stop it.
            if (status_changed || resolved < need_fill)
            {
                StartHandlerIntervals();
            }

            // The modulo keeps the counter bounded; only inequality with the value captured at the
            // start of a pass matters.
            update_stack_version = (update_stack_version + 1) % 1000;
        }

        protected void StartHandlerIntervals()
        {
            if (check_intervals_loop == null)
            {
                check_intervals_loop = DelayedCallHandler.InvokeRepeating(this, HandleIntervals, 1.0f, true, true);
            }
        }

        /// <summary>
        /// Stops the check loop only when no listener has a pending deadline; Ignored and Wait
        /// slots hold float.MaxValue deadlines and so keep it running.
        /// </summary>
        private void TryStopHandlerIntervals()
        {
            for (int i = 0; i < status.Length; i++)
            {
                if (status[i].status_time_stamp > 0)
                {
                    return;
                }
            }
            CoroutineHandler.Stop(check_intervals_loop);
            check_intervals_loop = null;
        }

        private void HandleIntervals()
        {
            bool status_changed = false;

            var curr_time = Time.time;
            for (int i = 0; i < status.Length; i++)
            {
                // |= is used rather than ||, so every listener is checked and updated, not just
                // those before the first change.
                status_changed |= status[i].CheckState(curr_time);
            }

            if (status_changed)
            {
                // CheckState returns true only when a lapsed deadline put a non-loading slot back
                // to Ready, so a new pass may request it.
                UpdateStack();
            }
        }

        /// <summary>
        /// True when any slot's provider reports a loaded ad, whatever the listener's state; Show
        /// also requires a Ready listener.
        /// </summary>
        public bool IsReady()
        {
            for (int i = 0; i < providers.Length; i++)
            {
                try
                {
                    if (providers[i] != null && status[i] != null && providers[i].provider.IsAdReady(type))
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    Utils.LogException(e, AdsManager.error_tag);
                }
            }
            return false;
        }

        /// <summary>
        /// Shows from the first slot, in priority order, whose listener is Ready and whose provider
        /// has an ad. That slot becomes active_index, and the mediation name the provider returns
        /// is kept for GetLastInfo.
        /// </summary>
        public virtual bool Show()
        {
            for (int i = 0; i < providers.Length; i++)
            {
                var provider = providers[i];
                try
                {
                    if (provider != null &&
                        status[i] != null &&
                        status[i].type == AdStatus.Ready &&
                        provider.provider.IsAdReady(type))
                    {
                        Log("Try Show", i);
                        AnalyticsLog("TryShow", i);

                        active_index = i;
                        last_mediation_name = provider.ShowAd(type);

                        return true;
                    }
                }
                catch (Exception e)
                {
                    Utils.LogException(e, AdsManager.error_tag);
                }
            }
            Log("Show Failed. No Fill");

            // A no-fill is sent to analytics only when the device reports some network
            // reachability.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                AnalyticsLog("ShowFailed", -1);
            }

            return false;
        }

        public virtual bool Hide()
        {
            return false;
        }

        public virtual AdPosition GetPosition()
        {
            return AdPosition.Undefined;
        }

        public virtual AdSize GetSize()
        {
            return null;
        }

        /// <summary>
        /// A loaded ad may leave every deadline cleared, which lets the check loop stop.
        /// </summary>
        protected virtual void OnLoaded(StatusListener handler)
        {
            Log("Loaded", handler.index);

            TryStopHandlerIntervals();
        }

        /// <summary>
        /// The failed slot is now Error and is not counted, so the next pass requests a
        /// lower-priority slot in its place.
        /// </summary>
        protected virtual void OnFailedToLoad(StatusListener handler)
        {
            Warning("Failed to Load: " + handler.error, handler.index);

            UpdateStack();
        }

        protected virtual void OnCompleted(StatusListener handler)
        {
            Log("Completed", handler.index);

            AnalyticsLog("Reward", handler.index);
        }

        protected virtual void OnShown(StatusListener handler)
        {
            Log("Shown", handler.index);

            AnalyticsLog("Shown", handler.index);
        }

        void OnClosed()
        {
            OnClosed(null);
        }

        /// <summary>
        /// UpdateStack runs after every close, so the slot is checked with IsAdReady again and
        /// re-requested if it has no ad.
        /// </summary>
        protected virtual void OnClosed(StatusListener handler)
        {
            if (handler != null)
            {
                Log("Closed", handler.index);

                AnalyticsLog("Closed", handler.index);
            }
            UpdateStack();
        }

        protected virtual void OnClick(StatusListener handler)
        {
            Log("Click", handler.index);

            AnalyticsLog("Click", handler.index);
        }

        /// <summary>
        /// Returns the live listener array itself, not a copy.
        /// </summary>
        public IAdStatus[] GetStatus()
        {
            return status;
        }

        /// <summary>
        /// Out-of-range indices, including the default -1, log without a provider name.
        /// </summary>
        public void Log(string message, int index = -1)
        {
            if (OBTAVELSettings.settings.ads_manager_debug)
            {
                string index_str;
                if (index < 0 || index > providers.Length - 1)
                {
                    index_str = string.Empty;
                }
                else
                {
                    index_str = providers[index].GetName();
                }

                AdsManager.Log(type.ToString() + "\t" + index_str + message);
            }
        }

        public void Warning(string message, int index = -1)
        {
            string index_str;
            if (index < 0 || index > providers.Length - 1)
            {
                index_str = string.Empty;
            }
            else
            {
                index_str = providers[index].GetName();
            }

            AdsManager.LogWarning(type.ToString() + "\t" + index_str + message);
        }

        public void AnalyticsLog(string action, int i)
        {
            // An index outside the slots, such as the -1 from Show's no-fill path, reports the
            // adapter as All.
            string provider_name = i >= 0 && i <= providers.Length - 1 ? providers[i].GetName() : "All";
            string event_name = "OBTAVEL_AdEvent";

            var variables = new Dictionary<string, object>
            {
                { "adapter", provider_name},
                { "ad ", type.ToString()},
                { "action", action}
            };

            AnalyticsManager.Log(event_name, variables);
        }

        /// <summary>
        /// There is one listener per slot; it is both the SDK listener for all three formats and
        /// the readable status of that slot. status_time_stamp is a deadline in Time.time seconds,
        /// and 0 means no deadline.
        /// </summary>
        public sealed class StatusListener : IBannerListener, IInterstitialListener, IRewardedListener, IAdStatus
        {
            public int index;
            public string error;
            public AdStatus type = AdStatus.NotCreated;
            public float status_time_stamp;
            float last_request_time_stamp;
            /// <summary>
            /// Starts at the manager's minimum interval and grows to the longest observed load
            /// time; loading deadlines use half of it and retry deadlines all of it.
            /// </summary>
            public float request_interval;

            AdManagerBase manager;

            public AdStatus status
            {
                get
                {
                    return type;
                }
            }

            /// <summary>
            /// Also resets request_interval, so a listener carried over to a new manager loses its
            /// learned interval.
            /// </summary>
            public void SetManager(AdManagerBase manager, int index)
            {
                this.index = index;
                this.manager = manager;
                request_interval = manager.GetMinimumRequestInterval();
            }

            /// <summary>
            /// Acts only once the deadline has passed. A Loading slot becomes Timeout with a new
            /// deadline one full interval away, and reports no change. Any other state becomes
            /// Ready and reports a change, so the manager reruns UpdateStack. With an interval of
            /// 20 and a request at 100, the loading deadline is 110; at 111 the slot times out with
            /// deadline 131, and at 132 it is Ready again.
            /// </summary>
            public bool CheckState(float curr_time)
            {
                bool status_changed = false;

                if (status_time_stamp != 0 &&
                    status_time_stamp < curr_time)
                {
                    if (type == AdStatus.Loading)
                    {
                        type = AdStatus.Timeout;
                        error = "Request timeout";
                        status_time_stamp = Time.time + request_interval;
                    }
                    else
                    {
                        type = AdStatus.Ready;
                        error = null;
                        status_time_stamp = 0;

                        status_changed = true;
                    }

                    AdsInterop.SetStatus(manager.type, GetIdentifier(), false);
                }

                return status_changed;
            }

            public void SetLoadingState()
            {
                this.last_request_time_stamp = Time.time;
                type = AdStatus.Loading;
                error = null;
                status_time_stamp = last_request_time_stamp + request_interval * 0.5f;
                AdsInterop.SetStatus(manager.type, GetIdentifier(), false);
            }

            /// <summary>
            /// Reports the provider's actual readiness instead of assuming there is no ad.
            /// </summary>
            public void CancelLoadingState()
            {
                type = AdStatus.Ready;
                error = null;
                status_time_stamp = 0;
                last_request_time_stamp = 0;

                AdsInterop.SetStatus(manager.type, GetIdentifier(), IsReady());
            }

            /// <summary>
            /// The retry deadline is one full interval away, after which CheckState returns the
            /// slot to Ready.
            /// </summary>
            public void SetErrorState()
            {
                type = AdStatus.Error;
                status_time_stamp = Time.time + request_interval;
                AdsInterop.SetStatus(manager.type, GetIdentifier(), false);
                last_request_time_stamp = 0;
            }

            /// <summary>
            /// Toggles a slot in or out of a held state: NotCreated and Ignored swap, Wait returns
            /// to Ready, and any other state becomes Wait. Held states get a float.MaxValue
            /// deadline, so CheckState never releases them, and UpdateStack does not count them.
            /// Skipped and Disabled slots are left alone, as are slots whose provider is in Error
            /// or Timeout.
            /// </summary>
            public void ToggleIgnoreMode()
            {
                if (type == AdStatus.Skipped || type == AdStatus.Disabled)
                {
                    return;
                }

                var provider_status = manager[index].state;

                if (provider_status == AdStatus.Error || provider_status == AdStatus.Timeout)
                {
                    return;
                }

                switch (type)
                {
                    case AdStatus.NotCreated:
                        status_time_stamp = float.MaxValue;
                        type = AdStatus.Ignored;
                        break;
                    case AdStatus.Ignored:
                        status_time_stamp = 0;
                        error = null;
                        type = AdStatus.NotCreated;
                        break;
                    case AdStatus.Wait:
                        status_time_stamp = 0;
                        error = null;
                        type = AdStatus.Ready;
                        break;
                    default:
                        type = AdStatus.Wait;
                        status_time_stamp = float.MaxValue;
                        error = "Ignored";
                        break;
                }

                last_request_time_stamp = 0;

                AdsInterop.SetStatus(manager.type, GetIdentifier(), IsReady());
                manager.UpdateStack();
            }

            void OnClickMainThread()
            {
                manager.OnClick(this);
            }

            void OnLoadedMainThread()
            {
                error = null;
                type = AdStatus.Ready;
                // The request is answered, so its deadline no longer stands: CheckState would take
                // the loaded ad for a lapsed one and report it not ready, and OnLoaded would find it
                // pending and leave the interval checker running.
                status_time_stamp = 0;

                // Only loads started through SetLoadingState have a start time. A slower load
                // stretches the interval: with an interval of 20 and a load taking 35 seconds it
                // becomes 35, so the next loading deadline is 17.5 seconds away.
                if (last_request_time_stamp != 0)
                {
                    request_interval = Mathf.Max(request_interval, Time.time - last_request_time_stamp);
                }

                // OnLoaded runs before readiness is reported, and the start time is cleared
                // afterwards.
                manager.OnLoaded(this);

                AdsInterop.SetStatus(manager.type, GetIdentifier(), true);

                last_request_time_stamp = 0;
            }

            void OnFailedToLoadMainThread()
            {
                SetErrorState();
                manager.OnFailedToLoad(this);
            }

            void OnCompletedMainThread()
            {
                manager.OnCompleted(this);
            }

            void OnShownMainThread()
            {
                manager.OnShown(this);
            }

            void OnClosedMainThread()
            {
                manager.OnClosed(this);

                AdsInterop.SetStatus(manager.type, GetIdentifier(), false);
            }

            /// <summary>
            /// Each SDK callback is queued through NextFrameCall instead of changing manager state
            /// inside the callback.
            /// </summary>
            void IBannerListener.OnClick()
            {
                NextFrameCall.Add(OnClickMainThread);
            }

            void IBannerListener.OnLoaded()
            {
                NextFrameCall.Add(OnLoadedMainThread);
            }

            void IBannerListener.OnFailedToLoad(string error)
            {
                // error and type are written at once, under a lock, so a read made before the
                // queued handler runs already sees Error; the queued handler then adds the retry
                // deadline and informs the manager.
                lock (this)
                {
                    this.error = error;
                    type = AdStatus.Error;
                }
                NextFrameCall.Add(OnFailedToLoadMainThread);
            }

            void IRewardedListener.OnCompleted()
            {
                NextFrameCall.Add(OnCompletedMainThread);
            }

            void IInterstitialListener.OnShown()
            {
                NextFrameCall.Add(OnShownMainThread);
            }

            void OnClosedToEndFrame()
            {
                NextFrameCall.Add(OnClosedMainThread);
            }

            /// <summary>
            /// Queued twice: the first queued call only queues OnClosedMainThread, so close
            /// handling runs one queue step later than the other callbacks.
            /// </summary>
            void IInterstitialListener.OnClosed()
            {
                NextFrameCall.Add(OnClosedToEndFrame);
            }

            public AdPosition GetPosition()
            {
                return manager.GetPosition();
            }

            public AdSize GetSize()
            {
                return manager.GetSize();
            }

            /// <summary>
            /// These lookups go through the manager's indexer with index, so they rely on
            /// SetManager having bound the listener to a slot that holds a provider.
            /// </summary>
            public string GetMediationName()
            {
                var p = manager[index];
                return p.provider.GetMediationName(manager.type);
            }

            public string GetError()
            {
                return error;
            }

            public string GetStatusName()
            {
                return type.ToString();
            }

            public string GetIdentifier()
            {
                var p = manager[index];
                return p.info.identifier;
            }

            public bool IsReady()
            {
                var p = manager[index];
                return p.provider.IsAdReady(manager.type);
            }
        }
    }
}
