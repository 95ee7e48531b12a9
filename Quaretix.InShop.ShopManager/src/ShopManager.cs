/*
 * Runs application health checks, keeps page and restart counters over rolling time windows, and
 * tracks background actions that are running. RunAppChecks builds a fixed list of checkers and
 * gathers one result from each enabled checker. FirstLoadAvailabilityCounters restores the
 * counters from an XML file, counts the restart and saves the counters at once. It then starts a
 * task that appends a line of counts to a rotating log five minutes later and every ten minutes
 * after that, while SaveAvailabilityCounters writes the counters again under a lock, at most once
 * every five minutes unless forced. Background actions go into a shared map with an increasing
 * index, and unregistering moves them into a history of finished actions capped near 200.
 */
namespace Quaretix.InShop.ShopManager
{
    using System;
    using System.IO;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Text;
    using System.Collections;
    using System.Web;
    using System.Web.Configuration;
    using System.Security.Principal;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.UI;
    using System.Xml;
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.DatabaseLayer.DBCommon;
    using Quaretix.InShop.DatabaseLayer.SQLServer;
    using Quaretix.InShop.Misc.Cache;
    using Quaretix.InShop.Misc.Configuration;
    using Quaretix.InShop.Misc.Encoder;
    using Quaretix.InShop.Misc.Logging;
    using Quaretix.InShop.Misc.FileLog;
    using Quaretix.InShop.Modules;
    using Quaretix.InShop.LayoutModule;
    using Quaretix.InShop.Globals;
    using Quaretix.InShop.BusinessLayer;
    using System.Linq.Expressions;
    using Layout;
    using BusinessLayer.Infrastructure;
    using BusinessLayer;
    using System.Linq;
    using System.Security.Cryptography;
    using PersonalPages;
    using System.Web.Caching;
    using System.Runtime.CompilerServices;
    using Quaretix.InShop.ShopManager.AppChecks;
    using Quaretix.InShop.BusinessLayer.SQLServer;
    using Quaretix.InShop.Misc;

    
    /// <summary>
    /// Summary description for ShopManager.
    /// </summary>
    public partial class ShopManager : IDisposable, IBaseShopManager
    {
        /// <summary>
        /// Column header written as the first line of each new Availability.log. Its columns follow
        /// the order in which SaveAvailabilityLog appends values, so a column added or moved in one
        /// place must be changed in the other.
        /// </summary>
        private const string _AvailabilityHeader = "Time;\t\t\tPages60;\tPages10;\tErrors60;\tErrors10;\tUnfinished60;\tUnifinished10;\tLong30_60;\tLong30_10;\tLong10_60;\tLong10_10;\tRestarts60;\tWasRestart10;\tUserPages60";

        /// <summary>
        /// Static, so every ShopManager instance sees the cache last passed to RegisterShopCache.
        /// </summary>
        private static CacheManager _shopCache;

        private static bool? _preferCustomerCurrency;
        private bool? _debugEnabled;
        private bool? _CartSharingEnabled;
        private bool? _LoginSharingEnabled;
        private static bool? _DebugLayoutByDomain;
        private SelectedProduct _actualSelectedProduct;
        private SelectedProduct _currentSelectedProduct;
        private int _ActualProductIndex;
        private ErrorList errorList;
        private object _SystemMessage;
        private LayoutFilters _AppliedFilters;
        private int? _CountItemsOnPage;
        private LayoutFilters _SearchFilters;
        private LayoutFilters _AccountFilter;
        private bool? _AccountFiltersEnabled;
        private FiltersForAccountList _filtersForAccount;
        private string _cfgFullTimeFilters;
        private string _ActualOrdering;
        private int? _RootLevelID;
        private int? _ActualDepartmentID;
        private int? _ActualCategorizationID;
        private int? _DefaultLevelID;
        private int? _ActualLevelID;
        private int? _ForcedLevelRootID;
        private bool? _IsForcedLevelRootID;
        private int? _ProductListLevelID;
        private int? _ActualProfileID;
        private string _ActualTemplateSetDirectory;
        private string _actualTemplateSetVariant;
        private string _actualTemplateSetVersion;
        private int? _ActualTemplateSetID;
        private int? _ActualSkinID;
        private int? _ActualProductID;
        private int? _actualLanguageID;
        private int? _ActualCurrencyID;
        private int? _ActualTargetCountryID;
        private int? _DefaultTargetCountryID;
        private string _ActualProductListDisplayType;
        private string _CurrentAction;
        private int? _ProductListPageIndex;
        private bool? _IsTemplateSetTest;
        private bool? _IsDesignerMode;
        public bool? _IsNewSession;
        private string _CountryByIPAddress;
        public const string URLREFERRER_SESSION_LABEL = "UrlReferrer";
        private bool _forcedTemplateIncluded;
        private string _currentTemplate;
        private ITagCachingContext _TagCachingContext;
        private bool? _IsTimeDebug;
        private bool? _ShowPriceLog;
        private bool? _IsDevelopMode;
        private CollectionTagCounters _CollectionTagCounters;
        private TemplateTagCounters _TemplateTagCounters;
        private bool? _IsHttpsRequired;
        private bool? _ShowTemplatesEnabled;
        private static UsedDomains _usedDomains;
        private HttpServerUtility _Server;
        private int? _NewItemDefinition;
        private FileLog _fileLog;
        private bool? _IsStaticTimeLogSession;
        private const string URL_ACTION_PARAM_NAME = "action";
        private const string DEFAULT_ERROR_PAGEIDENTIFIER = "error";
        private const string DEFAULT_INVALID_ACTION_PAGEIDENTIFIER = "invalidaction";
        private const string SESSION_BASICSEARCHQUERYFORLISTING = "basicsearchqueryforlisting";
        private InShopModuleManager moduleManager;
        private InshopTagManager tagManager;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        private InshopCollectionTable CollectionTable;
        private ArrayList collectionIDList;
        private Hashtable pageCache;
        private Page page;
        private Quaretix.InShop.DatabaseLayer.DBEngine dbEngine;
        private CacheManager cacheManager;
        private IInShopLoginProtector _LoginProtector;
        private BusinessCore businessCore;
        private ConfigManager configManager;
        private LogObject logObject;
        private InShopModuleInfrastructure infrastructure;
        private Quaretix.InShop.Modules.StatLog.Logger statLogger;
        private static int? _MaxMinutesToClearCache;
        private static bool? _timeLogEnabled;
        private int? _catalogueClientCachingInterval;
        private Dictionary<int, RPNExpression> _RPNTable;
        private static bool? _IsCartDataSupported;
        private static bool? _TempReservationsEnabled;
        private static bool _IsProductsTempReservationTableLoadStarted;

        #region AppCheck

        /// <summary>
        /// Runs the checkers one after another in list order, passing this manager and options that
        /// ask for durations. A checker that implements IOptionalAppChecker is asked IsEnabled
        /// first, and a disabled one adds no entry, so the result count can be smaller than the
        /// checker count. A checker that throws stops the loop, and the exception reaches the
        /// caller.
        /// </summary>
        public IEnumerable<AppCheckResult> RunAppChecks()
        {
            List<IAppChecker> appCheckers = getAppCheckers();
            List<AppCheckResult> results = new List<AppCheckResult>();
            // IncludeDuration is set to true here.
            AppCheckOptions options = new AppCheckOptions();
            options.IncludeDuration = true;

            foreach (IAppChecker checker in appCheckers)
            {
                bool enabled = true;
                if (checker is IOptionalAppChecker)
                {
                    enabled = ((IOptionalAppChecker)checker).IsEnabled(this);
                }

                if (enabled)
                {
                    // Start and finish are logged separately, so a start entry with no finish
                    // entry points to the checker that hung or threw.
                    LogToDB("starting AppChecker: " + checker.CheckName);
                    AppCheckResult checkResult = checker.RunCheck(this, options);
                    LogToDB("finished AppChecker: " + checker.CheckName);
                    results.Add(checkResult);
                }
            }

            return results;
        }

        /// <summary>
        /// Awaits each checker before starting the next, so the checks never overlap. Here the
        /// IOptionalAppChecker test is not made, so every listed checker runs and each one adds a
        /// result.
        /// </summary>
        public async Task<IEnumerable<AppCheckResult>> RunAppChecksAsync()
        {
            List<IAppChecker> appCheckers = getAppCheckers();
            List<AppCheckResult> results = new List<AppCheckResult>();
            AppCheckOptions options = new AppCheckOptions();
            options.IncludeDuration = true;

            foreach (IAppChecker checker in appCheckers)
            {
                AppCheckResult checkResult = await checker.RunCheckAsync(this, options);
                results.Add(checkResult);
            }

            return results;
        }

        /// <summary>
        /// Builds new checker instances on each call. Their order here sets the order of the
        /// results both RunAppChecks methods return.
        /// </summary>
        private List<IAppChecker> getAppCheckers()
        {
            List<IAppChecker> appCheckers = new List<IAppChecker>();

            IAppChecker checker;
            checker = new AvailabilityChecker();
            appCheckers.Add(checker);
            checker = new MemoryChecker();
            appCheckers.Add(checker);
            checker = new DBHealthChecker();
            appCheckers.Add(checker);
            checker = new EmailChecker();
            appCheckers.Add(checker);
            checker = new ShoppingCartChecker();
            appCheckers.Add(checker);
            checker = new SubmitOrderChecker();
            appCheckers.Add(checker);
            checker = new CatalogueChecker();
            appCheckers.Add(checker);
            checker = new XmlFeedsChecker();
            appCheckers.Add(checker);
            checker = new StatsChecker();
            appCheckers.Add(checker);
            checker = new ScheduledTasksChecker();
            appCheckers.Add(checker);
            checker = new ErrorLogChecker();
            appCheckers.Add(checker);
            checker = new BalikobotChecker();
            appCheckers.Add(checker);

            return appCheckers;
        }

        #endregion

        #region Availability App Counters

        /// <summary>
        /// Read-only static accessors over the shared counters. SaveAvailabilityLog reads its
        /// values through them, while the save and load methods use the fields directly.
        /// </summary>
        public static TimeSpanCounter UserPages1HourCounter { get { return _UserPages1HourCounter; } }
        public static TimeSpanCounter UnfinishedPages24HoursCounter { get { return _UnfinishedPages24HoursCounter; } }
        public static TimeSpanCounter UnfinishedPages1HourCounter { get { return _UnfinishedPages1HourCounter; } }
        public static TimeSpanCounter UnfinishedPages10MinsCounter { get { return _UnfinishedPages10MinsCounter; } }
        public static TimeSpanCounter ErrorPages24HoursCounter { get { return _ErrorPages24HoursCounter; } }
        public static TimeSpanCounter ErrorPages1HourCounter { get { return _ErrorPages1HourCounter; } }
        public static TimeSpanCounter ErrorPages10MinsCounter { get { return _ErrorPages10MinsCounter; } }
        
        public static TimeSpanCounter StartingWaitPages24HoursCounter { get { return _StartingWaitPages24HoursCounter; } }
        public static TimeSpanCounter StartingWaitPages1HourCounter { get { return _StartingWaitPages1HourCounter; } }
        public static TimeSpanCounter StartingWaitPages10MinsCounter { get { return _StartingWaitPages10MinsCounter; } }

        public static TimeSpanCounter Pages10MinsCounter { get { return _Pages10MinsCounter; } }

        public static TimeSpanCounter Pages1HourCounter { get { return _Pages1HourCounter; } }

        public static TimeSpanCounter Pages24HoursCounter { get { return _Pages24HoursCounter; } }

        public static TimeSpanCounter Long10sPages10MinsCounter { get { return _Long10sPages10MinsCounter; } }
       
        public static TimeSpanCounter Long10sPages1HourCounter { get { return _Long10sPages1HourCounter; } }
       
        public static TimeSpanCounter Long10sPages24HoursCounter { get { return _Long10sPages24HoursCounter; } }

        public static TimeSpanCounter Long30sPages10MinsCounter { get { return _Long30sPages10MinsCounter; } }

        public static TimeSpanCounter Long30sPages1HourCounter { get { return _Long30sPages1HourCounter; } }

        public static TimeSpanCounter Long30sPages24HoursCounter { get { return _Long30sPages24HoursCounter; } }

        public static TimeSpanCounter Restart24HoursCounter { get { return _Restart24HoursCounter; } }

        public static TimeSpanCounter Restart1HourCounter { get { return _Restart1HourCounter; } }

        /// <summary>
        /// Runs at most one caller at a time. If another thread holds the lock, TryEnter fails at
        /// once, and the call does nothing and still returns true.
        /// </summary>
        public static bool FirstLoadAvailabilityCounters()
        {
            if (Monitor.TryEnter(_availCountersLocker))
            {
                try
                {
                    // Loading comes first, so the two restart increments add to the restored
                    // counts and do not get overwritten by them.
                    LoadAvailabilityCounters();
                    _Restart1HourCounter.IncCounter();
                    _Restart24HoursCounter.IncCounter();
                    // The save time is set before saving, so SaveAvailabilityCounters waits
                    // another five minutes whether or not this save works. Errors from the save
                    // are swallowed so that startup goes on.
                    _lastAvailabilityCountersSave.DateTime = DateTime.Now;
                    try { saveAvailabilityCountersInternal(); } catch (Exception) { }

                    TimeSpan minutes = new TimeSpan(0, 5, 0);
                    // The first log line is written five minutes after startup. From then on
                    // SaveAvailabilityLog schedules itself.
                    Task.Delay(minutes).ContinueWith(task => SaveAvailabilityLog());
                }
                finally
                {
                    Monitor.Exit(_availCountersLocker);
                }
            }
            return true;
        }

        /// <summary>
        /// Appends one line of counts to Logs\Availability.log and then schedules its next run. It
        /// is async void, so the scheduled continuation does not wait for it, and any failure is
        /// swallowed inside.
        /// </summary>
        private static async void SaveAvailabilityLog()
        {
            try
            {
            string fileName = Path.Combine(getPhysicalApplicationPath(), "Logs", "Availability.log");

            bool fileFound = false;
            if (File.Exists(fileName))
            {
                DateTime creationTime = File.GetCreationTime(fileName);
                TimeSpan sinceCreated = DateTime.Now - creationTime;
                fileFound = true;

                // Rotates once the file is at least seven days old. Availability1.log becomes
                // Availability2.log, replacing any older one, and the current file becomes
                // Availability1.log. For example, a file created eight days ago is moved, and a
                // fresh file with a new header is started.
                if (sinceCreated.TotalDays >= 7)
                {
                    string backupFile = Path.Combine(getPhysicalApplicationPath(), "Logs", "Availability1.log");
                    if (File.Exists(backupFile))
                    {
                        string backupFile2 = Path.Combine(getPhysicalApplicationPath(), "Logs", "Availability2.log");
                        if (File.Exists(backupFile2))
                            File.Delete(backupFile2);
                        File.Move(backupFile, backupFile2);
                    }
                    File.Move(fileName, backupFile);
                    fileFound = false;
                }
            }

            // AppendText creates the file when it does not exist, which is the case after a
            // rotation or on the first run.
            using (StreamWriter w = File.AppendText(fileName))
            {
                if (!fileFound)
                    await w.WriteLineAsync(_AvailabilityHeader);

                StringBuilder line = new StringBuilder();
                // Each field ends with ";" and tabs to line up under the header. The timestamp is
                // followed by one tab and each count by two.
                line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                line.Append(';');
                line.Append('\t');

                line.Append(Pages1HourCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(Pages10MinsCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(ErrorPages1HourCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(ErrorPages10MinsCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(UnfinishedPages1HourCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(UnfinishedPages10MinsCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(Long30sPages1HourCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(Long30sPages10MinsCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(Long10sPages1HourCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(Long10sPages10MinsCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                line.Append(Restart1HourCounter.GetCount());
                line.Append(';');
                line.Append("\t\t");

                // This column is a True/False flag: the application started less than ten minutes
                // ago. It is not a count.
                TimeSpan sinceLastStart = DateTime.Now - AppStartTime;
                bool wasRestartIn10Mins = sinceLastStart.TotalMinutes < 10;
                line.Append(wasRestartIn10Mins);
                line.Append(';');
                line.Append("\t\t");

                line.Append(UserPages1HourCounter.GetCount());

                string text = line.ToString();
                await w.WriteLineAsync(text);
            }

            // For a new file the creation time is stamped after writing, so the seven-day age
            // check counts from when this file was started.
            if (!fileFound)
                File.SetCreationTime(fileName, DateTime.Now);
            }
            catch (Exception)
            {
            }

            // The reschedule sits outside the try, so logging goes on every ten minutes even when
            // a write fails.
            TimeSpan hour = new TimeSpan(0, 10, 0);
            Task.Delay(hour).ContinueWith(task => SaveAvailabilityLog());
        }

        /// <summary>
        /// Writes the counters when forced or when more than five minutes have passed since the
        /// last save. For example, a call three minutes after a save does nothing unless force is
        /// true. The lock wait is limited to 50 ms, after which the save is skipped. The method
        /// returns true in every case.
        /// </summary>
        public static bool SaveAvailabilityCounters(bool force)
        {
            TimeSpan fromlast = DateTime.Now - _lastAvailabilityCountersSave.DateTime;
            if (force || fromlast.TotalMinutes > 5)
            {
                if (Monitor.TryEnter(_availCountersLocker, 50))
                {
                    try
                    {
                        // The time is taken before the save is tried, so a failed save also delays
                        // the next attempt by five minutes.
                        _lastAvailabilityCountersSave.DateTime = DateTime.Now;
                        saveAvailabilityCountersInternal();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        Monitor.Exit(_availCountersLocker);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes every counter as a named child of an AvailabilityCounters root.
        /// LoadAvailabilityCounters reads the same names back, so a renamed key must change in both
        /// places. Exceptions are not caught here. Both callers catch them.
        /// </summary>
        private static void saveAvailabilityCountersInternal()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateElement("AvailabilityCounters");
            doc.AppendChild(node);

            _Restart1HourCounter.SaveToXml(node, "Restarts1Hour");
            _Restart24HoursCounter.SaveToXml(node, "Restarts24Hours");
            _Pages10MinsCounter.SaveToXml(node, "Pages10Mins");
            _Pages1HourCounter.SaveToXml(node, "Pages1Hour");
            _Pages24HoursCounter.SaveToXml(node, "Pages24Hours");
            _UserPages1HourCounter.SaveToXml(node, "UserPages1Hour");
            _ErrorPages10MinsCounter.SaveToXml(node, "ErrorPages10Mins");
            _ErrorPages1HourCounter.SaveToXml(node, "ErrorPages1Hour");
            _ErrorPages24HoursCounter.SaveToXml(node, "ErrorPages24Hours");
            _UnfinishedPages10MinsCounter.SaveToXml(node, "UnfinishedPages10Mins");
            _UnfinishedPages1HourCounter.SaveToXml(node, "UnfinishedPages1Hour");
            _UnfinishedPages24HoursCounter.SaveToXml(node, "UnfinishedPages24Hours");
            _StartingWaitPages10MinsCounter.SaveToXml(node, "StartingWaitPages10Mins");
            _StartingWaitPages1HourCounter.SaveToXml(node, "StartingWaitPages1Hour");
            _StartingWaitPages24HoursCounter.SaveToXml(node, "StartingWaitPages24Hours");
            _Long10sPages10MinsCounter.SaveToXml(node, "Long10sPages10Mins");
            _Long10sPages1HourCounter.SaveToXml(node, "Long10sPages1Hour");
            _Long10sPages24HoursCounter.SaveToXml(node, "Long10sPages24Hours");
            _Long30sPages10MinsCounter.SaveToXml(node, "Long30sPages10Mins");
            _Long30sPages1HourCounter.SaveToXml(node, "Long30sPages1Hour");
            _Long30sPages24HoursCounter.SaveToXml(node, "Long30sPages24Hours");

            string fileName = Path.Combine(getPhysicalApplicationPath(), "Logs\\_AvailabilityCounters.xml");
            // The last file is kept as "_AvailabilityCounters.xml~", replacing any older backup,
            // so a failed write does not lose every saved count.
            if (File.Exists(fileName))
            {
                string fileName2 = fileName + "~";
                if (File.Exists(fileName2))
                    File.Delete(fileName2);
                File.Move(fileName, fileName2);
            }

            doc.Save(fileName);
        }

        /// <summary>
        /// Restores counters only when the file was written within the last 24 hours, using its
        /// last write time. The restart, page, error, unfinished and starting-wait counters are
        /// then loaded only if their window could still include that write. For example, a file
        /// written 30 minutes ago loads the one-hour and 24-hour counters but not the ten-minute
        /// ones.
        /// </summary>
        private static void LoadAvailabilityCounters()
        {
            string fileName = Path.Combine(getPhysicalApplicationPath(), "Logs\\_AvailabilityCounters.xml");
            if (!File.Exists(fileName))
                return;

            try
            {
                DateTime lastWriteTime = File.GetLastWriteTime(fileName);
                TimeSpan sinceLastAccess = DateTime.Now - lastWriteTime;
                if (sinceLastAccess.TotalHours > 24) // already counted outside maximum window time -> do not load counters
                    return;

                bool loadShorterCounters = sinceLastAccess.TotalHours < 1; // last application was running less than 1 hour ago
                bool loadShortestCounters = sinceLastAccess.TotalMinutes < 10; // last application was running less than 10 mins ago

                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                // A parse or read error anywhere below is swallowed, so counters loaded before the
                // error keep their values and the rest start from their initial state.
                XmlNode node = doc.SelectSingleNode("AvailabilityCounters");

                if (loadShorterCounters) _Restart1HourCounter.LoadFromXml(node, "Restarts1Hour");
                _Restart24HoursCounter.LoadFromXml(node, "Restarts24Hours");

                if (loadShortestCounters) _Pages10MinsCounter.LoadFromXml(node, "Pages10Mins");
                if (loadShorterCounters) _Pages1HourCounter.LoadFromXml(node, "Pages1Hour");
                if (loadShorterCounters) _UserPages1HourCounter.LoadFromXml(node, "UserPages1Hour");
                _Pages24HoursCounter.LoadFromXml(node, "Pages24Hours");

                if (loadShorterCounters) _ErrorPages1HourCounter.LoadFromXml(node, "ErrorPages1Hour");
                if (loadShortestCounters) _ErrorPages10MinsCounter.LoadFromXml(node, "ErrorPages10Mins");
                _ErrorPages24HoursCounter.LoadFromXml(node, "ErrorPages24Hours");

                if (loadShortestCounters) _UnfinishedPages10MinsCounter.LoadFromXml(node, "UnfinishedPages10Mins");
                if (loadShorterCounters) _UnfinishedPages1HourCounter.LoadFromXml(node, "UnfinishedPages1Hour");
                _UnfinishedPages24HoursCounter.LoadFromXml(node, "UnfinishedPages24Hours");

                if (loadShortestCounters) _StartingWaitPages10MinsCounter.LoadFromXml(node, "StartingWaitPages10Mins");
                if (loadShorterCounters) _StartingWaitPages1HourCounter.LoadFromXml(node, "StartingWaitPages1Hour");
                _StartingWaitPages24HoursCounter.LoadFromXml(node, "StartingWaitPages24Hours");

                _Long10sPages10MinsCounter.LoadFromXml(node, "Long10sPages10Mins");
                _Long10sPages1HourCounter.LoadFromXml(node, "Long10sPages1Hour");
                _Long10sPages24HoursCounter.LoadFromXml(node, "Long10sPages24Hours");

                _Long30sPages10MinsCounter.LoadFromXml(node, "Long30sPages10Mins");
                _Long30sPages1HourCounter.LoadFromXml(node, "Long30sPages1Hour");
                _Long30sPages24HoursCounter.LoadFromXml(node, "Long30sPages24Hours");
            }
            catch (Exception)
            {
            }
        }

        #endregion Availability App Counters

        private static FileLog _asyncLogger;
        /// <summary>
        /// Creates the logger on first use and then returns the same static instance. Its file is
        /// Logs\AsyncActions.log under the application path.
        /// </summary>
        private static FileLog getAsyncActionsLogger()
        {
            if (_asyncLogger == null)
                _asyncLogger = new FileLog(Path.Combine(HttpRuntime.AppDomainAppPath, @"Logs\AsyncActions.log"), 5000, LoggingPriority.HIGH, FileLog.DEF_MAX_LOG_SIZE);
            return _asyncLogger;
        }

        #region Register Async Action

        public AsyncActionRegistration RegisterAsyncAction(string actionName, string source)
        {
            return registerAsyncAction(actionName, source);
        }

        public static AsyncActionRegistration registerAsyncAction(string actionName, string source)
        {
            return registerAsyncAction(actionName, source, null);
        }

        /// <summary>
        /// Each registration is stored with a number from Interlocked.Increment. That number is
        /// used only to return registrations in the order they were made. The registration object
        /// is the key, so callers must keep it in order to unregister.
        /// </summary>
        public static AsyncActionRegistration registerAsyncAction(string actionName, string source, IAsyncAction action)
        {
            AsyncActionRegistration registration = new AsyncActionRegistration(actionName, source, action);
            _registeredAsyncActions.TryAdd(registration, Interlocked.Increment(ref _asyncRegIndex));
            return registration;
        }

        public static AsyncActionRegistration RegisterWaitingAction(string actionName, string source)
        {
            return RegisterWaitingAction(actionName, source, null);
        }

        /// <summary>
        /// Registrations marked Waiting are the only ones UnregisterWaitingAction removes.
        /// </summary>
        public static AsyncActionRegistration RegisterWaitingAction(string actionName, string source, IAsyncAction action)
        {
            AsyncActionRegistration registration = new AsyncActionRegistration(actionName, source, action);
            registration.Waiting = true;
            _registeredAsyncActions.TryAdd(registration, Interlocked.Increment(ref _asyncRegIndex));
            return registration;
        }

        /// <summary>
        /// Returns without doing anything for null or for a registration not marked Waiting. It
        /// removes the entry and sets the finish time but does not add it to the finished-actions
        /// history.
        /// </summary>
        public static void UnregisterWaitingAction(AsyncActionRegistration registration)
        {
            if (registration == null)
                return;

            if (!registration.Waiting)
                return;

            long regIndex;
            _registeredAsyncActions.TryRemove(registration, out regIndex);
            registration.InProgress = false;
            registration.FinishTime = DateTime.Now;
        }

        public void UnregisterAsyncAction(AsyncActionRegistration registration)
        {
           unregisterAsyncAction(registration);
        }

        /// <summary>
        /// Removes the registration, marks it finished and adds it to the history read by
        /// GetLastFinishedAsyncActions. Null is ignored, and a registration already removed is
        /// still marked and queued.
        /// </summary>
        public static void unregisterAsyncAction(AsyncActionRegistration registration)
        {
            if (registration == null)
                return;

            long regIndex;
            _registeredAsyncActions.TryRemove(registration, out regIndex);
            registration.InProgress = false;
            registration.FinishTime = DateTime.Now;
            _lastFinishedActions.Enqueue(registration);

            // One of the oldest entries is dropped each time the count passes 200, which keeps the
            // history at about 200 entries. Concurrent callers can push it slightly past that for
            // a short time.
            if (_lastFinishedActions.Count > 200)
            {
                AsyncActionRegistration oldest;
                _lastFinishedActions.TryDequeue(out oldest);
            }
        }

        public bool IsAsyncActionAbortRequested(IAbortableAction registration)
        {
            if (registration == null)
                return false;

            return registration.IsAbortRequested();
        }

        /// <summary>
        /// Names are matched case-insensitively. The result is true if any matching registration
        /// has an abort request, and false if none matches.
        /// </summary>
        public bool IsAsyncActionAbortRequested(string actionName)
        {
            List<AsyncActionRegistration> registrations = GetAsyncActionRegistrations();
            foreach (AsyncActionRegistration reg in registrations)
            {
                if (String.Compare(reg.ActionName, actionName, true) == 0)
                {
                    if (reg.IsAbortRequested())
                        return true;
                }
            }
            return false;
        }

        public void AbortAsyncAction(IAbortableAction registration)
        {
            if (registration == null)
                return;

            registration.RequestAbort();
        }

        /// <summary>
        /// Requests abort on every running registration whose name matches, ignoring case. The
        /// actions themselves must check for the request. Nothing is stopped here.
        /// </summary>
        public void AbortAsyncAction(string actionName)
        {
            List<AsyncActionRegistration> registrations = GetAsyncActionRegistrations();
            foreach (AsyncActionRegistration reg in registrations)
            {
                if (String.Compare(reg.ActionName, actionName, true) == 0)
                {
                    reg.RequestAbort();
                }
            }
        }

        /// <summary>
        /// Returns a snapshot of the running actions, ordered by registration index. For example,
        /// entries with indices 7, 3 and 5 come back as 3, 5, 7.
        /// </summary>
        public List<AsyncActionRegistration> GetAsyncActionRegistrations()
        {
            List<AsyncActionRegistration> list = new List<AsyncActionRegistration>();

            List<Tuple<long, AsyncActionRegistration>> orderedList = new List<Tuple<long, AsyncActionRegistration>>();
            foreach (AsyncActionRegistration registration in _registeredAsyncActions.Keys)
            {
                long regIndex;
                // try again - earlier found registration / key could be getting unregistered now, during foreach loop
                if (_registeredAsyncActions.TryGetValue(registration, out regIndex))
                {
                    orderedList.Add(new Tuple<long, AsyncActionRegistration>(regIndex, registration));
                }
            }

            // Sorting by the stored index puts the registrations in the order they were made. The
            // map's own enumeration order does not do this.
            orderedList.Sort((item1, item2) => item1.Item1.CompareTo(item2.Item1));

            foreach (var item in orderedList)
                list.Add(item.Item2);

            return list;
        }

        public List<AsyncActionRegistration> GetLastFinishedAsyncActions()
        {
            // A zero span means no age limit, so the whole history is returned.
            return GetLastFinishedAsyncActions(TimeSpan.FromTicks(0));
        }

        /// <summary>
        /// Entries are kept when maxOld is zero, when they have no finish time, or when they
        /// finished within maxOld. For example, with maxOld set to ten minutes, an action that
        /// finished fifteen minutes ago is left out.
        /// </summary>
        public List<AsyncActionRegistration> GetLastFinishedAsyncActions(TimeSpan maxOld)
        {
            List<AsyncActionRegistration> list = new List<AsyncActionRegistration>();
            foreach (AsyncActionRegistration action in _lastFinishedActions)
            {
                bool inRange = true;
                if (maxOld.Ticks > 0 && action.FinishTime.HasValue)
                {
                    TimeSpan passed = DateTime.Now - action.FinishTime.Value;
                    inRange = passed <= maxOld;
                }

                if (inRange)
                    list.Add(action);
            }
            // The queue holds the oldest entry first, so reversing puts the most recently finished
            // action first.
            list.Reverse();
            return list;
        }

        #endregion Register Async Action

        /// <summary>
        /// Replaces the shared static cache for all instances. A later call overwrites an earlier
        /// one.
        /// </summary>
        public static void RegisterShopCache(CacheManager cache)
        {
            _shopCache = cache;
        }
    }
}
