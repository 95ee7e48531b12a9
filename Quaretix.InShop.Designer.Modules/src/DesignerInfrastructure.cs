/*
 * Holds the shared services a designer session works with: the database engine, log, cache,
 * configuration, business core, languages, paths, form placement and SQL configuration. It also
 * holds state derived from them, such as warehouse and shop connection data, the active and
 * default language and currency, and the shop connection state. The constructor only stores its
 * dependencies. Clone builds a new database engine and business core logged in as the same user,
 * copies the session state and registers the copy as a child, so ShopInfoChanged and
 * ShopConnectionStateChanged reach every clone. WarehouseInfo and ShopInfo are read lazily from
 * configuration sections keyed by WarehouseIndex and rebuilt when the index changes. Dispose
 * releases the engine and optionally the cache manager, after which notifications return early.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.BusinessLayer;
using DynSql = Quaretix.InShop.BusinessLayer.DynSql;
using BusinessConfig = Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Scheduler;
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Technické objekty potřebné pro běh designeru - baservice, záznamy v logu atp.
    /// </summary>
	public class DesignerInfrastructure : IDisposable
    {
        /// <summary>
        /// Keys for the Objects table; FilterManager is the only key declared here.
        /// </summary>
        public enum ObjectIdentifier
        {
            FilterManager
        }

        
        /// <summary>
        /// Stores every dependency as given, with no null checks, and starts with an empty
        /// AgendsStatus and object table. It also creates a DebugLogger writing DesignerDebug.log
        /// under designerPaths.Log, so designerPaths must not be null.
        /// </summary>
        public DesignerInfrastructure(
                            DBEngine dbEngine, 
                            LogObject logObject, 
                            CacheManager cacheManager,
                            ConfigManager configManager, 
                            BusinessCore businessCore,
                            LanguageManager languageManager, 
                            DesignerPaths designerPaths, 
                            ConfigManager globalAppSettings,
                            FormPlacementManager formPlacementManager, 
                            SQLConfig sqlConfig,
                            GlobalUtils globalUtils,
                            ModuleManager moduleManager)
        {
            this.dbEngine = dbEngine;
            this.logObject = logObject;
            this.cacheManager = cacheManager;
            this.configManager = configManager;
            this.businessCore = businessCore;
            this.languageManager = languageManager;
            this.designerPaths = designerPaths;
            this.globalAppSettings = globalAppSettings;
            this.formPlacementManager = formPlacementManager;
            this.sqlConfig = sqlConfig;
            this.globalUtils = globalUtils;
            this.moduleManager = moduleManager;
            agendsStatus = new AgendsStatus();
            objects = new Hashtable();

            DebugLogger = new DebugLogger(System.IO.Path.Combine(designerPaths.Log, "DesignerDebug.log"));
        }

        /// <summary>
        /// Admin and merchant accounts pass without any rights check. Otherwise functions is split
        /// on '|' and access is granted if the user may execute any of the parts. For example,
        /// "A|B" becomes ["A","B"] and one right to A is enough. A null string throws for other
        /// users.
        /// </summary>
        public bool IsAccessGranted(string functions)
        {
            if (BusinessCore.UserSession.UserAccount.IsAdmin || BusinessCore.UserSession.UserAccount.IsMerchant)
                return true;
            return BusinessCore.UserHasRightToAnyOfFunctionsExecute(functions.Split('|'));
        }

        /// <summary>
        /// Builds an independent copy on its own DBEngine opened with the same connection string,
        /// so the copy does not share the parent's connection. Login must come first, because the
        /// later lines read businessCore.UserSession. The nest and active language are fetched
        /// again by ID through the new core, so those objects come from the copy's connection. The
        /// profile, default country and crypto provider are passed over as the same references.
        /// </summary>
        public DesignerInfrastructure Clone()
        {
            DBEngine dbEngine = new DBEngine(DbEngine.ConnectionString);

            BusinessCore businessCore =
                new BusinessCore(dbEngine, LogObject, CacheManager, BusinessCore.ConfigTable);

            businessCore.Login(BusinessCore.UserSession.UserAccount);
            businessCore.UserSession.UserNest = businessCore.GetNest(BusinessCore.UserSession.UserNest.TextID);
            businessCore.ActiveLanguage = businessCore.GetLanguage(BusinessCore.ActiveLanguage.IDLanguage);
            businessCore.ActiveProfile = BusinessCore.ActiveProfile;
            businessCore.DefaultCountry = BusinessCore.DefaultCountry;
            businessCore.CryptoProvider = BusinessCore.CryptoProvider;
            // The shared crypto provider instance is initialised again, this time with the new
            // business core.
            if (businessCore.CryptoProvider!=null)
                businessCore.CryptoProvider.Initialize(businessCore, null);

            // The new SQLConfig uses the new engine. AccountID must be set before LoadConfig so
            // that the settings of the same account are loaded.
            SQLConfig sqlConfig = new SQLConfig(dbEngine);
            FormPlacementManager formPlacementManager = new FormPlacementManager();
            formPlacementManager.DBEngine = dbEngine;
            formPlacementManager.SQLConfig = sqlConfig;

            sqlConfig.AccountID = BusinessCore.UserSession.IDAccount;
            sqlConfig.LoadConfig();

            

            // The log, cache manager, configuration, language manager, paths, global utils and
            // module manager are shared with the parent; only the engine, business core, SQLConfig
            // and form placement are new.
            DesignerInfrastructure infra = new DesignerInfrastructure(dbEngine, LogObject, CacheManager, ConfigManager,
                                                                      businessCore, LanguageManager, this.DesignerPaths,
                                                                      GlobalAppSettings, formPlacementManager, sqlConfig,
                                                                      this.GlobalUtils, this.ModuleManager);
            infra.WarehouseIndex = WarehouseIndex;
            infra._shopInfo = this._shopInfo;
            // Sets the field directly, bypassing the ActiveLanguage setter, so no event is raised;
            // the new core already got its language by ID above.
            infra.activeLanguage = this.activeLanguage;
            infra.interModuleMethodInvoker = this.interModuleMethodInvoker;
            // Reading TaskServiceController creates the parent's controller if it does not exist
            // yet, so parent and clone share one controller, initialised with the parent.
            infra._taskServiceController = TaskServiceController;
            // The defaults are fetched again by ID through the new core; this throws if the
            // parent's DefaultCurrency or DefaultLanguage is null.
            infra.DefaultCurrency = businessCore.GetCurrency(DefaultCurrency.IDCurrency);
            infra.DefaultLanguage = businessCore.GetLanguage(DefaultLanguage.IDLanguage);
            // Linking parent and child lets the parent's shop notifications recurse into this
            // clone until either one is disposed.
            infra._parentInfrastructure = this;
            this._childInfrastructures.Add(infra);
            return infra;
        }

        #region (+) public properties
        
        private Quaretix.InShop.DatabaseLayer.DBEngine dbEngine;
        public Quaretix.InShop.DatabaseLayer.DBEngine DbEngine
        {
            get { return dbEngine; }

            set { dbEngine = value; }
        }
        
        private ModuleManager moduleManager;
        public ModuleManager ModuleManager
        {
            get { return moduleManager; }
        }

        private Quaretix.InShop.Misc.Logging.LogObject logObject;
        public Quaretix.InShop.Misc.Logging.LogObject LogObject
        {
            get { return logObject; }
        }

        public Quaretix.InShop.BusinessLayer.DebugLogger DebugLogger
        {
            get;
            set;
        }

        
        private Quaretix.InShop.Misc.Cache.CacheManager cacheManager;
        public Quaretix.InShop.Misc.Cache.CacheManager CacheManager
        {
            get { return cacheManager; }
        }
        
        private Quaretix.InShop.Misc.Configuration.ConfigManager configManager;
        public Quaretix.InShop.Misc.Configuration.ConfigManager ConfigManager
        {
            get { return configManager; }
        }

        private ConfigManager globalAppSettings;
        public ConfigManager GlobalAppSettings
        {
            get { return globalAppSettings; }
        }
        
        private Quaretix.InShop.BusinessLayer.BusinessCore businessCore;
        public Quaretix.InShop.BusinessLayer.BusinessCore BusinessCore
        {
            get { return businessCore; }
            set { businessCore = value; }
        }
        
        private Quaretix.InShop.Designer.Languages.LanguageManager languageManager;
        public Quaretix.InShop.Designer.Languages.LanguageManager LanguageManager
        {
            get { return languageManager; }
        }

        private DesignerPaths designerPaths;
        public DesignerPaths DesignerPaths
        {
            get { return designerPaths; }
        }
        
        /// <summary>
        /// Platná session
        /// </summary>
        private Session session = null;
        public Session Session
        {
            get { return session; }
            set { session = value; }
        }

	    /// <summary>
	    /// Filled only by Clone and emptied by Dispose; the ShopInfoChanged and
	    /// ShopConnectionStateChanged calls walk it.
	    /// </summary>
	    private List<DesignerInfrastructure> _childInfrastructures = new List<DesignerInfrastructure>();
        /// <summary>
        /// -1 until a warehouse is chosen; the value becomes the numeric suffix of the
        /// configuration sections read by WarehouseInfo and ShopInfo.
        /// </summary>
        private int warehouseIndex = -1;
        public int WarehouseIndex
        {
            get { return warehouseIndex; }
            set { warehouseIndex = value; }
        }

        
        private FormPlacementManager formPlacementManager;
        public FormPlacementManager FormPlacementManager
        {
            get { return formPlacementManager; }
        }

        private SQLConfig sqlConfig;
        public SQLConfig SQLConfig
        {
            get { return sqlConfig; }
        }

        private GlobalUtils globalUtils;
        public GlobalUtils GlobalUtils
        {
            get { return globalUtils; }
        }
        
        private Language defaultLanguage;
        public Language DefaultLanguage
        {
            get { return defaultLanguage; }
            // Assigns only when the value differs and raises no event; unlike ActiveLanguage, it
            // does not touch the business core.
            set
            {
                if (defaultLanguage != value)
                {
                    defaultLanguage = value;
                }
            }
        }
        
        private Language activeLanguage;
        public Language ActiveLanguage
        {
            get { return activeLanguage; }

            // A changed value is pushed into businessCore before OnActiveLanguageChanged fires, so
            // handlers already see the core on the new language. Setting the same value does
            // nothing.
            set 
            {
                if (activeLanguage != value)
                {
                    activeLanguage = value;
                    businessCore.ActiveLanguage = activeLanguage;

                    if (OnActiveLanguageChanged != null)
                        OnActiveLanguageChanged(this, new EventArgs());
                }
            }
        }

        private InterModuleMethodInvoker interModuleMethodInvoker;
        public InterModuleMethodInvoker InterModuleMethodInvoker
        {
            get { return interModuleMethodInvoker; }

            set { interModuleMethodInvoker = value; }
        }

        public event EventHandler OnActiveLanguageChanged;

        private Currency defaultCurrency;
        public Currency DefaultCurrency
        {
            get { return defaultCurrency; }
            // Raises OnDefaultCurrencyChanged only on an actual change; the business core is not
            // updated.
            set
            {
                if (defaultCurrency != value)
                {
                    defaultCurrency = value;
                    if (OnDefaultCurrencyChanged != null)
                        OnDefaultCurrencyChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Created empty by the constructor, so each clone starts with its own empty list rather
        /// than the parent's.
        /// </summary>
        private AgendsStatus agendsStatus;

        public AgendsStatus AgendsStatus
        {
            get { return agendsStatus; }
        }
        
        public event EventHandler OnDefaultCurrencyChanged;
        
        private WarehouseInfo _warehouseInfo;
        /// <summary>
        /// The cached instance is reused while its WarehouseIndex still equals the current one. For
        /// example, after WarehouseIndex changes to 2, the next read loads SQLSERVER, DATABASENAME
        /// and ShopName from section "Shop.DatabaseLayer.ConnectionString.2" and replaces the
        /// cache.
        /// </summary>
        public WarehouseInfo WarehouseInfo
        {
            get
            {
                if (_warehouseInfo != null && _warehouseInfo.WarehouseIndex == WarehouseIndex)
                    return _warehouseInfo;
                
                string prefix = "Shop.DatabaseLayer.ConnectionString." + WarehouseIndex;

                var databaseServer = ConfigManager.ReadValue(prefix, "SQLSERVER");
                var databaseName = ConfigManager.ReadValue(prefix, "DATABASENAME");
                var shopName = ConfigManager.ReadValue(prefix, "ShopName");

                _warehouseInfo = new WarehouseInfo(warehouseIndex, databaseServer, databaseName, shopName);
                return _warehouseInfo;
            }
        }

        private Quaretix.InShop.Misc.Configuration.ShopInfo _shopInfo = null;

        /// <summary>
        /// Cached like WarehouseInfo and also dropped by ShopInfoChanged. Settings come from
        /// section "Shop.Connection.&lt;index&gt;", e.g. "Shop.Connection.0" for index 0. If that
        /// section is absent, a ShopInfo carrying only the index is returned and cached.
        /// </summary>
        public Quaretix.InShop.Misc.Configuration.ShopInfo ShopInfo
        {
            get
            {
                if (_shopInfo != null && _shopInfo.WarehouseIndex == WarehouseIndex) 
                    return _shopInfo;
                
                string prefix = "Shop.Connection." + WarehouseIndex;
                if (ConfigManager.SectionExists(prefix))
                {

                    string shopHttpAddress = ConfigManager.ReadValue(prefix, "WWWAddress");

                    string ftpAddress = ConfigManager.ReadValue(prefix, "FtpAddress");
                    string ftpPassword = ConfigManager.ReadValue(prefix, "FtpPassword");
                    string ftpUser = ConfigManager.ReadValue(prefix, "FtpUser");

                    string serverUser = ConfigManager.ReadValue(prefix, "ServerUser");
                    string serverPassword = ConfigManager.ReadValue(prefix, "ServerPassword");
                    // Missing, empty or unparsable flags count as false; "1" or "true" in any
                    // letter case gives true.
                    bool isHttpsEnabled = asBool(ConfigManager.ReadValue(prefix, "HTTPSIsEnabled"), false);
                    bool isFtpsEnabled = asBool(ConfigManager.ReadValue(prefix, "FTPSIsEnabled"), false);

                    _shopInfo = new ShopInfo(warehouseIndex, shopHttpAddress, ftpAddress, ftpUser, ftpPassword,
                        serverUser, serverPassword);
                    _shopInfo.FTPSIsEnabled = isFtpsEnabled;
                    _shopInfo.HTTPSIsEnabled = isHttpsEnabled;
                    // The domain is derived from the web address through ShopInfo.getDomain.
                    _shopInfo.Domain = ShopInfo.getDomain(shopHttpAddress);

                    // This section has no warehouse suffix, so every warehouse reads the same
                    // NestID from it.
                    string exchangePrefix = "Shop.Exchange.Config";
                    if (ConfigManager.SectionExists(exchangePrefix))
                    {
                        string idNest = "NestID";
                        _shopInfo.NestID = ConfigManager.ReadValue(exchangePrefix, idNest);
                    }
                }
                else
                {
                    _shopInfo = new ShopInfo(warehouseIndex);
                }

                return _shopInfo;
            }
        }

        /// <summary>
        /// Clearing the cache forces the next ShopInfo read to go back to configuration. Handlers
        /// run first, then each child repeats the same steps. A disposed instance stops the chain
        /// at itself.
        /// </summary>
        public void ShopInfoChanged()
        {
            if (_isDisposed) return;
            
            _shopInfo = null;

            if (OnShopInfoChanged != null)
            {
                OnShopInfoChanged(this, EventArgs.Empty);
            }

            foreach (var child in _childInfrastructures)
                child.ShopInfoChanged();
        }

        public event EventHandler OnShopInfoChanged;


        /// <summary>
        /// Acts only when the state really changes. The new state is stored before the handlers run
        /// and is then passed to each child, which in turn skips if it already holds that state.
        /// </summary>
        public void ShopConnectionStateChanged(ServiceConnectionStateEnum state)
        {
            if (_isDisposed) return;
            
            if (_connectionState != state)
            {
                _connectionState = state;
                if (OnShopConnectionStateChanged != null)
                {
                    OnShopConnectionStateChanged(this, new ShopConnectionStateEventArgs()
                    {
                        State = state
                    });
                }

                foreach (var child in _childInfrastructures)
                    child.ShopConnectionStateChanged(state);
            }
        }

        /// <summary>
        /// Stav připojení k obchodu
        /// </summary>
        private ServiceConnectionStateEnum _connectionState;
        /// <summary>
        /// Until the first ShopConnectionStateChanged call this returns the enum's default value.
        /// </summary>
        public ServiceConnectionStateEnum ShopConnectionState
        {
            get
            {
                return _connectionState;
            }
        }

        public bool IsShopConnected
        {
            get
            {
                return _connectionState == ServiceConnectionStateEnum.connected;
            }
        }
        
        public event EventHandler<ShopConnectionStateEventArgs> OnShopConnectionStateChanged;

        /// <summary>
        /// Poslední čas aktualizace dat Service objednávek.
        /// </summary>
        public DateTime LastOrdersDownloadDate = DateTime.MinValue;

        /// <summary>
        /// Předposlední čas aktualizace dat Service objednávek.
        /// </summary>
        public DateTime PrevOrdersDownloadDate = DateTime.MinValue;

        #endregion

        /// <summary>
        /// Provider nápovědy v aplikaci
        /// </summary>
        private System.Windows.Forms.HelpProvider _helpProvider;
        /// <summary>
        /// Must be assigned before SetHelpTopic is called, because that method uses it without a
        /// null check.
        /// </summary>
        public System.Windows.Forms.HelpProvider HelpProvider
        {
            get { return _helpProvider; }
            set { _helpProvider = value; }
        }


        #region (+) public methods

        /// <summary>
        /// The existing ordering is cleared before the lookup. If constraintName is unknown,
        /// EConstraintMissing is swallowed and the collection is left with no ordering at all
        /// instead of its previous one.
        /// </summary>
        public void AddConstraintToCollection(BasicCollection collection, string constraintName, bool isDescDirection)
        {
            collection.DynamicSql.Ordering.Clear();

            try
            {
                DynSql.Ordering order = new DynSql.Ordering(businessCore.Config.GetConstraint(constraintName));
                order.IsDesc = isDescDirection;
                collection.DynamicSql.Ordering.Add(order);
            }
            catch (BusinessConfig.EConstraintMissing)
            {

            }
        }

        private ITaskServiceController _taskServiceController;
        /// <summary>
        /// Created lazily by reflection from the type named in the call, inside the assembly
        /// "TaskServiceController", and initialised once with this infrastructure. An instance
        /// assigned through the setter is returned as is, without Init.
        /// </summary>
        private ITaskServiceController getTaskServiceController()
        {
            if (_taskServiceController != null)
                return _taskServiceController;

            _taskServiceController =
                (ITaskServiceController)
                    Activator.CreateInstance("TaskServiceController",
                        "Quaretix.InShop.Designer.Modules.Scheduler.TaskServiceController").Unwrap();
            _taskServiceController.Init(this);
            return _taskServiceController;
        }

        /// <summary>
        /// Kontroler plánovače.
        /// </summary>
        public ITaskServiceController TaskServiceController
        {
            get { return getTaskServiceController(); }
            set { _taskServiceController = value; }
        }

        #endregion

        private bool _isDisposed = false;
        #region IDisposable Members

        /// <summary>
        /// Passes true, so the cache manager is disposed too, even though clones hold the same
        /// instance; Dispose(false) leaves it alive.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private DesignerInfrastructure _parentInfrastructure = null;

        /// <summary>
        /// The disposed flag is set first so that shop notifications stop here. Children are
        /// unlinked but not disposed, and the parent link is dropped. The engine is disposed and
        /// the references are nulled, so properties such as BusinessCore and DbEngine return null
        /// afterwards.
        /// </summary>
        public void Dispose(bool disposeCacheManager)
        {
            _isDisposed = true;
            this._parentInfrastructure = null;
            this._childInfrastructures.Clear();
            
            if (dbEngine != null)
            {
                dbEngine.Dispose();
                dbEngine = null;
            }

            logObject = null;

            if (disposeCacheManager && cacheManager != null)
            {
                cacheManager.Dispose();
            }
            cacheManager = null;
            configManager = null;
            globalAppSettings = null;
            businessCore = null;
            languageManager = null;
            designerPaths = null;
            session = null;
            formPlacementManager = null;
            sqlConfig = null;
            moduleManager = null;
        }

        /// <summary>
        /// Keyed by ObjectIdentifier and created per instance; clones do not receive the parent's
        /// objects.
        /// </summary>
        private Hashtable objects;

        /// <summary>
        /// Reprezentuje objekty uložené pro modul.
        /// </summary>
        public Hashtable Objects
        {
            get
            {
                return objects;
            }
        }

        /// <summary>
        /// Vrací objekt indexovaný pomocí "object identifier".
        /// </summary>
        /// <param name="objectIdentifier">Identifikátor objektu v kolekci.</param>
        /// <returns>Objekt s hledaným identifikátorem.</returns>
        public object GetObjectFromHashtable(ObjectIdentifier objectIdentifier)
        {
            // A key that was never stored gives null, because Hashtable returns null for missing
            // keys.
            return objects[objectIdentifier];
        }

        /// <summary>
        /// Ukládá objekt do kolekce se správným identifikátorem.
        /// </summary>
        /// <param name="objectIdentifier">Identifikátor objektu v kolekci.</param>
        /// <param name="aObject">Ukládaný objekt.</param>
        public void SetObjectToHashtable(ObjectIdentifier objectIdentifier, object aObject)
        {
            // Replaces the value of an existing key or adds a new entry, so storing the same key
            // twice keeps only the latest object.
            if (objects.ContainsKey(objectIdentifier))
                objects[objectIdentifier] = aObject;
            else
                objects.Add(objectIdentifier, aObject);
        }
        #endregion

        /// <summary>
        /// Binds the control to a help topic; HelpProvider must already be set.
        /// </summary>
        public void SetHelpTopic(System.Windows.Forms.Control control, string topic)
        {
            this.HelpProvider.SetShowHelp(control, true);
            this.HelpProvider.SetHelpNavigator(control, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpProvider.SetHelpKeyword(control, topic);
        }

        #region Debug

        /// <summary>
        /// Does nothing when no logger is present. Only IOException is swallowed; any other
        /// exception from Write reaches the caller.
        /// </summary>
        public void WriteDebug(string msg)
        {
            if (this.DebugLogger != null)
            {
                try
                {
                    this.DebugLogger.Write(msg);
                }
                catch (System.IO.IOException)
                { 
                    //nemá podporu logu
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload with false as the fallback.
        /// </summary>
        private bool asBool(object value)
        {
            return asBool(value, false);
        }

        /// <summary>
        /// Strings are compared upper-cased: "true"/"1" give true and "false"/"0" give false, while
        /// anything else, such as "yes", or an empty string gives defValue. Other non-null types go
        /// through Convert.ToBoolean, and any failure there also gives defValue.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            else if (value is bool)
                return defValue;
            else if (value is string)
            {
                string s = (string)value;
                if (s == string.Empty)
                    return defValue;

                s = s.ToUpper();

                if (s == "TRUE" || s == "1")
                    return true;
                else if (s == "FALSE" || s == "0")
                    return false;
                else
                    return defValue;
            }
            else
            {
                try
                {
                    return Convert.ToBoolean(value);
                }
                catch 
                {
                    return defValue;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds one status per agenda; nothing here prevents duplicates.
    /// </summary>
    public class AgendsStatus : List<AgendStatus>
    {
        /// <summary>
        /// Compares the enum name without regard to case, so "orders" finds ORDERS. It returns the
        /// first match in list order, and null when the name is null or nothing matches.
        /// </summary>
        public AgendStatus GetAgendStatus(string agendName)
        {
            if (agendName == null)
                return null;
            
            foreach (var ag in this)
            {
                if (ag.Agend.ToString().ToUpper() == agendName.ToUpper())
                    return ag;
            }
            return null;
        }

        /// <summary>
        /// DateTime.MinValue means the list has not been updated yet.
        /// </summary>
        public DateTime LastUpdated = DateTime.MinValue;
    }

    public class AgendStatus
    {
        public ManagerAgendEnum Agend;
        public bool IsChangedOnServer;
        public DateTime LastServerChanged;
        public string LastServerChangedByNest;
        public DateTime LastServerEdit;
        public DateTime LastServerAdd;
        public string LastServerEditedByNest;
        public string LastServerAddByNest;
        public DateTime LastSyncDate;
        public bool IsEditedOnServer;
        public bool IsAddedOnServer;

        /// <summary>
        /// The name is matched without regard to case; any unknown name, including an empty string,
        /// maps to SETTINGS. A null name throws on ToUpper.
        /// </summary>
        public static ManagerAgendEnum getManagerAgend(string agendName)
        {
            switch (agendName.ToUpper())
            {
                    
                case "CATALOGUE":
                    return ManagerAgendEnum.CATALOGUE;
                case "ORDERS":
                    return ManagerAgendEnum.ORDERS;
                case "CUSTOMERS":
                    return ManagerAgendEnum.CUSTOMERS;
                case "WEBCONFIG":
                    return ManagerAgendEnum.WEBCONFIG;
                case "LAYOUT":
                    return ManagerAgendEnum.LAYOUT;
                default:
                    return ManagerAgendEnum.SETTINGS;
            }
        }
    }
}
