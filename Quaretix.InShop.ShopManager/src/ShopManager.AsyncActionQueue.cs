/*
 * Runs background shop actions and keeps them across restarts. RunAsyncAction puts a WorkLoad on
 * the thread pool, and runAsyncAction unpacks it into RunAsyncActionInternal. That method writes
 * the action to dbo.AsyncActions unless it is CLEARCACHE, runs it through
 * AsyncAction.StartOrWaitAsync after the requested delay, and deletes the row unless the run was
 * aborted. LoadUnfinishedAsyncTasksAsync reads rows that were left behind and queues them again
 * with their stored ID and remaining delay. The call procs for cache clearing, search-engine XML
 * export and product save rules do the actual work and return an AsyncActionResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Serialization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.SearchEngines;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, IBaseShopManager
    {

        #region Async actions

        /// <summary>
        /// Call proc for CLEARCACHE: delegates to doClearShopCache and turns any exception into a
        /// failed result that carries the exception, instead of letting it reach the action runner.
        /// </summary>
        private static async Task<AsyncActionResult> callClearShopCacheAsync(InShopModuleParametersTable parameters, AsyncActionRegistration actionRegistration, ILogger logger)
        {
            try
            {
                return await doClearShopCache(logger, actionRegistration);
            }
            catch (Exception ex)
            {
                var res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                logger?.Write("callApplySaveRulesOnAllProductsAsync()", ex);
                return res;
            }
        }

        private static async Task<AsyncActionResult> doClearShopCache(ILogger logger, AsyncActionRegistration actionRegistration)
        {
            // The shared static cache is cleared only when it exists and is not disposed;
            // otherwise nothing is cleared and the result still reports success.
            if (_shopCache != null && !_shopCache.IsDisposed)
            {
                _shopCache.ClearCache();
                logger.Write("..shopCache is cleared. Caller: " + actionRegistration.Source);
            }

            var result = new AsyncActionResult();

            result.Result = true;
            return result;
        }

        /// <summary>
        /// Call proc for the search-engine XML export: resolves the domain and flags from the
        /// parameters, then hands off to doGenerateXmlForSearchEnginesInternalAsync. A null
        /// parameters table is treated as empty, so every option falls back to its default.
        /// </summary>
        private static async Task<AsyncActionResult> callGenerateXmlForSearchEnginesAsync(InShopModuleParametersTable parameters, AsyncActionRegistration actionRegistration, ILogger logger)
        {
            try
            {
                ShopManager sm = new ShopManager("callGenerateXmlForSearchEnginesAsync");
                try
                {
                    var result = new AsyncActionResult();
                    if (parameters == null)
                        parameters = new InShopModuleParametersTable();

                    // The domain is remembered across runs. A supplied "domain" is stored under
                    // LastUsedDomainForSEO, and an empty one is replaced by the stored value, so a
                    // run without parameters reuses the last domain given.
                    string domainForSeo = parameters.GetValue("domain", string.Empty);
                    if (string.IsNullOrEmpty(domainForSeo))
                        domainForSeo = await sm.BusinessCore.readSVRGarbageAsync("LastUsedDomainForSEO");
                    else
                        await sm.BusinessCore.writeSVRGarbageAsync("LastUsedDomainForSEO", domainForSeo);

                    bool force = parameters.GetBool("force", defaultValue: false);

                    // Either spelling of the key is accepted: "smallchangeonly" is used when
                    // present, otherwise "smallchangesonly" is read, defaulting to false.
                    bool smallChangeOnly = parameters.GetBool("smallchangeonly", parameters.GetBool("smallchangesonly", false));

                    if (logger == null) logger = getAsyncActionsLogger();

                    // This ShopManager is only needed for the domain lookup, so it is disposed
                    // before the long export. It is also set to null so the finally block does not
                    // dispose it a second time.
                    sm.Dispose();
                    sm = null;

                    return await doGenerateXmlForSearchEnginesInternalAsync(domainForSeo, force, smallChangeOnly, actionRegistration.Source, logger, actionRegistration);
                }
                finally
                {
                    sm?.Dispose();
                }
            }
            catch (ThreadAbortException ex)
            {
                // A thread abort is reported with Aborted set. RunAsyncActionInternal then keeps
                // the action's database row, so the export can be picked up again by
                // LoadUnfinishedAsyncTasksAsync.
                var res = new AsyncActionResult();
                res.Result = false;
                res.Aborted = true;
                res.Error = ex;
                if (logger != null)
                    logger.Write("callGenerateXmlForSearchEnginesAsync", ex);
                return res;
            }
            catch (Exception ex)
            {
                var res = new AsyncActionResult();
                res.Result = false;
                res.Error = ex;
                if (logger != null)
                    logger.Write("callGenerateXmlForSearchEnginesAsync()", ex);
                return res;
            }
        }

        /// <summary>
        /// Queue running of asynchronous action. Queued tasks is run without delay unless initialDelaySeconds parameter is set.
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="initialDelaySeconds">Minimal number of seconds. If zero, delay is not applied</param>
        /// <param name="parameters"></param>
        /// <param name="caller"></param>
        public static void RunAsyncAction(AsyncActionTypeEnum actionType, int initialDelaySeconds, InShopModuleParametersTable parameters, string caller, ILogger logger = null)
        {
            // An ID of 0 marks a new action, so RunAsyncActionInternal will persist it if its type
            // is persistent.
            RunAsyncAction(0, actionType, initialDelaySeconds, parameters, caller, logger);
        }

        /// <summary>
        /// Load unfinished asynchronous actions and restart them.
        /// </summary>
        /// <param name="before"></param>
        public static async void LoadUnfinishedAsyncTasks(DateTime before)
        {
            // Starts the restore with attempt 0, which allows up to two retries after failures.
            await LoadUnfinishedAsyncTasksAsync(before, 0);
        }

        public static async void CheckScheduledTasksCalling()
        {
            bool isDevelop = false;
            if (isDevelop)
                await CheckScheduledTasksCallingAsync();
        }

        /// <summary>
        /// Startup maintenance check: runs dbo.sp_adm_CheckMaxIDs when more than an hour has passed
        /// since the time stored under CheckMaxTableIDs.Last. A missing value reads as
        /// DateTime.MinValue, so a first check always runs the procedure. Errors are logged, not
        /// rethrown.
        /// </summary>
        public static async void RunStartupAppChecksAsync()
        {
            var logger = getAsyncActionsLogger();
            try
            {
                using (var dbEngine = createDBEngine("RunStartupAppChecksAsync"))
                {
                    logger.Write("RunStartupAppChecksAsync started");
                    var lastRun = await BusinessCore.readSVRGarbageDateAsync(dbEngine, "CheckMaxTableIDs.Last", DateTime.MinValue);
                    var sinceLastRun = DateTime.Now - lastRun;
                    if (sinceLastRun.TotalHours > 1)
                    {
                        logger.Write("RunStartupAppChecksAsync: calling sp_adm_checkMaxIDs");
                        // The Object_ID test lets this statement succeed on databases where the
                        // procedure does not exist.
                        await dbEngine.ExecuteNonQueryAsync(CommandType.Text, "if Object_ID('dbo.sp_adm_CheckMaxIDs') IS NOT NULL exec dbo.sp_adm_CheckMaxIDs");
                    }
                    logger.Write("RunStartupAppChecksAsync finished");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex, "RunStartupAppChecksAsync");
            }
        }

        /// <summary>
        /// Queues again the actions that were persisted but never removed, which are unfinished or
        /// aborted ones. Only rows started before the cutoff are read, so actions queued after it
        /// are not picked up twice. Restoring is skipped entirely when
        /// AsyncActions.Restore.Disabled is true.
        /// </summary>
        private static async Task LoadUnfinishedAsyncTasksAsync(DateTime before, int attempt)
        {
            try
            {
                var logger = getAsyncActionsLogger();
                bool restoreDisabled = getWebConfigValue("AsyncActions.Restore.Disabled", false);
                if (restoreDisabled)
                    return;

                var dbEngine = createDBEngine("LoadUnifinishedAsyncTasksAsync");

                try
                {
                    string cmd = "Select intID, intActionType, intInitDelay, strParameters, strCaller, datStartTime from dbo.AsyncActions where datStartTime < @before";
                    int cnt = 0;
                    using (var reader = await dbEngine.ExecuteReaderAsync(CommandType.Text, cmd, new SqlParameter("before", before)))
                    {
                        while (await reader.ReadAsync())
                        {
                            int id = await reader.GetFieldValueAsync<int>(0);
                            // The action type is stored as a smallint, matching the short written
                            // by WriteAsyncActionToDBAsync.
                            AsyncActionTypeEnum actionType = (AsyncActionTypeEnum)(await reader.GetFieldValueAsync<short>(1));
                            int initialDelay = await reader.GetFieldValueAsync<int>(2);
                            string strParams = string.Empty;
                            if (!await reader.IsDBNullAsync(3))
                                strParams = await reader.GetFieldValueAsync<string>(3);
                            string caller = string.Empty;
                            if (!await reader.IsDBNullAsync(4))
                                caller = await reader.GetFieldValueAsync<string>(4);
                            DateTime startTime = await reader.GetFieldValueAsync<DateTime>(5);

                            // Parameters are rebuilt from the string that
                            // InShopModuleParametersTable.ToString produced when the row was
                            // written; a NULL column gives an empty table.
                            var parameters = new InShopModuleParametersTable(strParams);

                            // The stored delay is shortened by the time already passed since
                            // datStartTime. Example: a 60 s delay started 20 s ago leaves 40 s;
                            // started 90 s ago it becomes 0.
                            if (initialDelay > 0)
                            {
                                var elapsed = DateTime.Now - startTime;
                                double elapsedSeconds = elapsed.TotalSeconds;
                                if (elapsedSeconds > initialDelay)
                                    initialDelay = 0;
                                else
                                    initialDelay -= (int)elapsedSeconds;
                            }

                            // Every restored action waits at least 5 seconds, even one stored with
                            // no delay or one whose delay has already run out.
                            if (initialDelay < 5)
                                initialDelay = 5;

                            // Passing the existing ID keeps RunAsyncActionInternal from inserting
                            // a second row. The row is deleted when the restored run finishes
                            // without an abort.
                            RunAsyncAction(id, actionType, initialDelay, parameters, caller + ".RESTORED", null);

                            cnt++;
                        }
                    }
                    if (cnt > 0)
                        logger.Write(string.Format("LoadUnfinishedAsyncTasks: Restored {0} unifinished tasks", cnt));
                }
                catch (Exception ex)
                {
                    logger.Write("LoadUnfinishedAsyncTasks", ex);
                    if (attempt < 2)
                    {
                        // Retries after 15 seconds with a higher attempt number: attempt 0 retries
                        // as 1, 1 retries as 2, and 2 stops, so at most three tries are made. The
                        // retry is scheduled, not awaited, so this call returns right away.
                        Task.Delay(15000).ContinueWith((t) => LoadUnfinishedAsyncTasksAsync(before, ++attempt));
                    }
                }
                finally
                {
                    dbEngine.Dispose();
                }
            }
            catch (Exception ex)
            {
                var logger = getAsyncActionsLogger();
                logger.Write("LoadUnfinishedAsyncTasks2", ex);
            }
        }

        internal static void RunAsyncAction(int ID, AsyncActionTypeEnum actionType, int initialDelaySeconds, InShopModuleParametersTable parameters, string caller, ILogger logger)
        {
            // The work item runs on a thread-pool thread and the caller gets no result back;
            // WorkLoad carries the arguments across.
            ThreadPool.QueueUserWorkItem(runAsyncAction, new WorkLoad(ID, actionType, initialDelaySeconds, parameters, caller, logger));
        }

        internal static async void runAsyncAction(Object userState)
        {
            WorkLoad wl = userState as WorkLoad;
            await RunAsyncActionInternal(wl.ID, wl.ActionType, wl.InitialDelay, wl.Parameters, wl.Caller, wl.Logger);
        }

        /// <summary>
        /// Runs one action to completion and returns its result. A persistent action with no ID is
        /// first written to dbo.AsyncActions. After StartOrWaitAsync finishes, a row with an ID is
        /// deleted unless the result is Aborted, which leaves aborted actions for the next restore.
        /// Exceptions are logged and returned in the result instead of being thrown.
        /// </summary>
        internal static async Task<AsyncActionResult> RunAsyncActionInternal(int ID, AsyncActionTypeEnum actionType, int initialDelaySeconds, InShopModuleParametersTable parameters, string caller, ILogger logger)
        {
            if (logger == null)
                logger = getAsyncActionsLogger();

            try
            {
                // Passing true forces a collection first, so the before and after figures compare
                // live memory rather than uncollected garbage.
                long startingMemory = GC.GetTotalMemory(true);

                logger.Write(string.Format("Starting memory: {0} kB", startingMemory / 1024L));

                if (ID <= 0 && IsPersistentAsyncAction(actionType))
                {
                    // If the insert fails, WriteAsyncActionToDBAsync returns 0. The action still
                    // runs, but it is not persisted and no delete is attempted.
                    ID = await WriteAsyncActionToDBAsync(actionType, initialDelaySeconds, parameters, caller, logger);
                }

                var callProc = getCallProcByActionType(actionType);
                var asyncAction = new AsyncAction(actionType, parameters, callProc, caller, logger);
                asyncAction.ID = ID;

                AsyncActionResult result = await asyncAction.StartOrWaitAsync(initialDelaySeconds);

                //Close the action ID if not aborted
                if (ID > 0 && !result.Aborted)
                    await RemoveAsyncActionFromDBAsync(ID, logger);

                long finalMemory = GC.GetTotalMemory(true);
                // Integer division gives whole kB. Example: 3,000,000 bytes before and 3,600,000
                // after gives 600,000 / 1024 = 585 kB.
                long difMemory = (finalMemory - startingMemory) / 1024;

                if (difMemory > 0)
                    logger.Write(string.Format("Final memory: {0} kB, difference: +{1} kB", finalMemory / 1024L, difMemory));
                else
                    logger.Write(string.Format("Final memory: {0} kB, difference: {1} kB", finalMemory / 1024L, difMemory));

                return result;
            }
            catch (Exception ex)
            {
                logger.Write("RunAsyncAction", ex);
                var res = new AsyncActionResult();
                res.Error = ex;
                return res;
            }
        }

        /// <summary>
        /// Deletes the persisted row through sp_delete_AsyncAction. A failure is logged and
        /// swallowed, which leaves the row in place to be restored later.
        /// </summary>
        private static async Task RemoveAsyncActionFromDBAsync(int id, ILogger logger)
        {
            using (var dbEngine = createDBEngine("RemoveAsyncActionFromDBAsync"))
            {
                try
                {
                    List<SqlParameter> sqlParameters = new List<SqlParameter>();
                    sqlParameters.Add(new SqlParameter("intID", id));
                    await dbEngine.ExecuteNonQueryAsync("RemoveAsyncActionFromDB", CommandType.StoredProcedure, "sp_delete_AsyncAction", new SqlParameter("intID", id));
                }
                catch (Exception ex)
                {
                    logger.Write("RemoveAsyncActionFromDBAsync", ex);
                }
            }
        }

        /// <summary>
        /// Inserts the action through sp_write_AsyncAction and returns the new ID from the scalar
        /// result. A null parameters table is stored as NULL. Any error is logged and 0 is
        /// returned, which RunAsyncActionInternal treats as not persisted.
        /// </summary>
        private static async Task<int> WriteAsyncActionToDBAsync(AsyncActionTypeEnum actionType, int initialDelaySeconds, InShopModuleParametersTable parameters, string caller, ILogger logger)
        {
            using (var dbEngine = createDBEngine("WriteAsyncActionToDBAsync"))
            {
                try
                {
                    List<SqlParameter> sqlParameters = new List<SqlParameter>();
                    sqlParameters.Add(new SqlParameter("intActionType", (short)actionType));
                    sqlParameters.Add(new SqlParameter("intInitDelay", initialDelaySeconds));
                    string strParameters = null;
                    if (parameters != null)
                        strParameters = parameters.ToString();
                    sqlParameters.Add(new SqlParameter("strParameters", strParameters)); 
                    sqlParameters.Add(new SqlParameter("strCaller", caller));
                    var o = await (Task<object>)dbEngine.ExecuteScalarAsync("WriteAsyncActionToDB", CommandType.StoredProcedure, "sp_write_AsyncAction", sqlParameters.ToArray());
                    int id = Convert.ToInt32(o);
                    return id;
                }
                catch (Exception ex)
                {
                    logger.Write("WriteAsyncActionToDBAsync", ex);
                    return 0;
                }
            }
        }

        /// <summary>
        /// CLEARCACHE is the only type kept out of the database; every other action type is
        /// persisted and so can be restored.
        /// </summary>
        private static bool IsPersistentAsyncAction(AsyncActionTypeEnum actionType)
        {
            if (actionType == AsyncActionTypeEnum.CLEARCACHE)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Awaitable variant: runs the action directly in the caller's flow, with no database row
        /// and no memory logging, and returns its result.
        /// </summary>
        public static async Task<AsyncActionResult> RunAsyncActionAsync(AsyncActionTypeEnum actionType,
            int initialDelaySeconds,
            InShopModuleParametersTable parameters,
            string caller,
            ILogger logger)
        {
            if (logger == null)
                logger = getAsyncActionsLogger();

            var callProc = getCallProcByActionType(actionType);
            var asyncAction = new AsyncAction(actionType, parameters, callProc, caller, logger);

            return await asyncAction.StartOrWaitAsync(initialDelaySeconds);
        }

        /// <summary>
        /// Runs the XML feed export. If no abortable action is supplied, a local registration is
        /// created and unregistered in the finally block. Failures come back as a result with
        /// Result false and Error set rather than as exceptions.
        /// </summary>
        private static async Task<AsyncActionResult> doGenerateXmlForSearchEnginesInternalAsync(string domainForSeo, bool Force, bool smallChangeOnly, string caller, ILogger logger, IAbortableAction abortableAction = null)
        {
            string AppRootPath = HttpRuntime.AppDomainAppPath;
            var result = new AsyncActionResult();
            AsyncActionRegistration localRegistration = null;

            // When XmlFeeds.FullExport.NotInDayHours is set, a full export requested between 07:00
            // and 17:59 becomes a small-change export. Example: at 14:30 the hour is 14, so
            // smallChangeOnly turns true; at 06:45 or 18:00 the full export stays.
            if (!smallChangeOnly)
            {
                bool notInDayHours = getWebConfigValue("XmlFeeds.FullExport.NotInDayHours", false);
                if (notInDayHours)
                {
                    int hour = DateTime.Now.Hour;
                    if (hour > 6 && hour < 18)
                        smallChangeOnly = true;
                }
            }

            logger.Write(String.Format("Spoustim asynchronni generovani XML..., domainForSeo={0}, Force={1}, smallChangeOnly={2}", domainForSeo, Force.ToString(), smallChangeOnly.ToString()));
            try
            {

                DateTime startTime = DateTime.Now;
                EnumFinishState result2 = EnumFinishState.ABORTED;

                ShopManager sm = new ShopManager("doGenerateXmlForSearchEnginesInternalAsync");
                try
                {
                    if (abortableAction == null)
                    {
                        localRegistration = registerAsyncAction("GenerateXmlForSearchEngines", caller);
                        abortableAction = localRegistration;
                    }

                    BusinessCore businessCore = sm.BusinessCore;

                    businessCore.ServerMode = true;

                    IFriendlyFilterTranslator friendlyFilterTranslator = null;
                    {
                        // The business core's friendly URL manager is preferred, with
                        // FriendlyURLManagerAccessor.Current as the fallback. When neither exists,
                        // no friendly filter translator is used and the protocol stays http.
                        IFriendlyURLManager FURLM = businessCore.FriendlyUrlManager;
                        if (FURLM == null)
                            FURLM = FriendlyURLManagerAccessor.Current;
                        if (FURLM != null)
                        {
                            // InitTranslationByID is paired with DeinitTranslationByID in the
                            // finally below, which runs on success and on failure.
                            FURLM.InitTranslationByID(sm.Infrastructure);

                            logger.Write("..generovani XML: FURLM.Enabled=" + FURLM.Enabled.ToString() + ", FURLM.IsInitialized=" + FURLM.IsInitialized.ToString());

                            friendlyFilterTranslator = sm.GetFriendlyFilterTranslator();
                        }
                        else
                            logger.Write("..generovani XML: FURLM is null!");

                        ShutdownHelper shutdown = null;
                        try
                        {
                            // XmlFeedSettings.MainDomain, when set, overrides the domain passed
                            // in. The protocol is then chosen for that final domain.
                            string domain = domainForSeo;
                            if (!string.IsNullOrEmpty(businessCore.XmlFeedSettings.MainDomain))
                                domain = businessCore.XmlFeedSettings.MainDomain;

                            string protocol = "http:";
                            if (FURLM != null)
                            {
                                if (FURLM.IsRequiredHTTPS(domain))
                                    protocol = "https:";
                            }

                            businessCore.WebAppDomain = protocol + "//" + domain;
                            businessCore.ElectronicGoodsSetting = sm.getElectronicGoodsSetting();

                            string outputSubDir = getWebConfigValue("searchengines.outputdirectory", string.Empty);

                            shutdown = new ShutdownHelper(logger);
                            shutdown.Start();

                            // Config is read from searchengines\config under the app root. Output
                            // goes under robots, optionally in the subfolder named by
                            // searchengines.outputdirectory.
                            SearchEngineSettings ses = new SearchEngineSettings(Path.Combine(AppRootPath, "searchengines\\config\\"), Path.Combine(AppRootPath, "robots\\" + outputSubDir));
                            ses.StartupConditionsForDomains = sm.GetStartupConditionsForAllDomains();
                            ses.DomainForSeo = domain;
                            ses.ProtocolForSeo = protocol;

                            var feedsResult = await ses.ExportXmlAsync(businessCore, friendlyFilterTranslator, Force, null, logger, smallChangeOnly, abortableAction);
                            result2 = feedsResult.Result;

                            result.Details = feedsResult.ToXml();
                            result.Message = feedsResult.Message;
                            // Result is set true as soon as ExportXmlAsync returns; the block
                            // below sets it back to false for other finish states.
                            result.Result = true;

                            // A finish state other than SUCCEEDED or OUTDATED, such as FAILED or
                            // ABORTED, marks the whole result as failed. The last exception the
                            // settings object recorded is copied into the message.
                            if (result2 != EnumFinishState.SUCCEEDED && result2 != EnumFinishState.OUTDATED)
                            {
                                if (ses.LastException != null)
                                {
                                    feedsResult.Message = ses.LastException.Message;
                                    if (ses.LastException.InnerException != null)
                                    {
                                        var ie = ses.LastException.InnerException;
                                        // Inner exceptions are followed while the current one is a
                                        // TargetInvocationException with an inner exception, so
                                        // the appended message is that of the first exception that
                                        // is not such a wrapper.
                                        while (ie is System.Reflection.TargetInvocationException && ie.InnerException != null)
                                            ie = ie.InnerException;
                                        feedsResult.Message += "; " + ie.Message;
                                    }
                                }

                                result.Details = feedsResult.ToXml();
                                result.Error = ses.LastException;
                                result.Result = false;
                            }
                        }
                        finally
                        {
                            // These cleanup steps run whether the export completes, fails or
                            // throws.
                            BusinessCore.SetXmlExportCancelled();
                            if (shutdown != null)
                                shutdown.Dispose();
                            if (FURLM != null)
                                FURLM.DeinitTranslationByID();
                        }

                        TimeSpan duration = DateTime.Now - startTime;
                        if (result.Result)
                            logger.Write(string.Format("SUCCESS generovani XML with result: {1}...Trvani: {0}", StaticFunctions.FormatDuration(duration), result2.ToString()));
                    }
                }
                finally
                {
                    // result.Result is still false if anything above threw, so failure is logged
                    // here before the outer catch also logs the exception.
                    if (!result.Result)
                        logger.Write("FAILED generovani XML...");
                    if (sm != null)
                    {
                        sm.Dispose();
                        unregisterAsyncAction(localRegistration);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                logger.Write("doGenerateXmlForSearchEnginesInternalAsync()", ex);
                result.Error = ex;
                return result;
            }
        }

        #endregion

        #region Product rules

        /// <summary>
        /// Applies product save rules to all products. It releases _productSaveRulesLock on every
        /// exit, so it expects that lock to be held when it is called. Start, finish, result and
        /// error details are written as SVR garbage keys under ProductSaveRules.*.
        /// </summary>
        private static async Task<AsyncActionResult> applySaveRulesOnAllProductsAsync(BusinessCore businessCore, ILogger logger, IAbortableAction actionRegistration)
        {
            AsyncActionResult result = new AsyncActionResult();

            DateTime start = DateTime.Now;
            try
            {
                actionRegistration.StartPhase("START");

                int updatedCount = 0;
                int totalCount = 0;

                result.Result = false;
                businessCore.ForExchange = false;

                // An enabled cache is swapped for a new, disabled CacheManager, so this run works
                // without the cache.
                if (businessCore.Cache != null && businessCore.Cache.Enabled)
                {
                    businessCore.Cache = new CacheManager("CacheEmpty", "CacheEmpty");
                    businessCore.Cache.Enabled = false;
                }

                // Changes are made under the AUTOSAVERULE nest, which is created on first use.
                businessCore.UserSession.UserNest = businessCore.GetNest("AUTOSAVERULE");
                if (businessCore.UserSession.UserNest == null)
                    businessCore.UserSession.UserNest = businessCore.CreateNest("AUTOSAVERULE");

                // The last successful full-apply time is passed to GetSaveRules. The start of this
                // run is recorded separately, so a run that fails still leaves its start time.
                DateTime lastApplied = await businessCore.readSVRGarbageDateAsync("ProductSaveRules.LastFullAppliedOn", DateTime.MinValue);
                await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullStart", DateTime.Now);

                actionRegistration.StartPhase("Initialization");

                SaveRulesList saveRules = businessCore.GetSaveRules(ISObjectTypeEnum.ISObjectTypeProduct, true, lastApplied, true);

                int appliedRulesCount = 0;
                int removingRulesCount = 0;
                int newRulesCount = 0;
                bool isAbort = false;
                // This loop only counts rules; nothing is applied here. Removing rules are counted
                // and skipped. Switch-case rules count as applied but neither new nor existing.
                // Other rules count as applied, and as new when their ProductSaveRule is not yet
                // used. Example: 1 removing, 1 switch-case, 2 unused and 3 used rules give
                // removing 1, applied 6, new 2.
                foreach (SaveRule rule in saveRules)
                {
                    if (rule.Removing)
                    {
                        logger.Write(string.Format("..removing Rule {0}", rule.ToString()));
                        ++removingRulesCount;
                        continue;
                    }

                    if (rule is SwitchCaseSaveRule)
                    {
                        logger.Write(string.Format("..applying switch-case Rule {0}", rule.ToString()));
                        ++appliedRulesCount;
                        continue;
                    }

                    ++appliedRulesCount;
                    if (!rule.ProductSaveRule.IsUsed)
                    {
                        logger.Write(string.Format("..new Rule {0}", rule.ToString()));
                        ++newRulesCount;
                    }
                    else
                        logger.Write(string.Format("..existing Rule {0}", rule.ToString()));
                }

                logger.Write(string.Format("..applying newRules: {0}, allRules: {1}, removingRules: {2}", newRulesCount, appliedRulesCount, removingRulesCount));

                try
                {
                    ApplySaveRulesResult applyResult;
                    // More than 10 rules are applied sequentially; 10 or fewer go through the
                    // per-rule SQL path. The count includes removing rules, so 8 normal and 3
                    // removing rules (11) take the sequential path.
                    if (saveRules.Count > 10)
                        applyResult = await applySaveRulesOnAllProductsSequentiallyAsync(businessCore, saveRules, logger, actionRegistration);
                    else
                        applyResult = await applySaveRulesOnAllProductsBySQLAsync(businessCore, saveRules, logger, actionRegistration);

                    isAbort = applyResult.IsAbort;
                    updatedCount = applyResult.UpdatedCount;
                    totalCount = applyResult.TotalCount;
                    int removedRulesCount = removingRulesCount;
                    {
                        result.Error = applyResult.Error;
                    }

                    // LastFullAppliedOn and the statistics are written only for a complete,
                    // non-aborted success. LastFullAppliedOn gets the run's start time, not its
                    // end time.
                    if (applyResult.Result && !isAbort)
                    {
                        result.Result = true;

                        await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullAppliedOn", start);
                        TimeSpan elapsed = DateTime.Now - start;
                        await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullApply.Duration", elapsed);
                        await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullApply.UpdatedProducts", updatedCount);
                        await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullApply.AppliedRulesCount", appliedRulesCount);
                        await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullApply.NewRulesCount", newRulesCount);
                        await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullApply.RemovedRulesCount", removedRulesCount);
                    }
                }
                finally
                {
                    var elapsed = DateTime.Now - start;
                    await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullResult", result.Result);

                    string msg;
                    if (!isAbort)
                        msg = String.Format("ApplySaveRulesOnAllProductsAsync finished with result: {2}, updated {0}/{1} products, duration: {3}", updatedCount, totalCount, result.Result, elapsed);
                    else
                        msg = String.Format("ApplySaveRulesOnAllProductsAsync ABORTED, updated {0}/{1} products, duration: {2}", updatedCount, totalCount, elapsed);

                    result.Message = msg;

                    logger.Write(msg);

                    // Follow-up work runs whenever products changed, even if the run failed or
                    // aborted. Prefilled sign tables and level product counts are refreshed, and a
                    // CLEARCACHE is queued with a 5 second delay.
                    if (updatedCount > 0)
                    {
                        actionRegistration.StartPhase("Update prefilled tables");

                        logger.Write("..calling updatePrefilledSignTablesAsync");
                        await UpdatePrefilledSignTablesAsync(businessCore, logger);

                        logger.Write("..calling callUpdateProductCountInLevelExAsync");
                        await callUpdateProductCountInLevelExAsync(businessCore, logger);

                        logger.Write("..invoking async CLEARCACHE");
                        RunAsyncAction(AsyncActionTypeEnum.CLEARCACHE, 5, null, "applySaveRulesOnAllProductsAsync", logger);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text and time are stored so the failure can be read later from the SVR
                // garbage keys.
                result.Result = false;
                result.Error = ex;
                await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullError", ex.Message);
                await businessCore.writeSVRGarbageAsync("ProductSaveRules.LastFullErrorDate", DateTime.Now);
                logger.Write("applySaveRulesOnAllProductsAsync()", ex);
                businessCore.LogError(ex.Message, 1, 999, 0, "applySaveRulesOnAllProductsAsync");
            }
            finally
            {
                _productSaveRulesLock.Unlock();
            }
            return result;
        }
        /// <summary>
        /// Applies each rule in turn with ApplyOnAllAsync. A rule that throws sets Result false and
        /// records its exception, but the loop carries on with the next rule, so Error holds the
        /// last exception. An abort reported by a rule sets IsAbort without ending the loop.
        /// </summary>
        private static async Task<ApplySaveRulesResult> applySaveRulesOnAllProductsBySQLAsync(BusinessCore businessCore, SaveRulesList saveRules, ILogger logger, IAbortableAction actionRegistration)
        {
            ApplySaveRulesResult result = new ApplySaveRulesResult();
            result.Result = true;
            SaveRule.DebugEnabled = businessCore.getWebConfigValue("ProductSaveRules.DebugEnabled", false);
            foreach (SaveRule rule in saveRules)
            {
                try
                {
                    if (logger != null)
                        logger.Write("..applying SaveRule with SQL: " + rule.ToString());
                    actionRegistration.StartPhase("Rule: " + rule.ToString());
                    var res = await rule.ApplyOnAllAsync(businessCore, logger, actionRegistration);
                    // Only rules that did not throw are marked as used.
                    rule.MarkAsUsed();
                    if (logger != null)
                        logger.Write("..SaveRule SUCCEEDED: " + rule.ToString() + ", result: " + res.ToString());
                    if (res.IsAbort)
                        result.IsAbort = true;
                    // TotalCount is taken from the first rule that reports a nonzero count, while
                    // UpdatedCount is summed. Example: rules updating 3 and 5 products give 8.
                    if (result.TotalCount == 0)
                        result.TotalCount = res.TotalCount;
                    result.UpdatedCount += res.UpdatedCount;
                    // Result stays true only while every rule succeeds.
                    result.Result = result.Result && res.Result;
                }
                catch (Exception ex)
                {
                    result.Result = false;
                    result.Error = ex;
                    if (logger != null)
                        logger.Write(ex);
                }
            }
            return result;
        }

        #endregion Product rules

    }
}
