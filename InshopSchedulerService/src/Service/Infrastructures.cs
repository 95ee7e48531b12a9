/*
 * Builds the per-warehouse runtime used by the scheduler from the application's Config\config.xml.
 * loadWarehouseInfrastructureIdentity lists the configured warehouses as identities, and
 * loadInfrastructure later turns one identity into a TaskInfrastructure. In that step,
 * CreateInfrastructure sets up paths, logging, cache, languages and settings.
 * isTaskSupportInWarehouse then logs into the warehouse database through LoginToWarehouse, which
 * creates the DBEngine, SQLConfig and BusinessCore, and checks for the scheduled-task table. Both
 * load methods set the current directory and reread the configuration on every call, catch every
 * exception, and report failure as false or null after logging it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Designer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;




//*******************************************************************

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    public class Infrastructures
    {
     
        /// <summary>
        /// Passing null as the filter makes the other overload add an identity for every configured
        /// warehouse.
        /// </summary>
        public static bool loadWarehouseInfrastructureIdentity(List<WarehouseInfrastructureIdentity> InfrastructureIdentityList)
        {
            return loadWarehouseInfrastructureIdentity(InfrastructureIdentityList, null); 
        }
        
//*******************************************************************
        public static bool loadWarehouseInfrastructureIdentity(List<WarehouseInfrastructureIdentity> InfrastructureIdentityList, string SelectedWareHouseID)
        {

            // Makes relative paths resolve against the application base directory, whatever
            // directory the process was started in.
            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        
            SchedulerLog.LogMessage("loading infrastructureIdentity");
            try
            {
                //nacteme si konfiguraci
                Quaretix.InShop.Misc.Configuration.ConfigManager cm = loadConfigManagerFromFile();

                //nacteme info o skladech a pro kazdy mame jednu droplet infrastrukturu
                int CSCount = -1;
                // If CSCount is missing or not a number, TryParse stores 0 over the -1. The loop
                // below then runs zero times and the method still returns true with nothing added.
                int.TryParse(cm.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out CSCount);

                List<FullWarehouseInfo> warehousesBase = loadWarehouses(cm);

                // CSCount, not the list length, bounds the loop. If it exceeds the number of
                // warehouses read, warehousesBase[k] throws ArgumentOutOfRangeException and the
                // catch returns false, while identities added before that point stay in the
                // caller's list.
                for (int k = 0; k <= CSCount - 1; k++)
                {
                    // With a filter, only entries whose SectionID text equals it are added, e.g.
                    // "12" matches SectionID 12; duplicates of that ID would each be added.
                    if (!string.IsNullOrEmpty(SelectedWareHouseID))
                        if (SelectedWareHouseID != warehousesBase[k].SectionID.ToString())
                            continue;

                    WarehouseInfrastructureIdentity wii = new WarehouseInfrastructureIdentity(warehousesBase[k].SectionID.ToString(), warehousesBase[k].WarehouseName);
                    // Appends to the caller's list without clearing it, so a list passed in twice
                    // accumulates identities.
                    InfrastructureIdentityList.Add(wii);
                }

                SchedulerLog.LogMessage("Loaded " + InfrastructureIdentityList.Count.ToString() + " Infrastructure Identity");

                return true;
            }
            catch (Exception ex)
            {
                SchedulerLog.LogMessage("Error loading infrastructuresIdentity: " + ex.Message);
                SchedulerLog.LogError("loading infrastructuresIdentity", ex);

                return false;
            }
        }


//*******************************************************************
        //nacitani Databasovych infrastruktur pro jednotlive sklady 
        public static TaskInfrastructure loadInfrastructure(string SelectedWareHouseID, AppDomainRestartServiceEvent ServiceRestartEvent, AppDomainSchedulerThreadWorker ThreadWorkerStopEvent)
        {
            // A null or empty ID returns null before any configuration or logging work.
            if (string.IsNullOrEmpty(SelectedWareHouseID))
                return null;

            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        
            SchedulerLog.LogMessage("loading infrastructures");
            try
            {
                //nacteme si konfiguraci
                Quaretix.InShop.Misc.Configuration.ConfigManager cm = loadConfigManagerFromFile();

                //nacteme info o skladech a pro kazdy mame jednu droplet infrastrukturu
                int CSCount = -1;
                int.TryParse(cm.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out CSCount);

                List<FullWarehouseInfo> warehousesBase = loadWarehouses(cm);

                for (int k = 0; k <= CSCount - 1; k++)
                {
                    // Cancellation is polled before each warehouse, so a restart or stop requested
                    // during a long load takes effect between warehouses. A restart request or a
                    // thread stop abandons the load and returns null; a plain task stop does not.
                    if ((ServiceRestartEvent != null && ServiceRestartEvent.IsRestartNeed()) ||
                         (ThreadWorkerStopEvent != null && ThreadWorkerStopEvent.IsStopThreadNeed()))
                    {
                        SchedulerLog.LogMessage("loading infrastructures is cancelled");
                         return null;
                    }


                    // A fresh infrastructure is built only for the matching entry. If that
                    // warehouse fails login or lacks task support, the loop goes on and, unless
                    // another entry has the same ID, ends with null.
                    if (SelectedWareHouseID == warehousesBase[k].SectionID.ToString())
                    {
                        TaskInfrastructure infrastructure = CreateInfrastructure();
                        infrastructure.WarehouseId = warehousesBase[k].SectionID;
                        infrastructure.Warehouse = new Quaretix.InShop.Misc.Configuration.WarehouseInfo(warehousesBase[k].SectionID, warehousesBase[k].DBServerName, warehousesBase[k].DatabaseName, warehousesBase[k].WarehouseName);

                        //we want from this server only shops supporting tasks, assuming that we have proper accounting rights, etc.
                        if (isTaskSupportInWarehouse(infrastructure, warehousesBase[k]))
                        {
                            // AccountID comes from the session stored by LoginToWarehouse and is
                            // set before LoadConfig runs, so both rely on the login having
                            // succeeded.
                            infrastructure.SQLConfig.AccountID = infrastructure.Session.IDAccount;
                            infrastructure.SQLConfig.LoadConfig();
                            // Publishes this SQLConfig through a static setting of the database
                            // layer, so code in this AppDomain reading
                            // SqlSettingsProvider.SqlConfig sees the last warehouse loaded here.
                            Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = infrastructure.SQLConfig;
                            SchedulerLog.LogMessage("  Loaded WAREHOUSE: " + warehousesBase[k].SectionID.ToString() + " - " + warehousesBase[k].WarehouseName + " with task support");

                            return infrastructure;
                        }
                    }
                }

                // Reached when no entry matched, or the matching one had no task support.
                return null;
            }
            catch (Exception ex)
            {
                SchedulerLog.LogMessage("Error loading infrastructures: " + ex.Message);
                SchedulerLog.LogError("loading infrastructures", ex);

                return null;
            }
        }


//*******************************************************************
        public static List<FullWarehouseInfo> loadWarehouses(Quaretix.InShop.Misc.Configuration.ConfigManager configManager)
        {
            // Returns a new list on each call, filled by FullWarehouseInfo.ReadWareHouses from the
            // given configuration; both load methods index it by position up to CSCount.
            List<FullWarehouseInfo> ListWarehouses = new List<FullWarehouseInfo>();

            string s = "WAREHOUSENAME";
            Quaretix.InShop.Designer.FullWarehouseInfo.ReadWareHouses(ListWarehouses, configManager, s);
            return ListWarehouses;
        }


//*******************************************************************
        public static Quaretix.InShop.Misc.Configuration.ConfigManager loadConfigManagerFromFile()
        {
            string RootPath = AppDomain.CurrentDomain.BaseDirectory;

            SchedulerLog.LogMessage("  tempPath=" + RootPath);

            // Strips a trailing bin folder so the config is read from the application root:
            // C:\Shop\Bin loses its last 4 characters (separator plus Bin) to give C:\Shop. Only
            // the casings Bin and bin are recognised.
            if (AppDomain.CurrentDomain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar + "Bin")
                || AppDomain.CurrentDomain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar + "bin"))
                RootPath = AppDomain.CurrentDomain.BaseDirectory.Substring(0, AppDomain.CurrentDomain.BaseDirectory.Length - 4);

            // Same strip when the base directory keeps its trailing separator: C:\Shop\bin\ loses
            // 5 characters to give C:\Shop. At most one of the two tests can match a given path.
            if (AppDomain.CurrentDomain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar + "Bin" + Path.DirectorySeparatorChar)
                || AppDomain.CurrentDomain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar))
                RootPath = AppDomain.CurrentDomain.BaseDirectory.Substring(0, AppDomain.CurrentDomain.BaseDirectory.Length - 5);


            //nacteme configuracni soubor
            string configPath = Path.Combine(RootPath, "Config\\config.xml");
            SchedulerLog.LogMessage("  Adresa konfigu je " + configPath);
            Quaretix.InShop.Misc.Configuration.ConfigManager configManager = new Quaretix.InShop.Misc.Configuration.ConfigManager();
            // Any load failure propagates to the caller; both load methods catch it, log it and
            // report failure.
            configManager.LoadConfig(configPath);
            SchedulerLog.LogMessage("  Config.xml nacten");

            return configManager;
        }

//*******************************************************************
        public static bool isTaskSupportInWarehouse(TaskInfrastructure taskInfrastructure, FullWarehouseInfo wi)
        {
            // LoginToWarehouse only looks for another password when the one passed is null or
            // empty.
            string password = "<ZSS_PASSWORD>";    //ZSS password

            //task related tables has to be installed
            if (!LoginToWarehouse(password, taskInfrastructure, wi))
            {
                return false;
            }

                if (isTaskSupportInstalled(taskInfrastructure))
            {
                return true;
            }
            else
                return false;
        }

//*******************************************************************
        private static bool isTaskSupportInstalled(TaskInfrastructure taskInfrastructure)
        {
            // The query yields 1 when a user table named SCHED_ScheduledTask exists and 0
            // otherwise, so the scalar is a boxed int and the cast below holds.
            string sql = "if exists(SELECT name FROM sysobjects WHERE (type = 'U' )and(name=  'SCHED_ScheduledTask')) select 1 else select 0";

            object res = taskInfrastructure.DBEngine.ExecuteScalar(CommandType.Text, sql);
            // A null scalar counts as not installed.
            if (res == null)
                return false;
            else
            {
                int resVal = (int)res;
                return resVal > 0;
            }
        }

//*******************************************************************
        private static bool LoginToWarehouse(string password, TaskInfrastructure infrastructure, Quaretix.InShop.Designer.FullWarehouseInfo wi)
        {
            SchedulerLog.DebugMessage("LoginToWarehouse: Zkousim se dostat do dataku " + wi.SectionID.ToString());

            // The cast changes only the declared type: fuWar and wi are the same object, so the
            // connection-string edits below change the caller's FullWarehouseInfo.
            Quaretix.InShop.Designer.FullWarehouseInfo fuWar = (Quaretix.InShop.Designer.FullWarehouseInfo)wi;

            // Defaults to shopadmin; only the automatic-login branch below replaces it.
            string UserName = "shopadmin";
            string encryptPassword = wi.PersonalDataKeyPassword;

            // Password fallback order when the passed password is empty: first the
            // frmLogin/UserName value of the global settings, then the warehouse's UserPassword.
            // Last, if AutomaticLogin is "1", UID and PWD from Shop.BusinessLayer.Login are used,
            // and they also replace the user name.
            if (String.IsNullOrEmpty(password))
                password = infrastructure.GlobalAppSettings.ReadValue("frmLogin", "UserName");
            if (String.IsNullOrEmpty(password))
                password = fuWar.UserPassword;

            if (String.IsNullOrEmpty(password))
            {
                if (infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "AutomaticLogin") == "1")
                {
                    UserName = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "UID");
                    password = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "PWD");
                }
            }

            //Nyni mame vse treba se prihlasit dostat se do warehouse
            fuWar.ConnectionString = fuWar.ConnectionString.Replace("%DATABASENAME%", fuWar.DatabaseName).Replace("%SQLSERVER%", fuWar.DBServerName);
            // Fills the template's placeholders from the warehouse record, e.g. %SQLSERVER%
            // becomes DBServerName and %UID% becomes ServerLogin. The result is written back, so a
            // later call on the same object finds no placeholders left and these replacements do
            // nothing.
            fuWar.ConnectionString = fuWar.ConnectionString.Replace("%UID%", fuWar.ServerLogin).Replace("%PWD%", fuWar.ServerPassword);

            SchedulerLog.DebugMessage("Pripojuji se k " + fuWar.DBServerName + ", databaze " + fuWar.DatabaseName);

            // SQLConfig and BusinessCore are both built over this DBEngine, so it must exist
            // first. All three stay stored on the infrastructure even if the login below fails.
            infrastructure.DBEngine = createDBEngine(fuWar.ConnectionString, infrastructure);
            infrastructure.SQLConfig = new Quaretix.InShop.DatabaseLayer.SQLConfig(infrastructure.DBEngine);
            SchedulerLog.DebugMessage("Vytvoril jsem sqlConfig");
            infrastructure.BusinessCore = createBusinessCore(infrastructure.DBEngine, infrastructure);
            infrastructure.BusinessCore.PersonalDataKeyPassword = wi.PersonalDataKeyPassword;
            SchedulerLog.DebugMessage("Vytvoril jsem businessObject" + UserName);

            try
            {
                // Session, user name and password are stored only when Login returns without
                // throwing.
                Session session = infrastructure.BusinessCore.Login(UserName, password);
                SchedulerLog.DebugMessage("LO");
                infrastructure.Session = session;
                infrastructure.UserName = UserName;
                infrastructure.Password = password;

                SchedulerLog.DebugMessage("Lognul jsem se do BO");
                return true;
            }
            catch (Exception ex)
            {
                // The failure is logged with the database name and any inner exception, then
                // reported as false instead of being rethrown.
                string logmsg = fuWar.DatabaseName + ": " + ex.Message;
                if (ex.InnerException != null)
                    logmsg += "; \n" + ex.InnerException;

                SchedulerLog.LogMessage(logmsg);

                SchedulerLog.LogError("LoginToWarehouse", ex);
            }

            return false;
        }


//*******************************************************************
        private static Quaretix.InShop.DatabaseLayer.DBEngine createDBEngine(string connectionString, TaskInfrastructure infrastructure)
        {
            // Gives the engine the same LogObject that CreateInfrastructure configured for this
            // infrastructure.
            Quaretix.InShop.DatabaseLayer.DBEngine dbEngine = new Quaretix.InShop.DatabaseLayer.DBEngine(connectionString);
            dbEngine.LogObjectInstance = infrastructure.LogObject;
            return dbEngine;
        }


//*******************************************************************
        private static BusinessCore createBusinessCore(Quaretix.InShop.DatabaseLayer.DBEngine dbEngine, TaskInfrastructure infrastructure)
        {
            Hashtable bcOptions = new Hashtable();
            string cfgPath = infrastructure.ConfigManager.ReadValue("Shop.Directories.BusinessCore", "Config");
            // A value containing a double backslash (UNC prefix) or a colon (drive letter) is
            // treated as absolute and used as is. Anything else is taken relative to
            // ApplicationRoot, e.g. Config\BC under C:\Shop becomes C:\Shop\Config\BC.
            if ((cfgPath.IndexOf(@"\\") >= 0) || (cfgPath.IndexOf(":") >= 0))
                bcOptions.Add("ConfigPath", cfgPath);
            else bcOptions.Add("ConfigPath", Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, cfgPath));
            BusinessCore bc = new BusinessCore(dbEngine, infrastructure.LogObject, infrastructure.CacheManager, bcOptions);
            bc.FileRemovers = new Quaretix.InShop.Designer.FilesRemoving.ManagerFileRemover(dbEngine);
            return bc;
        }


//*******************************************************************
        public static TaskInfrastructure CreateInfrastructure()
        {
            DesignerPaths paths = new DesignerPaths();
            string CurrentPath = AppDomain.CurrentDomain.BaseDirectory;
            // The base directory ends in a separator under Windows' service host, not under
            // mono-service: dropping it gives "C:\Shop\bin" (or "/shop/bin"), then the bin strip
            // gives "C:\Shop".
            paths.ApplicationRoot = CurrentPath.TrimEnd(Path.DirectorySeparatorChar);

            if (paths.ApplicationRoot.EndsWith(Path.DirectorySeparatorChar + "bin") || paths.ApplicationRoot.EndsWith(Path.DirectorySeparatorChar + "Bin"))
                paths.ApplicationRoot = paths.ApplicationRoot.Substring(0, paths.ApplicationRoot.Length - 4);

            if (paths.ApplicationRoot.EndsWith(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar) || paths.ApplicationRoot.EndsWith(Path.DirectorySeparatorChar + "Bin" + Path.DirectorySeparatorChar))
                paths.ApplicationRoot = paths.ApplicationRoot.Substring(0, paths.ApplicationRoot.Length - 5);

            // A root left with no separator gets one appended: base directory C:\bin\ trims to
            // C:\bin, the strip gives C:, and this makes it C:\.
            if (paths.ApplicationRoot.IndexOf(System.IO.Path.DirectorySeparatorChar) == -1)
                paths.ApplicationRoot = paths.ApplicationRoot + System.IO.Path.DirectorySeparatorChar;

            // Reading CommonAppDataPath gives the WinForms per-application common data folder.
            // That folder is deleted with its contents, a failed delete is ignored, and its parent
            // becomes Appdata below.
            string tempPath = System.Windows.Forms.Application.CommonAppDataPath;
            if (Directory.Exists(tempPath))
            {
                try
                {
                    Directory.Delete(tempPath, true);
                }
                catch (Exception) { }
            }

            // Cuts at the last separator, keeping the parent, e.g. X:\Data\A\B gives X:\Data\A.
            paths.Appdata = tempPath.Substring(0, tempPath.LastIndexOf(Path.DirectorySeparatorChar));

            tempPath = System.Windows.Forms.Application.LocalUserAppDataPath;
            // LocalUser is likewise the parent of the per-user local data folder.
            paths.LocalUser = tempPath.Substring(0, tempPath.LastIndexOf(Path.DirectorySeparatorChar));

            // If DesignerPaths has no Config path at this point, the config file is looked up
            // under ApplicationRoot.
            if (String.IsNullOrEmpty(paths.Config))
                paths.Config = paths.ApplicationRoot;

            // jmeno souboru configu
            string configPath = Path.Combine(paths.Config, "Config\\config.xml");

            Quaretix.InShop.Misc.Configuration.ConfigManager configManager = null;
            // jestli existuje soubor confignu -> prochazime jej
            if (File.Exists(configPath))
            {

                // Without the file, the else branch throws EConfigFileNoExists, which
                // loadInfrastructure catches and turns into a null result.
                configManager = new Quaretix.InShop.Misc.Configuration.ConfigManager();
                configManager.LoadConfig(configPath);
                // simple nacteni slozek
                paths.Bin = Path.Combine(paths.ApplicationRoot, configManager.ReadValue("Shop.Directories", "Bin"));
                paths.Modules = Path.Combine(paths.ApplicationRoot, configManager.ReadValue("Shop.Directories", "Modules"));
                paths.Languages = Path.Combine(paths.ApplicationRoot, configManager.ReadValue("Shop.Directories", "Languages"));
                // Log lives under the per-user local data folder, and Temp and Cache under the
                // system temp path; the other folders are relative to ApplicationRoot.
                paths.Log = Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, configManager.ReadValue("Shop.Directories", "Log"));
                paths.Temp = Path.Combine(Path.GetTempPath(), configManager.ReadValue("Shop.Directories", "Temp"));
                paths.Cache = Path.Combine(Path.GetTempPath(), configManager.ReadValue("Shop.Directories", "Cache"));
            }
            else
                throw new Quaretix.InShop.Designer.Exceptions.EConfigFileNoExists(configPath);

            // Each folder is created if missing, before the LogObject and CacheManager below are
            // given these paths.
            if (!System.IO.Directory.Exists(paths.Appdata))
                System.IO.Directory.CreateDirectory(paths.Appdata);

            if (!System.IO.Directory.Exists(paths.Log))
                System.IO.Directory.CreateDirectory(paths.Log);

            if (!System.IO.Directory.Exists(paths.LocalUser))
                System.IO.Directory.CreateDirectory(paths.LocalUser);

            if (!System.IO.Directory.Exists(paths.Temp))
                System.IO.Directory.CreateDirectory(paths.Temp);

            if (!System.IO.Directory.Exists(paths.Cache))
                System.IO.Directory.CreateDirectory(paths.Cache);

            // If the config has no Default connection-string section but has section 0, every key
            // of section 0 is copied into Default. The keys cs, description and shopname (compared
            // trimmed and lower-cased) are written with the last WriteValue argument false, and
            // all others with true.
            if (!configManager.SectionExists("Shop.DatabaseLayer.ConnectionString.Default"))
                if (configManager.SectionExists("Shop.DatabaseLayer.ConnectionString.0"))
                {
                    Hashtable connectionStrings = configManager.ReadValues("Shop.DatabaseLayer.ConnectionString.0");

                    foreach (string key in connectionStrings.Keys)
                    {
                        bool bUserUserValue = true;
                        switch (key.ToLower().Trim())
                        {
                            case "cs": { bUserUserValue = false; } break;
                            case "description": { bUserUserValue = false; } break;
                            case "shopname": { bUserUserValue = false; } break;
                        }

                        configManager.WriteValue("Shop.DatabaseLayer.ConnectionString.Default", key, connectionStrings[key].ToString(), bUserUserValue);
                    }
                }
                 
            Quaretix.InShop.Misc.Logging.LogObject logObject = new Quaretix.InShop.Misc.Logging.LogObject(true, paths.Log);
            Quaretix.InShop.Misc.Cache.CacheManager cacheManager = new Quaretix.InShop.Misc.Cache.CacheManager(
                configManager.ReadValue("Shop.Cache", "DiskImplementationName"),
                configManager.ReadValue("Shop.Cache", "MemoryImplementationName"),
                paths.Cache);

            Quaretix.InShop.Designer.Languages.LanguageManager languageManager = new Quaretix.InShop.Designer.Languages.LanguageManager();
            languageManager.LanguageDirectory = paths.Languages;
            languageManager.LoadLanguages();
            // The language is fixed to cs-CZ rather than read from configuration.
            languageManager.SelectLanguage("cs-CZ");

            // Global settings are loaded only when the file named by
            // Shop.Files/GlobalApplicationSettings exists under Appdata. LoginToWarehouse reads
            // this manager as one of its password fallbacks.
            Quaretix.InShop.Misc.Configuration.ConfigManager globalAppSettings = new Quaretix.InShop.Misc.Configuration.ConfigManager(true);
            string tempCfgPath = Path.Combine(paths.Appdata, configManager.ReadValue("Shop.Files", "GlobalApplicationSettings"));
            if (File.Exists(tempCfgPath))
                globalAppSettings.LoadConfig(tempCfgPath);

            //nacteme nastaveni monitoringu
            logObject.WMIEventsEnabled = configManager.ReadValue("Shop.Monitoring", "EnableWMIEvents") == "1";
            int value;
            // Monitoring priorities use TryParse, so a missing or non-numeric value keeps the
            // LogObject's existing setting.
            if (int.TryParse(configManager.ReadValue("Shop.Monitoring", "MinimalMessagePriority"), out value))
                logObject.MinimalMessagePriority = value;
            if (int.TryParse(configManager.ReadValue("Shop.Monitoring", "MinimalSQLMessagePriority"), out value))
                logObject.MinimalSQLMessagePriority = value;
            if (int.TryParse(configManager.ReadValue("Shop.Monitoring", "MinimalWMIMessagePriority"), out value))
                logObject.MinimalWMIMessagePriority = value;
            logObject.EnableCodeLogging = configManager.ReadValue("Shop.Monitoring", "DeepFunctionLogging") == "1";

            //nacteme nastaveni cacheManageru
            cacheManager.MaxCacheMemoryCapacity = int.Parse(configManager.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
            cacheManager.MaxCacheDiskCapacity = int.Parse(configManager.ReadValue("Shop.Cache", "DiskCacheCapacity"));
            cacheManager.RemoveFactorMemory = int.Parse(configManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
            cacheManager.RemoveFactorDisk = int.Parse(configManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
            cacheManager.PriorityWeight = int.Parse(configManager.ReadValue("Shop.Cache", "CachePriorityWeight"));
            cacheManager.UsageWeight = int.Parse(configManager.ReadValue("Shop.Cache", "CacheUsageWeight"));
            cacheManager.UseMemoryTableTypes = (configManager.ReadValue("Shop.Cache", "UseMemoryTableTypes") == "1");
            cacheManager.UseDiskTableTypes = (configManager.ReadValue("Shop.Cache", "UseDiskTableTypes") == "1");

            //vytvorime strukturu s finalnim nastavenim
            TaskInfrastructure finalConfiguration = new TaskInfrastructure(null, logObject, cacheManager, configManager,
                null, languageManager, paths, globalAppSettings, null, new GlobalUtils());

            // DBEngine, SQLConfig, BusinessCore and Session are not set here; LoginToWarehouse and
            // loadInfrastructure fill them in afterwards.
            return finalConfiguration;
        }
    }
}
