/*
 * Runs automatic grouping of catalogue products, including draft products, on top of the shop's
 * module and exchange-event host, handing the actual work to an AutoGrouping object built over the
 * business core. Action names reach ProcessAction or ProcessActionAsync and are dispatched to
 * handlers that load options through initOptions, run AutoGrouping, and report through
 * InShopModuleActionProcessorResult. OnFinishServerImport compares exchange rows with the last
 * grouping date kept in SVR_Garbage and queues an AUTOGROUPING async action that does a
 * store-state refresh, a changes-only grouping or a full grouping, or queues nothing. Successful
 * runs write their start time back under AUTOGROUPINGDATE and their statistics under
 * LASTAUTOGROUPING- keys, so the next import measures from that point. Initialize must run first,
 * because every handler reads _infrastructure and _appPath, and the static flags _running and
 * _draftrunning turn away a second grouping or draft grouping while one is in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading.Tasks;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.FileLog;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.DataAccess;
using Quaretix.InShop.Modules.Events;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    public partial class AutoGroupingModule : IInShopModule, IInShopModuleActionProcessor, IExchangeEventProcessor2, IExchangeEventProcessor, IInshopEventProcessor, IAsyncActionProcessor
    {
        /// <summary>
        /// Returned by GetModuleName and also used as the owner name of every event processor
        /// result built in getEventProcessorResult.
        /// </summary>
        private string _moduleName = "AutoGroupingModule";
        private InShopModuleInfrastructure _infrastructure;
        private string _appPath;
        /// <summary>
        /// Replaced by a new FileLog at the start of the grouping, import, async refresh and draft
        /// handlers; the other handlers pass on whatever logger the last call left. The log helpers
        /// below catch write exceptions, so a missing logger only drops messages.
        /// </summary>
        private FileLog _Logger;
        /// <summary>
        /// While true, DebugMessage writes at the logger's default priority; while false it writes
        /// at an explicit lower priority. checkStatus sets it back to true, and it stays true for
        /// later calls on the same instance.
        /// </summary>
        private bool _debugEnabled = true;
        private bool _profileEnabled = false;
        /// <summary>
        /// Priority passed to FileLog by the grouping and import handlers; the draft handlers pass
        /// their own priority values instead.
        /// </summary>
        private const LoggingPriority DEFAULT_LOGGING_PRIORITY = (LoggingPriority)100;

        #region IInShopModule members
        public string GetModuleName()
        {
            return _moduleName;
        }

        public string GetModuleDescription()
        {
            return "Po aktualizaci katalogu provede automaticke seskupeni vyrobku do CoupledProduct.";
        }

        public string GetAuthor()
        {
            return "Jan Vzor";
        }

        public string GetCompany()
        {
            return "Quaretix software, a.s.";
        }

        public string GetCopyright()
        {
            return "Quaretix software 2013";
        }

        public int GetMajorVersion()
        {
            return 1;
        }

        public int GetMinorVersion()
        {
            return 0;
        }

        public string GetActivationKey()
        {
            return "ABCD";
        }
        #endregion
        #region IInShopModuleInitializer member
        /// <summary>
        /// Returning true asks the host to register this module as an action processor, so the
        /// names from GetSupportedActions reach ProcessAction.
        /// </summary>
        public bool RegisterActionProcessor()
        {
            return true;
        }

        /// <summary>
        /// Keeps the infrastructure and the web application's root directory. Every later path,
        /// both the Logs folder and Bin\Config\AutoGrouping_cfg.xml, is combined from _appPath, so
        /// no action or event may run before this call.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            _appPath = HttpRuntime.AppDomainAppPath;

            return true;
        }
        #endregion
        #region IInShopModuleActionProcessor members
        /// <summary>
        /// Matches the action name case-insensitively by lowering it first, so "DoGrouping" and
        /// "dogrouping" take the same handler. An unknown name gets Result false and the message
        /// "unsupported action", not an exception. "dogroupingasync" only queues the work;
        /// "dogrouping" runs it on the calling thread.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            switch (actionName.ToLower())
            {
                case "checkgrouping":
                    return doCheckGrouping(parameters);
                case "dogrouping":
                    return doGrouping(parameters);
                case "dogroupingasync":
                    return invokeGroupingAsync(parameters);
                case "groupingrefreshstorestate":
                    return doRefreshStoreState();
                case "dodraftgrouping":
                    return doDraftGrouping(parameters);
                case "agdraftdeleting":
                    return doDraftDeleting(parameters);
                case "checkisdraftmemberofgrouping":
                    return checkIsDraftMemberOfGrouping(parameters);
                case "checkismemberofgrouping":
                    return checkIsMemberOfGrouping(parameters);
                case "checkproductgrouping":
                    return checkProduct(parameters);
                case "cleargrouping":
                    return doClearGrouping(parameters);
                case "checkgroupingstatus":
                    return checkStatus(parameters);
                default:
                    InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();

                    result.Result = false;
                    result.SystemMessage = "unsupported action";
                    return result;
            }
        }

        /// <summary>
        /// Only "dogrouping" is handled asynchronously here: with refreshstatesonly set it awaits a
        /// store-state refresh, otherwise the break falls through to doGroupingAsync. Every other
        /// name goes to the synchronous ProcessAction. OnFinishServerImport sets refreshstatesonly
        /// when it queues work for a store-only upload.
        /// </summary>
        public async Task<InShopModuleActionProcessorResult> ProcessActionAsync(string actionName,
            InShopModuleParametersTable parameters, ILogger logger, IAbortableAction abortableAction)
        {
            switch (actionName.ToLower())
            {
                case "dogrouping":
                    bool refreshstatesonly = parameters.GetBool("refreshstatesonly", false);
                    if (refreshstatesonly) return await doRefreshStoreStateAsync(abortableAction);
                    break;
                default:
                    return ProcessAction(actionName, parameters);
            }
            // Reached only by "dogrouping" without refreshstatesonly, because every other path
            // inside the switch returns.
            return await doGroupingAsync(parameters, abortableAction);
        }

        /// <summary>
        /// Synchronous store-state refresh behind "groupingrefreshstorestate". When options are
        /// disabled it returns the newly built result without setting Result, and it does not
        /// create a logger of its own.
        /// </summary>
        private InShopModuleActionProcessorResult doRefreshStoreState()
        {
            var result = new InShopModuleActionProcessorResult();

            AllGroupingOptions options = initOptions();

            if (options.Enabled)
            {
                var agResult = refreshGroupingStates(options);

                result.Result = agResult.Result;
            }

            return result;
        }

        private async Task<InShopModuleActionProcessorResult> doRefreshStoreStateAsync(IAbortableAction abortableAction)
        {
            // Each async refresh opens the same AutoGrouping.log under the application's Logs
            // folder before any message is written.
            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, DEFAULT_LOGGING_PRIORITY, (long)5000000, null);

            var result = new InShopModuleActionProcessorResult();

            AllGroupingOptions options = initOptions();

            if (options.Enabled)
            {
                var agResult = await refreshGroupingStatesAsync(options, abortableAction);

                result.Result = agResult.Result;
            }

            return result;
        }

        /// <summary>
        /// Diagnostic action: it turns debug logging on, then logs the last grouping date and the
        /// summarised exchange attributes that OnFinishServerImport would act on. It changes no
        /// data and always reports success with no message.
        /// </summary>
        private InShopModuleActionProcessorResult checkStatus(InShopModuleParametersTable parameters)
        {
            _debugEnabled = true;

            var lastGroupingDate = getLastGroupingDate();
            DebugMessage("..LastGroupingDate: {0:s}", lastGroupingDate);

            ExchangeAttributes maxExchangeAttrs = getMaxExchangeAttrs(lastGroupingDate);
            if (maxExchangeAttrs != null)
            {
                DebugMessage("..maxExchangeAttrs.Mode: " + maxExchangeAttrs.ExchangeMode.ToString() + ", type: " + maxExchangeAttrs.ExchangeType.ToString());
            }

            return new InShopModuleActionProcessorResult(true, null);
        }

        private InShopModuleActionProcessorResult doCheckGrouping(InShopModuleParametersTable parameters)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes every grouping through AutoGrouping.RemoveAllGroupings using the current
        /// options, then reports true. Options are loaded but Enabled is not checked, and
        /// exceptions from the removal propagate to the caller.
        /// </summary>
        private InShopModuleActionProcessorResult doClearGrouping(InShopModuleParametersTable parameters)
        {
            var result = new InShopModuleActionProcessorResult();

            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            AllGroupingOptions options = initOptions();

            groupingObject.RemoveAllGroupings(options);

            result.Result = true;

            return result;
        }

        /// <summary>
        /// Describes the actions to the host, with descriptions in Czech. Each of the eleven names
        /// lowered in ProcessAction's switch appears here, so a new case there needs a matching
        /// entry to be advertised.
        /// </summary>
        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            List<InShopModuleActionInfo> arLst = new List<InShopModuleActionInfo>();
            InShopModuleActionInfo actionInfo;

            actionInfo = new InShopModuleActionInfo("dogrouping", "vytvoří nebo zaktualizuje automatické seskupení výrobků podle nastavení");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("dogroupingasync", "vyvolá asynchronní akci - vytvoří nebo zaktualizuje automatické seskupení výrobků podle nastavení");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("groupingrefreshstorestate", "prepocita stavy skladu a jine agregovane priznaky hlavnich vyrobku");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("checkgrouping", "zkontroluje automatické seskupení výrobků");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("checkproductgrouping", "zkontroluje automatické seskupení výrobků");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("dodraftgrouping", "vytvori draftovou skupinu pro zadany draftovy vyrobek");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("agdraftdeleting", "obsluha zpravy, ze se maze draftovy produkt");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("checkisdraftmemberofgrouping", "zkontroluje, zda je draftovy vyrobek clenem skupiny, pripadne zda ma skupina zustat zachovana i po zruseni daneho draftu");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("checkismemberofgrouping", "zkontroluje, zda je vyrobek clenem skupiny");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("cleargrouping", "odstraní automatické seskupení výrobků");
            arLst.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("checkgroupingstatus", "zkontroluje stav");
            arLst.Add(actionInfo);

            return arLst;
        }

        /// <summary>
        /// The module serves no pages, so the list is empty.
        /// </summary>
        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            List<InshopModulePageIdentifierInfo> pageInfos = new List<InshopModulePageIdentifierInfo>();
            return pageInfos;
        }
        #endregion

        #region IExchangeEventProcessor2 members

        /// <summary>
        /// Values line up with EXCH_Exchange.intExchangeMode as read by asExchangeMode: 0 is a full
        /// exchange and any other stored value is treated as changes only.
        /// </summary>
        public enum ExchangeModeEnum
        {
            all = 0,
            changes = 1
        }

        /// <summary>
        /// Values line up with EXCH_Exchange.intExchangeDirect: 0 is upload and every other value
        /// maps to download in asExchangeDirection.
        /// </summary>
        public enum ExchangeDirectionEnum
        {
            upload = 0,
            download = 1
        }

        /// <summary>
        /// Holds one EXCH_Exchange row, or the single summary that getMaxExchangeAttrs folds from
        /// many rows. OnFinishServerImport asks it whether catalogue or store data was uploaded and
        /// whether the upload was full.
        /// </summary>
        internal class ExchangeAttributes
        {
            public string ExchangeID = null;
            public string ExchangeType = null;
            public ExchangeDirectionEnum Direction = ExchangeDirectionEnum.upload;
            public ExchangeModeEnum ExchangeMode = ExchangeModeEnum.all;
            /// <summary>
            /// Set to -1 by load when the column is NULL.
            /// </summary>
            public int ExchangeStatus;
            public DateTime DateStarted;


            /// <summary>
            /// With full true it stands for a full catalogue upload under the type
            /// "_SETTINGS_CATALOGUE", which getMaxExchangeAttrs returns when no grouping has ever
            /// been recorded. With full false ExchangeType stays null, and it must be set, directly
            /// or through load, before isCatalogUpload or isStoreUpload call Contains on it.
            /// </summary>
            public ExchangeAttributes(bool full)
            {
                if (full)
                {
                    this.ExchangeType = "_SETTINGS_CATALOGUE";
                    this.Direction = ExchangeDirectionEnum.upload;
                    this.ExchangeMode = ExchangeModeEnum.all;
                }
            }

            /// <summary>
            /// Case-sensitive substring test on the type, so "_SETTINGS_CATALOGUE" counts. A type
            /// containing both CATALOGUE and STORE makes both this and isStoreUpload true.
            /// </summary>
            public bool isCatalogUpload()
            {
                return Direction == ExchangeDirectionEnum.upload && this.ExchangeType.Contains("CATALOGUE");
            }

            public bool isStoreUpload()
            {
                return Direction == ExchangeDirectionEnum.upload && this.ExchangeType.Contains("STORE");
            }

            /// <summary>
            /// Any nonzero value, negatives included, is read as download.
            /// </summary>
            internal static ExchangeDirectionEnum asExchangeDirection(int value)
            {
                if (value == 0)
                    return ExchangeDirectionEnum.upload;
                else
                    return ExchangeDirectionEnum.download;
            }

            /// <summary>
            /// Zero means a full exchange; every other value, negatives included, means changes
            /// only.
            /// </summary>
            internal static ExchangeModeEnum asExchangeMode(int value)
            {
                if (value == 0)
                {
                    return ExchangeModeEnum.all;
                }
                else
                    return ExchangeModeEnum.changes;
            }

            /// <summary>
            /// Reads columns by position, so the SELECT lists in getMaxExchangeAttrs and
            /// getExchangeAttrs must keep this order: 0 ID, 1 type, 2 direction, 3 mode, 4 status,
            /// 5 start time. Later columns are selected but never read. Only the status column is
            /// null-checked; GetString, GetInt32 and GetDateTime throw on NULL in the others.
            /// </summary>
            internal void load(SqlDataReader reader)
            {
                this.ExchangeID = reader.GetString(0);
                this.ExchangeType = reader.GetString(1);
                this.Direction = asExchangeDirection(reader.GetInt32(2));
                this.ExchangeMode = asExchangeMode(reader.GetInt32(3));

                if (!reader.IsDBNull(4))
                    this.ExchangeStatus = reader.GetInt32(4);
                else
                    this.ExchangeStatus = -1;
                this.DateStarted = reader.GetDateTime(5);
            }
        }

        /// <summary>
        /// Runs after the server finishes an import. Non-catalogue imports return success at once.
        /// Otherwise it reads the last grouping date, summarises newer upload rows, and either
        /// queues a store-state refresh, queues a changes-only or full grouping, or skips when an
        /// incremental run has nothing new. Grouping is only queued through
        /// ShopManager.RunAsyncAction, never run here, so the event returns before grouping
        /// finishes.
        /// </summary>
        public InShopModuleEventProcessorResult OnFinishServerImport(object Sender, ExchangeEventArgs EventArgs)
        {
            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, DEFAULT_LOGGING_PRIORITY, (long)5000000, null);
            try
            {
                // The flag comes from the event's parameter table with false as the default; the
                // cast requires the arguments to be InshopEventArgs.
                bool isCatalogUpload = (bool)((InshopEventArgs)EventArgs).Parameters.GetValue("IsCatalogUpload", typeof(bool), false);
                DebugMessage("Starting OnFinishServerImport, IsCatalogUpload: " + isCatalogUpload.ToString());

                // Built with Result true and Continue all, so the early returns below report
                // success and let other processors run.
                InShopModuleEventProcessorResult evtResult = getEventProcessorResult(true);
                if (!isCatalogUpload)
                    return evtResult;

                // MinValue comes back when no date was ever stored or the stored text does not
                // parse, and getMaxExchangeAttrs then returns a synthetic full catalogue upload,
                // so the first grouping after that is full.
                DateTime lastGroupingDate = getLastGroupingDate();
                DebugMessage("..LastGroupingDate: {0:s}", lastGroupingDate);

                ExchangeAttributes maxExchangeAttrs = getMaxExchangeAttrs(lastGroupingDate);
                if (maxExchangeAttrs != null)
                {
                    DebugMessage("..maxExchangeAttrs.Mode: " + maxExchangeAttrs.ExchangeMode.ToString() + ", type: " + maxExchangeAttrs.ExchangeType.ToString());

                    // If no upload row is newer than the last grouping date, the summary keeps its
                    // starting type STORE with changes mode and passes this test as a store
                    // upload, which leads to the store-only branch below.
                    if (maxExchangeAttrs.isCatalogUpload() || maxExchangeAttrs.isStoreUpload())
                    {
                        DebugMessage("..calling initOptions");

                        AllGroupingOptions options = initOptions();
                        // In manual mode imports never start grouping; only explicit actions such
                        // as "dogrouping" do.
                        if (options.ManualMode)
                        {
                            DebugMessage("..manual mode, exiting");
                            return evtResult;
                        }

                        DateTime fromDate = lastGroupingDate;

                        // An incremental run needs both a changes-mode summary and a known
                        // previous date. Example: last grouping at 10:00 and only changes-mode
                        // uploads since then give changes true with fromDate 10:00; a
                        // never-grouped shop gives fromDate MinValue and changes false.
                        bool changes = maxExchangeAttrs.ExchangeMode == ExchangeModeEnum.changes && fromDate > DateTime.MinValue;
                        // Grouping settings edited after the last grouping force a full run even
                        // when every upload since then was incremental.
                        if (options.LastChanged > fromDate)
                        {
                            DebugMessage("..Setting change detected, full update required. Section.ChangedOn=" + options.LastChanged.ToString());
                            changes = false;
                        }

                        // Price settings modified after the last grouping likewise force a full
                        // run.
                        if (_infrastructure.BusinessCore.PriceModule.PriceSettingLastModification > fromDate)
                        {
                            DebugMessage("..PriceSetting change detected, full update required. PriceSettingSection.ChangedOn=" + _infrastructure.BusinessCore.PriceModule.PriceSettingLastModification.ToString());
                            changes = false;
                        }

                        AutoGroupingResult agResult = null;

                        InShopModuleParametersTable parameters = new InShopModuleParametersTable();
                        // Store-only uploads do no regrouping: the queued action carries
                        // refreshstatesonly, which ProcessActionAsync routes to
                        // doRefreshStoreStateAsync.
                        if (maxExchangeAttrs.isStoreUpload() && !maxExchangeAttrs.isCatalogUpload())
                        {
                            DebugMessage("..invoking refreshGroupingStates");
                            parameters.Add("refreshstatesonly", true);
                            ShopManager.ShopManager.RunAsyncAction(ShopManager.ShopManager.AsyncActionTypeEnum.AUTOGROUPING, 0, parameters, nameof(AutoGroupingModule) + "." + nameof(OnFinishServerImport));
                            evtResult.Result = true;
                        }
                        else
                        {
                            // Full runs are always queued; an incremental run is dropped when
                            // getIsCatalogUpdated reports no catalogue update since fromDate.
                            bool invokeGrouping = true;
                            if (changes)
                            {
                                // No changes in catalogue no need to invoke grouping after processing store changes
                                bool isCatalogUpdated = getIsCatalogUpdated(fromDate);
                                if (!isCatalogUpdated)
                                    invokeGrouping = false;
                            }

                            if (invokeGrouping)
                            {
                                DebugMessage("..invoking processGrouping, changes=" + changes.ToString() + ", fromDate=" + fromDate.ToString("s"));

                                // doGroupingAsync reads these keys: context goes into the log
                                // banner, and from and changes are passed to processGroupingAsync.
                                parameters.Add("context", "OnFinishServerImport");
                                parameters.Add("from", fromDate);
                                parameters.Add("changes", changes);

                                ShopManager.ShopManager.RunAsyncAction(ShopManager.ShopManager.AsyncActionTypeEnum.AUTOGROUPING, 0, parameters, nameof(AutoGroupingModule) + "." + nameof(OnFinishServerImport));
                            }
                            else
                            {
                                DebugMessage("..skipping, no changes in catalogue since: " + fromDate.ToString("s"));
                            }
                            // Both a queued and a skipped grouping report success, since the event
                            // outcome does not depend on a run that has not happened yet.
                            evtResult.Result = true;
                        }
                    }
                    else
                    {
                        evtResult.Result = false;
                        DebugMessage(" was not catalog upload, yet");
                    }
                }
                else
                {
                    evtResult.Result = false;
                    DebugMessage(".. maxExchangeAttrs is null");
                }

                return evtResult;
            }
            catch (Exception ex)
            {
                // The error is logged to the grouping log and then rethrown so the host still sees
                // the import event fail.
                LogException("OnFinishServerImport", ex);
                throw;
            }
        }

        /// <summary>
        /// Builds an integer list for an IN clause from the enum values, e.g. two types with values
        /// 3 and 7 give "in (3, 7)"; only integers are joined into the SQL. The sequence must
        /// contain at least one type, because an empty one leaves the IN list empty. When no row
        /// matches, MAX returns NULL and the result stays DateTime.MinValue.
        /// </summary>
        private static DateTime getLastISObjectModification(BusinessCore core, IEnumerable<ISObjectTypeEnum> isObjectTypes)
        {
            DateTime result = DateTime.MinValue;
            string where = String.Empty;
            foreach (ISObjectTypeEnum type in isObjectTypes)
            {
                if (!string.IsNullOrEmpty(where))
                    where += ", ";
                where += ((int)type).ToString();
            }
            string command = "Select max( datChangedOn) from ISObject WITH (NOLOCK) where intIDISObjectType in (" + where + ")";
            object res = core.DBEngineMod.ExecuteScalar(CommandType.Text, command);
            if(res != null && res != DBNull.Value)
            {
                result = StaticFunctions.ConvertToDateTime(res, result);
            }
            return result;
        }

        /// <summary>
        /// Same query for one object type compared with equality; returns DateTime.MinValue when no
        /// ISObject of that type exists.
        /// </summary>
        private static DateTime getLastISObjectModification(BusinessCore core, ISObjectTypeEnum isObjectType)
        {
            DateTime result = DateTime.MinValue;
            string where = String.Empty;
            where = ((int)isObjectType).ToString();
            string command = "Select max( datChangedOn) from ISObject WITH (NOLOCK) where intIDISObjectType=" + where;
            object res = core.DBEngineMod.ExecuteScalar(CommandType.Text, command);
            if (res != null && res != DBNull.Value)
            {
                result = StaticFunctions.ConvertToDateTime(res, result);
            }
            return result;
        }

        /// <summary>
        /// Folds up to 500 of the newest upload rows (direction 0) newer than fromDate whose type
        /// contains CATALOGUE or STORE, newest intIDRow first, into one summary that starts as
        /// STORE with changes mode. A full catalogue row returns at once; otherwise a catalogue row
        /// switches the type, any full row switches the mode, and the loop stops once both hold.
        /// Example: STORE changes, then CATALOGUE changes, then STORE all gives CATALOGUE with mode
        /// all after the third row.
        /// </summary>
        private ExchangeAttributes getMaxExchangeAttrs(DateTime fromDate)
        {
            // No recorded grouping means everything must be grouped, so a synthetic full catalogue
            // upload is returned without querying.
            if (fromDate == DateTime.MinValue)
                return new ExchangeAttributes(true);

            ExchangeAttributes result = new ExchangeAttributes(false);
            result.ExchangeType = "STORE";
            result.ExchangeMode = ExchangeModeEnum.changes;
            string cmd = "Select top 500 strExchangeID, strExchangeType, intExchangeDirect, intExchangeMode, intExchangeStatus, " +
                "datDateTime, intNestID, intAccountID, intAttempt, datExportedTo " +
                "from EXCH_Exchange where intExchangeDirect = 0 " +
                "and datDateTime > @DateFrom and (strExchangeType like '%CATALOGUE%' or strExchangeType like '%STORE%') " +
                "order by intIDRow desc";
            // The SQL text reaches the log only through DebugMessage, so its priority follows
            // _debugEnabled.
            DebugMessage("getMaxExchangeAttrs: " + cmd);

            using (SqlDataReader reader = _infrastructure.DBEngine.ExecuteReader(CommandType.Text, cmd,
                                                      new SqlParameter("DateFrom", fromDate)))
            {
                while(reader.Read())
                {
                    ExchangeAttributes newResult = new ExchangeAttributes(false);
                    newResult.load(reader);
                    if (newResult.isCatalogUpload() && newResult.ExchangeMode == ExchangeModeEnum.all)
                        return newResult; //full import of catalogue
                    if (newResult.isCatalogUpload() && !result.isCatalogUpload())
                    {
                        result.ExchangeType = newResult.ExchangeType;
                    }
                    if (newResult.ExchangeMode == ExchangeModeEnum.all)
                        result.ExchangeMode = ExchangeModeEnum.all;
                    if (result.isCatalogUpload() && result.ExchangeMode == ExchangeModeEnum.all)
                        return result;  // načteno všechno - mohou nastat i další kombinace, ale nemají již vliv na spuštění generování   
                }

                // Only rows of changes type were seen, or the loop hit the 500-row cap, so the
                // partially upgraded summary is returned; with no rows it is still STORE with
                // changes mode.
                return result;
            }
        }

        /// <summary>
        /// Reads back the start time that saveGroupingDate stores under AUTOGROUPINGDATE. A missing
        /// row or text that DateTime.TryParse rejects gives DateTime.MinValue. Draft runs write
        /// AUTOGROUPINGDATE_Draft, so they never move this date.
        /// </summary>
        private DateTime getLastGroupingDate()
        {
            string cmd = "Select strValue from SVR_Garbage where strKey = 'AUTOGROUPINGDATE'";
            using (SqlDataReader reader = _infrastructure.DBEngine.ExecuteReader(CommandType.Text, cmd))
            {
                if (reader.Read())
                {
                    String date = reader.GetString(0);
                    DateTime dtm;
                    if (DateTime.TryParse(date, out dtm))
                    {
                        return dtm;
                    }
                }

                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Loads a single exchange row by its ID, with the column order that load expects; returns
        /// null when the ID is not found.
        /// </summary>
        private ExchangeAttributes getExchangeAttrs(string exchangeID)
        {
            string cmd = "Select strExchangeID, strExchangeType, intExchangeDirect, intExchangeMode, intExchangeStatus, " +
                "datDateTime, intNestID, intAccountID, intAttempt, datExportedTo " +
                "from EXCH_Exchange where strExchangeID=@ExchangeID";
            using (SqlDataReader reader = _infrastructure.DBEngine.ExecuteReader(CommandType.Text, cmd,
                                                        new SqlParameter("ExchangeID", exchangeID)))
            {

                if (reader.Read())
                {
                    ExchangeAttributes result = new ExchangeAttributes(false);
                    result.load(reader);
                    return result;
                }
                return null;
            }
        }

        /// <summary>
        /// Nothing to do around cache clearing; reports success and lets other processors continue.
        /// </summary>
        public InShopModuleEventProcessorResult AfterClearCache(object Sender, ExchangeEventArgs EventArgs)
        {
            return getEventProcessorResult(true);
        }

        public InShopModuleEventProcessorResult BeforeClearCache(object Sender, ExchangeEventArgs EventArgs)
        {
            return getEventProcessorResult(true);
        }

        /// <summary>
        /// Every event answer goes through here with Continue set to all, so this module never
        /// stops later event processors, whatever resValue is.
        /// </summary>
        private InShopModuleEventProcessorResult getEventProcessorResult(bool resValue)
        {
            InShopModuleEventProcessorResult res = new InShopModuleEventProcessorResult(_moduleName);
            res.Result = resValue;
            res.Continue = InShopModuleEventProcessorResult.EnumContinue.all;
            return res;
        }

        /// <summary>
        /// No work after friendly URL generation; reports success.
        /// </summary>
        public InShopModuleEventProcessorResult AfterGenerateFriendlyUrl(object Sender, ExchangeEventArgs EventArgs)
        {
            return getEventProcessorResult(true);
        }

        /// <summary>
        /// No work after price ordering generation; reports success.
        /// </summary>
        public InShopModuleEventProcessorResult AfterGeneratePriceOrdering(object Sender, ExchangeEventArgs EventArgs)
        {
            return getEventProcessorResult(true);
        }

        /// <summary>
        /// No work after level generation; reports success.
        /// </summary>
        public InShopModuleEventProcessorResult AfterGenerateInLevels(object Sender, ExchangeEventArgs EventArgs)
        {
            return getEventProcessorResult(true);
        }

        public string GetDescription()
        {
            return "reaguje na událost datové výměny";
        }

        /// <summary>
        /// Always reports the event processor as enabled; whether grouping actually runs is decided
        /// per call from options.Enabled.
        /// </summary>
        public bool IsEnabled()
        {
            return true;
        }

        public bool RegisterEventProcessor()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// The XML file under Bin\Config in the application root wins over the global settings
        /// section "Autogrouping". A failed XML load sets Missing; with no file and no section,
        /// Enabled is set to false and Missing is left as constructed. Exceptions are logged and
        /// rethrown.
        /// </summary>
        private AllGroupingOptions initOptions()
        {
            try
            {
                AllGroupingOptions options = new AllGroupingOptions();

                string optFile = Path.Combine(_appPath, @"Bin\Config\AutoGrouping_cfg.xml");
                if (File.Exists(optFile))
                {
                    bool ok = options.LoadFromXml(optFile);
                    // The grouping handlers use Missing only to choose between the messages
                    // "Autogrouping Options missing" and "Grouping disabled".
                    options.Missing = !ok;
                }
                else
                {
                    GlobalSettSection sett = _infrastructure.BusinessCore.GetGlobalSettSection("Autogrouping");
                    if (sett != null)
                        options.Load(sett);
                    else
                        options.Enabled = false;
                }
                return options;
            }
            catch (Exception ex)
            {
                LogException("initOptions", ex);
                throw;
            }

        }

        /// <summary>
        /// Static, so it is shared by every module instance in the application domain. doGrouping
        /// and doGroupingAsync both set it and clear it in finally, so neither can start while the
        /// other runs.
        /// </summary>
        private static bool _running = false;

        /// <summary>
        /// Passes the caller's parameters unchanged to the AUTOGROUPING async action, together with
        /// the freshly opened logger. Result true only means the action was handed to ShopManager,
        /// not that grouping finished.
        /// </summary>
        private InShopModuleActionProcessorResult invokeGroupingAsync(InShopModuleParametersTable parameters)
        {
            var result = new InShopModuleActionProcessorResult();

            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, DEFAULT_LOGGING_PRIORITY, (long)5000000, null);
            
            ShopManager.ShopManager.RunAsyncAction(ShopManager.ShopManager.AsyncActionTypeEnum.AUTOGROUPING, 0, parameters, "manual action call", _Logger);
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Synchronous full or incremental grouping behind "dogrouping". It reads from, changes and
        /// withprofile from the parameters and stores the result in the page cache. A run already
        /// in progress makes it return false; disabled or missing options still count as success.
        /// </summary>
        private InShopModuleActionProcessorResult doGrouping(InShopModuleParametersTable parameters)
        {
            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, DEFAULT_LOGGING_PRIORITY, (long)5000000, null);

            // A non-empty context is wrapped for the log banner, e.g. "OnFinishServerImport"
            // becomes " (OnFinishServerImport)".
            string context = (string)parameters.GetValue("context", typeof(string), string.Empty);
            if (!string.IsNullOrEmpty(context))
                context = " (" + context + ")";

            var result = new InShopModuleActionProcessorResult();

            LogMessage("-----------------------------------------");
            LogMessage("     ACTION DoGrouping started  " + context); LogMessage("-----------------------------------------");

            AllGroupingOptions options = initOptions();

            if (options.Enabled)
            {
                // A second call while the flag is held does not wait; it returns failure with a
                // Czech message saying grouping is already running.
                if (_running)
                {
                    LogMessage("Grouping already running");
                    result.Result = false;
                    result.SystemMessage = "Seskupování právě běží";
                    return result;
                }

                _running = true;
                try
                {
                    // Without "from" and "changes" the run is full from DateTime.MinValue, which
                    // is what manual calls get unless they pass these keys.
                    DateTime fromDate = (DateTime)parameters.GetValue("from", typeof(DateTime), DateTime.MinValue);
                    bool changes = (bool)parameters.GetValue("changes", typeof(bool), false);
                    _profileEnabled = (bool)parameters.GetValue("withprofile", typeof(bool), false);

                    AutoGroupingResult agresult = processGrouping(options, changes, fromDate);
                    result.Result = agresult.Result;
                    // Stored in the page cache under a fixed key, so each run replaces the
                    // previous run's result.
                    _infrastructure.BaseShopManager.PageCache.Add("AutoGroupingResult", agresult);
                    if (!agresult.Result)
                        result.SystemMessage = "Seskupení selhalo. " + agresult.Reason;
                    else
                        result.SystemMessage = "Seskupení dokončeno úspěšně. Počet skupin: " + agresult.TotalCounts.GroupingsCount +
                            ", počet položek: " + agresult.TotalCounts.CoupledProductCount;
                }
                finally
                {
                    _running = false;
                }
            }
            else
            {
                // Disabled or missing options are reported as success with an explanatory message,
                // unlike doDraftGrouping, which returns false in the same case.
                string msg = string.Empty;
                if (options.Missing)
                    msg = "Autogrouping Options missing";
                else
                    msg = "Grouping disabled";

                DebugMessage(msg);
                result.SystemMessage = msg;
                result.Result = true;
            }


            return result;
        }

        #region Draft handling
        /// <summary>
        /// Same flow as doGrouping, including the shared _running flag and the page-cache entry,
        /// but it awaits processGroupingAsync and passes abortableAction down so the run can be
        /// aborted.
        /// </summary>
        private async Task<InShopModuleActionProcessorResult> doGroupingAsync(InShopModuleParametersTable parameters, IAbortableAction abortableAction)
        {
            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, DEFAULT_LOGGING_PRIORITY, (long)5000000, null);

            string context = (string)parameters.GetValue("context", typeof(string), string.Empty);
            if (!string.IsNullOrEmpty(context))
                context = " (" + context + ")";

            var result = new InShopModuleActionProcessorResult();

            LogMessage("-----------------------------------------");
            LogMessage("     ACTION DoGroupingAsync started  " + context); LogMessage("-----------------------------------------");

            AllGroupingOptions options = initOptions();

            if (options.Enabled)
            {
                if (_running)
                {
                    LogMessage("Grouping already running");
                    result.Result = false;
                    result.SystemMessage = "Seskupování právě běží";
                    return result;
                }

                _running = true;
                try
                {
                    DateTime fromDate = (DateTime)parameters.GetValue("from", typeof(DateTime), DateTime.MinValue);
                    bool changes = (bool)parameters.GetValue("changes", typeof(bool), false);
                    _profileEnabled = (bool)parameters.GetValue("withprofile", typeof(bool), false);

                    var agResult = await processGroupingAsync(options, changes, fromDate, abortableAction);
                    result.Result = agResult.Result;
                    _infrastructure.BaseShopManager.PageCache.Add("AutoGroupingResult", agResult);
                    if (!agResult.Result)
                        result.SystemMessage = "Seskupení selhalo. " + agResult.Reason;
                    else
                        result.SystemMessage = "Seskupení dokončeno úspěšně. Počet skupin: " + agResult.TotalCounts.GroupingsCount +
                            ", počet položek: " + agResult.TotalCounts.CoupledProductCount;
                }
                finally
                {
                    _running = false;
                }
            }
            else
            {
                string msg = string.Empty;
                if (options.Missing)
                    msg = "Autogrouping Options missing";
                else
                    msg = "Grouping disabled";

                DebugMessage(msg);
                result.SystemMessage = msg;
                result.Result = true;
            }


            return result;
        }

        /// <summary>
        /// Separate from _running, so a draft grouping can run while a full grouping is in
        /// progress, but not a second draft grouping.
        /// </summary>
        private static bool _draftrunning = false;

        /// <summary>
        /// Regroups around one draft product. It checks the ID and that the product is a draft,
        /// captures the draft groupings as they stand before the run, runs grouping in ONLYDRAFTS
        /// mode, and after a successful run cancels drafts that no longer serve a purpose. Errors
        /// return false instead of throwing, and disabled options also return false.
        /// </summary>
        private InShopModuleActionProcessorResult doDraftGrouping(InShopModuleParametersTable parameters)
        {
            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, (LoggingPriority)10, (long)5000000, null);
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();

            LogMessage("-----------------------------------------");
            LogMessage("     ACTION DoDraftGrouping started"); LogMessage("-----------------------------------------");
            try
            {
                AllGroupingOptions options = initOptions();

                if (options.Enabled)
                {
                    if (_draftrunning)
                    {
                        LogMessage("Grouping drafts already running");
                        result.Result = false;
                        result.SystemMessage = "Seskupování právě běží";
                        return result;
                    }

                    try
                    {
                        // Defaults to an incremental run, the opposite of the full-grouping
                        // handlers.
                        bool changes = (bool)parameters.GetValue("changes", typeof(bool), true);
                        // A missing key and an explicit 0 both stop here with an error.
                        int idDraftProduct = (int)parameters.GetValue("IDDraftProduct", typeof(int), (int)0);
                        if (idDraftProduct == 0)
                        {
                            result.Result = false;
                            result.Error = "Parameter IDDraftProduct missing";
                            return result;
                        }

                        Product draftProduct = _infrastructure.BusinessCore.GetProduct(idDraftProduct, false);
                        if (!draftProduct.ISObject.IsDraft)
                        {
                            result.Result = false;
                            result.Error = "Given product by IDDraftProduct is not draft!";
                            return result;
                        }

                        // Segmentation rebuilding and precalculated product counts are switched
                        // off on the shared business core before the draft run.
                        _infrastructure.BusinessCore.ProductSegmentationDisabled = true;
                        _infrastructure.BusinessCore.UpdatePrecalculatedProductCounts = false;

                        // Starts from the draft's last change, or from its creation when it was
                        // never changed, and moves back one millisecond so the draft's own
                        // timestamp falls after fromDate. Example: ChangedOn 12:00:00.000 gives
                        // 11:59:59.999.
                        DateTime fromDate = draftProduct.ISObject.ChangedOn;
                        if (fromDate == DateTime.MinValue)
                            fromDate = draftProduct.ISObject.CreatedOn;
                        fromDate = fromDate.AddMilliseconds(-1); // min rozdíl je 1/300 s


                        // An explicit "from" parameter replaces the derived start time.
                        fromDate = (DateTime)parameters.GetValue("from", typeof(DateTime), fromDate);

                        // Grouping for given grouping
                        PreparedDraftGroupings preparedGroupings = prepareDraftGroupings(options, draftProduct);
                        // Draft grouping runs only when the draft already had a draft grouping,
                        // would form a new one, or has an original product that is grouped;
                        // otherwise nothing changes and the call succeeds.
                        if (preparedGroupings.PrevExistingDraftGrouping != null || preparedGroupings.CurrentDraftGrouping != null || preparedGroupings.OriginalGrouping != null)
                        {
                            if (preparedGroupings.PrevExistingDraftGrouping != null)
                                LogMessage("Existing draft grouping may be modified.");
                            else if (preparedGroupings.CurrentDraftGrouping != null)
                                LogMessage("New draft grouping will be created with grouping value: '{0}'.", preparedGroupings.CurrentDraftGrouping.GroupingValue);
                            else if (preparedGroupings.OriginalGrouping != null)
                                LogMessage("Original product is grouped but draft not. Original grouping value: '{0}'.", preparedGroupings.OriginalGrouping.GroupingValue);

                            // The flag is set inside the try, so the finally below clears it even
                            // when grouping throws.
                            _draftrunning = true;
                            options.DraftMode = AutoGrouping.EnumDraftMode.ONLYDRAFTS;

                            AutoGroupingResult agResult = processDraftGrouping(options, changes, fromDate);
                            result.Result = agResult.Result;
                            _infrastructure.BaseShopManager.PageCache.Add("AutoGroupingResult", agResult);
                            if (!agResult.Result)
                                result.SystemMessage = "Seskupení draftu selhalo. " + agResult.Reason;
                            else
                            {
                                result.SystemMessage = "Seskupení draftu dokončeno úspěšně. Počet skupin: " + agResult.TotalCounts.GroupingsCount +
                                    ", počet položek: " + agResult.TotalCounts.CoupledProductCount;

                                // Cleanup runs only after a successful grouping, because it
                                // compares the state captured in preparedGroupings with the
                                // grouping that now holds the draft.
                                RemoveUnusedDrafts(preparedGroupings);
                            }
                        }
                        else
                        {
                            LogMessage("There is not modified any existing draft grouping neither will not be created new grouping.");

                            // When no draft grouping is needed, the action counts as successful.
                            result.Result = true;
                        }
                    }
                    finally
                    {
                        _draftrunning = false;
                    }
                }
                else
                {
                    if (options.Missing)
                        DebugMessage("Autogrouping Options missing");
                    else
                        DebugMessage("Grouping disabled");

                    result.Result = false;
                }

                return result;
            }
            catch (Exception ex)
            {
                LogException("doDraftGrouping", ex);
                result.Result = false;
                return result;
            }
        }

        /// <summary>
        /// Informs the grouping logic that a draft product is being deleted. The result starts as
        /// false and stays false when options are disabled, when the ID is missing, when the
        /// product is not a draft, or when DraftDeleting throws; only DraftDeleting's return value
        /// can make it true.
        /// </summary>
        private InShopModuleActionProcessorResult doDraftDeleting(InShopModuleParametersTable parameters)
        {
            _Logger = new FileLog(Path.Combine(_appPath, "Logs", "AutoGrouping.log"), (long)5000, (LoggingPriority)20, (long)5000000, null);
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
            result.Result = false;

            LogMessage("-----------------------------------------");
            LogMessage("     ACTION DoDraftDeleting started"); LogMessage("-----------------------------------------");
            try
            {
                AllGroupingOptions options = initOptions();

                if (options.Enabled)
                {
                    try
                    {
                        int idDraftProduct = (int)parameters.GetValue("IDDraftProduct", typeof(int), (int)0);
                        // Passed straight to DraftDeleting as its force flag; defaults to false.
                        bool forceThisProduct = (bool)parameters.GetValue("Force", typeof(bool), (bool)false);
                        if (idDraftProduct == 0)
                        {
                            result.Result = false;
                            result.Error = "Parameter IDDraftProduct missing";
                            LogMessage(result.Error);
                            return result;
                        }

                        Product draftProduct = _infrastructure.BusinessCore.GetProduct(idDraftProduct, false);
                        if (!draftProduct.ISObject.IsDraft)
                        {
                            result.Result = false;
                            result.Error = "Given product by IDDraftProduct is not draft!";
                            LogMessage(result.Error);
                            return result;
                        }

                        AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);

                        bool res = groupingObject.DraftDeleting(idDraftProduct, forceThisProduct);
                        result.Result = res;

                    }
                    catch (Exception ex)
                    {
                        LogException("DoDraftDeleting", ex);
                    }
                }
            }
            finally
            {
            }

            return result;
        }

        /// <summary>
        /// Without OnlyWithModifications it answers whether the given draft belongs to a draft
        /// grouping. With it, the answer is true only if someone else in the grouping carries user
        /// modifications: the main draft when the given product is not the main, or any other
        /// banded draft. The given product's own modifications are ignored. A missing or
        /// non-Product "DraftProduct" returns the result as constructed.
        /// </summary>
        private InShopModuleActionProcessorResult checkIsDraftMemberOfGrouping(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();

            bool onlyWithModifications = (bool)parameters.GetValue("OnlyWithModifications", typeof(bool), false);

            if (parameters.ContainsKey("DraftProduct"))
            {
                Product product = parameters["DraftProduct"] as Product;
                if (product != null)
                {
                    AllGroupingOptions options = initOptions();

                    AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
                    PreparedDraftGrouping grouping = groupingObject.GetExistingDraftGrouping(product.IDProduct);

                    if (grouping == null)
                    {
                        result.Result = false;
                        return result;
                    }

                    if (!onlyWithModifications)
                        result.Result = grouping != null;
                    else
                    {
                        // draft's May be only bandable or main products (but main product may be modified and draft may not, because user may modified it in ES software )
                        if (product.IDProduct != grouping.IDDraftMainProduct && grouping.HasUserModifiedMain(_infrastructure.BusinessCore))
                        {
                            result.Result = true;
                        }
                        else
                        {
                            // Stops at the first other banded draft with user modifications; the
                            // given product is skipped.
                            foreach (int idDraft in grouping.DraftBandedIDs)
                            {
                                if (idDraft != product.IDProduct)
                                {
                                    Product bandedProduct = _infrastructure.BusinessCore.GetProduct(idDraft, false);
                                    if (bandedProduct.ISObject.HasUserModifications)
                                    {
                                        result.Result = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True when the product ID is positive and GetExistingGrouping finds a grouping containing
        /// it; an ID of 0 or less returns the result as constructed.
        /// </summary>
        private InShopModuleActionProcessorResult checkIsMemberOfGrouping(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();

            int idProduct = (int)parameters.GetValue("IDProduct", typeof(int), (int)0);
            if (idProduct > 0)
            {
                AllGroupingOptions options = initOptions();

                AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
                PreparedDraftGrouping grouping = groupingObject.GetExistingGrouping(idProduct);

                result.Result = grouping != null;
            }
            return result;
        }

        /// <summary>
        /// Must run before processDraftGrouping, because it records the draft groupings as they
        /// were before the run, and RemoveUnusedDrafts compares the state after the run against
        /// that record. The draft product and its ID are attached for that later step.
        /// </summary>
        private PreparedDraftGroupings prepareDraftGroupings(AllGroupingOptions options, Product draftProduct)
        {
            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            PreparedDraftGroupings result = groupingObject.PrepareDraftGroupings(options, draftProduct.IDProduct);
            result.IDDraftProduct = draftProduct.IDProduct;
            result.GivenDraftProduct = draftProduct;
            return result;
        }

        /// <summary>
        /// Reloads the grouping that now contains the draft and compares it with the one recorded
        /// before the run. If the draft left its previous grouping, or that grouping vanished, the
        /// previous grouping is removed when neither its members nor its main draft were modified
        /// by a user. If the grouping is the same, unmodified drafts that are no longer members are
        /// cancelled. Finally, a current grouping nobody has modified is removed altogether.
        /// </summary>
        private void RemoveUnusedDrafts(PreparedDraftGroupings preparedGroupings)
        {
            AutoGrouping autoGrouping = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);

            PreparedDraftGrouping curDraftGrouping = autoGrouping.GetExistingDraftGrouping(preparedGroupings.IDDraftProduct);
            PreparedDraftGrouping prevDraftGrouping = preparedGroupings.PrevExistingDraftGrouping;

            // Covers two cases: no current grouping at all, or a current grouping with a different
            // ID from the previous one.
            if (curDraftGrouping == null || (prevDraftGrouping != null && curDraftGrouping.IDGrouping != prevDraftGrouping.IDGrouping))
            {
                if (prevDraftGrouping != null && !prevDraftGrouping.HasUserModifiedMembers(_infrastructure.BusinessCore) && !prevDraftGrouping.HasUserModifiedMain(_infrastructure.BusinessCore))
                {
                    // drafts from previous grouping not have been used anymore and have not been changed by user
                    LogMessage("Previous grouping for IDDraftProduct={0} is not necessary anymore, destroying it now.", preparedGroupings.IDDraftProduct);
                    // The triggering draft is passed as the one to omit, and the current
                    // grouping's members are preserved, so only drafts belonging solely to the old
                    // grouping are cancelled.
                    int cancelled = CancelAllDraftsInGroup(prevDraftGrouping, preparedGroupings.IDDraftProduct, curDraftGrouping);
                    LogMessage("  It was cancelled {0} drafts from prev grouping", cancelled);
                    autoGrouping.RemoveProductGrouping(prevDraftGrouping.IDGrouping, "RemoveUnusedDrafts");
                }
            }
            else if (curDraftGrouping != null && prevDraftGrouping != null && curDraftGrouping.IDGrouping == prevDraftGrouping.IDGrouping)
            {
                // there new grouping for draft product but with same grouping ID (grouping not moved to another product)
                // so cancel all drafts which dont belong to current grouping anymore
                LogMessage("Current grouping for IDDraftProduct={0} is the same as previous grouping, cancelling unmodified prev draft members which are not members anymore.", preparedGroupings.IDDraftProduct);
                int cancelled = CancelUnchangedDraftsInGroup(prevDraftGrouping, preparedGroupings.IDDraftProduct, curDraftGrouping);
                LogMessage("  It was cancelled {0} unmodified drafts from prev grouping which are not members anymore", cancelled);
            }

            // one more case...maybe grouping now does not exists and its drafts are created with no sense
            if (curDraftGrouping != null)
            {
                if (!preparedGroupings.GivenDraftProduct.ISObject.HasUserModifications && !curDraftGrouping.HasUserModifiedMembers(_infrastructure.BusinessCore) && !curDraftGrouping.HasUserModifiedMain(_infrastructure.BusinessCore))
                {
                    // drafts from current grouping not have been used and has not been changed by user
                    LogMessage("Current grouping for IDDraftProduct={0} has not modified members, so it is not necessary anymore, destroying it now.", preparedGroupings.IDDraftProduct);
                    // No draft is omitted and nothing is preserved, since the whole current
                    // grouping is being removed, including the drafts of its main product.
                    int cancelled = CancelAllDraftsInGroup(curDraftGrouping, 0, null);
                    LogMessage("  It was cancelled {0} drafts from current grouping", cancelled);
                    autoGrouping.RemoveProductGrouping(curDraftGrouping.IDGrouping, "RemoveUnusedDrafts");
                }
            }
        }

        /// <summary>
        /// Cancels every eligible draft regardless of user modifications.
        /// </summary>
        private int CancelAllDraftsInGroup(PreparedDraftGrouping groupingForDelete, int omitDraftID, PreparedDraftGrouping groupingForPreserve)
        {
            int cancelCount = CancelDraftsInGroup(groupingForDelete, omitDraftID, groupingForPreserve, false);
            return cancelCount;
        }

        /// <summary>
        /// Like CancelAllDraftsInGroup, but keeps drafts that carry user modifications.
        /// </summary>
        private int CancelUnchangedDraftsInGroup(PreparedDraftGrouping groupingForDelete, int omitDraftID, PreparedDraftGrouping groupingForPreserve)
        {
            return CancelDraftsInGroup(groupingForDelete, omitDraftID, groupingForPreserve, true);
        }

        /// <summary>
        /// Cancels drafts of groupingForDelete by calling CancelDraftObject on each draft's
        /// original product, and counts how many were cancelled. The omitted draft and every member
        /// or main draft of groupingForPreserve are kept. Example: banded 11, 12, 13 with 11
        /// omitted and 12 preserved leaves only 13; with onlyUnmodified, 13 is cancelled only if it
        /// has no user modifications.
        /// </summary>
        private int CancelDraftsInGroup(PreparedDraftGrouping groupingForDelete, int omitDraftID, PreparedDraftGrouping groupingForPreserve, bool onlyUnmodified)
        {
            int cancelCount = 0;
            // Used as a set; the ContainsKey checks below keep duplicate IDs from making Add
            // throw.
            Dictionary<int, bool> idDraftsToPreserve = null;
            if(groupingForPreserve != null)
            {
                idDraftsToPreserve = new Dictionary<int, bool>();
                foreach (int id in groupingForPreserve.DraftBandedIDs)
                {
                    if (!idDraftsToPreserve.ContainsKey(id))
                        idDraftsToPreserve.Add(id, true);
                }
                if(groupingForPreserve.IDDraftMainProduct > 0)
                {
                    if (!idDraftsToPreserve.ContainsKey(groupingForPreserve.IDDraftMainProduct))
                        idDraftsToPreserve.Add(groupingForPreserve.IDDraftMainProduct, true);
                }
            }
            foreach(int idDraft in groupingForDelete.DraftBandedIDs)
            {
                if (idDraft == omitDraftID)
                    continue;

                bool remove = true;
                if (idDraftsToPreserve != null && idDraftsToPreserve.ContainsKey(idDraft))
                    remove = false;

                if(remove)
                {
                    Product bandedProduct = _infrastructure.BusinessCore.GetProduct(idDraft, false);
                    if (onlyUnmodified)
                    {
                        remove = !bandedProduct.ISObject.HasUserModifications;
                    }
                    if (remove)
                    {
                        // A banded draft whose original product cannot be found is neither
                        // cancelled nor counted.
                        Product originalProduct = bandedProduct.GetOriginalObject() as Product;
                        if (originalProduct != null)
                        {
                            originalProduct.CancelDraftObject();
                            cancelCount++;
                        }
                    }
                }
            }
            // The main draft is handled only when both the draft and the original main IDs are
            // positive, and it is cancelled through the original main product looked up by ID.
            if(groupingForDelete.IDDraftMainProduct > 0 && groupingForDelete.IDOriginalMainProduct > 0)
            {
                // The omitted draft may be the main; then the banded count is returned without
                // touching it.
                if (groupingForDelete.IDDraftMainProduct == omitDraftID)
                    return cancelCount;

                bool remove = true;
                if (idDraftsToPreserve != null && idDraftsToPreserve.ContainsKey(groupingForDelete.IDDraftMainProduct))
                    remove = false;
                if (onlyUnmodified)
                {
                    Product bandedProduct = _infrastructure.BusinessCore.GetProduct(groupingForDelete.IDDraftMainProduct, false);
                    if (bandedProduct.ISObject.HasUserModifications)
                        remove = false;
                }

                if (remove)
                {
                    Product originalProduct = _infrastructure.BusinessCore.GetProduct(groupingForDelete.IDOriginalMainProduct, false);
                    originalProduct.CancelDraftObject();
                    cancelCount++;
                }
            }

            return cancelCount;
        }
        #endregion


        /// <summary>
        /// Looks up a product by the "code" parameter and returns the outcome of
        /// AutoGrouping.CheckProduct, copying every entry of its hashtable into ResultData. An
        /// empty code gives the error "CatalogueNumber missing"; a code with no product gives a
        /// "not found" error naming the code.
        /// </summary>
        private InShopModuleActionProcessorResult checkProduct(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();

            string code = (string)parameters.GetValue("code", typeof(string), string.Empty);
            Product product = null;
            if (!string.IsNullOrEmpty(code))
                product = _infrastructure.BusinessCore.GetProduct(code);

            if (product != null)
            {
                AllGroupingOptions options = initOptions();
                AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
                CheckProductResult nativeResult = groupingObject.CheckProduct(options, product);

                result.Result = nativeResult.Succeeded;
                result.Error = nativeResult.Error;

                Hashtable nativeHashtable = nativeResult.ToHashtable();
                foreach (object key in nativeHashtable.Keys)
                    result.ResultData.Add(key, nativeHashtable[key]);

                return result;
            }
            else
            {
                result.Result = false;
                if (string.IsNullOrEmpty(code))
                    result.Error = "CatalogueNumber missing";
                else
                    result.Error = string.Format("Product '{0}' not found", code);
                return result;
            }
        }

        private Dictionary<string, string> getUserTexts()
        {
            return null;
        }

        /// <summary>
        /// Keeps a reference to the infrastructure cache and gives the business core a new disabled
        /// cache for the run. It assigns the AUTOGROUPING nest, runs DoGroupings, and always saves
        /// the run statistics. The start time is saved only on success, so a failed run leaves the
        /// previous date for the next import to measure from. When any grouping changed, it clears
        /// the kept cache and rebuilds product segmentation.
        /// </summary>
        private AutoGroupingResult processGrouping(AllGroupingOptions options, bool changes, DateTime fromDate)
        {
            CacheManager cache = _infrastructure.CacheManager;
            _infrastructure.BusinessCore.Cache = new CacheManager("CacheEmpty", "CacheEmpty");
            _infrastructure.BusinessCore.Cache.Enabled = false;

            setNestForAutogrouping();

            DateTime datStarted = DateTime.Now;
            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            AutoGroupingResult agResult = groupingObject.DoGroupings(options, changes, fromDate);
            // The date saved is the start time, not the end time, so changes made to the catalogue
            // while grouping runs are still newer than the next run's fromDate.
            saveGroupingResult(datStarted, agResult, fromDate, changes, false);

            if (agResult.Result)
            {
                saveGroupingDate(datStarted, false);
            }

            if (agResult.AffectedCounts.GroupingsCount > 0)
            {
                cache.ClearCache();
                _infrastructure.BusinessCore.RebuildProductSegmentation();
            }

            return agResult;
        }

        /// <summary>
        /// Same sequence as processGrouping, with awaited database writes and abort support. When
        /// groupings changed, it queues CLEARCACHE and PRICEPRECALCULATION async actions instead of
        /// clearing the cache and rebuilding segmentation inline.
        /// </summary>
        private async Task<AutoGroupingResult> processGroupingAsync(AllGroupingOptions options, bool changes, DateTime fromDate, IAbortableAction abortableAction)
        {
            CacheManager cacheManager = _infrastructure.CacheManager;
            _infrastructure.BusinessCore.Cache = new CacheManager("CacheEmpty", "CacheEmpty");
            _infrastructure.BusinessCore.Cache.Enabled = false;

            setNestForAutogrouping();

            DateTime datStarted = DateTime.Now;
            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            AutoGroupingResult agResult = await groupingObject.DoGroupingsAsync(options, changes, fromDate, abortableAction);
            await saveGroupingResultAsync(datStarted, agResult, fromDate, changes, false);

            if (agResult.Result)
            {
                await saveGroupingDateAsync(datStarted, false);
            }

            if (agResult.AffectedCounts.GroupingsCount > 0)
            {
                ShopManager.ShopManager.RunAsyncAction(ShopManager.ShopManager.AsyncActionTypeEnum.CLEARCACHE, 1, null, "AUTOGROUPING");

                _Logger?.Write("invoking async action PricePrecalculation");
                ShopManager.ShopManager.RunAsyncAction(ShopManager.ShopManager.AsyncActionTypeEnum.PRICEPRECALCULATION, 5, null, "AUTOGROUPING");                
            }


            return agResult;
        }

        /// <summary>
        /// Makes the nest named AUTOGROUPING the user nest of the business core's current session
        /// for the grouping and refresh runs that call it.
        /// </summary>
        private void setNestForAutogrouping()
        {
            // When the nest does not exist it is created and read back before being assigned to
            // the session below.
            Nest newNest = _infrastructure.BusinessCore.GetNest("AUTOGROUPING");
            if (newNest == null)
            {
                _infrastructure.BusinessCore.CreateNest("AUTOGROUPING");
                newNest = _infrastructure.BusinessCore.GetNest("AUTOGROUPING");
            }
            _infrastructure.BusinessCore.UserSession.UserNest = newNest;
        }

        /// <summary>
        /// Draft counterpart of processGrouping: the same cache swap, but no nest change and no
        /// cache clearing or segmentation rebuild afterwards. Statistics and the start date are
        /// stored under _Draft keys, so full-grouping bookkeeping is left alone.
        /// </summary>
        private AutoGroupingResult processDraftGrouping(AllGroupingOptions options, bool changes, DateTime fromDate)
        {

            CacheManager cache = _infrastructure.CacheManager;
            _infrastructure.BusinessCore.Cache = new CacheManager("CacheEmpty", "CacheEmpty");
            _infrastructure.BusinessCore.Cache.Enabled = false;

            DateTime datStarted = DateTime.Now;

            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            AutoGroupingResult agResult = groupingObject.DoDraftGroupings(options, changes, fromDate);
            saveGroupingResult(datStarted, agResult, fromDate, changes, true);

            if (agResult.Result)
            {
                saveGroupingDate(datStarted, true);
            }


            return agResult;
        }

        /// <summary>
        /// Recalculates store states on existing groupings only. It saves no statistics and no
        /// grouping date, so the next import still measures from the last real grouping.
        /// </summary>
        private AutoGroupingResult refreshGroupingStates(AllGroupingOptions options)
        {
            DateTime datStarted = DateTime.Now;

            setNestForAutogrouping();

            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            AutoGroupingResult agResult = groupingObject.RefreshStoreStates(options);

            return agResult;
        }

        /// <summary>
        /// Awaited counterpart of refreshGroupingStates that passes abortableAction to
        /// AutoGrouping.
        /// </summary>
        private async Task<AutoGroupingResult> refreshGroupingStatesAsync(AllGroupingOptions options, IAbortableAction abortableAction)
        {
            DateTime datStarted = DateTime.Now;

            setNestForAutogrouping();

            AutoGrouping groupingObject = new AutoGrouping(_infrastructure.BusinessCore, _appPath, _Logger);
            AutoGroupingResult agResult = await groupingObject.RefreshStoreStatesAsync(options, abortableAction);

            return agResult;
        }

        /// <summary>
        /// Upserts the key through the stored procedure SVR_Insert_Garbage with the sortable "s"
        /// format, yyyy-MM-ddTHH:mm:ss. Fractions of a second are dropped, so the stored value can
        /// be up to a second earlier than the real start, which getLastGroupingDate then reads
        /// back.
        /// </summary>
        private void saveGroupingDate(DateTime groupingDate, bool draft)
        {
            string suffix = string.Empty;
            if (draft)
                suffix = "_Draft";

            string cmd = "SVR_Insert_Garbage";
            SqlParameter paramKey = new SqlParameter("strKey", "AUTOGROUPINGDATE" + suffix);
            SqlParameter paramValue = new SqlParameter("strValue", groupingDate.ToString("s"));

            _infrastructure.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, cmd, paramKey, paramValue);
        }

        /// <summary>
        /// Same key and format as saveGroupingDate, written through the asynchronous database call.
        /// </summary>
        private async Task saveGroupingDateAsync(DateTime groupingDate, bool draft)
        {
            string suffix = string.Empty;
            if (draft)
                suffix = "_Draft";

            string cmd = "SVR_Insert_Garbage";
            SqlParameter paramKey = new SqlParameter("strKey", "AUTOGROUPINGDATE" + suffix);
            SqlParameter paramValue = new SqlParameter("strValue", groupingDate.ToString("s"));

            await _infrastructure.DBEngine.ExecuteNonQueryAsync(CommandType.StoredProcedure, cmd, paramKey, paramValue);
        }

        /// <summary>
        /// Stores one SVR_Garbage row per statistic under the LASTAUTOGROUPING- prefix.
        /// DateExecuted has no suffix, so full and draft runs overwrite the same key, while all
        /// other items get _Draft for draft runs. Duration is measured after the earlier items were
        /// written, so it covers the grouping and part of this saving.
        /// </summary>
        private void saveGroupingResult(DateTime runTime, AutoGroupingResult result, DateTime fromDate, bool changes, bool draft)
        {
            saveResultItem("DateExecuted", runTime);
            string mode = "ALL";
            if (changes)
                mode = "CHANGES";
            string suffix = string.Empty;
            if (draft)
                suffix = "_Draft";
            saveResultItem("Mode" + suffix, mode);
            saveResultItem("FromDate" + suffix, fromDate);
            saveResultItem("Result" + suffix, result.Result);
            saveResultItem("Reason" + suffix, result.Reason);
            saveResultItem("LastAction" + suffix, result.LastAction);
            saveResultItem("AffectedGroupings" + suffix, result.AffectedCounts.GroupingsCount);
            saveResultItem("AffectedItems" + suffix, result.AffectedCounts.CoupledProductCount);
            saveResultItem("TotalGroupings" + suffix, result.TotalCounts.GroupingsCount);
            saveResultItem("TotalItems" + suffix, result.TotalCounts.CoupledProductCount);
            TimeSpan duration = DateTime.Now - runTime;
            saveResultItem("Duration" + suffix, duration);
        }


        /// <summary>
        /// Mirrors saveGroupingResult but awaits each item; DateExecuted still goes through the
        /// synchronous saveResultItem.
        /// </summary>
        private async Task saveGroupingResultAsync(
            DateTime runTime, AutoGroupingResult result, 
            DateTime fromDate, bool changes, bool draft)
        {
            saveResultItem("DateExecuted", runTime);
            string mode = "ALL";
            if (changes)
                mode = "CHANGES";
            string suffix = string.Empty;
            if (draft)
                suffix = "_Draft";
            await saveResultItemAsync("Mode" + suffix, mode);
            await saveResultItemAsync("FromDate" + suffix, fromDate);
            await saveResultItemAsync("Result" + suffix, result.Result);
            await saveResultItemAsync("Reason" + suffix, result.Reason);
            await saveResultItemAsync("LastAction" + suffix, result.LastAction);
            await saveResultItemAsync("AffectedGroupings" + suffix, result.AffectedCounts.GroupingsCount);
            await saveResultItemAsync("AffectedItems" + suffix, result.AffectedCounts.CoupledProductCount);
            await saveResultItemAsync("TotalGroupings" + suffix, result.TotalCounts.GroupingsCount);
            await saveResultItemAsync("TotalItems" + suffix, result.TotalCounts.CoupledProductCount);
            TimeSpan duration = DateTime.Now - runTime;
            await saveResultItemAsync("Duration" + suffix, duration);
        }

        /// <summary>
        /// Turns the value into text before storing: DateTime with "s", TimeSpan with "g" (e.g.
        /// 0:03:15.5 for three minutes and 15.5 seconds), anything else with ToString, and null as
        /// an empty string.
        /// </summary>
        private void saveResultItem(string name, object value)
        {
            string sval = string.Empty;
            if (value != null)
            {
                if (value is DateTime)
                    sval = ((DateTime)value).ToString("s");
                else if (value is TimeSpan)
                    sval = ((TimeSpan)value).ToString("g");
                else
                    sval = value.ToString();
            }
            string cmd = "SVR_Insert_Garbage";
            SqlParameter paramKey = new SqlParameter("strKey", "LASTAUTOGROUPING-" + name);
            SqlParameter paramValue = new SqlParameter("strValue", sval);

            _infrastructure.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, cmd, paramKey, paramValue);
        }

        /// <summary>
        /// The overload is chosen from the argument's compile-time type, and writeSVRGarbageAsync
        /// takes care of formatting, so these values are not formatted the way saveResultItem
        /// formats them.
        /// </summary>
        private async Task saveResultItemAsync(string name, string value)
        {
            string key = "LASTAUTOGROUPING-" + name;
            await _infrastructure.BusinessCore.writeSVRGarbageAsync(key, value);
        }

        private async Task saveResultItemAsync(string name, DateTime value)
        {
            string key = "LASTAUTOGROUPING-" + name;
            await _infrastructure.BusinessCore.writeSVRGarbageAsync(key, value);
        }

        private async Task saveResultItemAsync(string name, TimeSpan value)
        {
            string key = "LASTAUTOGROUPING-" + name;
            await _infrastructure.BusinessCore.writeSVRGarbageAsync(key, value);
        }

        private async Task saveResultItemAsync(string name, int value)
        {
            string key = "LASTAUTOGROUPING-" + name;
            await _infrastructure.BusinessCore.writeSVRGarbageAsync(key, value);
        }

        private async Task saveResultItemAsync(string name, bool value)
        {
            string key = "LASTAUTOGROUPING-" + name;
            await _infrastructure.BusinessCore.writeSVRGarbageAsync(key, value);
        }

        private void doClearCache()
        {
            _infrastructure.CacheManager.ClearCache();
        }

        /// <summary>
        /// Logs the full exception text and flushes at once; failures while logging are caught, so
        /// the error path itself cannot throw from here.
        /// </summary>
        private void LogException(string FunctionName, Exception E)
        {
            try
            {
                _Logger.Write("ERROR! Při " + FunctionName + " nastala vyjimka: " + StaticFunctions.ExceptionsToString(E, false, true, false));
                _Logger.Flush();
            }
            catch { }
        }

        /// <summary>
        /// string.Format runs outside the inner try, so a format string that does not match its
        /// values still throws FormatException; only write failures are swallowed.
        /// </summary>
        private void LogMessage(string message, params object[] values)
        {
            string mes = string.Format(message, values);
            LogMessage(mes);
        }
        
        private void LogMessage(string message)
        {
            try
            {
                _Logger.Write(message);
            }
            catch { }
        }

        private void DebugMessage(string message, params object[] values)
        {
            string mes = string.Format(message, values);
            DebugMessage(mes);
        }
        /// <summary>
        /// With debug on, the message is written like a normal log line; with debug off, it is
        /// written with an explicit lower priority so the logger's threshold decides whether it
        /// appears.
        /// </summary>
        private void DebugMessage(string message)
        {
            if (_debugEnabled)
                LogMessage(message);
            else
            {
                try
                {
                    _Logger.Write(message, (LoggingPriority)10);
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes an SQL command text labelled with a phase name, with the command indented on its
        /// own line.
        /// </summary>
        private void logQuery(string command, string phase)
        {
            LogMessage(">> COMMAND (" + phase + ") <<: \n\t" + command + "\n");
        }
    }
}
