/*
 * Nested helpers for the shop manager. AsyncAction runs a named background action at most once at
 * a time: it delays or postpones it while any dependency action is locked or waiting, and retries
 * it after a failure. Dependencies come from a static table of action types, each mapped to a
 * shared RunLocker. The remaining classes are small self-contained utilities: rights-holder filter
 * lists that decide whether a product is enabled, per-country currency and language defaults, a
 * domain registry kept in an XML file, IPv4 range matching, a ring-buffer log rate limiter, and
 * database-connection problem tracking.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, Modules.IBaseShopManager
    {
        #region --- "Async" calls ---
        private partial class AsyncAction : BusinessLayer.IAsyncAction
        {
            /// <summary>
            /// Returns the action types that must be idle before an action of the given type may
            /// run. The list is built fresh on each call. For example, GENERATEXML waits for six
            /// types, AUTOGROUPING and CLEARCACHE wait only for PRODUCTSAVERULES, and EVENT or any
            /// type without a case gets an empty list, so it never waits on other actions.
            /// </summary>
            private static List<AsyncActionTypeEnum> GetWaitForListByType(AsyncActionTypeEnum type)
            {
                List<AsyncActionTypeEnum> list = new List<AsyncActionTypeEnum>();
                switch (type)
                {
                    case AsyncActionTypeEnum.PRODUCTEVENT:
                        list.Add(AsyncActionTypeEnum.AUTOGROUPING);
                        list.Add(AsyncActionTypeEnum.PRICEPRECALCULATION);
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.EVENT:
                        break;
                    case AsyncActionTypeEnum.GENERATESMALLCHANGESXML:
                        list.Add(AsyncActionTypeEnum.AUTOGROUPING);
                        list.Add(AsyncActionTypeEnum.GENERATEXML);
                        list.Add(AsyncActionTypeEnum.INITCOMBINEDPROPERTIES);
                        list.Add(AsyncActionTypeEnum.PRICEPRECALCULATION);
                        list.Add(AsyncActionTypeEnum.LOADCURRENCYRATES);
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.GENERATEXML:
                        list.Add(AsyncActionTypeEnum.AUTOGROUPING);
                        list.Add(AsyncActionTypeEnum.GENERATESMALLCHANGESXML);
                        list.Add(AsyncActionTypeEnum.INITCOMBINEDPROPERTIES);
                        list.Add(AsyncActionTypeEnum.PRICEPRECALCULATION);
                        list.Add(AsyncActionTypeEnum.LOADCURRENCYRATES);
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.INITCOMBINEDPROPERTIES:
                        list.Add(AsyncActionTypeEnum.AUTOGROUPING);
                        list.Add(AsyncActionTypeEnum.PRICEPRECALCULATION);
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.PRECALCCOMBINEDPROPERTIES:
                        list.Add(AsyncActionTypeEnum.AUTOGROUPING);
                        list.Add(AsyncActionTypeEnum.INITCOMBINEDPROPERTIES);
                        list.Add(AsyncActionTypeEnum.PRICEPRECALCULATION);
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.PRICEPRECALCULATION:
                        list.Add(AsyncActionTypeEnum.AUTOGROUPING);
                        list.Add(AsyncActionTypeEnum.LOADCURRENCYRATES);
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.AUTOGROUPING:
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                    case AsyncActionTypeEnum.CLEARCACHE:
                        list.Add(AsyncActionTypeEnum.PRODUCTSAVERULES);
                        break;
                }
                return list;
            }

            /// <summary>
            /// Maps dependency types to their lockers through getRunLockerByType. A locker that is
            /// the same object as _runLocker is dropped, so an action never waits on its own lock.
            /// This matters because GENERATEXML and GENERATESMALLCHANGESXML map to one shared
            /// locker while each lists the other as a dependency. A type with no locker mapping
            /// makes getRunLockerByType throw.
            /// </summary>
            private List<RunLocker> GetWaitForLocks(List<AsyncActionTypeEnum> types)
            {
                List<RunLocker> locks = new List<RunLocker>();
                foreach (AsyncActionTypeEnum type in types)
                {
                    RunLocker locker = getRunLockerByType(type);
                    if (locker != _runLocker) locks.Add(locker);
                }
                return locks;
            }

            /// <summary>
            /// Only PRODUCTEVENT and EVENT get an extra in-place lock: the search engine settings
            /// main lock. startOrWaitAsync checks it before running and delays the action 30
            /// seconds while it is held. Every other type returns null and skips that check.
            /// </summary>
            private static RunLock getInplaceRunLockByType(AsyncActionTypeEnum type)
            {
                switch (type)
                {
                    case AsyncActionTypeEnum.PRODUCTEVENT:
                    case AsyncActionTypeEnum.EVENT:
                        return DataExchange.SearchEngines.SearchEngineSettings.MainLock;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Maps each action type to its static RunLocker. Types sharing a locker exclude each
            /// other from running at the same time. EVENT and PRODUCTEVENT have no case here and
            /// throw ArgumentException, so those types must get their locker some other way, such
            /// as getRunLockerForEvent.
            /// </summary>
            private static RunLocker getRunLockerByType(AsyncActionTypeEnum type)
            {
                switch (type)
                {
                    case AsyncActionTypeEnum.GENERATESMALLCHANGESXML: return _generateXmlLock;
                    case AsyncActionTypeEnum.GENERATEXML: return _generateXmlLock;
                    case AsyncActionTypeEnum.INITCOMBINEDPROPERTIES: return _initCombinedPropertiesLock;
                    case AsyncActionTypeEnum.PRECALCCOMBINEDPROPERTIES: return _precalcCombinedPropertiesLock;
                    case AsyncActionTypeEnum.PRICEPRECALCULATION: return _pricePrecalculationLock;
                    case AsyncActionTypeEnum.PRODUCTSAVERULES: return _productSaveRulesLock;
                    case AsyncActionTypeEnum.RELOADPICKUPPOINTS: return _reloadPickupPointsLock;
                    case AsyncActionTypeEnum.LOADCURRENCYRATES: return _loadCurrencyRatesLock;
                    case AsyncActionTypeEnum.CLEARCACHE: return _clearCacheLock;
                    case AsyncActionTypeEnum.AUTOGROUPING: return _autogroupingLock;
                    case AsyncActionTypeEnum.REMINDABANDONEDCARTS: return _remindCartsLock;
                    case AsyncActionTypeEnum.DELETEREMOVEDPRODUCTFILES: return _deleteRemovedFilesLock;
                    default:
                        throw new ArgumentException("Unknown async action type " + type.ToString());
                }
            }

            /// <summary>
            /// Gives one RunLocker per event name, so all actions for the same event serialize on
            /// the same instance. GetOrAdd builds a new RunLocker on every call but returns the
            /// stored one when the name already exists. A null name yields null rather than a
            /// locker.
            /// </summary>
            private static RunLocker getRunLockerForEvent(string eventName)
            {
                if (eventName == null)
                    return null;
                RunLocker locker = _eventsLocks.GetOrAdd(eventName, new RunLocker(eventName));
                return locker;
            }

            public string ActionName { get { return _actionName; } }
            public int ID { get; internal set; }

            internal async Task<AsyncActionResult> StartOrWaitAsync()
            {
                return await StartOrWaitAsync(0);
            }

            internal async Task<AsyncActionResult> StartOrWaitAsync(int delay)
            {
                return await startOrWaitAsync(delay, true, 1);
            }

            /// <summary>
            /// Core scheduler. With delay &gt; 0 it registers as waiting, sleeps, marks itself
            /// pending and re-enters with delay 0. With delay 0 it skips if another instance is
            /// waiting, waits out or skips busy dependencies, honours the in-place lock, takes
            /// _runLocker and runs _callProc. Any exception is logged and turns into a not-run
            /// result. attempt counts retries and is carried through every re-entry.
            /// </summary>
            private async Task<AsyncActionResult> startOrWaitAsync(int delay, bool logDelay, int attempt)
            {
                // Shared result for every path that does not run the action. Result stays false,
                // and Skipped, Cancelled or Message tell callers why.
                var notRun = new AsyncActionResult();
                notRun.Result = false;
                try
                {
                    if (delay > 0)
                    {
                        // Only one delayed instance per action may wait. A second delayed request
                        // clears its pending mark and returns a not-run result without Skipped or
                        // Cancelled set.
                        if (!_runLocker.IsWaiting())
                        {
                            if (logDelay)
                            {
                                if (attempt <= 1)
                                    WriteLog("Planning action " + ActionName + " after " + delay + " seconds");
                                else
                                    WriteLog("Planning " + attempt + ". attempt for action " + ActionName + " after " + delay + " seconds");
                            }

                            // The registration makes the planned run visible, with its attempt
                            // number, to whatever lists waiting actions. It is removed in the
                            // finally below, even if the delay is interrupted.
                            var waitingReg = RegisterWaitingAction(ActionName, _caller, this);
                            waitingReg.Attempt = attempt;

                            // Setting waiting before the delay makes later immediate requests for
                            // this action skip instead of running beside the planned one.
                            _runLocker.SetWaiting();
                            try
                            {
                                await Task.Delay(delay * 1000);
                            }
                            finally
                            {
                                // Marking pending before clearing waiting leaves no moment in
                                // which the locker looks idle. Dependants polling IsPending keep
                                // waiting until this instance locks or gives up.
                                UnregisterWaitingAction(waitingReg);
                                _runLocker.SetPending();
                                _runLocker.ResetWaiting();
                            }
                            // Re-enters as an immediate run with logging off, because the plan was
                            // already logged. The attempt number is kept.
                            return await startOrWaitAsync(0, false, attempt);
                        }
                        else
                        {
                            _runLocker.ResetPending();
                            return notRun;
                        }
                    }
                    else
                    {
                        // An immediate request arriving while a delayed instance of the same
                        // action waits is dropped, since that instance will run later anyway.
                        if (_runLocker.IsWaiting())
                        {
                            WriteLog("Skipping action " + ActionName + " because the same action is already waiting.");
                            notRun.Message = "Another task " + ActionName + " is already waiting";
                            notRun.Skipped = true;
                            _runLocker.ResetPending();
                            return notRun;
                        }

                        // if any action that must wait for is running wait
                        bool canContinue = true;

                        // first check
                        foreach (RunLocker waitForLock in _waitForLocks)
                        {
                            string state = "";
                            // A dependency that is pending is between waking from its delay and
                            // locking or giving up. Polling every 100 ms until it settles avoids
                            // judging it idle too early.
                            while (waitForLock.IsPending())
                            {
                                await Task.Delay(100);
                            }

                            // A locked (running) or waiting dependency blocks this action. Its
                            // state text only feeds the log lines below.
                            if (waitForLock.IsLocked())
                            {
                                state = "locked";
                                canContinue = false;
                            }
                            else if (waitForLock.IsWaiting())
                            {
                                state = "waiting";
                                canContinue = false;
                            }

                            // Only one instance may wait on a dependency. If this action already
                            // has a waiting instance, this call returns as skipped rather than
                            // queuing a second waiter.
                            if (!canContinue)
                            {
                                bool canPostpone = _runLocker.IsWaiting() == false;  // cannot postpone if there is already another instance of this action waiting
                                if (canPostpone)
                                {
                                    WriteLog("Cannot run action " + ActionName + " because " + waitForLock.Name + " is " + state + ". Replanning for another 30 s.");
                                    // waitForLockRelease sets this action's waiting flag and polls
                                    // every second. It returns false on an abort request or when
                                    // the dependency's Timeout has passed, and that ends as
                                    // Cancelled. On true the loop moves on to the next dependency,
                                    // and locks already passed are not checked again.
                                    canContinue = await waitForLockRelease(waitForLock, attempt);
                                    if (!canContinue)
                                    {
                                        notRun.Message = "waiting for " + waitForLock.Name + " cancelled";
                                        _runLocker.ResetPending();
                                        notRun.Cancelled = true;
                                        return notRun;
                                    }
                                }
                                else     // skip
                                {
                                    WriteLog("Skipping action " + ActionName + " because " + waitForLock.Name + " is " + state + ". The same action is already waiting.");
                                    notRun.Message = "Another task " + ActionName + " is already waiting";
                                    _runLocker.ResetPending();
                                    notRun.Skipped = true;
                                    return notRun;
                                }
                            }
                        }

                        // second check - is another one token from pending
                        if (_runLocker.IsWaiting())
                        {
                            // Another request for the same action may have started waiting while
                            // this one checked its dependencies. That instance takes over, and
                            // this call is skipped.
                            _runLocker.ResetPending();
                            WriteLog("Skipping action " + ActionName + " because the same action is already waiting.");
                            notRun.Message = "Another task " + ActionName + " is already waiting";
                            notRun.Skipped = true;
                            return notRun;
                        }

                        // While the in-place lock is held, the action is rescheduled as a delayed
                        // run 30 seconds later with the attempt increased by one. Every such
                        // reschedule raises the attempt count.
                        if (_inplaceRunLock != null && _inplaceRunLock.IsLocked())  // inplace lock exists, but it's tested only in threads that action
                        {
                            return await startOrWaitAsync(30, true, attempt + 1);
                        }

                        // try to lock
                        if (!_runLocker.TryLock())
                        {
                            // postpone
                            WriteLog("Cannot run action " + ActionName + " because the same action is already running. Replanning...");
                            // If the same action is already running, this call waits for that run
                            // to release _runLocker. It then re-enters with delay 0 and repeats
                            // all checks, because dependencies may have changed meanwhile.
                            canContinue = await waitForLockRelease(_runLocker, attempt);
                            if (!canContinue)
                            {
                                notRun.Message = "waiting for " + _runLocker.Name + " cancelled";
                                notRun.Cancelled = true;
                                return notRun;
                            }
                            return await startOrWaitAsync(0, true, attempt);
                        }

                        // From here _runLocker is held. The outer finally releases it on every
                        // path, including exceptions from _callProc.
                        AsyncActionResult result;
                        try
                        {
                            // The run registration carries the attempt, the locker timeout and the
                            // phase the action reports. result.LastPhase copies that phase back to
                            // the caller after the run.
                            var runReg = registerAsyncAction(ActionName, _caller, this);
                            try
                            {
                                runReg.Attempt = attempt;
                                runReg.Timeout = _runLocker.Timeout;

                                WriteLog("Starting action " + ActionName + "...");
                                // _callProc does the real work with the stored parameters, the
                                // registration and the logger. A returned result with Result false
                                // drives the retry logic below.
                                result = await _callProc(_parameters, runReg, _logger);
                                result.LastPhase = runReg.LastStartedPhase;
                                WriteLog("Finished action " + ActionName + ", returns " + result.ToString());
                                runReg.Result = result.Result;
                                // A failure stores the exception message if there is an error,
                                // otherwise result.Message, as the registration's error.
                                if (!result.Result)
                                {
                                    if (result.Error != null)
                                        runReg.Error = result.Error.Message;
                                    else
                                        runReg.Error = result.Message;
                                    runReg.Details = result.Details;
                                    // Up to two retries, each 10 seconds after the failure:
                                    // attempt 1 fails and schedules attempt 2, attempt 2 fails and
                                    // schedules attempt 3, and a failing attempt 3 is marked
                                    // Cancelled. An abort request also stops retrying.
                                    if (attempt <= 2 && runReg.IsAbortRequested() == false)
                                        invokeRepeat(attempt + 1);
                                    else
                                        result.Cancelled = true;
                                }
                                else
                                {
                                    runReg.Error = result.Message;
                                    runReg.Details = result.Details;
                                }
                            }
                            finally
                            {
                                // Unregistering happens before Unlock, so the registration
                                // vanishes before another instance can acquire the locker.
                                unregisterAsyncAction(runReg);
                            }
                        }
                        finally
                        {
                            // Releasing here lets instances blocked in waitForLockRelease or in a
                            // failed TryLock proceed.
                            _runLocker.Unlock();  // relase ActionName threads to test lock
                        }
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // The logger is optional. When it is null the exception is swallowed without a
                    // trace and only the not-run result reports the failure.
                    if (_logger != null)
                        _logger.Write("startOrWaitAsync(" + ActionName + ")", ex);
                    _runLocker.ResetPending();
                    return notRun;
                }
            }

            /// <summary>
            /// Marks the action pending at once, while this run still holds the lock, so dependants
            /// keep waiting through the gap before the retry. The retry then runs in the background
            /// with a 10-second delay. Its task is not awaited, and its result is discarded.
            /// </summary>
            private void invokeRepeat(int attempt)
            {
                _runLocker.SetPending();
                Task.Run<AsyncActionResult>(async () => await startOrWaitAsync(10, true, attempt));
            }

            /// <summary>
            /// Waits until waitForLock is released, polling once per second. Returns true when
            /// free, or false on an abort request or when the locker's Timeout elapses from the
            /// registration start. It always calls ResetWaitingWithPending on exit, balancing the
            /// SetWaiting at the start. The waiting registration's caller text names the awaited
            /// lock so listings show what blocks the action.
            /// </summary>
            private async Task<bool> waitForLockRelease(RunLocker waitForLock, int attempt)
            {
                _runLocker.SetWaiting();
                try
                {
                    var waitReg = RegisterWaitingAction(ActionName, _caller + ".waiting for " + waitForLock.Name);
                    try
                    {
                        waitReg.Attempt = attempt;
                        // A dependency that is waiting or pending counts as busy. Our own lock does
                        // not, because our own waiting and pending flags would never clear here.
                        while (waitForLock.IsLocked() || (waitForLock != _runLocker && (waitForLock.IsWaiting() || waitForLock.IsPending())))
                        {
                            await Task.Delay(1000);
                            if (waitReg.IsAbortRequested()) return false;
                            // A null Timeout means no limit. The wait then ends only on release or
                            // an abort request.
                            if (waitForLock.Timeout != null)
                            {
                                TimeSpan elapsed = DateTime.Now - waitReg.StartTime;
                                if (elapsed > waitForLock.Timeout)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    finally
                    {
                        UnregisterWaitingAction(waitReg);
                    }
                    return true;
                }
                finally
                {
                    _runLocker.ResetWaitingWithPending();
                }
            }

            /// <summary>
            /// Prefixes messages with "&gt;&gt;&gt;" so scheduler lines stand out in the shared
            /// log. Nothing is written when no logger is set.
            /// </summary>
            private void WriteLog(string message)
            {
                if (_logger != null)
                    _logger.Write(">>> " + message);
            }
        }
        /// <summary>
        /// Plain holder of timing, progress and message data for one system error check. The Lock*
        /// field types hold the values shared between threads.
        /// </summary>
        private class SystemErrorRegistration
        {
            public LockDateTime StartTime;
            public LockDateTime LastCheck;
            public LockBool InProgress;
            public LockDateTime EndTime;
            public String Message;
        }
        #endregion  // async calls
#region --- TargetCountryByIPSetting
        /// <summary>
        /// Per-country defaults for currency and language when a visitor's country comes from their
        /// IP. Countries without an entry fall back to EUR and EN.
        /// </summary>
        internal class TargetCountryByIPSetting
        {
            public bool SetLanguage = true;
            public bool SetCurrency = true;
            public string DefCurrencyCode = "EUR";
            public string DefLangCode = "EN";
            public Dictionary<string, string> DefCurrencyCodeForCountry = new Dictionary<string, string>();
            public Dictionary<string, string> DefLangCodeForCountry = new Dictionary<string, string>();

            public TargetCountryByIPSetting()
            {
                DefCurrencyCodeForCountry.Add("CZ", "CZK");
                DefCurrencyCodeForCountry.Add("SK", "CZK");
                DefLangCodeForCountry.Add("CZ", "CS");
                // Slovakia is mapped to Czech because the language menu offers no Slovak.
                DefLangCodeForCountry.Add("SK", "CS");    // v databazi jsou ruzne varianty slovenciny, pouzit chceme Cestinu, protoze slovenstina neni v menu
            }

            /// <summary>
            /// Exact-key lookup, so case matters: "SK" gives "CZK", but "sk" or "DE" gives "EUR". A
            /// null countryCode makes Dictionary.ContainsKey throw ArgumentNullException.
            /// </summary>
            internal string GetDefCurrencyCode(string countryCode)
            {
                if (DefCurrencyCodeForCountry.ContainsKey(countryCode))
                    return DefCurrencyCodeForCountry[countryCode];
                else
                    return DefCurrencyCode;
            }

            /// <summary>
            /// Same lookup rule as GetDefCurrencyCode: "CZ" gives "CS", and any unlisted code gives
            /// "EN".
            /// </summary>
            internal string GetDefLangCode(string countryCode)
            {
                if (DefLangCodeForCountry.ContainsKey(countryCode))
                    return DefLangCodeForCountry[countryCode];
                else
                    return DefLangCode;
            }
        }
        #endregion
#region --- FilterForRightsHolderList
        /// <summary>
        /// List of rights-holder filters that keeps no filter already replaced by a later one.
        /// Replacement is decided by FilterForRightsHolder.Replaces.
        /// </summary>
        private class FilterForRightsHolderList : List<BusinessLayer.FilterForRightsHolder>
        {
            /// <summary>
            /// A candidate may be added only if no filter in the list replaces it. An empty list
            /// accepts everything.
            /// </summary>
            public bool getCanAddFilter(BusinessLayer.FilterForRightsHolder aFilter)
            {
                foreach (BusinessLayer.FilterForRightsHolder f in this)
                {
                    if (f.Replaces(aFilter)) return false;
                }
                return true;
            }

            /// <summary>
            /// Hides List.Add with new, so only calls made through this type evict filters. A call
            /// through a List&lt;FilterForRightsHolder&gt; reference bypasses this method.
            /// Iterating backwards keeps RemoveAt from shifting entries not yet visited, and the
            /// new item is always appended.
            /// </summary>
            public new void Add(BusinessLayer.FilterForRightsHolder item)
            {
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    BusinessLayer.FilterForRightsHolder lFilter = this[i];
                    if (item.Replaces(lFilter)) this.RemoveAt(i);
                }
                base.Add(item);
            }

            /// <summary>
            /// Picks the enabling filters allowed to override disablingFilter. Direct always
            /// qualifies, Higher needs a priority at or above it, Same needs an equal priority, and
            /// SameRightsholder needs the same rights holder. Example: against a disabling filter
            /// of priority 5, a Higher filter of priority 5 or 7 qualifies but one of priority 3
            /// does not. Any other Mode2 leaves canUse false. The result is built with the
            /// overriding Add, so qualifying filters may still evict each other.
            /// </summary>
            internal FilterForRightsHolderList SelectAllowingFiltersForFilter(BusinessLayer.FilterForRightsHolder disablingFilter)
            {
                FilterForRightsHolderList items = new FilterForRightsHolderList();
                foreach (BusinessLayer.FilterForRightsHolder f in this)
                {
                    if (f.FilterType == BusinessLayer.EnumFilterType.ENABLING)
                    {
                        bool canUse = false;
                        switch (f.Mode2)
                        {
                            case BusinessLayer.FilterForRightsHolder.EnumFilterOverrideMode.Direct: canUse = true; break;
                            case BusinessLayer.FilterForRightsHolder.EnumFilterOverrideMode.Higher: canUse = f.Priority >= disablingFilter.Priority; break;
                            case BusinessLayer.FilterForRightsHolder.EnumFilterOverrideMode.Same: canUse = f.Priority == disablingFilter.Priority; break;
                            case BusinessLayer.FilterForRightsHolder.EnumFilterOverrideMode.SameRightsholder: canUse = f.IDRightsHolder == disablingFilter.IDRightsHolder; break;
                        }
                        if (canUse) items.Add(f);
                    }
                }
                return items;
            }
        }
        #endregion  // FilterForRightsHolderList
#region --- FilterForAccount
        /// <summary>
        /// One disabling filter together with the enabling filters that may override it.
        /// </summary>
        internal class FilterForAccount
        {
            public BusinessLayer.FilterForRightsHolder DisablingFilter { get; private set; }
            public List<BusinessLayer.FilterForRightsHolder> EnablingFilters { get; private set; }

            public FilterForAccount(BusinessLayer.FilterForRightsHolder disablingFilter)
            {
                DisablingFilter = disablingFilter;
                EnablingFilters = new List<BusinessLayer.FilterForRightsHolder>();
            }

            /// <summary>
            /// A product is disabled only when the disabling filter matches it and no enabling
            /// filter does. Any matching enabling filter wins, and an empty enabling list leaves
            /// every match disabled.
            /// </summary>
            internal bool IsProductDisabled(BusinessLayer.Product product)
            {
                if (DisablingFilter.MatchesProduct(product))
                {
                    foreach (BusinessLayer.FilterForRightsHolder f in EnablingFilters)
                    {
                        if (f.MatchesProduct(product))
                            return false;
                    }
                    return true;
                }
                else
                    return false;
            }
        }

        internal class FiltersForAccountList : List<FilterForAccount>
        {
            /// <summary>
            /// A product is enabled only if no entry disables it, so an empty list enables every
            /// product. The scan stops at the first disabling entry.
            /// </summary>
            internal bool IsProductEnabled(BusinessLayer.Product product)
            {
                foreach (FilterForAccount f in this)
                {
                    if (f.IsProductDisabled(product))
                        return false;
                }
                return true;
            }
        }
        #endregion
#region --- UpdateTimeForLevelsDict

        /// <summary>
        /// Thread-safe map from level ID to the latest update time.
        /// </summary>
        private class UpdateTimeForLevelsDict : ConcurrentDictionary<int, DateTime>
        {
            public void Update(int idLevel, DateTime time)
            {
                // Keeps the later of the stored and new times, so updates that arrive out of order
                // never move a level back. Example: stored 10:05, update 10:02, and 10:05 stays.
                AddOrUpdate(idLevel, time, (k, v) => time > v ? time : v);
            }
            /// <summary>
            /// Returns null for a level that was never updated, rather than DateTime.MinValue.
            /// </summary>
            public DateTime? GetTime(int idLevel)
            {
                if (TryGetValue(idLevel, out DateTime time))
                    return time;
                else
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// Holds a physical path with its existence flag and last-modified time.
        /// </summary>
        private class PhysFileHolder
        {
            public string PhysPath { get; set; }
            public bool Exists { get; set; }
            public DateTime LastModified { get; set; }
        }

        private class UsedDomain
        {
            public string Domain;
            public DateTime LastUsed;

            /// <summary>
            /// Uses the current time as the last use for a fresh registration.
            /// </summary>
            public UsedDomain(string domain)
            {
                Domain = domain;
                LastUsed = DateTime.Now;
            }

            /// <summary>
            /// Restores an entry loaded from file with its saved timestamp.
            /// </summary>
            internal UsedDomain(string domain, DateTime lastUsed)
            {
                Domain = domain;
                LastUsed = lastUsed;
            }
        }

        /// <summary>
        /// Thread-safe registry of recently used domains, mirrored to the XML file given to Load.
        /// Register also uses that path when saving.
        /// </summary>
        private class UsedDomains: ConcurrentDictionary<string, UsedDomain>
        {
            private DateTime _lastSave = DateTime.Now;
            private bool _wasSaved = false;
            private object _locker = new object();
            private string _path;

            /// <summary>
            /// Keys are lowercased, so "Shop.EXAMPLE" and "shop.example" share an entry while
            /// Domain keeps the latest spelling. A save runs when the file was never saved, the
            /// last save is over 10 minutes old, or the count grew. Monitor.TryEnter lets a
            /// concurrent caller skip the save instead of blocking. A save exception reaches the
            /// caller after the monitor is released.
            /// </summary>
            public void Register(string domain)
            {
                UsedDomain d = new UsedDomain(domain);
                int count = this.Count;
                this.AddOrUpdate(domain.ToLower(), d, (key, oldValue) => d);
                if (((_lastSave.AddMinutes(10) < DateTime.Now) || !_wasSaved) || this.Count > count)
                {
                    if (Monitor.TryEnter(_locker))
                    {
                        try
                        {
                            Save(_path);
                        }
                        finally
                        {
                            Monitor.Exit(_locker);
                        }
                    }
                }
            }

            /// <summary>
            /// Remembers the path for later saves, then loads /domains/domain entries. An entry
            /// without lastused counts as used now, and entries last used 30 days or more ago are
            /// dropped. Convert.ToDateTime reads the "O" round-trip text that Save writes. A
            /// missing file leaves the registry empty without an error.
            /// </summary>
            public void Load(string path)
            {
                _path = path;
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);
                    XmlNodeList list = doc.SelectNodes("/domains/domain");
                    foreach (XmlNode node in list)
                    {
                        string domain = node.InnerText;
                        DateTime lastused = DateTime.Now;
                        string lstUsed = StaticFunctions.GetAttributeValue(node, "lastused");
                        if (lstUsed != string.Empty)
                            lastused = Convert.ToDateTime(lstUsed);
                        if (lastused.AddDays(30) > DateTime.Now)
                            this.TryAdd(domain, new UsedDomain(domain, lastused));
                    }
                }
            }

            /// <summary>
            /// Writes every entry as &lt;domain lastused="..."&gt;name&lt;/domain&gt; under a
            /// &lt;domains&gt; root. The old file is moved to path + "~" first, so a reader never
            /// sees a half-written list. If writing fails, the old file is moved back and the
            /// exception is rethrown. After a successful save the "~" copy is left on disk.
            /// </summary>
            public void Save(string path)
            {
                XmlDocument doc = new XmlDocument();
                XmlNode rootNode = doc.CreateElement("domains");

                doc.AppendChild(rootNode);

                foreach(string key in this.Keys)
                {
                    UsedDomain d = this[key];

                    XmlNode node = doc.CreateElement("domain");
                    node.InnerText = d.Domain;
                    StaticFunctions.SetAttributeValue(node, "lastused", d.LastUsed.ToString("O"));
                    rootNode.AppendChild(node);
                }
                bool renameBefore = false;
                string newPath = path + "~";
                if (File.Exists(path))
                {
                    // pokud se bude ukládat velký soubor, tak by se při ukládání mohl mezitím číst a vrátit se redukovaný seznam domén
                    // proto původní soubor přejmenuji
                    // pokud se zápis nezdaří, přejemnuji původní soubor
                    if (File.Exists(newPath))
                        File.Delete(newPath);
                    File.Move(path, newPath);
                    renameBefore = true;
                }

                try
                {
                    doc.Save(path);
                    _lastSave = DateTime.Now;
                    _wasSaved = true;
                }
                catch(Exception)
                {
                    if (renameBefore)
                        File.Move(newPath, path);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inclusive IPv4 range parsed from "a.b.c.d" or "a.b.c.d-e.f.g.h". A single address gives
        /// a range of one.
        /// </summary>
        private class IPv4Range
        {
            public uint MinIP { get; private set; }
            public uint MaxIP { get; private set; }

            /// <summary>
            /// Only the first two parts of a split on '-' are used. A range with its bounds
            /// reversed matches nothing.
            /// </summary>
            public IPv4Range(string value)
            {
                string[] parts = value.Split('-');
                if (parts.Length == 1)
                {
                    MinIP = IpToInt(parts[0]);
                    MaxIP = MinIP;
                }
                else
                {
                    MinIP = IpToInt(parts[0]);
                    MaxIP = IpToInt(parts[1]);
                }
            }

            public static uint IpToInt(string IP)
            {
                System.Net.IPAddress ip = System.Net.IPAddress.Parse(IP);
                byte[] bytes = ip.GetAddressBytes();
                Array.Reverse(bytes);
                uint intIP = BitConverter.ToUInt32(bytes, 0);
                return intIP;
            }

            /// <summary>
            /// The address is parsed on every call. Both bounds are inclusive.
            /// </summary>
            public bool IsInRange(string address)
            {
                uint ip = IpToInt(address);
                return ip >= MinIP && ip <= MaxIP;
            }
        }

        /// <summary>
        /// Rate limiter for log writes that counts allowed writes in a ring of per-interval buckets
        /// covering the last _TotalSeconds. Above the limit, only new distinct messages pass, plus
        /// one write every 5 seconds.
        /// </summary>
        private class LogLimiter
        {
            // prvý interval: jsou vypsané všechny zprávy až do 5 * int * sec
            // dále jsou vypisovány jen zprávy, které můžeme ještě vypsat; aby nedocházelo k duplicitám, tyto je ukládáme do tabulky

            private LockLong[] _writes;
            /// <summary>
            /// Average writes per second allowed over the whole window, giving _MaxWritesLimit = 5
            /// × intervals × seconds per interval.
            /// </summary>
            private const int LIMIT_PER_SECOND = 5;
            /// <summary>
            /// While limited, at least one write is let through once this many seconds have passed
            /// since the last allowed write.
            /// </summary>
            private const int LIMITED_WRITE_PER_SECONDS = 5;
            /// <summary>
            /// Distinct messages already let through during the current limited period. It is
            /// cleared once the total drops back under the limit.
            /// </summary>
            ConcurrentDictionary<string, bool> _messagesInPeriod;

            private bool _Disabled = true;

            private object _locker = new object();
            private string LastMessage { get { lock (_locker) { return _LastMessage; } } set { lock (_locker) { _LastMessage = value; } } }

            private LockDateTime _lastWriteTryTime = new LockDateTime();
            private LockDateTime _lastAllowedWriteTime = new LockDateTime();

            private int _IntervalsCount = 10;
            private int _MaxWritesLimit = 40000;
            private int _limitMessages = 1000;
            private int _SecondsPerInterval = 60;
            private int _TotalSeconds = 600;
            private DateTime _StartTime = DateTime.Now;
            private string _LastMessage = String.Empty;

            private LockBool _isLimited = new LockBool(false); // aby bylo snizeno zatizeni, kdyz je log zahlcen jinymi zpravami


            /// <summary>
            /// Example: 10 intervals of 60 s give a 600 s window and a limit of 5 × 10 × 60 = 3000
            /// writes. The buckets are allocated fresh here.
            /// </summary>
            public LogLimiter(int intervalsCount, int secondsPerInterval)
            {
                _IntervalsCount = intervalsCount;
                _SecondsPerInterval = secondsPerInterval;
                _TotalSeconds = _IntervalsCount * _SecondsPerInterval;
                _MaxWritesLimit = LIMIT_PER_SECOND * intervalsCount * secondsPerInterval;
                InitCounters();
            }

            public bool IsLimited { get { return _isLimited.Bool; } }

            /// <summary>
            /// While _Disabled is set, the method returns true at once with no counting. Otherwise
            /// it first drops stale buckets and then compares the window total with
            /// _MaxWritesLimit. Any exception also allows the write, so a limiter failure never
            /// suppresses logging.
            /// </summary>
            public bool CanWrite(string message)
            {
                try
                {
                    if (_Disabled) return true;

                    EraseAbandonedBands();
                    bool WriteAllowed = true;

                    int IntervalSum = GetSum();
                    if (IntervalSum > _MaxWritesLimit)
                    {
                        WriteAllowed = false;
                        _isLimited.Bool = true;
                        // While limited, a message differing from the previous one passes if fewer
                        // than 1000 distinct messages were let through and this text has not yet
                        // been seen in the period.
                        if (message != LastMessage)   // message pri limitovani
                        {
                            if (CountOfMessages < _limitMessages)
                            {
                                if (!IsUsedMessage(message))
                                    WriteAllowed = true;
                            }
                        }

                        if (!WriteAllowed)
                        {
                            DateTime d = _lastAllowedWriteTime.DateTime;
                            if ((DateTime.Now - d).TotalSeconds > LIMITED_WRITE_PER_SECONDS) WriteAllowed = true;
                        }
                    }
                    else
                    {
                        _isLimited.Bool = false;
                        if (_messagesInPeriod.Count > 0) _messagesInPeriod.Clear();
                    }
                    LastMessage = message;
                    if (WriteAllowed)
                        IncrementWrite();

                    // Every attempt, allowed or not, updates the last-try time.
                    // EraseAbandonedBands uses it to know which buckets went unused.
                    _lastWriteTryTime.DateTime = DateTime.Now;
                    return WriteAllowed;
                }
                catch (Exception)
                {
                    return true;
                }
            }

            /// <summary>
            /// Replaces both the message set and the buckets, resetting all counts to zero.
            /// </summary>
            private void InitCounters()
            {
                _messagesInPeriod = new ConcurrentDictionary<string, bool>();
                _writes = new LockLong[_IntervalsCount];
                for (int i = 0; i < _IntervalsCount; i++)
                {
                    _writes[i] = new LockLong();
                }
            }

            private int CountOfMessages
            {
                get
                {
                    return _messagesInPeriod.Count;
                }
            }

            /// <summary>
            /// Records the message on first sight and reports false. Later calls with the same text
            /// report true until the set is cleared.
            /// </summary>
            private bool IsUsedMessage(string message)
            {
                ConcurrentDictionary<string, bool> dict = _messagesInPeriod;
                if (!dict.ContainsKey(message))
                {
                    dict.TryAdd(message, true);
                    return false;
                }
                else
                    return true;
            }

            private void IncrementWrite()
            {
                _writes[CurrentIndex].Inc();
                _lastAllowedWriteTime.DateTime = DateTime.Now;
            }

            /// <summary>
            /// Zeroes buckets for intervals with no attempts, so counts from a previous lap of the
            /// ring are not added in. If the last try is older than the whole window, everything is
            /// reset.
            /// </summary>
            private void EraseAbandonedBands()
            {
                // vynulování nezapsaných intervalů
                DateTime now = DateTime.Now;
                DateTime lastWriteTime = _lastWriteTryTime.DateTime;
                if ((now - lastWriteTime).TotalSeconds > _TotalSeconds)  // zbytecne tam byla starsi data
                {
                    // vsechno vymaze
                    InitCounters();
                }
                else
                {
                    // Example with 10 buckets: last try in bucket 8 and now in bucket 1, so the
                    // ring wrapped and buckets 9, 0 and 1 are zeroed. Last try 3 and now 5 zeroes
                    // 4 and 5. Equal indexes zero nothing, because the current bucket is still in
                    // use.
                    int cur = CurrentIndex;
                    int Last = LastIndex;
                    if (cur < Last)  // hotovej kruh
                    {
                        if (GetNextIndex(Last) != cur)
                        {
                            for (int index = GetNextIndex(Last); index != cur; index = GetNextIndex(index))
                            {
                                _writes[index].Int = 0;
                            }
                        }
                        _writes[cur].Int = 0;
                    }
                    else if (cur > Last)
                    {
                        for (int index = Last + 1; index <= cur; index++)
                        {
                            _writes[index].Int = 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Bucket for the current time: whole seconds since _StartTime divided by the interval
            /// length, modulo the bucket count. Example: 125 s with 60 s intervals gives bucket 2,
            /// and 615 s with 10 buckets gives bucket 0.
            /// </summary>
            private int CurrentIndex
            {
                get
                {
                    TimeSpan t = DateTime.Now - _StartTime;
                    int S = (int)t.TotalSeconds;
                    int I = S / _SecondsPerInterval;
                    int L = I % _IntervalsCount;
                    return L;
                }
            }

            /// <summary>
            /// Bucket of the last write attempt, computed the same way as CurrentIndex.
            /// </summary>
            private int LastIndex
            {
                get
                {
                    DateTime lastWriteTime = _lastWriteTryTime.DateTime;
                    TimeSpan t = lastWriteTime - _StartTime;
                    int S = (int)t.TotalSeconds;
                    int I = S / _SecondsPerInterval;
                    int J = I % _IntervalsCount;
                    return J;
                }
            }

            private int GetNextIndex(int index)
            {
                int Next = index + 1;
                if (Next >= _IntervalsCount) Next = 0;
                return Next;
            }

            private int GetPrevIndex(int index)
            {
                int Prev = index - 1;
                if (Prev < 0) Prev = _IntervalsCount - 1;
                return Prev;
            }

            private int GetSum()
            {
                return GetSum(_IntervalsCount);
            }

            /// <summary>
            /// Sums buckets walking backwards from the current one. With the full count it covers
            /// the whole ring, so the result is the total for the window.
            /// </summary>
            private int GetSum(int pocetIntervalu)
            {
                int CurIndex = CurrentIndex;
                int sum = 0;
                for (int i = 0; i < pocetIntervalu; i++)
                {
                    LockLong t = _writes[CurIndex];
                    sum = sum + t.Int;
                    CurIndex = GetPrevIndex(CurIndex);
                }
                return sum;
            }
        }

        /// <summary>
        /// Pairs a precompilable flag with the precompilable module type it applies to.
        /// </summary>
        private class TagIsPrecompilable
        {
            public bool IsPrecompilable;
            public Modules.InShopModulePrecompilableType PrecompType;
        }

        /// <summary>
        /// One period of database connection trouble.
        /// </summary>
        public class DBConnectionLogItem
        {
            public DateTime StartTime;
            public DateTime EndTime;
            public TimeSpan Duration { get { return EndTime - StartTime; } }

            /// <summary>
            /// Shows only times when the period started today, otherwise full dates. Example:
            /// "2:05:10 — 2:07:40".
            /// </summary>
            public override string ToString()
            {
                string itemFormat = "{0:yyyy-MM-dd H:mm:ss} — {1:yyyy-MM-dd H:mm:ss}";
                if (StartTime.Date == DateTime.Today)
                    itemFormat = "{0:H:mm:ss} — {1:H:mm:ss}";
                return string.Format(itemFormat, StartTime, EndTime);
            }
        }

        private partial class DBConnectionStatus
        {
            private object _locker = new object();
            private LockBool _IsProblem = new LockBool(false);
            private LockBool _statusSaved = new LockBool(false);
            private LockDateTime _firstOK = new LockDateTime(0);

            private LockDateTime _ProblemStart = new LockDateTime(0);
            private LockDateTime _ProblemEnd = new LockDateTime(0);

            private List<DBConnectionLogItem> _prevProblems = new List<DBConnectionLogItem>();

            /// <summary>
            /// Restores the saved state at construction through Load.
            /// </summary>
            public DBConnectionStatus()
            {
                Load();
            }

            public List<DBConnectionLogItem> LastProblems { get { return _prevProblems; } }

            /// <summary>
            /// Acts only on the change from OK to problem, so repeated failures keep the first
            /// start time. It records the start, clears _firstOK, sets the flag and saves, all
            /// under _locker. The flag is read before the lock is taken, so two threads racing here
            /// may both record a start.
            /// </summary>
            public void SetIsProblem()
            {
                if (!_IsProblem.Bool)
                {
                    lock (_locker)
                    {
                        _ProblemStart.DateTime = DateTime.Now;
                        _firstOK = null;
                        _IsProblem.Change(true);
                        Save();
                    }
                }
            }
        }

    }
}
