/*
 * Finds the scheduler's task assemblies and gives access to their tasks and to the services those
 * tasks need. TaskModulesManager is a lazily created singleton. On first access it loads
 * ExchangeTasks.dll with a fixed task list, then adds every other DLL in the Modules folder that
 * contains ITask types, wrapping each assembly in a TaskModule. A TaskModule answers task lookups,
 * builds the assembly's ITaskModule (initialised with a TaskInfrastructure) and creates ITask
 * executors by type name. TaskInfrastructure bundles the database, log, cache, configuration and
 * business objects, reads shop connection settings on demand and can build a
 * DesignerInfrastructure.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using System.Collections.Generic;
using System.Reflection;
using Quaretix.InShop.Designer.GUI.Components;
using System.IO;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// Carries two flags through ITaskExtension.Run; both start false, and nothing in this class
    /// changes them afterwards.
    /// </summary>
    public class TaskRunInfo
    {
        public bool bRunTaskCalled;
        public bool bNeedSchedulerRestart;

        public TaskRunInfo()
        {
            bRunTaskCalled = false;
            bNeedSchedulerRestart = false;
        }
    }

    /// <summary>
    /// Which services are set depends on the constructor: the DesignerInfrastructure and
    /// ten-argument constructors fill the ten services they take, the five-argument one leaves
    /// database, log, cache, SQL config and utils null, and the LanguageManager-only one sets
    /// nothing else.
    /// </summary>
    public class TaskInfrastructure
    {
        #region Attributes

        private DBEngine dbEngine = null;
        private LogObject logObject = null;
        private CacheManager cacheManager = null;
        private ConfigManager configManager = null;
        private ConfigManager globalAppSettings = null;
        private BusinessCore businessCore = null;
        private Session session = null;
        private LanguageManager languageManager = null;
        private DesignerPaths designerPaths = null;
        private SQLConfig sqlConfig = null;
        private GlobalUtils globalUtils = null;
        private Language defaultLanguage = null;
        private Language activeLanguage = null;
        private InterModuleMethodInvoker interModuleMethodInvoker = null;
        private Currency defaultCurrency;
        /// <summary>
        /// Stays -1 until WarehouseId is set; it selects the configuration section read by
        /// loadShopInfo and is copied into the result of createDesignerInfrastructure.
        /// </summary>
        private int warehouseIndex = -1;
        private string uid;
        private string password;
        private ShopInfo _shopInfo = null;

        #endregion

        #region Ctor

        public TaskInfrastructure(ConfigManager configManager, 
            BusinessCore businessCore, 
            LanguageManager languageManager, 
            DesignerPaths designerPaths, 
            ConfigManager globalAppSettings)
        {
            this.dbEngine = null;
            this.logObject = null;
            this.cacheManager = null;
            this.configManager = configManager;
            this.businessCore = businessCore;
            this.languageManager = languageManager;
            this.designerPaths = designerPaths;
            this.globalAppSettings = globalAppSettings;
            this.sqlConfig = null;
            this.globalUtils = null;
        }

        public TaskInfrastructure(DesignerInfrastructure dgi)
        {
            dbEngine = dgi.DbEngine;
            logObject = dgi.LogObject;
            cacheManager = dgi.CacheManager;
            configManager = dgi.ConfigManager;
            businessCore = dgi.BusinessCore;
            languageManager = dgi.LanguageManager;
            designerPaths = dgi.DesignerPaths;
            globalAppSettings = dgi.GlobalAppSettings;
            sqlConfig = dgi.SQLConfig;
            globalUtils = dgi.GlobalUtils;
        }

        public TaskInfrastructure(LanguageManager langManager)
        {
            languageManager = langManager;
        }
        public TaskInfrastructure(DBEngine dbEngine,
            LogObject logObject,
            CacheManager cacheManager,
            ConfigManager configManager,
            BusinessCore businessCore,
            LanguageManager languageManager,
            DesignerPaths designerPaths,
            ConfigManager globalAppSettings,
            SQLConfig sqlConfig,
            GlobalUtils globalUtils)
        {
            this.dbEngine = dbEngine;
            this.logObject = logObject;
            this.cacheManager = cacheManager;
            this.configManager = configManager;
            this.businessCore = businessCore;
            this.languageManager = languageManager;
            this.designerPaths = designerPaths;
            this.globalAppSettings = globalAppSettings;
            this.sqlConfig = sqlConfig;
            this.globalUtils = globalUtils;
        }

        #endregion

        #region Properties

        public BusinessCore BusinessCore
        {
            get { return businessCore; }
            set { businessCore = value; }
        }

        public DBEngine DBEngine
        {
            get { return dbEngine; }
            set { dbEngine = value; }
        }

        public LogObject LogObject
        {
            get { return logObject; }
        }

        public CacheManager CacheManager
        {
            get { return cacheManager; }
        }

        public ConfigManager ConfigManager
        {
            get { return configManager; }
        }

        public ConfigManager GlobalAppSettings
        {
            get { return globalAppSettings; }
        }

        public LanguageManager LanguageManager
        {
            get { return languageManager; }
        }

        public DesignerPaths DesignerPaths
        {
            get { return designerPaths; }
        }

        public Session Session
        {
            get { return session; }
            set { session = value; }
        }

        public GlobalUtils GlobalUtils
        {
            get { return globalUtils; }
            set { globalUtils = value; }
        }

        public SQLConfig SQLConfig
        {
            get { return sqlConfig; }
            set { sqlConfig = value; }
        }

        public int WarehouseId
        {
            get { return warehouseIndex; }
            set { warehouseIndex = value; }
        }

        public string UserName
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public ShopInfo ShopInfo
        {
            get
            {
                // Loaded on first read and then cached, so changing WarehouseId afterwards does
                // not rebuild it.
                if (_shopInfo == null)
                    loadShopInfo();
                return _shopInfo;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads section "Shop.Connection.&lt;warehouseIndex&gt;": warehouse 2 gives
        /// "Shop.Connection.2", and the unset default gives "Shop.Connection.-1". When the section
        /// is missing, the ShopInfo carries only the warehouse index.
        /// </summary>
        private void loadShopInfo()
        {
            string key = "Shop.Connection." + warehouseIndex.ToString();

            if (ConfigManager.SectionExists(key))
            {
                string constWWWAddress = ConfigManager.ReadValue(key, "WWWAddress");
                string constFTPAddress = ConfigManager.ReadValue(key, "FtpAddress");
                string constUploadPassword = ConfigManager.ReadValue(key, "FtpPassword");
                string constUploadUser = ConfigManager.ReadValue(key, "FtpUser");
                string constServerUser = ConfigManager.ReadValue(key, "ServerUser");
                string constServerPassword = ConfigManager.ReadValue(key, "ServerPassword");

                // These flags are read as text, so any value other than true, 1, false or 0 in any
                // letter case ends up false.
                bool constHTTPSIsEnabled_bint = asBool(ConfigManager.ReadValue(key, "HTTPSIsEnabled"));
                bool constFTPSIsEnabled_bint = asBool(ConfigManager.ReadValue(key, "FTPSIsEnabled"));


                _shopInfo = new ShopInfo(warehouseIndex, constWWWAddress, constFTPAddress, constUploadUser, constUploadPassword, constServerUser, constServerPassword);
                _shopInfo.FTPSIsEnabled = constFTPSIsEnabled_bint;
                _shopInfo.HTTPSIsEnabled = constHTTPSIsEnabled_bint;
                // the web service addresses (getWebServiceUrl) are built from the domain of the WWW address
                _shopInfo.Domain = ShopInfo.getDomain(constWWWAddress);
            }
            else
            {
                _shopInfo = new ShopInfo(warehouseIndex);
            }
        }

        private bool asBool(object value)
        {
            return asBool(value, false);
        }

        /// <summary>
        /// Strings are upper-cased before comparing: "true" or "1" give true, "False" or "0" give
        /// false, and an empty or other string such as "yes" gives defValue. Null gives defValue.
        /// Other non-string values go through Convert.ToBoolean, and any conversion exception
        /// returns defValue.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null) return defValue;
            if (value is bool) return defValue;
            if (value is string)
            {
                string valueToParse = (string)value;
                if (valueToParse == string.Empty) return defValue;

                valueToParse = valueToParse.ToUpper();
                if (valueToParse == "TRUE" || valueToParse == "1") return true;
                                        
                if (valueToParse == "FALSE" || valueToParse == "0") return false;

                return defValue;
            }

            try
            {
                return Convert.ToBoolean(value);
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// Builds a DesignerInfrastructure from these services, with no form placement manager and
        /// no ModuleManager. Before returning it, the method fills in a missing active profile,
        /// active language and user nest on the business layer.
        /// </summary>
        public DesignerInfrastructure createDesignerInfrastructure()
        {           
            FormPlacementManager formPlacementManager = null;

            DesignerInfrastructure designerInfrastructure = new DesignerInfrastructure(DBEngine,
                logObject,
                CacheManager,
                ConfigManager,
                BusinessCore,
                LanguageManager,
                DesignerPaths,
                GlobalAppSettings,
                formPlacementManager,
                SQLConfig,
                GlobalUtils,
                (ModuleManager)null);

            designerInfrastructure.WarehouseIndex = warehouseIndex;

            // The profile, language and nest defaults are filled in only when a BusinessCore
            // exists; without one, the result is returned as constructed.
            if (BusinessCore != null)
            {
                if (BusinessCore.ActiveProfile == null)
                {
                    LayoutModule.LayoutModule layoutModule = new LayoutModule.LayoutModule(DBEngine, logObject, CacheManager, BusinessCore);

                    LayoutModule.ProfileCollection profiles = (LayoutModule.ProfileCollection)layoutModule.GetProfiles();
                    // The loop does not stop at the first match, so if several profiles are marked
                    // default, the last one becomes active.
                    for (int i = 0; i < profiles.Count; i++)
                    {
                        if ((profiles[i] as LayoutModule.Profile).IsDefault)
                        {
                            BusinessCore.ActiveProfile = profiles[i] as ISObjectBase;
                        }
                    }
                }

                if (designerInfrastructure.BusinessCore.ActiveLanguage == null)
                    designerInfrastructure.BusinessCore.ActiveLanguage = designerInfrastructure.BusinessCore.GetDefaultLanguage();

                // Only an existing session without a nest receives the "Server" nest; a null
                // session is left as it is.
                if (designerInfrastructure.BusinessCore.UserSession != null && designerInfrastructure.BusinessCore.UserSession.UserNest == null)
                {
                    designerInfrastructure.BusinessCore.UserSession.UserNest = designerInfrastructure.BusinessCore.GetNest("Server");
                }
            }

            return designerInfrastructure;
        }

        #endregion


        public WarehouseInfo Warehouse { get; set; }
    }

    /// <summary>
    /// Wraps one task assembly together with the names of the tasks it offers; AssemblyInstance
    /// must be set before any call that creates types from it.
    /// </summary>
    public class TaskModule
    {
        private string _ModuleName;
        private string[] _SupportedTasks;
        private Assembly _assembly;
        private ITaskModule _moduleObject;

        public TaskModule(string ModuleName, string[] tasks)
        {
            _ModuleName = ModuleName;
            _SupportedTasks = tasks;
        }

        public string ModuleName
        {
            get { return _ModuleName; }
        }

        public TaskInfrastructure Infrastructure
        {
            get;
            set;
        }

        public string[] SupportedTasks
        {
            get { return _SupportedTasks; }
        }
        public Assembly AssemblyInstance
        {
            get { return _assembly; }
            set { _assembly = value; }
        }

        /// <summary>
        /// Prefers the assembly's own ITaskModule list. Without one, it builds bare TaskInfo
        /// objects from SupportedTasks, or returns null when there is no list.
        /// </summary>
        public List<TaskInfo> getTaskInfos(string LangCode)
        {
            ITaskModule module = getModuleObject();
            if (module != null)
                return module.getTasks(LangCode);
            else
            {
                if (_SupportedTasks != null)
                {
                    List<TaskInfo> infos = new List<TaskInfo>();
                    foreach (string taskIdent in _SupportedTasks)
                    {
                        infos.Add(new TaskInfo(taskIdent));
                    }
                    return infos;
                }
                return null;
            }
        }

        public TaskInfo getTaskInfo(string taskIdent, string LangCode)
        {
            List<TaskInfo> tasks = getTaskInfos(LangCode);

            // Matching ignores case, so "refreshorders" finds "RefreshOrders".
            foreach (TaskInfo t in tasks)
            {
                if (t.TaskIdent.ToLower() == taskIdent.ToLower())
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Checks the name list given at construction, not the assembly itself. For scanned DLLs
        /// that list holds type names such as "FooTask"; for ExchangeTasks it holds names without
        /// that suffix.
        /// </summary>
        public bool isSupportedTask(string taskName)
        {
            foreach (string task in SupportedTasks)
            {
                if (task.ToLower() == taskName.ToLower())
                    return true;
            }
            return false;
        }

        public string getTaskDescription(TaskBase task)
        {
            ITaskModule module = getModuleObject();
            if (module != null)
            {
                string parameters = module.getTaskDescription(task);
                return parameters;
            }
            else
                return string.Empty;
        }

        public string translateTaskAction(TaskBase task, string action)
        {
            ITaskModule module = getModuleObject();
            if (module != null)
            {
                string actionDescr = module.translateTaskAction(task, action);
                return actionDescr;
            }
            else
                return string.Empty;
        }

        public string translateTaskAction(string taskIdent, string action)
        {
            ITaskModule module = getModuleObject();
            if (module != null)
            {
                string actionDescr = module.translateTaskAction(taskIdent, action);
                return actionDescr;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Takes the first exported type implementing ITaskModule by interface full name, creates
        /// it once and caches it. Any exception during the search or creation is swallowed and
        /// leaves null, and the search is repeated on the next call. Init is called with the
        /// current Infrastructure on every call, not only on creation.
        /// </summary>
        public ITaskModule getModuleObject()
        {
            if (_moduleObject == null)
            {
                try
                {
                    Type[] types = AssemblyInstance.GetExportedTypes();
                    Type interfaceType = null;
                    foreach (Type t in types)
                    {
                        if (t.GetInterface("Quaretix.InShop.Modules.Scheduler.ITaskModule") != null)
                        {
                            interfaceType = t;
                            break;
                        }
                    }

                    if (interfaceType != null)
                    {
                        object instance = AssemblyInstance.CreateInstance(interfaceType.FullName);
                        ITaskModule module = instance as ITaskModule;
                        _moduleObject = module;
                    }
                }

                catch (Exception)
                {
                }
            }
            if (_moduleObject != null)
                _moduleObject.Init(Infrastructure);

            return _moduleObject;
        }

        /// <summary>
        /// Scans all types, public or not, for an ITask whose name matches ignoring case. It
        /// matches either the task name plus "Task" (RefreshOrders finds RefreshOrdersTask) or the
        /// name itself when its first "task" is at the end (RefreshOrdersTask finds itself, while
        /// TaskRefreshTask fails this test). A new instance is created on each call, and null is
        /// returned when nothing matches.
        /// </summary>
        public ITask getTaskExecutor(string taskName)
        {
            Type[] types = AssemblyInstance.GetTypes();
            Type interfaceType = null;
            foreach (Type t in types)
            {
                if (t.GetInterface("Quaretix.InShop.Modules.Scheduler.ITask") != null)
                {
                    if ((t.Name.ToLower() == taskName.ToLower() + "task") ||
                        ((t.Name.ToLower().IndexOf("task") == (t.Name.Length - 4)) && (t.Name.ToLower() == taskName.ToLower())))
                    {
                        interfaceType = t;
                        break;
                    }
                }
            }

            if (interfaceType != null)
            {
                object instance = AssemblyInstance.CreateInstance(interfaceType.FullName);
                ITask task = instance as ITask;
                return task;
            }
            return null;
        }
    }

    /// <summary>
    /// Registry of task modules; the module list is static and is filled once by initModules when
    /// Instance is first read.
    /// </summary>
    public class TaskModulesManager
    {
        private static TaskModulesManager _instance = null;
        private static List<TaskModule> _Modules;
        private TaskModulesManager()
        {

        }
        private static void initModules()
        {
            _Modules = new List<TaskModule>();

            // If no executing assembly is returned, the method falls back to the loaded assembly
            // whose location equals the file of the process's main module.
            Assembly asm = Assembly.GetExecutingAssembly();
            if(asm == null)
            {
                var mod = System.Diagnostics.Process.GetCurrentProcess().MainModule;
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var ass in assemblies)
                {
                    if(ass.Location == mod.FileName)
                        asm = ass;
                }
            }
            // The Modules folder sits beside the assembly's folder: an assembly in X\bin gives
            // X\bin\..\Modules, which is X\Modules.
            string path = Path.Combine(Path.GetDirectoryName(asm.Location), "..\\Modules");
            
            // ExchangeTasks is registered first, with a fixed name list, so findModuleForTask
            // returns it before any scanned DLL that supports the same name.
            TaskModule exchangeModule = new TaskModule("ExchangeTasks", new string[]{"RefreshOrders","UpdateCatalogue","ESExchange",
    "MoneyS5Exchange", "MoneySxExchange", "MoneyExchange", "PohodaExchange", "UniversalXMLExchange","ClearExchangeData","ESReport","GenerateAvailabilityFeed",
    "Test","ExportOrders", "SortExchangeData" });
            exchangeModule.AssemblyInstance = Assembly.LoadFrom(Path.Combine(path, "ExchangeTasks.dll"));
            _Modules.Add(exchangeModule);

            // Each other DLL is loaded and kept only if some of its types implement ITask. Those
            // plain type names become its supported tasks, and the file name without extension
            // becomes its module name.
            string[] files = Directory.GetFiles(path, "*.dll");
            foreach (string s in files)
            {
                if (Path.GetFileNameWithoutExtension(s) == "ExchangeTasks")
                {
                    continue;
                }
                Assembly assembly = Assembly.LoadFrom(s);

                Type[] types = assembly.GetTypes();
                List<string> suppTasks = new List<string>();
                foreach (Type t in types)
                {
                    if (t.GetInterface("Quaretix.InShop.Modules.Scheduler.ITask") != null)
                    {
                        suppTasks.Add(t.Name);
                    }
                }
                if (suppTasks.Count > 0)
                {
                    TaskModule module = new TaskModule(Path.GetFileNameWithoutExtension(s), suppTasks.ToArray());
                    module.AssemblyInstance = assembly;
                    _Modules.Add(module);
                }
            }
        }
        /// <summary>
        /// Created on first read, which also scans the Modules folder; after Dispose, the next read
        /// creates a new instance and scans again.
        /// </summary>
        public static TaskModulesManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TaskModulesManager();
                    initModules();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Drops the singleton and the module list; assemblies already loaded stay in the
        /// AppDomain.
        /// </summary>
        public static void Dispose()
        {
            _instance = null;
            _Modules = null;
        }
        public TaskInfrastructure Infrastructure
        {
            get;
            set;
        }

        public List<TaskModule> Modules
        {
            get { return _Modules; }
        }

        /// <summary>
        /// Returns the first module, in registration order, whose supported-task list contains the
        /// name ignoring case. Returns null for a null or empty name, or when the module list has
        /// been cleared.
        /// </summary>
        public TaskModule findModuleForTask(string taskName)
        {
            if (string.IsNullOrEmpty(taskName)) return null;
            if (this.Modules == null) return null;

            foreach (TaskModule mod in this.Modules)
            {
                if (mod.isSupportedTask(taskName))
                {
                    return mod;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives each module the manager's Infrastructure first, because getModuleObject
        /// initialises the module's ITaskModule with it. It then appends the per-module lists in
        /// registration order.
        /// </summary>
        public List<TaskInfo> getTaskInfos(string LangCode)
        {
            List<TaskInfo> infos = new List<TaskInfo>();
            foreach (TaskModule module in Modules)
            {
                module.Infrastructure = Infrastructure;
                List<TaskInfo> mi = module.getTaskInfos(LangCode);
                infos.AddRange(mi);
            }

            return infos;
        }
    }
}
