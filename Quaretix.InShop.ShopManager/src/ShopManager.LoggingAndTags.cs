/*
 * Provides a shop manager's error and debug logging, its per-request timing, micromodule
 * configuration lookup, and its tag, collection and action dispatch. Errors go to the Windows
 * event log, to a message log through logObject, or to a stored procedure through dbEngine; a
 * local file is the fallback when the database write fails. A shared _LogLimiter gates the
 * message-log paths and, once limited, shortens what they write. Module names become IDs through
 * moduleManager first and the static _InnerModules table second. Tag, collection and action calls
 * pass to moduleManager and record failures through SetLastError or SetLastTagError instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Modules;
using System.Reflection;
using System.Web;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Exceptions;
using System.IO;
using Quaretix.InShop.DatabaseLayer;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using System.Web.UI;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Configuration;
using Quaretix.InShop.Misc.Utils;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using System.Threading.Tasks;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Encapsulates all operations
    /// for making queries to database and for translating shop tags
    /// </summary>
    public partial class ShopManager : IDisposable,IBaseShopManager
    {
        /// <summary>
        /// Vrati shop manazera ktory je prislusny zadanemu controlu. Ak je kontrol v Page (ktora je ShopBasePage), tak vrati ten, inak vrati ShopManager bezce. 
        /// Umoznuje teda v kontroloch pouzivat vsade GetShopManagerForControl, 
        /// co znaci ze pokial je kontrol vo vianom stranke vrati ten pouzije, inak vrati default.                
        /// </summary>
        /// <param name="control">Control pre ktory sa ma priradit shopmanager</param>
        /// <returns>Instancia shopmanagera</returns>
        public static ShopManager GetShopManagerForControl(Control control)
        {
            // Passing null as the default means a failed lookup always builds a new ShopManager
            // labelled with the control's type name.
            return GetShopManagerForControl(control, null);
        }

        /// <summary>
        /// Vrati shop manazera ktory je prislusny zadanemu controlu. Ak je kontrol v Page (ktora je ShopBasePage), tak vrati ten, inak vrati ShopManager z parametra defValue. 
        /// Umoznuje teda v kontroloch pouzivat vsade GetShopManagerForControl, 
        /// co znaci ze pokial je kontrol vo vianom stranke vrati ten pouzije, inak vrati default shopmanager.                
        /// </summary>
        /// <param name="control">Control pre ktory sa ma priradit shopmanager</param>
        /// <returns>Instancia shopmanagera</returns>
        public static ShopManager GetShopManagerForControl(Control control, IBaseShopManager defValue)
        {
            ShopManager retv = null;

            // The lookup runs in a fixed order: the manager of the current HTTP handler, then the
            // manager of the enclosing ShopBasePage, then defValue, then a new instance.
            retv = GetFromCurrentHttpHandler();
            if (retv == null)
            {
                // A page that is not a ShopBasePage yields null here, so the lookup carries on to
                // the fallbacks.
                ShopBasePage currentpage = FindParentPage(control) as ShopBasePage;
                if (currentpage != null) retv = currentpage.ShopManager;
            }
            // A disposed manager counts as missing, so callers never get back an instance whose
            // IsDisposed is set.
            if (retv == null || retv.IsDisposed)
            {
                // A defValue that is not a ShopManager is ignored, and a new manager is created in
                // its place.
                if (defValue != null && defValue is ShopManager)
                    return (ShopManager)defValue;

                // The control is dereferenced here and in FindParentPage, so a null control throws
                // instead of falling back to a default.
                string genname = control.GetType().Name;
                retv = new ShopManager("GetShopManagerForControl:" + genname);
            }
            return retv;
        }
        /// <summary>
        /// Vrati stranku ShopBasePage, ktora obsahuje dany control.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static Page FindParentPage(Control control)
        {
            // The walk starts at the parent, so a Page passed in directly is not returned for
            // itself. The first ancestor that is a Page is returned, whatever its subclass.
            for (Control parentControl = control.Parent; parentControl != null; parentControl = parentControl.Parent)
            {
                if (parentControl is Page) return parentControl as Page;
            }
            return null;
        }

        /// <summary>
        /// Ulozi asociovanou informaciu ku Exception do EventLogu
        /// </summary>
        /// <param name="ex"></param>
        public void LogToEventLog(Exception ex)
        {
            try
            {
                // Writes to the "inShopLogWriter" event log, with the request host as the source
                // name. Each host therefore gets its own source, and a missing source is
                // registered before the first write.
                System.Diagnostics.EventLog logsrc = new System.Diagnostics.EventLog("inShopLogWriter");
                // This needs a current HttpContext. Without one, the exception falls into the
                // empty catch and nothing is logged.
                Uri url = System.Web.HttpContext.Current.Request.Url;
                logsrc.Source = url.Host;
                if (!System.Diagnostics.EventLog.SourceExists(logsrc.Source))
                    System.Diagnostics.EventLog.CreateEventSource(logsrc.Source, "inShopLogWriter");
                // The entry text is "Error in: " followed by the full request URL and then the
                // exception detail from GetDetailException.
                string err = "Error in: " + url.ToString();
                logsrc.WriteEntry(err + GetDetailException(ex), System.Diagnostics.EventLogEntryType.Error);
                logsrc = null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ulozi Exception alebo Error do log (message) tabulky.
        /// </summary>
        /// <param name="obj">Ma byt "Exception" alebo IBaseShopError</param>
        public void LogToDB(Object obj)
        {
            // Three input kinds are handled: an Exception gives its Message and detail text, an
            // Error gives its LastException message and GetDetailError text, and anything else
            // gives ToString() with an empty description.
            if (obj == null) return;
            string message = string.Empty;
            string descr = string.Empty;
            try
            {
                if (obj is Exception)
                {
                    message = (obj as Exception).Message;
                    descr = GetDetailException(obj as Exception);
                }
                else if (obj is Error)
                {
                    message = (obj as Error).LastException.Message;
                    descr = GetDetailError(obj as Error);
                }
                else
                {
                    message = obj.ToString();
                }
                // The limiter decides per message whether the write happens at all. When it is in
                // limited mode, the write still goes ahead, but the description is cut to 1000
                // characters and the message gets a "[LIMITED] " prefix.
                if (_LogLimiter.CanWrite(message))
                {
                    if (_LogLimiter.IsLimited)
                    {
                        // Example: a 2500-character description is shortened to its first 1000
                        // characters, while a 400-character one passes through unchanged.
                        if (!string.IsNullOrEmpty(descr) && descr.Length > 1000)
                            descr = descr.Substring(0, 1000);
                        message = "[LIMITED] " + message;
                    }

                    // Profile and account IDs stay 0 when businessCore, its active profile or its
                    // user session is missing, so the entry is still written without them.
                    int IDProfile = 0;
                    int IDAccount = 0;
                    if (businessCore != null && businessCore.ActiveProfile != null)
                        IDProfile = businessCore.ActiveProfile.PrimaryKey;
                    if (businessCore != null && businessCore.UserSession != null)
                        IDAccount = businessCore.UserSession.IDAccount;
                    MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.ErrorLog,
                    (int)LogPriority.Normal, IDProfile, IDAccount, message, descr);
                    // Every failure, including one from the log writer itself, is swallowed by the
                    // catch below, so logging never throws into the caller.
                    logObject.WriteMessage(request);
                }
            }
            catch { }
        }
        /// <summary>
        /// Ulozi Message a Description do log (message) tabulky.
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Description"></param>
        public void LogToDB(string Message, string Description)
        {
            try
            {
                // This overload reads businessCore.ActiveProfile and UserSession directly. If
                // either is missing, the exception lands in the empty catch and nothing is
                // written.
                if (_LogLimiter.CanWrite(Message))
                {
                    if (_LogLimiter.IsLimited)
                    {
                        if (!string.IsNullOrEmpty(Description) && Description.Length > 1000)
                            Description = Description.Substring(0, 1000);
                        Message = "[LIMITED] " + Message;
                    }

                    MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.ErrorLog,
                        (int)LogPriority.Normal, businessCore.ActiveProfile.PrimaryKey
                        , businessCore.UserSession.IDAccount, Message, Description);
                    logObject.WriteMessage(request);
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the built-in fallback table that maps internal component names to module IDs.
        /// Lookups in it ignore case by the current culture, so "shopmanager" and "ShopManager"
        /// both give 10000.
        /// </summary>
        private static Dictionary<string, int> fillInnerModules()
        {
            //predponova podla tagu, nazov, ID
            Dictionary<string, int> tab = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
            // Each key may appear only once, because Dictionary.Add throws on a duplicate while
            // the table is being built.
            tab.Add("ShopManager", 10000);
            tab.Add("CacheManager", 10001);
            tab.Add("FriendlyUrlManager", 10002);
            tab.Add("CatalogueFinalization", 10101);
            tab.Add("TempProductReservations", 10201);
            tab.Add("ParcelServiceManager", 20000);
            tab.Add("WebAdmin", 11000);
            tab.Add("AI Worker", 11100);

            return tab;
        }

        /// <summary>
        /// Resolves a module name to its ID, with 0 meaning unknown. The built-in table is
        /// consulted only when moduleManager exists and returns 0 for the name.
        /// </summary>
        public int GetIDModule(string moduleName)
        {
            int IDModule = 0;
            // Without a moduleManager the result is 0, even for names that the built-in table
            // contains.
            if (moduleManager!=null)
            {
                try
                {
                    IDModule = moduleManager.GetModuleID(moduleName);
                    // Example: with moduleManager returning 0 for "CacheManager", the fallback
                    // gives 10001. An unknown name leaves TryGetValue's default of 0.
                    if (IDModule == 0)
                    {
                        _InnerModules.TryGetValue(moduleName, out IDModule);
                    }
                }
                catch (Exception)
                {
                }
            }
            return IDModule;
        }
        /// <summary>
        /// Ulozi Chybu do DB
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="severity">Zavaznost 0,1,2</param>
        /// <param name="module"></param>
        /// <param name="action"></param>
        public void LogError(Exception ex, int severity, string moduleName, string action)
        {
            int IDModule = 0;
            // An empty or null module name skips the lookup entirely and logs under module ID 0.
            if (!string.IsNullOrEmpty(moduleName))
            {
                if (moduleManager != null)
                {
                    try
                    {
                        IDModule = moduleManager.GetModuleID(moduleName);
                        if (IDModule == 0)
                        {
                            _InnerModules.TryGetValue(moduleName, out IDModule);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The name is resolved by the same rules as GetIDModule, then the write goes to the
            // overload that takes the numeric module ID.
            LogError(ex, severity, IDModule, action);
        }


        /// <summary>
        /// Ulozi Chybu do DB
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="severity">Zavaznost 0,1,2</param>
        /// <param name="module">predpona modulu</param>
        /// <param name="action">akcia pri ktorej chyba nastala</param>
        public static async Task LogErrorAsync(DBEngine dbEngine, Exception ex, int severity, string moduleName, string action)
        {
            // Being static, this overload has no moduleManager, so only the built-in table
            // resolves the name. Example: "WebAdmin" gives 11000, and any other name gives 0.
            int IDModule = 0;
            if (!string.IsNullOrEmpty(moduleName))
            {
                _InnerModules.TryGetValue(moduleName, out IDModule);
            }
            await LogErrorAsync(dbEngine,ex, severity, IDModule, action);
        }

        /// <summary>
        /// Ulozi Chybu do DB
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="severity">Zavaznost 0,1,2</param>
        /// <param name="idmodule">ID Modulu</param>
        /// <param name="action">akcia pri ktorej chyba nastala</param>
        public void LogError(Exception ex, int severity, int idmodule, string action)
        {
            // While dbEngine has an open transaction, the entry is written on a background task
            // through its own connection instead of the one carrying the transaction. The method
            // returns before that write finishes.
            if (dbEngine.IsTransactionActive)
            {
                InvokeLogErrorAsync(ex, severity, idmodule, action);
                return;
            }

            try
            {
                int IDAccount = 0;

                // The account ID is taken from the session's user account when present, and is 0
                // otherwise.
                if (businessCore.UserSession != null && businessCore.UserSession.UserAccount != null)
                    IDAccount = businessCore.UserSession.UserAccount.IDAccount;
                // The parameters bind to sp_write_log_error by name. ex.ToString() supplies the
                // message and stack trace, so ex must not be null.
                dbEngine.ExecuteNonQuery("sp_write_log_error", CommandType.StoredProcedure, "sp_write_log_error",
                    new SqlParameter("@intSeverity", severity),
                    new SqlParameter("@intIDModule", idmodule),
                    new SqlParameter("@intIDAccount", IDAccount),
                    new SqlParameter("@strAction", action),
                    new SqlParameter("@strError", ex.ToString())
                );
            }
            catch (Exception dbEx)
            {
                // If the database write fails, the original error still reaches the log file with
                // its module ID and action. The database failure itself is recorded as the last
                // error.
                string msg = string.Format("ERROR in module: {0}, action: {1} - ", idmodule,action) + ex.ToString();
                LogErrorToFileNow(msg);
                SetLastError(dbEx);
            }
        }


        private void InvokeLogErrorAsync(Exception ex, int severity, int idmodule, string action)
        {
            // The connection string is read on the calling thread, so the background task never
            // touches this instance's dbEngine.
            var conn = dbEngine.ConnectionString;

            // The task is discarded and not awaited. Failures inside it are caught by
            // LogErrorAsync(string, ...), which falls back to the file log.
            _ = Task.Run(async () =>
            {
                await LogErrorAsync(conn, ex, severity, idmodule, action);
            });
        }


        /// <summary>
        /// Ulozi Chybu do DB
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="severity">Zavaznost 0,1,2</param>
        /// <param name="idmodule">ID Modulu</param>
        /// <param name="action">akcia pri ktorej chyba nastala</param>
        public static async Task LogErrorAsync(string connectionString, Exception ex, int severity, int idmodule, string action)
        {
            try
            {
                // Opens a dedicated DBEngine that the using block disposes once the write finishes
                // or fails.
                using (DBEngine dbEngine = new DBEngine(connectionString))
                {
                    await LogErrorAsync(dbEngine, ex, severity, idmodule, action);
                }
            }
            catch (Exception)
            {
                // This catch covers failures to create or dispose the engine. Failures of the
                // write itself are handled by the inner overload.
                string msg = string.Format("ERROR in module: {0}, action: {1} - ", idmodule, action) + ex.ToString();
                LogErrorToFileNow(msg);
            }
        }


            /// <summary>
            /// Ulozi Chybu do DB
            /// </summary>
            /// <param name="ex">Exception</param>
            /// <param name="severity">Zavaznost 0,1,2</param>
            /// <param name="idmodule">ID Modulu</param>
            /// <param name="action">akcia pri ktorej chyba nastala</param>
            public static async Task LogErrorAsync(DBEngine dbEngine, Exception ex, int severity, int idmodule, string action)
        {
            try
            {
                int IDAccount = 0;

                // The account ID is always sent as 0 on this path, because the static method has
                // no session to read.
                await dbEngine.ExecuteNonQueryAsync("sp_write_log_error", CommandType.StoredProcedure, "sp_write_log_error",
                    new SqlParameter("@intSeverity", severity),
                    new SqlParameter("@intIDModule", idmodule),
                    new SqlParameter("@intIDAccount", IDAccount),
                    new SqlParameter("@strAction", action),
                    new SqlParameter("@strError", ex.ToString())
                );
            }
            catch (Exception)
            {
                // There is no instance here to record a last error, so the file log is the only
                // trace of a failed write.
                string msg = string.Format("ERROR in module: {0}, action: {1} - ", idmodule,action) + ex.ToString();
                LogErrorToFileNow(msg);
            }
        }
        #region DebugToDB
        public void DebugToDB(string message, string description)
        {
            // Debug entries are written only when the log object's minimal priority is at least
            // the Debug value. Otherwise the call does nothing before any limiter check.
            if (logObject.MinimalMessagePriority >= (int)LogPriority.Debug)
            {
                if (string.IsNullOrEmpty(message)) return;
                try
                {
                    if (_LogLimiter.CanWrite(message))
                    {
                        if (_LogLimiter.IsLimited)
                        {
                            if (!string.IsNullOrEmpty(description) && description.Length > 1000)
                                description = description.Substring(0, 1000);
                            message = "[LIMITED] " + message;
                        }
                        // Debug entries use the InShopMessageMapper log identifier and the
                        // DebuggingLog request type, and carry the local time of the call.
                        MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.InShopMessageMapper,
                            (int)LogPriority.Debug, message, description, DateTime.Now, LogRequestType.DebuggingLog);
                        logObject.WriteMessage(request);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// The value is worked out once per instance and then cached in the nullable field, so
        /// later changes to the request do not affect it.
        /// </summary>
        public bool IsStaticTimeLogSession
        {
            get
            {
                if (_IsStaticTimeLogSession.HasValue)
                    return _IsStaticTimeLogSession.Value;
                else
                {
                    _IsStaticTimeLogSession = getIsStaticTimeLogSession();
                    return _IsStaticTimeLogSession.Value;
                }
            }
        }

        /// <summary>
        /// A static auto-property, so one value is shared by every ShopManager in the process.
        /// </summary>
        public static string StaticDomainForSEO
        {
            get;
            set;
        }

        private bool getIsStaticTimeLogSession()
        {
            if (HttpContext.Current != null && HttpContext.Current.Request != null)
            {
                try
                {
                    // Only the exact request value "1" for "timelog" turns the session on. Missing
                    // values, other values and any failure reading the request give false.
                    string sessionkey = HttpContext.Current.Request["timelog"];
                    if (sessionkey == "1")
                        return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        public void TimeLogStart(string name)
        {
            // Each name goes to the per-instance tree when it exists. During a timelog session it
            // also goes to the static tree, so Start and Stop calls must use matching names.
            if (_timeLog != null) _timeLog.Start(name);
            if (IsStaticTimeLogSession)
            {
                // The static tree is shared by all instances and created lazily. Its Url records
                // the request that first started it.
                if (_staticTimeLog == null)
                {
                    _staticTimeLog = new TimeLogTree();
                    if (HttpContext.Current != null && HttpContext.Current.Request != null)
                        _staticTimeLog.Url = HttpContext.Current.Request.Url.ToString();
                }
                _staticTimeLog.Start(name);
            }
        }

        public void TimeLogStop(string name)
        {
            if (_timeLog != null) _timeLog.Stop(name);
            // Stop only reaches the static tree if a Start has already created it.
            if (IsStaticTimeLogSession && _staticTimeLog != null) _staticTimeLog.Stop(name);
        }

        /// <summary>
        /// vrati control item s najdlhsim casom
        /// </summary>
        /// <returns></returns>
        public string GetLongestTimeLongItem()
        {
            string retv = string.Empty;
            if (_timeLog != null)
            {
                // Returns the text of the longest item from the instance tree, or an empty string
                // when there is no tree or no item.
                TimeLogItem item = _timeLog.GetLongestItem(true);
                if (item != null) retv = item.ToString();
            }
            return retv;
        }

        private static string formatLen(string text, int len)
        {
            // Pads text with spaces to exactly len characters, and returns longer text unchanged.
            // Example: formatLen("abc", 5) gives "abc  ", and formatLen("abcdef", 3) gives
            // "abcdef".
            if (text.Length > len) return text;
            else return (text + new string(' ', len)).Substring(0, len);
        }

        public string GetFullTimeLog()
        {
            string retv = string.Empty;
            if (_timeLog != null)
            {
                retv = _timeLog.ToString();
            }
            return retv;
        }

        /// <summary>
        /// Reads the tree shared across instances, so the output can contain timings from every
        /// manager that recorded into it.
        /// </summary>
        public static string GetFullStaticTimeLog()
        {
            string retv = string.Empty;
            if (_staticTimeLog != null)
            {
                retv = _staticTimeLog.ToString();
            }
            return retv;
        }

        public void DebugToDB(string description)
        {
            if (logObject != null && logObject.MinimalMessagePriority >= (int)LogPriority.Debug)
            {
                try
                {
                    // Frame 1 is the method that called this one. It is read with file
                    // information, so the file name and line are filled only when debug symbols
                    // are present.
                    System.Diagnostics.StackFrame stackFrame = new System.Diagnostics.StackFrame(1, true);
                    MethodBase method = stackFrame.GetMethod();
                    string methodName = method != null ? method.Name : "";
                    string fname = stackFrame.GetFileName();
                    if (fname != null) fname = System.IO.Path.GetFileName(fname);
                    int fnameline = stackFrame.GetFileLineNumber();
                    // Example output: "Cart.cs (42) - AddItem". Without symbols the file part is
                    // empty and the line is 0, as Convert.ToString turns a null name into "".
                    string message = string.Format("{1} ({2}) - {0}",
                        methodName, Convert.ToString(fname), Convert.ToString(fnameline));
                    // Passes on to the two-argument overload, which applies the same priority
                    // check again along with the limiter.
                    DebugToDB(message, description);
                }
                catch { }
            }
        }

        public void DebugToDB()
        {
            DebugToDB(String.Empty);
        }
        #endregion DebugToDB

        #region MicromoduleConfiguration handling
        public object GetMicromoduleConfiguration(string Name)
        {
            try
            {
                // A linear search over the configured micromodules, comparing names exactly and
                // with case. The first match is returned as an object, and null is returned when
                // there is no match or reading the configuration throws.
                UrlRewriteMicropipelineSection section = UrlRewriteMicropipelineSection.Section;

                foreach (MicromoduleConfigurationElement MicromoduleElement in section.Micromodules)
                {
                    if (MicromoduleElement.Name == Name)
                    {
                        return MicromoduleElement;
                    }
                }
            }
            catch { }
            return null;
        }

        public bool IsMicromoduleEnabled(string Name)
        {
            try
            {
                UrlRewriteMicropipelineSection section = UrlRewriteMicropipelineSection.Section;

                foreach (MicromoduleConfigurationElement MicromoduleElement in section.Micromodules)
                {
                    if (MicromoduleElement.Name == Name)
                    {
                        // A name that is not found, or a configuration that cannot be read, gives
                        // false.
                        return MicromoduleElement.Enabled;
                    }
                }
            }
            catch { }
            return false;
        }

        public bool IsMicromoduleEnabled(object MicromoduleConfiguration)
        {
            try
            {
                // Any object that is not a MicromoduleConfigurationElement, including null, gives
                // false.
                if (MicromoduleConfiguration is MicromoduleConfigurationElement)
                {
                    MicromoduleConfigurationElement MicromoduleConfigurationElement = MicromoduleConfiguration as MicromoduleConfigurationElement;
                    return MicromoduleConfigurationElement.Enabled;
                }
            }
            catch { }
            return false;
        }

        public bool RunMicromoduleProcessRequestSimpleContext(object MicromoduleConfiguration, string UrlIn, out string UrlOut)
        {
            // UrlOut starts empty, and it stays empty unless Init succeeds and processing
            // completes.
            UrlOut = string.Empty;
            IMicromodule m = null;
            try
            {
                if (MicromoduleConfiguration is MicromoduleConfigurationElement)
                {
                    MicromoduleConfigurationElement MicromoduleConfigurationElement = MicromoduleConfiguration as MicromoduleConfigurationElement;

                    string assembly = MicromoduleConfigurationElement.Assembly;
                    // A value ending in ".dll", in any case, is treated as a file name under the
                    // application's relative search path and loaded from that file. Any other
                    // value is treated as an assembly name for Activator.CreateInstance.
                    if (assembly.ToLower().EndsWith(".dll"))
                    {
                        assembly = Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath, assembly);
                        m = (IMicromodule)Activator.CreateInstanceFrom(assembly
                            , MicromoduleConfigurationElement.Type).Unwrap();
                    }
                    else
                        m = (IMicromodule)Activator.CreateInstance(MicromoduleConfigurationElement.Assembly
                        , MicromoduleConfigurationElement.Type).Unwrap();
                    // The instance is initialised with the application's virtual path. If Init
                    // returns false the request is not processed, yet the method still returns
                    // true with an empty UrlOut.
                    bool ok = m.Init(System.Web.HttpRuntime.AppDomainAppVirtualPath);
                    if (ok)
                    {
                        MicroContext ctx = MicroContext.CreateSimpleMicroContext(UrlIn);
                        m.ProcessRequest(ctx);
                        // Only the absolute path of the processed URL is returned, without query
                        // string or host.
                        UrlOut = ctx.Url.AbsolutePath;
                    }
                    // The return value tells whether the element was valid and the run finished
                    // without an exception, not whether the URL changed.
                    return true;
                }
            }
            catch
            {
            }

            finally
            {
                // Disposal happens on every path, including after an exception, whenever the
                // created instance implements IDisposable.
                if (m != null && m is IDisposable)
                {
                    IDisposable d = m as IDisposable;
                    d.Dispose();
                }
            }

            return false;

        }
        #endregion MicromoduleConfiguration handling

        #region Obsolete Module management


        /// <summary>
        /// Register the module metadata from moduleFileName
        /// </summary>
        /// <returns>True if module was successfuly registered</returns>
        public bool RegisterModule(string moduleFileName)
        {
            // The module path is the physical application path, then the "ModulesFolder" value
            // from the "Shop.Modules" section, then the file name. If the configured folder is an
            // absolute path, Path.Combine drops the application path. A current HttpContext is
            // required.
            string appDir = HttpContext.Current.Request.PhysicalApplicationPath;
            string folder = Path.Combine(appDir, configManager.ReadValue("Shop.Modules", "ModulesFolder"));
            return moduleManager.RegisterModule(Path.Combine(folder, moduleFileName));
        }
        /// <summary>
        /// Delete the module metadata from moduleFileName
        /// </summary>
        /// <returns>True if metadata was successfuly deleted</returns>
        public bool DeleteModule(string moduleFileName)
        {
            string appDir = HttpContext.Current.Request.PhysicalApplicationPath;
            string folder = Path.Combine(appDir, configManager.ReadValue("Shop.Modules", "ModulesFolder"));
            return moduleManager.DeleteModule(Path.Combine(folder, moduleFileName));
        }
        #endregion Obsolete Module management

        /// <summary>
        /// executes the 'tagName' and return the result or null if tag wasn't found or wasn't valid
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            try
            {
                // A null result can mean the tag returned null, the tag was not found, or it
                // threw. Only in the last case is the exception recorded through SetLastTagError.
                return moduleManager.ProcessTag(tagName, parameters);
            }
            catch (Exception ex)
            {
                SetLastTagError(ex);
                return null;
            }
        }

        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            try
            {
                return moduleManager.ProcessTag(parentIdentity, tagName, parameters);
            }
            catch (Exception ex)
            {
                // SQL errors are additionally stored through SetLastError with the extra flag, and
                // then recorded as the last tag error like any other exception.
                if (ex is ESQLError)
                    SetLastError(ex, true);
                SetLastTagError(ex);
                return null;
            }
        }

        /// <summary>
        /// Test if tagName is available to process
        /// </summary>
        public bool IsProcessableTag(string tagName)
        {
            return moduleManager.IsProcessableTag(tagName);
        }
        #region Obsolete Tag Management
        /// <summary>
        /// Register the tag metadata from tagAssemblyFileName
        /// </summary>
        /// <returns>True if tag was successfuly registered</returns>
        public bool RegisterTag(string tagAssemblyFileName)
        {

            string appDir = HttpContext.Current.Request.PhysicalApplicationPath;
            string folder = Path.Combine(appDir, configManager.ReadValue("Shop.Modules", "ModulesFolder"));
            return tagManager.RegisterTag(Path.Combine(folder, tagAssemblyFileName));
        }
        /// <summary>
        /// Enable the tagName tag
        /// </summary>
        public bool EnableTag(string tagName)
        {
            return moduleManager.SetTagState(tagName, true);
        }
        /// <summary>
        /// Disable the tagName tag
        /// </summary>
        public bool DisableTag(string tagName)
        {
            return moduleManager.SetTagState(tagName, false);
        }
        #endregion Obsolete Tag Management

        private InShopModulePrecompilableType getTagPrecompilableType(string tagName)
        {
            InShopModulePrecompilableType retv;
            // Memoises the precompilable type per tag name, so moduleManager is asked only on the
            // first lookup of each name.
            if (_precompilabilityTable.TryGetValue(tagName, out retv))
            {
                return retv;
            }
            else
            {
                retv = moduleManager.GetTagPreCompilableType(tagName);
                _precompilabilityTable.Add(tagName, retv);
                return retv;
            }
        }
        public bool CheckTagPreCompilableType(string tagName, out InShopModulePrecompilableType precompType)
        {
            bool result = false;

            // precompType is always assigned. The result is true for Fragment, SubPage and Text,
            // and false for None or any other value.
            precompType = getTagPrecompilableType(tagName);
            if (precompType != InShopModulePrecompilableType.None)
            {
                switch (precompType)
                {
                    case InShopModulePrecompilableType.Fragment:
                    case InShopModulePrecompilableType.SubPage:
                        result = true;
                        break;
                    case InShopModulePrecompilableType.Text:
                        result = true;
                        break;
                }
            }
            return result;
        }

        public string GetTagDefaultParameter(string tagName)
        {
            return moduleManager.GetTagDefaultParameter(tagName);
        }
        public bool IsOneSchema()
        {
            bool result = false;
            try
            {
                // Exactly one skin usage condition counts as a single schema. As a side effect,
                // that skin becomes the business core's active skin.
                Profile activeProfile = (Profile)businessCore.ActiveProfile;
                if (activeProfile.AllSkinUsageConditions.Count == 1)
                {
                    result = true;
                    businessCore.ActiveSkin = ((SkinUsageCondition)activeProfile.AllSkinUsageConditions[0]).Skin;
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Vrati dalsi data ktore mozu byt spracovane pomocou InshopCollection 
        /// </summary>
        /// <param name="tagName">Nazov tagu aj tu sa doriesi o ak tag je collection typu (napr. product colletion tag)</param>
        /// <param name="item"></param>
        /// <param name="identity"></param>
        /// <param name="parameters"></param>
        /// <param name="collItem"></param>
        /// <returns></returns>
        public string ProcessCollectionTag(string tagName, string item, string identity, InShopModuleParametersTable parameters,
            out InshopCollectionItem collItem)
        {
            // The key is created and returned even when no collection is found. In that case
            // collItem stays null and nothing is registered under the key.
            string key = GetUniqueKey();
            collItem = null;

            IInShopCollection result = GetCollection(tagName, identity, parameters);
            if (result != null)
            {
                // A PageSize of 0 means one page holding everything, or 1000 when the collection
                // is empty.
                int PageSize = (int)parameters["PageSize"];
                if (PageSize == 0)
                {
                    if (result.Count > 0)
                        PageSize = result.Count;
                    else
                        PageSize = 1000;
                }
                int PageIdx = (int)parameters["PageIdx"];
                int PageCount = 0;
                try
                {
                    // Page count rounds up. Example: 25 items with PageSize 10 gives 25 / 10 + 1 =
                    // 3, while 20 items gives exactly 2.
                    PageCount = result.Count % PageSize == 0 ? result.Count / PageSize : result.Count / (PageSize) + 1;
                }
                catch (ESQLError ex)
                {
                    SetLastError(ex);
                }
                // An out-of-range page index falls back to page 1. Example: with 3 pages, PageIdx
                // 5 or 0 becomes 1, and with an empty collection any index becomes 1.
                if (PageIdx > PageCount || PageIdx < 1) PageIdx = 1;
                // Moves the cursor to the first record of the chosen page. Example: PageIdx 3 with
                // PageSize 10 starts at record 20.
                result.RecNo = (PageIdx - 1) * PageSize;
                collItem = CollectionTable.Add(key, result, item, PageSize, PageCount, PageIdx);
            }
            return key;
        }
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            IInShopCollection result = null;
            try
            {
                result = PrepareCollection(tagName, Identity, parameters);
                if (result != null)
                {
                    // A non-empty collection is positioned on its first record before being
                    // returned. Errors are recorded and give null.
                    if (result.Count > 0) result.First();
                }
            }
            catch (Exception ex)
            {
                SetLastError(ex);
            }
            return result;
        }

        public IInShopCollection PrepareCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            IInShopCollection result = null;
            try
            {
                // Only an empty string selects the overload without an identity. A null identity
                // goes to the identity overload.
                if (Identity == string.Empty)
                    result = moduleManager.GetCollection(tagName, parameters);
                else
                    result = moduleManager.GetCollection(tagName, Identity, parameters);
            }
            catch (Exception ex)
            {
                SetLastError(ex);
            }
            return result;
        }

        /// <summary>
        /// Vrati pozadovany action processor
        /// </summary>
        /// <param name="actionName"></param>
        /// <returns></returns>
        public IInShopModuleActionProcessor GetActionProcessor(string actionName)
        {
            return moduleManager.GetActionProcessor(actionName);
        }
        /// <summary>
        /// Vykona predany action
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            return ProcessAction(actionName, parameters, false, null);
        }
        /// <summary>
        /// Asynchronously executes 'actionName' in ShopManager with corresponding parameters.
        /// </summary>
        /// <returns></returns>
        public async Task<InShopModuleActionProcessorResult> ProcessActionAsync(string actionName
            , InShopModuleParametersTable parameters, ILogger logger, IAbortableAction abortable)
        {
            return await ProcessActionAsync(actionName, parameters, false, null, logger, abortable);
        }

        /// <summary>
        /// Vloha systemove checky
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private InShopModuleActionProcessorResult ProcessActionSystemChecks(InShopModuleParametersTable parameters)
        {
            // Missing parameters default to frequency 0, not planned, and scheduled run ID 0.
            int freq = (int)parameters.GetValue("Freq", typeof(int), 0); //Rovna sa 0.
            bool isPlanned = (bool)parameters.GetValue("isPlanned", typeof(bool), false);//rovna sa false.
            int IDScheduledTaskRun = (int)parameters.GetValue("IDScheduledTaskRun", typeof(int), 0);
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
            IList<ISystemCheckRunResult> res = PerformSystemChecks(freq, isPlanned, IDScheduledTaskRun, parameters);
            // The action counts as successful whenever the check run returns any list, whatever
            // the individual check results are.
            if (res != null)
            {
                result.Result = true;
            }
            return result;

        }

        /// <summary>
        /// Vykona systemove checky
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private InShopModuleActionProcessorResult ProcessActionSystemCheck(string actionName, InShopModuleParametersTable parameters)
        {
            TimeLogStart("ProcessActionSystemCheck");
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
            // Drops the first 12 characters of the action name to get the check tag. Example:
            // "SystemCheck.Disk" becomes "Disk".
            string tag = actionName.Substring(12);// zbavime sa prefixu. Podla prefixu system.SystemCheck. zadame len tag.
            bool isPlanned = (bool)parameters.GetValue("isPlanned", typeof(bool), false);
            int IDScheduledTaskRun = (int)parameters.GetValue("IDScheduledTaskRun", typeof(int), 0);
            ISystemCheckRunResult res = PerformSystemCheck(tag, isPlanned, IDScheduledTaskRun, parameters);
            result.SystemMessage = res.Message;
            // A check result of 1 means success. Any other value copies the check's error into the
            // result, and the check message is passed on in both cases.
            if (res.Result == 1)
                result.Result = true;
            else
            {
                result.Error = res.Error;
            }
            TimeLogStop("ProcessActionSystemCheck");
            return result;
        }
        /// <summary>
        /// Vykona privatny action
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public InShopModuleActionProcessorResult ProcessPrivateAction(string actionName, InShopModuleParametersTable parameters)
        {
            // The flag is set on the caller's own parameters table, so the earlier value is
            // restored in finally even when the action throws.
            bool privmode = parameters.PrivateCall;
            parameters.PrivateCall = true;
            try
            {
                return ProcessAction(actionName, parameters);
            }
            finally
            {
                parameters.PrivateCall = privmode;
            }
        }
        /// <summary>
        /// Vykona predany action, pricom si predtym vykonanie akcie preda this.ModulePrefixPreAction(PreActionPrefix)+actionName
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, InShopModuleActionProcessorResult PreAction)
        {
            // Passes false for the third argument and forwards the given pre-action to the
            // four-argument overload.
            return ProcessAction(actionName, parameters, false, PreAction);
        }
    }
}
