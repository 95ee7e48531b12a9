/*
 * Builds a working shop manager for one request or job by loading shared configuration, creating
 * or reusing the application-wide cache, opening a database engine and wiring the business core,
 * user session, tag, module, layout and statistics components around it. Heavy shared objects
 * (config, caches, business-layer config, performance counters) are kept in HttpApplicationState
 * and reused when a web context exists, and are created fresh otherwise. Every public constructor
 * ends in Initialize, which must run after the cache manager is set. Initialize also starts two
 * shared background jobs once per process: a repeating check for clear-cache requests and the
 * temporary product reservation load. Dispose releases the database engine last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Reflection;
using System.Web.UI;
using System.Data.SqlClient;
using System.Collections;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.FileLog;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.UrlPath;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.LayoutModule.Entities;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.StatLog;
using Quaretix.InShop.Modules.Interfaces;
using ShopModulePerformanceCounters;
using Quaretix.InShop.Misc.Monitoring;

namespace Quaretix.InShop.ShopManager
{
	/// <remarks>
	/// Class for control all actions and functions on InShop.
	/// </remarks>	
	public partial class ShopManager : IDisposable, IBaseShopManager
	{
		/// <summary>
		/// Error list kept separately from the errorList that Initialize recreates on every
		/// construction.
		/// </summary>
		private ErrorList tagErrorList = new ErrorList();
		private Hashtable _SystemMessageConsts = new Hashtable();


		public Modules.StatLog.Logger StatLogger
		{
			get { return statLogger; }
			set { statLogger = value; }
		}


		public Quaretix.InShop.Modules.IInshopParser GetParser(InShopModuleInfrastructure infrastructure)
		{
		    return new Parser(infrastructure);
		}

		private Level actualLevel = null;
		private InShopModuleParametersTable _ActionParams = null;
		private Dictionary<string, string> statsParams = null;
		private bool _AppliedFiltersLoaded = false;
		private bool _SearchFiltersLoaded = false;
		private bool _AccountFilterLoaded = false;
		private Stack<string> _templateChain = new Stack<string>();
		private Stack<Control> _collTagChain = new Stack<Control>();

		private InShopModuleActionProcessorResult actionResult = null;
		private Error actionError = null;



		/// <summary>
		/// Keys are compared case-insensitively under the current culture, so "Foo" and "foo" find
		/// the same entry.
		/// </summary>
		private Dictionary<string, InShopModulePrecompilableType> _precompilabilityTable
							= new Dictionary<string, InShopModulePrecompilableType>(StringComparer.CurrentCultureIgnoreCase);
		private DateTime _startTime = DateTime.Now;
		private TimeLogTree _timeLog = new TimeLogTree();
		#region Token replace

        private string _creationReason = string.Empty;
		/// <summary>
		/// Placeholder text kept until a disposing stack trace is actually recorded.
		/// </summary>
		private string _disposingStackTrace = "TRACKING DISABLED";

		private string _disposingUrl = string.Empty;

		private bool _isDisposed = false;

		private InshopSessionState _sessionState = new InshopSessionState();
		#endregion


		

		private bool _ResponseExpirySet = false;
		private Dictionary<string, string> basicSearchQueryForListing = null;

		private Hashtable _OrderingQueryString = null;		
		private Hashtable _OrderingTypeQueryString = null;		
		private bool _jsonResult = false;
		#region ShopManager
		/// <summary>
		/// Default validity of a temporary product reservation is 30 minutes.
		/// </summary>
		public TimeSpan DefTempProductReservationValidity = new TimeSpan(0, 30, 0);
		/// <summary>
		/// Creates a new ShopManager instance.
		/// </summary>
		public ShopManager() : this("undefined")
		{
		}
		public ShopManager(string creationReason)
			: this(false, creationReason)
		{
		}
		private static string getPhysicalApplicationPath()
		{
			string appPath = string.Empty;
			appPath = HttpRuntime.AppDomainAppPath;
			return appPath;
		}

		/// <summary>
		/// Builds a standalone DBEngine from a freshly loaded config file, independent of any
		/// ShopManager instance. It gets no performance counter provider, and the caller's reason
		/// is passed through as its creation reason.
		/// </summary>
		private static DBEngine createDBEngine(string reason)
		{
			string physicalAppPath = getPhysicalApplicationPath();
			ConfigManager configManager = createConfigManager(physicalAppPath);
			LogObject logObject = new LogObject();

			string minMessagePriority = string.Empty;
			logObject.ConnectionString = configManager.ReadValue("Shop.DatabaseLayer", "SqlConnectionString");
			logObject.WMIEventsEnabled = (configManager.ReadValue("Shop.Monitoring", "EnableWMIEvents") == "1") ? true : false;
			minMessagePriority = configManager.ReadValue("Shop.Monitoring", "MinimalMessagePriority");
			logObject.MinimalMessagePriority = Convert.ToInt32(minMessagePriority);
			logObject.MinimalSQLMessagePriority = Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalSQLMessagePriority"));
			logObject.MinimalWMIMessagePriority = Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalWMIMessagePriority"));
			string personalDataKeyPassword = configManager.ReadValue("Shop.DatabaseLayer", "PersonalDataKeyPassword");

			DBEngine dbEngine = new DBEngine(
				configManager.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"),
				personalDataKeyPassword,
				logObject,
				null,
				reason);
				
			return dbEngine;
		}
		#endregion ShopManager
		/// <summary>
		/// Creates a new ShopManger instance.
		/// <see cref="ShopManager"/>.
		/// </summary>
		public ShopManager(bool forWebAdmin, string creationReason)
		{
			// The creation reason is later suffixed with ".ShopManager" and handed to the
			// DBEngine.
			_creationReason = creationReason;
			string physicalAppPath = HttpRuntime.AppDomainAppPath;
			InitConfigManager(physicalAppPath);

			if (HttpContext.Current != null)
			{				
				// The condition reduces to forWebAdmin || IsPreviewMode || IsWebAdminSession. When
				// any of these holds, the separate preview cache is used, so admin and preview
				// work never shares the public cache instance.
				if (!(!forWebAdmin && !IsPreviewMode) || IsWebAdminSession)
					cacheManager = (CacheManager)HttpContext.Current.Application.Get("objectCacheManagerForPreview");
				else
					cacheManager = (CacheManager)HttpContext.Current.Application.Get("objectCacheManager");
			}

			// Without a web context cacheManager is still null here, so a new cache is built for
			// this instance alone. In a web context the application lock serialises building the
			// shared one.
			if(cacheManager == null)
			{
				if(HttpContext.Current != null)
					HttpContext.Current.Application.Lock();
				try
				{
					// A value in the config file takes precedence, and the registry is read only
					// when the config value is missing or empty.
					string diskDrivesForSwitching = configManager.ReadValue("Shop.Cache", "DiskCacheDrivesForSwitching");
					if (string.IsNullOrEmpty(diskDrivesForSwitching))
						diskDrivesForSwitching = (string)StaticFunctions.GetRegistryValue("Shop.Cache", "DiskCacheDrivesForSwitching", string.Empty);
					string[] drivesForSwitching = diskDrivesForSwitching.Split(new char[] { ';' });

					bool switchWDEd_def = StaticFunctions.GetRegistryValue("Shop.Cache", "DiskCacheSwitchingDrivesEnabled", false);
					bool switchWDE = StaticFunctions.BoolFromString(configManager.ReadValue("Shop.Cache", "DiskCacheSwitchingDrivesEnabled"), switchWDEd_def);
					// Drive switching needs at least two drives. "C;D" splits into two entries and
					// stays enabled, while "D" or an empty string splits into one entry and
					// disables it.
					if (switchWDE && (drivesForSwitching == null || drivesForSwitching.Length <= 1))
						switchWDE = false;

					string physicalCacheDirectory = Path.Combine(physicalAppPath, configManager.ReadValue("Shop.Cache", "CacheDirectory"));
					if (switchWDE)
					{
						// A failure choosing the startup drive is logged, and the cache then
						// starts in the directory under the application path.
						try
						{
							physicalCacheDirectory = CacheManager.GetStartupCacheRootDirectory(physicalCacheDirectory, drivesForSwitching);
						}
						catch (Exception ex)
						{
							this.LogError(ex, 1, "CacheManager", "SwitchingDiskCache");
						}
					}
					cacheManager = new CacheManager(
						configManager.ReadValue("Shop.Cache", "DiskImplementationName"),
						configManager.ReadValue("Shop.Cache", "MemoryImplementationName"),						
						physicalCacheDirectory,
						null);

					cacheManager.MaxCacheMemoryCapacity = Convert.ToInt32(configManager.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
					cacheManager.MaxCacheDiskCapacity = Convert.ToInt32(configManager.ReadValue("Shop.Cache", "DiskCacheCapacity"));

					cacheManager.DrivesForDiskSwitching = drivesForSwitching;
					cacheManager.SwitchingDiskDrivesEnabled = switchWDE;
					if (switchWDE)
					{
						// The file system watcher is set up only when switching is actually in
						// effect after the drive-count check.
						cacheManager.SetupFileSystemWatcher();						
					}

					// RemoveUnsavedCollection
					string rmUnsavedCollection = configManager.ReadValue("Shop.Cache", "RemoveUnsavedCollection");
					// An empty or missing value becomes "false". "1" and "0" are handled directly,
					// and anything else goes to Convert.ToBoolean, which accepts "true"/"false" in
					// any case and throws FormatException for other text.
					if (string.IsNullOrEmpty(rmUnsavedCollection)) rmUnsavedCollection = "false";
					if (rmUnsavedCollection == "1")
						cacheManager.RemoveUnsavedCollection = true;
					else if (rmUnsavedCollection == "0")
						cacheManager.RemoveUnsavedCollection = false;
					else
						cacheManager.RemoveUnsavedCollection = Convert.ToBoolean(rmUnsavedCollection);

					// CacheRandomCollection is applied only when configured, so an empty value
					// leaves the cache manager's own default untouched.
					rmUnsavedCollection = configManager.ReadValue("Shop.Cache", "CacheRandomCollection");
					if (!string.IsNullOrEmpty(rmUnsavedCollection))
					{
						if (string.IsNullOrEmpty(rmUnsavedCollection)) rmUnsavedCollection = "false";
						if (rmUnsavedCollection == "1")
							cacheManager.RandomCollectionCaching = true;
						else if (rmUnsavedCollection == "0")
							cacheManager.RandomCollectionCaching = false;
						else
							cacheManager.RandomCollectionCaching = Convert.ToBoolean(rmUnsavedCollection);
					}
					// CollectionSaveUsedQuery
					rmUnsavedCollection = configManager.ReadValue("Shop.Cache", "CollectionSaveUsedQuery");
					// Same parsing as RemoveUnsavedCollection: missing means false, "1"/"0" map
					// directly, and other text must be a boolean literal.
					if (string.IsNullOrEmpty(rmUnsavedCollection)) rmUnsavedCollection = "false";
					if (rmUnsavedCollection == "1")
						cacheManager.CollectionSaveUsedQuery = true;
					else if (rmUnsavedCollection == "0")
						cacheManager.CollectionSaveUsedQuery = false;
					else
						cacheManager.CollectionSaveUsedQuery = Convert.ToBoolean(rmUnsavedCollection);

					cacheManager.RemoveFactorMemory = Convert.ToInt32(configManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
					cacheManager.RemoveFactorDisk = Convert.ToInt32(configManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
					cacheManager.UsageWeight = Convert.ToInt32(configManager.ReadValue("Shop.Cache", "CacheUsageWeight"));
					cacheManager.PriorityWeight = Convert.ToInt32(configManager.ReadValue("Shop.Cache", "CachePriorityWeight"));
					cacheManager.UseMemoryTableTypes = (configManager.ReadValue("Shop.Cache", "UseMemoryTableTypes") == "1");
					cacheManager.UseDiskTableTypes = (configManager.ReadValue("Shop.Cache", "UseDiskTableTypes") == "1");

					// logObject is only attached if this instance already holds one. Initialize
					// creates it later, after the cache is built.
					if (logObject != null)
						cacheManager.LogObject = logObject;
					if (HttpContext.Current != null)
					{
						if (!(!forWebAdmin && !IsPreviewMode) || IsWebAdminSession)
							HttpContext.Current.Application.Add("objectCacheManagerForPreview", cacheManager);
						else
						{
							// Only the public cache is registered as the shop cache, and the
							// shared clear-check flag is reset so the next Initialize starts a
							// check loop for this new cache.
							HttpContext.Current.Application.Add("objectCacheManager", cacheManager);
							RegisterShopCache(cacheManager);
							_cacheClearCheckingActivated = false;
							
						}
					}
				}
				finally
				{
					// Unlock runs in finally so that a failing config read or Convert call cannot
					// leave application state locked for other requests.
					if(HttpContext.Current != null)
						HttpContext.Current.Application.UnLock();
				}
			}
			DebugToDB("CacheManager initialized");
			// Initialize must follow cache setup because the business core, tag manager and
			// modules all receive cacheManager.
			Initialize(physicalAppPath);
		}
		/// <summary>
		/// Polls the database for a clear-cache request newer than the cache, then reschedules
		/// itself. A request is acted on only after it is at least MaxMinutesToClearCache old. If
		/// the request is 10 minutes old with a limit of 15, the next check is in about 300
		/// seconds. With no pending request, the wait is the full limit, for example 900 seconds
		/// for 15.
		/// </summary>
		private async static Task CheckClearCacheAndRepeatAsync(CacheManager cacheManager, string connectionString)
		{
			bool success = false;
			if (cacheManager != null)
			{
				int seconds = MaxMinutesToClearCache * 60;

				try
				{
					using (DBEngine dbEngine = new DBEngine(connectionString))
					{
						dbEngine.CreationReason = "CheckClearCacheAndRepeatAsync";
						DateTime lastClearRequestOn = await BusinessCore.readSVRGarbageDateAsync(dbEngine, "ClearCacheRequestedOn", DateTime.MinValue);
						// The cache counts as fresh since the later of its creation and its last
						// clear, so a request older than either is ignored.
						DateTime cacheTime = cacheManager.CacheStateAndStatistics.CacheCreatedOn;
						DateTime clearTime = cacheManager.CacheStateAndStatistics.LastClearCache.DateTime;
						if (clearTime > cacheTime)
							cacheTime = clearTime;
						if (lastClearRequestOn > cacheTime)
						{
							TimeSpan elapsed = DateTime.Now - lastClearRequestOn;
							if (elapsed.TotalMinutes >= MaxMinutesToClearCache)
							{
								cacheManager.ClearCache();
							}
							else
							{
								TimeSpan timeToWait = lastClearRequestOn.AddMinutes( MaxMinutesToClearCache ) - DateTime.Now;
								seconds = Convert.ToInt32(Math.Round(timeToWait.TotalSeconds));
							}
						}
						success = true;
					}
				}
				catch (Exception)
				{
					// On any failure the loop stops and the shared flag is cleared, so the next
					// Initialize on any instance restarts it.
					_cacheClearCheckingActivated = false;
				}
				if (success)
				{
					int delay = seconds * 1000;
					// The next check is chained after the delay rather than looping here, so each
					// round runs as a new call with the same cache and connection string.
					await Task.Delay(delay).ContinueWith(uw => CheckClearCacheAndRepeatAsync(cacheManager, connectionString));
				}
			}
		}
		/// <summary>
		/// Uses the supplied cache as-is, skipping all application-state lookups and cache
		/// creation. Initialize then loads the config itself.
		/// </summary>
		public ShopManager(string physicalAppPath, CacheManager cacheManager )
		{
			this.cacheManager = cacheManager;
			Initialize(physicalAppPath);
		}

		/// <summary>
		/// Runs the ordered setup: time log, config, log object, performance counters, DBEngine,
		/// restrictions, business-layer config, BusinessCore, user session, then the components
		/// that depend on them. Any exception in the main block disposes the DBEngine and is
		/// rethrown. Background jobs start only after success.
		/// </summary>
		private void Initialize(string physicalAppPath)
		{
			InitTimeLog();
			TimeLogStart("ShopManager");
			TimeLogStart("ShopManager.Constructor");

			/*
			 * Objekty vyzadovane k inicializaci DBEngine
			 * */
			TimeLogStart("ShopManager.Constructor.INIT MAIN OBJECTS");
			errorList = new ErrorList();

			// Config is already set when coming from ShopManager(bool, string) and still null when
			// coming from ShopManager(string, CacheManager).
			if(configManager == null)
				InitConfigManager(physicalAppPath);

		
			if (logObject == null)
			{
				// Nastaveni tridy pro monitorovani/logovani				
				logObject = new LogObject();
				
				string minMessagePriority = string.Empty;
				logObject.ConnectionString = configManager.ReadValue("Shop.DatabaseLayer", "SqlConnectionString");
				logObject.WMIEventsEnabled = (configManager.ReadValue("Shop.Monitoring", "EnableWMIEvents") == "1")?true:false;
				minMessagePriority = configManager.ReadValue("Shop.Monitoring", "MinimalMessagePriority");
				logObject.MinimalMessagePriority = Convert.ToInt32(minMessagePriority);
				logObject.MinimalSQLMessagePriority = Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalSQLMessagePriority"));
				logObject.MinimalWMIMessagePriority = Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalWMIMessagePriority"));
			}
			DebugToDB("Log object initialized");

			// Stays null outside a web context, so the DBEngine is then created without
			// performance counters.
			PerformanceCounterProvider pcProvider = null;
			if(HttpContext.Current != null)
			{
				pcProvider = (PerformanceCounterProvider)HttpContext.Current.Application.Get("objectPerformanceCounterProvider");
				if(pcProvider == null)
				{
					pcProvider = new PerformanceCounterProvider(
						configManager.ReadValue("Shop.Info", "ShopName"),						
						(configManager.ReadValue("Shop.Monitoring", "EnablePerformanceCounters") == "1"));
					HttpContext.Current.Application.Add("objectPerformanceCounterProvider", pcProvider);
				}
			}
			DebugToDB("Performance counter initialized");
			string personalDataKeyPassword = configManager.ReadValue("Shop.DatabaseLayer", "PersonalDataKeyPassword");

			// Vytvoreni instanci tridy pro pristup do databaze
			dbEngine = new DBEngine(
				configManager.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"),
				personalDataKeyPassword,
				logObject,
				pcProvider,
				_creationReason + ".ShopManager"
				);

			try
			{

				// Restrictions are loaded before anything else uses the database, because
				// CheckRestriction relies on them further down.
				RestrictionManager.Instance.LoadRestrictions(dbEngine);

				Hashtable bcConf = new Hashtable();
				bcConf.Add("ConfigPath",
					Path.Combine(physicalAppPath, configManager.ReadValue("Shop.Modules", "ConfigPath")));
				BusinessLayerConfig businessLevelsConfig = null;
				if(HttpContext.Current != null)
				{
					// The business-layer config is parsed once per application and stored under
					// "objectBLConfig". Without a web context it is parsed again for each
					// instance.
					businessLevelsConfig = (BusinessLayerConfig)HttpContext.Current.Application.Get("objectBLConfig");
					if(businessLevelsConfig == null)
					{
						HttpContext.Current.Application.Lock();
						try
						{
							businessLevelsConfig = new BusinessLayerConfig(
							bcConf["ConfigPath"].ToString());
							HttpContext.Current.Application.Add("objectBLConfig", businessLevelsConfig);
						}
						finally
						{
							HttpContext.Current.Application.UnLock();
						}
					}
				}
				else
					businessLevelsConfig = new BusinessLayerConfig(
						bcConf["ConfigPath"].ToString());

				TimeLogStop("ShopManager.Constructor.INIT MAIN OBJECTS");

				/*
				 * Vytvoreni businessLayer apod.
				 * */

				TimeLogStart("ShopManager.Constructor.CREATE BusinessCore");

				// Vytvoreni instanci businessLayer				
				businessCore = new BusinessCore(dbEngine, logObject, cacheManager, bcConf, businessLevelsConfig);

				this.businessCore.FileRemovers = ServerFileRemover.GetInstance(businessCore);				

				TimeLogStop("ShopManager.Constructor.CREATE BusinessCore");
			
				/*
				 * Vytvoreni businessLayer.Session
				 */
				Session session = null;
				TimeLogStart("ShopManager.Constructor.GetSession");
				// Session handling runs only when a front-end session exists, so background
				// instances get no user session.
				if(FrontEndSession != null)
				{
										
					// A missing or zero stored session id means a guest login. If the user is
					// already logged in, the error is recorded and session stays null. Any other
					// login failure is rethrown and aborts construction.
					if (FrontEndSession["BusinessCore.Session.IDSession"] == null
					|| StaticFunctions.ConvertToInt(FrontEndSession["BusinessCore.Session.IDSession"], 0) == 0)
					{
						// If log out logs in as admin, login guest if failed
						try
						{
							TimeLogStart("ShopManager.Constructor.Login");
							session = businessCore.Login("Guest", "guest");
							TimeLogStop("ShopManager.Constructor.Login");
						}
						catch (EUserAlreadyLogin ex)
						{
							// je prihlasen, takze if not expired pokracovat v session, jinak ne
							SetLastError(ex);
						}
						catch (Exception ex)
						{
							SetLastError(ex);
							throw;
						}
					}
					else
					{
						try
						{
							TimeLogStart("ShopManager.Constructor.ConnectSession");
							// The stored id is unboxed directly, so the session value must hold a
							// boxed int. The check above also accepts values that only convert to
							// a nonzero int, but those would fail here.
							session = businessCore.ConnectSession((int)FrontEndSession["BusinessCore.Session.IDSession"]);
							TimeLogStop("ShopManager.Constructor.ConnectSession");
							
							// obnova priznaku veden pouze koncovych cen
							if (!businessCore.UserSession.UserAccount.IsAnonymous)
							{
								// The flag is stored per account, for example
								// "Account.42.HasOnlyEndPrices", and is restored only when the
								// stored value is a bool.
								string key = $"Account.{session.UserAccount.IDAccount}.HasOnlyEndPrices";
								object hoep = LoadDataFromSession(key);
								if (hoep != null && hoep is bool)
								{
									bool hasOnlyEnd = (bool)hoep;
									session.UserAccount.HasOnlyEndPrices = hasOnlyEnd;
								}
							}
						}
						catch (ESessionDeactivated ex)
						{
							// A deactivated session is replaced by logging out and logging in as
							// guest. If that also fails, the error is recorded and construction
							// continues without a session.
							SetLastError(ex);

							//  Umoznoval Login i kdyz byla jina session
							try
							{
								TimeLogStart("ShopManager.Constructor.ReLogin");
								businessCore.LogOut();
								session = businessCore.Login("Guest", "guest");
								TimeLogStop("ShopManager.Constructor.ReLogin");
							}
							catch (Exception innerEx)
							{
								SetLastError(innerEx);
							}
						} 
					}
				}
				// Only a freshly obtained session gets the "Server" nest and updated parameters.
				if (session != null)
				{
					TimeLogStart("ShopManager.Constructor.GetNest");
					session.UserNest = businessCore.GetNest("Server");
					TimeLogStop("ShopManager.Constructor.GetNest");
					TimeLogStart("ShopManager.Constructor.UpdateSessionParams");
					UpdateSessionParams(session, false);
					TimeLogStop("ShopManager.Constructor.UpdateSessionParams");

				}

				TimeLogStop("ShopManager.Constructor.GetSession");

				// Ostatni nastaveni BusinessCore
				businessCore.ServerMode = true;
				TimeLogStart("ShopManager.Constructor.Init other objects");

				// Vytvoreni instance crypto provideru, pokud je definovan v configu...

				BusinessCore.CryptoProvider = createCryptoProvider(physicalAppPath);
				// Both providers are built after ServerMode is set and after the session work. A
				// failure in the crypto provider yields null, but a failure in the login protector
				// propagates to the catch below.
				LoginProtector = createLoginProtector(physicalAppPath);

				tagManager = new InshopTagManager(dbEngine, cacheManager, logObject, configManager, businessCore, FrontEndSession, this);

				CollectionTable = new InshopCollectionTable();
				pageCache = new Hashtable();
				// The statistics logger is built before the module manager because the module
				// manager receives it. The layout module gets its own infrastructure object that
				// also carries the logger.
				statLogger = new Modules.StatLog.Logger(new Modules.InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, HttpFrontEndSession, this));
				moduleManager = new InShopModuleManager(dbEngine, cacheManager, logObject, configManager, businessCore, FrontEndSession, this, statLogger);

				// The request is null outside a web context and is passed as null to the layout
				// module and to SetActiveProfileToBusinessCore.
				HttpRequest request = HttpContext.Current != null ? HttpContext.Current.Request : null;
				layoutModule = new LayoutModule.LayoutModule(new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, HttpFrontEndSession, this, statLogger), request);

				TimeLogStop("ShopManager.Constructor.Init other objects");

				TimeLogStart("ShopManager.Constructor.SetActiveProfileToBusinessCore");
				SetActiveProfileToBusinessCore(request);
				InitIsNewSession();
				TimeLogStop("ShopManager.Constructor.SetActiveProfileToBusinessCore");

				// init restrictions
				bool vATEURulesDisabled = CheckRestriction("vateurules_enabled");
				if(!vATEURulesDisabled)
					businessCore.VATEURulesDisabled = true;


				// The product-text fallback is changed only when the config value exists, and it
				// is read as a bool with false as default.
				object allpt = GetConfigValue("Basic1", "AllProductTextsFromDefLangWhenEmpty", typeof(bool) , null);
				if (allpt != null)
					businessCore.AllProductTextsFromDefaultLangWhenEmpty = StaticFunctions.ConvertToBool(allpt, false);

				// Reached only after every step above succeeded, so an OK status marks a fully
				// working database path.
				reportDBConnectionOK();

				TimeLogStop("ShopManager.Constructor");
			}
			catch (Exception ex)
			{
				if (dbEngine != null)
				{
					dbEngine.Dispose();
				}

				// Only SQL-related failures are reported as connection problems. Every failure
				// still disposes the engine and is rethrown.
				if (ex is SqlException || ex is ESQLError)
				{
					reportDBConnectionProblem(ex);
				}

				throw;
			}
			// The flag is shared across instances, so only one clear-cache loop is started. The
			// first check waits the full limit, for example 900000 ms for 15 minutes, and nothing
			// starts when there is no public shop cache.
			if (!_cacheClearCheckingActivated)
			{
				_cacheClearCheckingActivated = true;
				int seconds = MaxMinutesToClearCache * 60;
				int delay = seconds * 1000;
				CacheManager shopCacheManager = GetShopCacheManager();
				string clearCacheConnectionString = dbEngine.ConnectionString;
				if (shopCacheManager != null)
					Task.Delay(delay).ContinueWith(uw => CheckClearCacheAndRepeatAsync(shopCacheManager, clearCacheConnectionString));
			}

			if (!_IsProductsTempReservationTableLoadStarted)
			{
				// Double-checked start with a 1 ms lock attempt. If another thread holds the lock,
				// this instance skips the step because that thread is handling it. The flag is set
				// before the load begins, so the load is started at most once.
				if (Monitor.TryEnter(_reservationLoadLock, 1))
				{
					try
					{
						if (!_IsProductsTempReservationTableLoadStarted)
						{
							_IsProductsTempReservationTableLoadStarted = true;
							if (TempProductReservationsEnabled)
							{
								string connectionString = dbEngine.ConnectionString;
								Task.Delay(10).ContinueWith(uw => startLoadProductReservationsTableAsync(connectionString));
							} else
							{
								// With reservations disabled, the table is marked loaded without
								// reading anything.
								_ProductsTempReservationsTable.Loaded = true;
							}
						}
					}
					finally
					{
						Monitor.Exit(_reservationLoadLock);
					}
				}
			}


		}
		/// <summary>
		/// Writes to Logs\DBConnection.log under the application path only when at least 60 seconds
		/// have passed since the recorded last report, and only if the monitor is free. The status
		/// is marked as a problem on every call, even when the write is skipped.
		/// </summary>
		private void reportDBConnectionProblem(Exception ex)
		{
			TimeSpan elapsed = DateTime.Now - _lastDBConnectionReport.DateTime;
			if (elapsed.TotalSeconds >= 60.0)
			{
				long ticks = elapsed.Ticks;
				_lastDBConnectionReport.AddTicks(ticks);
				if (Monitor.TryEnter(_lastDBConnectionReport))
				{
					try
					{
						string statusFilePath = System.IO.Path.Combine(getPhysicalApplicationPath(), "Logs\\DBConnection.log");
						using (FileLog fLog = new FileLog(statusFilePath, 5000, LoggingPriority.ALL, FileLog.DEF_MAX_LOG_SIZE))
						{
							fLog.writeAlways(ex.Message);
						}
					}
					finally
					{
						Monitor.Exit(_lastDBConnectionReport);
					}
				}
			}
			_dbConnectionStatus.SetIsProblem();
			
		}
		/// <summary>
		/// An IOException from recording the OK status is ignored, so it cannot fail an otherwise
		/// successful construction.
		/// </summary>
		private void reportDBConnectionOK()
		{
			try
			{
				_dbConnectionStatus.SetOK();
			}
			catch (IOException)
			{
			}

		}
		public List<DBConnectionLogItem> LastConnectionProblems
		{
			get { return _dbConnectionStatus.LastProblems; }
		}
		/// <summary>
		/// Read once from the web config, with 15 passed as the fallback value, then cached for the
		/// whole process.
		/// </summary>
		private static int MaxMinutesToClearCache
		{
			get
			{
				if (!_MaxMinutesToClearCache.HasValue)
					_MaxMinutesToClearCache = getMaxMinutesToClearCache();
				return _MaxMinutesToClearCache.Value;
			}
		}
		private static int getMaxMinutesToClearCache()
		{
			return getWebConfigValue("CacheManager.MaxMinutesToClear", 15);
		}

		/// <summary>
		/// Returns only the public cache stored under "objectCacheManager", never the preview
		/// cache. Outside a web context it returns null.
		/// </summary>
		private CacheManager GetShopCacheManager()
		{
			if (HttpContext.Current != null)
			{
				object c = HttpContext.Current.Application.Get("objectCacheManager");
				if (c != null && c is CacheManager)
					return (CacheManager)c;
			}
			return null;
		}
		/// <summary>
		/// In a web context the loaded config is shared through application state, and a failed
		/// cast or lookup is treated as not yet loaded. Otherwise bin\config\config.xml is loaded
		/// for each call.
		/// </summary>
		private void InitConfigManager(string physicalAppPath)
		{

			if(HttpContext.Current != null)
			{
				try
				{
					configManager = (ConfigManager)HttpContext.Current.Application.Get("objectConfigManager");
				}
				catch
				{
					configManager = null;
				}
				
				if(configManager == null)
				{
					configManager = new ConfigManager();
					configManager.LoadConfig(Path.Combine(physicalAppPath, @"bin\config\config.xml"));
					HttpContext.Current.Application.Add("objectConfigManager", configManager);
				}
			}
			else
			{
					configManager = new ConfigManager();
					configManager.LoadConfig(Path.Combine(physicalAppPath, @"bin\config\config.xml"));
			}
		}

		private static ConfigManager createConfigManager(string physicalAppPath)
		{
			ConfigManager configManager = new ConfigManager();
			configManager.LoadConfig(System.IO.Path.Combine(physicalAppPath, @"bin\config\config.xml"));
			return configManager;
		}
		/// <summary>
		/// Replaces the time log with a new tree only when time logging is enabled. Otherwise the
		/// tree created with the field is kept.
		/// </summary>
		private void InitTimeLog()
		{
			bool tle = getTimeLogEnabled();
			if (tle)
				_timeLog = new TimeLogTree();
		}
		private bool TimeLogEnabled
		{
			get
			{
				if (!_timeLogEnabled.HasValue)
					_timeLogEnabled = getTimeLogEnabled();
				return _timeLogEnabled.Value;
			}
		}
		/// <summary>
		/// Reads the appSettings key ShopManager.TimeLog.Enabled once, defaulting to false, and
		/// caches the result.
		/// </summary>
		private bool getTimeLogEnabled()
		{
			if (_timeLogEnabled.HasValue)
				return _timeLogEnabled.Value;

			_timeLogEnabled = StaticFunctions.ConvertToBool(ConfigurationManager.AppSettings["ShopManager.TimeLog.Enabled"], false);
			return _timeLogEnabled.Value;
		}

		/// <summary>
		/// The Type setting may be "TypeName, AssemblyName". For "My.Provider, MyAsm" the type
		/// becomes "My.Provider" and the assembly "MyAsm", unless an Assembly setting is present,
		/// which wins. Without an assembly name, null is returned.
		/// </summary>
		private Quaretix.InShop.BusinessLayer.IInShopCryptoProvider createCryptoProvider(string physicalAppPath)
		{
			try
			{
				string cpType = this.ConfigManager.ReadValue("Shop.CryptoProvider", "Type");
				if(string.IsNullOrEmpty(cpType))
					cpType = "IInShopCryptoProvider";

				string cpAsm = this.ConfigManager.ReadValue("Shop.CryptoProvider", "Assembly");
				if (cpType.Contains(","))
				{
					var split = cpType.Split(',');
					if (split.Length > 1)
					{
						cpType = split[0].Trim();
						if (string.IsNullOrEmpty(cpAsm))
							cpAsm = split[1].Trim();
					}
				}

				if (!string.IsNullOrEmpty(cpAsm))
				{
					var obH = Activator.CreateInstance(cpAsm, cpType);
					if(obH != null)
					{
						// An object that does not implement the interface gives null, which is
						// returned uninitialised. Any exception is logged at priority 1 and also
						// gives null.
						var crpro = obH.Unwrap() as Quaretix.InShop.BusinessLayer.IInShopCryptoProvider;
						if(crpro != null)
							crpro.Initialize(this.BusinessCore, this);
						return crpro;
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				BusinessCore.WriteMessage("Exception initializing CryptoProvider: " + ex.Message, 
					1, LogRequestType.Error);
				return null;
			}
		}
		private Modules.IInShopLoginProtector createLoginProtector(string physicalAppPath)
		{
			bool loginProtectorEnabled = false;
			bool loginProtectorEnabledDefined = false;

			// "0"/"false" and "1"/"true" set the flag, ignoring case for the words. Any non-empty
			// value marks it as defined, so "yes" forces IsEnabled to false.
			string lpEnabled = this.ConfigManager.ReadValue("Shop.LoginProtector", "Enabled");
			if (!string.IsNullOrEmpty(lpEnabled))
			{
				if (lpEnabled == "0" || lpEnabled.ToLower() == "false")
					loginProtectorEnabled = false;
				if (lpEnabled == "1" || lpEnabled.ToLower() == "true")
					loginProtectorEnabled = true;
				loginProtectorEnabledDefined = true;
			}


			string lpType = this.ConfigManager.ReadValue("Shop.LoginProtector", "Type");
			if (string.IsNullOrEmpty(lpType))
				lpType = "IInShopCryptoProvider";

			string lpAsm = this.ConfigManager.ReadValue("Shop.LoginProtector", "Assembly");
			if (lpType.Contains(","))
			{
				var split = lpType.Split(',');
				if (split.Length > 1)
				{
					lpType = split[0].Trim();
					if (string.IsNullOrEmpty(lpAsm))
						lpAsm = split[1].Trim();
				}
			}

			if (!string.IsNullOrEmpty(lpAsm))
			{
				// A configured assembly and type replace the default protector. Initialize
				// receives this manager and the application path before the enabled flag is
				// applied.
				var obH = Activator.CreateInstance(lpAsm, lpType);
				if (obH != null)
				{
					var crpro = obH.Unwrap() as Modules.IInShopLoginProtector;
					if (crpro != null)
						crpro.Initialize(this, physicalAppPath);
					if (loginProtectorEnabledDefined)
						crpro.IsEnabled = loginProtectorEnabled;
					return crpro;
				}
			}


			// Without a configured assembly, BaseLoginProtector is used and gets the same
			// initialisation and enabled override.
			Modules.IInShopLoginProtector dlgp = Activator.CreateInstance(typeof(Modules.BaseLoginProtector)) as Modules.IInShopLoginProtector;
			if (dlgp != null)
				dlgp.Initialize(this, physicalAppPath);
			if (loginProtectorEnabledDefined)
				dlgp.IsEnabled = loginProtectorEnabled;

			return dlgp;
		}
		#region IDisposable Members

		/// <summary>
		/// Drops references to the components instead of disposing them, since caches and config
		/// may still be shared through application state. The DBEngine is always handled in
		/// finally.
		/// </summary>
		public void Dispose()
		{
			try
			{
				_isDisposed = true;
				Page = null;
				moduleManager = null;
				businessCore = null;
				layoutModule = null;
				cacheManager = null;
				infrastructure = null;
				logObject = null;
				moduleManager = null;
				pageCache = null;
			}
			finally
			{
				if(dbEngine != null)
				{
					try
					{
						// PageFinished runs before Dispose, and the nested finally disposes the
						// engine even if PageFinished throws.
						dbEngine.PageFinished();
					}
					finally
					{

						dbEngine.Dispose();
						dbEngine = null;
					}
				}
			}
		}

		#endregion
	}
}
