/*
 * Runs automatic product grouping over the shop database and merges the outcome into the permanent
 * ProductGrouping and ProductGroupingMember tables. The public entry points check the options, set
 * DraftMode on the shared options object, and call the inner routine once or twice, all writing
 * into one result object. The inner routine creates temp tables and hands each active rule, in
 * list order, to a per-rule step, stopping at the first failure. It then runs cleanups,
 * availability and catalogue updates and the permanent-table merge, and drops the temp tables.
 * CheckProduct is a separate diagnostic path that queries one product directly for each rule and
 * uses no temp tables.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Database;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    partial class AutoGrouping
    {
        /// <summary>
        /// Business core that supplies DBEngineMod for all SQL, language lookups, the segmentation
        /// rebuild and the friendly URL manager.
        /// </summary>
        BusinessCore _core;

        /// <summary>
        /// Log target for LogMessage and DebugMessage output. The public entry points lower its
        /// MinPriority to Low when debugging is on, so low-priority messages are written too.
        /// </summary>
        FileLog _Logger;

        /// <summary>
        /// Used only when the constructor has to create its own file log.
        /// </summary>
        private const LoggingPriority DEFAULT_LOGGING_PRIORITY = LoggingPriority.Normal;

        /// <summary>
        /// When true, the CheckProduct helpers pass each finished SQL string to logQuery before
        /// running it.
        /// </summary>
        bool _logEachQuery = true;
        /// <summary>
        /// When true, the whole post-rule cleanup block in the inner routines is skipped.
        /// Availability, inlevel, catalogue and permanent-table updates still run.
        /// </summary>
        bool _testMode = false;
        /// <summary>
        /// Physical application root; the constructor builds the fallback log path under its Logs
        /// folder.
        /// </summary>
        string _appPath;
        string _lastPhase = string.Empty;
        double _defaultDeliveryTime = double.MinValue; // zero netestujeme, ale testujeme na min value
        bool _friendlyGenerateNeeded = false;
        /// <summary>
        /// Stamped once per full DoGroupings or DoGroupingsAsync call, before the first pass, so
        /// both passes share one start time.
        /// </summary>
        DateTime _dateGroupingStarted;

        /// <summary>
        /// A GUID with its four hyphens removed, so 32 hex characters. It is fixed for the life of
        /// the instance.
        /// </summary>
        string _guid = Guid.NewGuid().ToString().Replace("-", "");

        /// <summary>
        /// Base name of the working grouping table. The merge queries use the
        /// TempProductGroupingTable member, whose rows carry the grouping id, rule id, main
        /// product, current and previous value, and bitIsDeleted.
        /// </summary>
        string _TempProductGroupingTable = "AGtmpProductGrouping";

        string _tmpTableSuffix = null;
        /// <summary>
        /// Base name of the working member table. Its rows pair a grouping id with a product id and
        /// carry their own bitIsDeleted flag.
        /// </summary>
        string _TempProductGroupingMemberTable = "AGtmpProductGroupingMember";

        string[] proceduresForUpdateCataloguePrefilledTables = new string[]
        {
            "sp_UpdateProductCountInLevel",
            "sp_UpdatePropertyUsedInLevel",
            "sp_UpdatePropertyTextValueUsedInLevel",
            "sp_UpdateManufacturerUsedInLevel",
            "sp_UpdateActionProduct",
            "sp_UpdateTipProduct",
            "sp_UpdateSaleProduct",
            "sp_UpdateNewBieProduct",
            "sp_UpdateAddedOnProduct",
            "sp_UpdateProductCountInLevelEx"
        };

        /// <summary>
        /// Set by each public entry point before any work starts. The inner routines, the merge
        /// command builder and the finish log read DraftMode from here, so the draft flag baked
        /// into SQL is whatever mode was set last on this object.
        /// </summary>
        AllGroupingOptions _options;
        LayoutModule.LayoutModule _layoutModule;

        /// <summary>
        /// Stores the core, app path and logger. The instance keeps state between calls in its
        /// fields, so one instance serves one run at a time.
        /// </summary>
        public AutoGrouping(BusinessCore core, string physicalAppPath, FileLog logger)
        {
            _core = core;
            _appPath = physicalAppPath;
            _Logger = logger;
            // A null logger is replaced by a file log at <appPath>/Logs/AutoGrouping.Log with the
            // default Normal priority.
            if (_Logger == null)
                _Logger = new FileLog(Path.Combine(physicalAppPath, "Logs", "AutoGrouping.Log"), 5000, DEFAULT_LOGGING_PRIORITY);


            _defaultDeliveryTime = double.MinValue;
        }

        /// <summary>
        /// Runs every active rule in two passes: published products first, then drafts, but only if
        /// the first pass succeeded and draft products exist. Returns "norules" when no rules are configured and "disabled" when
        /// options.Enabled is false; in both cases nothing touches the database.
        /// </summary>
        public AutoGroupingResult DoGroupings(AllGroupingOptions options, bool changes, DateTime fromDate)
        {
            // Rejected before any field is touched, so _options keeps its earlier value on this
            // error.
            if (options == null)
                throw new ArgumentNullException("options");
            _options = options;
            // A false DebugEnabled does not clear a debug flag that is already set on this
            // instance.
            if (_options.DebugEnabled)
            {
                _debugEnabled = true;
            }

            if (_debugEnabled)
                _Logger.MinPriority = LoggingPriority.Low;

            // One result for the whole call. Both passes append into it, so its counts add up
            // across the published and draft passes.
            AutoGroupingResult _result = new AutoGroupingResult();
            if (options.Enabled)
            {
                // A null list and an empty list are treated the same way.
                if ((options.GroupingRules == null) || (options.GroupingRules.Count == 0))
                {
                    _result.Result = false;
                    _result.Reason = "norules";
                }
                else
                {
                    _dateGroupingStarted = DateTime.Now;

                    // This mutates the caller's options object. After a run that reaches the draft
                    // pass, DraftMode stays ONLYDRAFTS and CreateMissingDraftsEnabled stays true
                    // on it.
                    options.DraftMode = EnumDraftMode.WITHOUTDRAFTS; 
                    DoGroupingsInner(options, changes, fromDate, _result);

                    // Because of the short-circuit &&, the database is asked about draft products
                    // only when the published pass left Result true.
                    if (_result.Result && ExistDraftProducts())
                    {
                        options.DraftMode = EnumDraftMode.ONLYDRAFTS;
                        options.CreateMissingDraftsEnabled = true;
                        DoGroupingsInner(options, changes, fromDate, _result);
                    }

                    // The rebuild needs at least one grouping and at least one of seven change
                    // counters above zero. The check reads counts only, not Result. For example,
                    // GroupingsCount 12 with every counter 0 skips the rebuild, while the same
                    // with NewMainProducts 1 runs it.
                    if ((_result.AffectedCounts.GroupingsCount > 0) && (
                        (_result.AffectedCounts.NewMainProducts > 0) || (_result.AffectedCounts.NewCoupledProducts > 0) || (_result.AffectedCounts.ResetedMissplacedAGHidden > 0) || (_result.AffectedCounts.NewPropertiesCount > 0) || (_result.AffectedCounts.DeletedProductGroupingMembers > 0) || (_result.AffectedCounts.CreatedMainProducts > 0) 
                        || (_result.AffectedCounts.DeletedCoupledProducts > 0)
                        ))
                    {
                        // pouze pokud doslo ke zmenam, je mozne proces rozeslat
                        DebugMessage("calling RebuildProductSegmentation");
                        _core.RebuildProductSegmentation();
                        DebugMessage("RebuildProductSegmentation finished");
                    }
                }
            }
            else {
                _result.Result = false;
                _result.Reason = "disabled";
                DebugMessage("Grouping disabled by options");
            }

            return _result;
        }

        /// <summary>
        /// Async twin of DoGroupings with the same checks, mutations and pass order. It also marks
        /// phases on abortableAction before each pass and before the rebuild. When rules exist and
        /// grouping is enabled, abortableAction is dereferenced without a null check, so it must be
        /// supplied.
        /// </summary>
        public async System.Threading.Tasks.Task<AutoGroupingResult> DoGroupingsAsync(AllGroupingOptions options, bool changes, DateTime fromDate, IAbortableAction abortableAction)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            _options = options;
            if (_options.DebugEnabled)
            {
                _debugEnabled = true;
            }

            if (_debugEnabled)
                _Logger.MinPriority = LoggingPriority.Low;

            AutoGroupingResult _result = new AutoGroupingResult();
            if (options.Enabled)
            {
                if ((options.GroupingRules == null) || (options.GroupingRules.Count == 0))
                {
                    _result.Result = false;
                    _result.Reason = "norules";
                }
                else
                {
                    _dateGroupingStarted = DateTime.Now;

                    options.DraftMode = EnumDraftMode.WITHOUTDRAFTS;
                    abortableAction.StartPhase("DoGroupings WITHOUTDRAFTS");
                    await DoGroupingsInnerAsync(options, changes, fromDate, _result, abortableAction);

                    // Same short-circuit as the sync version: draft products are looked up only
                    // after a successful first pass.
                    if (_result.Result && await ExistDraftProductsAsync())
                    {
                        options.DraftMode = EnumDraftMode.ONLYDRAFTS;
                        options.CreateMissingDraftsEnabled = true;
                        abortableAction.StartPhase("DoGroupings ONLYDRAFTS");
                        await DoGroupingsInnerAsync(options, changes, fromDate, _result, abortableAction);
                    }

                    // Same seven-counter rule as in DoGroupings. The counts include both passes
                    // because they share _result.
                    if ((_result.AffectedCounts.GroupingsCount > 0) && (
                        (_result.AffectedCounts.NewMainProducts > 0) || (_result.AffectedCounts.NewCoupledProducts > 0) || (_result.AffectedCounts.ResetedMissplacedAGHidden > 0) || (_result.AffectedCounts.NewPropertiesCount > 0) || (_result.AffectedCounts.DeletedProductGroupingMembers > 0) || (_result.AffectedCounts.CreatedMainProducts > 0)
                        || (_result.AffectedCounts.DeletedCoupledProducts > 0)
                        ))
                    {
                        // pouze pokud doslo ke zmenam, je mozne proces rozeslat
                        abortableAction.StartPhase("RebuildproductSegmentation");
                        DebugMessage("calling RebuildProductSegmentation");
                        await _core.RebuildProductSegmentationAsync();
                        DebugMessage("RebuildProductSegmentation finished");
                    }
                }
            }
            else
            {
                _result.Result = false;
                _result.Reason = "disabled";
                DebugMessage("Grouping disabled by options");
            }

            return _result;
        }

        /// <summary>
        /// Provede AG pouze pro zboží ve stavu připravený, které typicky souvisí s příjmovou importí
        /// </summary>
        public AutoGroupingResult DoDraftGroupings(AllGroupingOptions options, bool changes, DateTime fromDate)
        {
            // Same validation and debug handling as the full run, but no start time is stamped
            // here.
            if (options == null)
                throw new ArgumentNullException("options");
            _options = options;
            if (_options.DebugEnabled)
            {
                _debugEnabled = true;
            }

            if (_debugEnabled)
                _Logger.MinPriority = LoggingPriority.Low;

            AutoGroupingResult _result = new AutoGroupingResult();
            if (options.Enabled)
            {
                if ((options.GroupingRules == null) || (options.GroupingRules.Count == 0))
                {
                    _result.Result = false;
                    _result.Reason = "norules";
                }
                else
                {
                    // Only the draft pass runs. CreateMissingDraftsEnabled keeps the caller's
                    // value, and no segmentation rebuild follows, unlike in the full run.
                    options.DraftMode = EnumDraftMode.ONLYDRAFTS;
                    DoGroupingsInner(options, changes, fromDate, _result);

                }
            }
            else
            {
                _result.Result = false;
                _result.Reason = "disabled";
                DebugMessage("Grouping disabled by options");
            }

            return _result;
        }

        /// <summary>
        /// Runs one pass for the mode held in options.DraftMode. The order is: temp tables, rules,
        /// cleanups, availability, inlevels, catalogue tables, permanent merge, counts, friendly
        /// names, then dropping the temp tables. Exceptions after the temp tables exist become a
        /// failed result, and the finally block always logs a summary.
        /// </summary>
        private void DoGroupingsInner(AllGroupingOptions options, bool changes, DateTime fromDate, AutoGroupingResult result)
        {
            // Result starts true for each pass. A failed rule result appended below, or a caught
            // exception, turns it false.
            result.Result = true;
            int processedRulesCount = 0;
            DateTime startTime = DateTime.Now;

            LogMessage("---------------------------------");
            LogMessage("    STARTING DoGroupingsInner... Changes: " + changes + ", fromDate: " + fromDate.ToString("s") + ", DraftMode: " + options.DraftMode.ToString());
            LogMessage("---------------------------------");

            try
            {

                // This call sits outside the inner try. An exception here is not turned into a
                // failed result: it passes through the finally logging and reaches the caller, and
                // dropTempTables is not reached.
                createTempTables();

                bool useTransaction = false;
                if (!_testMode && useTransaction)
                    _core.DBEngineMod.BeginTransaction();
                try
                {
                    // Counted once up front. The count goes to every rule step and also decides
                    // whether single-item groups are removed.
                    int activeRulesCount = options.GetActiveRulesCount();

                    // process all active rules
                    for (int idRule = 0; idRule < options.GroupingRules.Count; idRule++)
                    {
                        GroupingRule Rule = options.GroupingRules[idRule];
                        Rule.IDGroupingRule = idRule;
                        // Inactive rules keep their position number but are neither processed nor
                        // counted.
                        if (Rule.Active)
                        {
                            processedRulesCount++;
                            AutoGroupingResult ruleResult = doGroupingByRule(Rule, changes, fromDate, activeRulesCount, options.DraftMode);
                            result.AppendResult(ruleResult);
                            // Break leaves only the rule loop. The cleanup, availability,
                            // catalogue and merge steps below still run on whatever the earlier
                            // rules produced.
                            if (!result.Result)
                            {
                                break; // skoncime na prvni chybe
                            }
                        }
                    }
                    // Single-item group removal also needs more than one active rule; with one
                    // rule it is skipped even outside test mode.
                    if (!_testMode)
                    {
                        // test mode usporujt hodne casu - smazani single itemu v trace modu trva 7 minut...
                        if (activeRulesCount > 1)
                            removeSingleItemGroups();

                        // Property refinements are cleaned only when properties are bound. The
                        // first-value mark below needs both BindProperties and
                        // MarkItemWithFirstPropertyValue.
                        if (_options.BindProperties)
                            removeUnnecessaryProductPropertyRefinements(result);

                        if (_options.BindProperties && _options.MarkItemWithFirstPropertyValue)
                        {
                            updateProductIsFirstPropertyValueMark(result);
                        }
                        // Odstranit skupiny, ve kterych neni ani jeden clen s priznakem (bitToDelete=0).
                        // Takove skupiny vzniknou, kdyz nezustane zadny clen s povolenou odchylkou.
                        if (options.DraftMode != EnumDraftMode.WITHOUTDRAFTS)
                        {
                            // Runs for every mode except WITHOUTDRAFTS, so the published pass
                            // never removes draft groupings.
                            removeDraftGroupingsWithoutModifications();
                        }
                        // navrch pridajme vyhodnuceni sparovaneho zbozi a odmazani
                        // pripadnych kolidujicich
                        // odstraneni navazneho zbozi a nasledne vytvoreneho hlavniho zbozi- obe cinnosti jdou dohromady 
                        removeUnnecessaryCoupledProducts(_options.DraftMode, result);
                        removeUnnecessaryCreatedMainProducts(result);
                    }

                    // Runs in test mode too, and receives the draft mode from _options.
                    updateMainStoreStateAndAvailability(_options.DraftMode, result);

                    // Tested against counts appended from the rule results so far. If no new main
                    // products were counted, inlevels are not regenerated in this pass.
                    if (result.AffectedCounts.NewMainProducts > 0)
                    {
                        GenerateInlevels();
                    }

                    UpdateCataloguePrefilledTables();

                    // The last data-changing step, after every cleanup, so the permanent tables
                    // receive the working tables in their final state.
                    UpdatePermanentGroupingTables();

                    if (useTransaction && !_testMode)
                        _core.DBEngineMod.CommitTransaction();

                    // update counts
                    getAffectedCounts(result.AffectedCounts);
                    result.TotalCounts = getTotalCounts();

                    // Needs both a reason to run (the flag or debug mode) and an available
                    // friendly URL manager.
                    if ((_friendlyGenerateNeeded || _debugEnabled) && (_core.FriendlyUrlManager != null))
                    {
                        // generate missing friendly names
                        generateMissingFriendlyNames();
                    }
                    else
                                            DebugMessage("no need to generate friendly names");
                }
                catch (Exception ex)
                {
                    // Any exception from the rules or later steps ends up here. For example, a
                    // timeout during a merge gives "Exception: <message>, LastPhase: <phase>",
                    // where the phase is whatever _lastPhase held when it was thrown.
                    result.Result = false;
                    result.Reason = "Exception: " + ex.Message + ", LastPhase: " + _lastPhase;
                    LogException("DoGroupings", ex);
                    if (_core.DBEngineMod.IsTransactionActive && !_testMode && useTransaction)
                        _core.DBEngineMod.RollbackTransaction();
                }

                // Placed after the try/catch, so the temp tables are dropped after both success
                // and a caught exception.
                dropTempTables();

            }
            finally
            {
                TimeSpan duration = DateTime.Now - startTime;

                string resultReason = string.Empty;
                string resString = "SUCCESS";
                // LastAction is copied from _lastPhase only on failure, so a successful result
                // keeps its earlier value.
                if (!result.Result)
                {
                    resultReason = ", reason: " + result.Reason;
                    result.LastAction = _lastPhase;
                    resString = "FAILED";
                }

                // Counts rules that were started, including one that failed and stopped the loop.
                if (processedRulesCount == 0)
                    resultReason += " - NO ACTIVE RULES";
                else
                    resultReason += string.Format(" - {0} rules processed", processedRulesCount);

                string countsString = getCountsAsString(result);

                LogMessage("");
                // {0} is the duration in seconds with one or two decimals, so 12.345 s prints as
                // 12.35 and 12 s as 12.0. {1} is the draft mode read from _options.
                LogMessage("  DoGroupingsInner FINISHED for {1}. Result=" + resString + resultReason + ", Duration: {0:0.0#} s" + "\n" + countsString,
                    duration.TotalSeconds, _options.DraftMode.ToString());
                LogMessage("-------------------------------------------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// Async twin of DoGroupingsInner with the same step order and error handling. It also
        /// passes abortableAction to the rule and availability steps, writes timing markers around
        /// the inlevel and catalogue work, and recalculates price ordering before the permanent
        /// merge.
        /// </summary>
        private async System.Threading.Tasks.Task DoGroupingsInnerAsync(AllGroupingOptions options, bool changes, DateTime fromDate, AutoGroupingResult result, IAbortableAction abortableAction)
        {
            result.Result = true;
            int processedRulesCount = 0;
            DateTime startTime = DateTime.Now;

            LogMessage("---------------------------------");
            LogMessage("    STARTING DoGroupingsInnerAsync... Changes: " + changes + ", fromDate: " + fromDate.ToString("s") + ", DraftMode: " + options.DraftMode.ToString());
            LogMessage("---------------------------------");

            try
            {

                // As in the sync version, a failure here escapes the inner catch, skips dropping
                // the temp tables, and reaches the caller.
                await createTempTablesAsync();

                bool useTransaction = false;
                if (!_testMode && useTransaction)
                    _core.DBEngineMod.BeginTransaction();
                try
                {
                    int activeRulesCount = options.GetActiveRulesCount();

                    // process all active rules
                    for (int idRule = 0; idRule < options.GroupingRules.Count; idRule++)
                    {
                        GroupingRule Rule = options.GroupingRules[idRule];
                        Rule.IDGroupingRule = idRule;
                        if (Rule.Active)
                        {
                            processedRulesCount++;
                            // Each rule is awaited in turn, so rules never overlap and a failure
                            // stops the loop before the next rule starts.
                            AutoGroupingResult ruleResult = await doGroupingByRuleAsync(Rule, changes, fromDate, activeRulesCount, options.DraftMode, abortableAction);
                            result.AppendResult(ruleResult);
                            if (!result.Result)
                            {
                                break; // skoncime na prvni chybe
                            }
                        }
                    }
                    if (!_testMode)
                    {
                        // test mode usporujt hodne casu - smazani single itemu v trace modu trva 7 minut...
                        if (activeRulesCount > 1)
                            await removeSingleItemGroupsAsync();

                        if (_options.BindProperties)
                            await removeUnnecessaryProductPropertyRefinementsAsync(result);

                        if (_options.BindProperties && _options.MarkItemWithFirstPropertyValue)
                        {
                            await updateProductIsFirstPropertyValueMarkAsync(result);
                        }
                        // Odstranit skupiny, ve kterych neni ani jeden clen s priznakem (bitToDelete=0).
                        // Takove skupiny vzniknou, kdyz nezustane zadny clen s povolenou odchylkou.
                        if (options.DraftMode != EnumDraftMode.WITHOUTDRAFTS)
                        {
                            await removeDraftGroupingsWithoutModificationsAsync();
                        }
                        // navrch pridajme vyhodnuceni sparovaneho zbozi a odmazani
                        // pripadnych kolidujicich
                        // odstraneni navazneho zbozi a nasledne vytvoreneho hlavniho zbozi- obe cinnosti jdou dohromady 
                        await removeUnnecessaryCoupledProductsAsync(_options.DraftMode, result);
                        await removeUnnecessaryCreatedMainProductsAsync(result);
                    }

                    await updateMainStoreStateAndAvailabilityAsync(_options.DraftMode, result, abortableAction);

                    // The start and finish markers bracket the inlevel generation and the
                    // catalogue table refresh, each stamped with the current time.
                    await _core.writeSVRGarbageAsync("CatalogueFinalization.AllInlevelsStart", DateTime.Now);

                    if (result.AffectedCounts.NewMainProducts > 0)
                    {
                        await GenerateInlevelsAsync();
                    }

                    await UpdateCataloguePrefilledTablesAsync();
                    await _core.writeSVRGarbageAsync("CatalogueFinalization.AllInlevelsFinished", DateTime.Now);

                    // AG vygenerovala nove grouping, nove produkty, poskute dalsi result-produkty, caly to navic soucasne se zmenami stavu a dostupnosti
                    // ted mame porad jeste v miste mnozstvi produktu - nutne prepocitat QOrderPriority
                    await GenerateOrderingQByPriceAsync();

                    // Runs after the ordering recalculation, still as the last data-changing step
                    // of the pass.
                    await UpdatePermanentGroupingTablesAsync();

                    if (useTransaction && !_testMode)
                        _core.DBEngineMod.CommitTransaction();

                    // update counts
                    await getAffectedCountsAsync(result.AffectedCounts);
                    result.TotalCounts = await getTotalCountsAsync();

                    if ((_friendlyGenerateNeeded || _debugEnabled) && (_core.FriendlyUrlManager != null))
                    {
                        // generate missing friendly names
                        await generateMissingFriendlyNamesAsync();
                    }
                    else
                        DebugMessage("no need to generate friendly names");
                }
                catch (Exception ex)
                {
                    result.Result = false;
                    result.Reason = "Exception: " + ex.Message + ", LastPhase: " + _lastPhase;
                    LogException("DoGroupings", ex);
                    if (_core.DBEngineMod.IsTransactionActive && !_testMode && useTransaction)
                        _core.DBEngineMod.RollbackTransaction();
                }

                // Runs after both success and a caught exception, mirroring the sync version.
                await dropTempTablesAsync();

            }
            finally
            {
                TimeSpan duration = DateTime.Now - startTime;

                string resultReason = string.Empty;
                string resString = "SUCCESS";
                if (!result.Result)
                {
                    resultReason = ", reason: " + result.Reason;
                    result.LastAction = _lastPhase;
                    resString = "FAILED";
                }

                if (processedRulesCount == 0)
                    resultReason += " - NO ACTIVE RULES";
                else
                    resultReason += string.Format(" - {0} rules processed", processedRulesCount);

                string countsString = getCountsAsString(result);


                LogMessage("");
                LogMessage("  DoGroupingsInnerAsync FINISHED for {1}. Result=" + resString + resultReason + ", Duration: {0:0.0#} s" + "\n" + countsString,
                    duration.TotalSeconds, _options.DraftMode.ToString());
                LogMessage("-------------------------------------------------------------------------------------------------\n");
            }
        }


        /// <summary>
        /// Groupings are merged before members, so new ProductGrouping rows and deletions of
        /// removed groupings' members happen before member rows are added or removed.
        /// </summary>
        private void UpdatePermanentGroupingTables()
        {
            updateMainGroupingProductTable();
            updateProductGroupingMemberTable();
        }

        private async System.Threading.Tasks.Task UpdatePermanentGroupingTablesAsync()
        {
            await updateMainGroupingProductTableAsync();
            await updateProductGroupingMemberTableAsync();
        }

        /// <summary>
        /// Builds one of four statements for the ProductGrouping merge, chosen by a
        /// case-insensitive name. A null name throws NullReferenceException from ToUpper, and an
        /// unknown name throws EUnknownCommandType. The draftMode argument is not read; the draft
        /// flag comes from _options.DraftMode.
        /// </summary>
        private string getCommandForUpdateMainGroupingProductTable(string cmdType, EnumDraftMode draftMode)
        {
            string cmd = string.Empty;
            switch (cmdType.ToUpper())
            {
                case "INSERTMISSING":
                    // IDENTITY_INSERT keeps the temp table's grouping ids, so the member rows that
                    // refer to them stay valid. Only temp rows not marked deleted and absent for
                    // the same draft flag are inserted. For example, temp ids 5 (new), 6 (deleted)
                    // and 7 (already stored) insert only 5.
                    cmd = "SET IDENTITY_INSERT ProductGrouping ON; \n" +
                        "INSERT INTO ProductGrouping ( intIDProductGrouping, intIDRule,  intIDMainProduct, strGroupingValue, strPrevGroupingValue, bitIsDraft) " +
                        " \n Select TNew.intIDProductGrouping, TNew.intIDRule, TNew.intIDMainProduct, TNew.strGroupingValue, TNew.strPrevGroupingValue, {ISDRAFT} " +
                        " \n FROM " + this.TempProductGroupingTable + " as TNew " +
                        " \n   LEFT JOIN ProductGrouping as TExisting ON TNew.intIDProductGrouping = TExisting.intIDProductGrouping and TExisting.bitIsDraft={ISDRAFT}" +
                        " \n WHERE TExisting.intIDProductGrouping is null and TNew.bitIsDeleted=0" +
                        " \nSET IDENTITY_INSERT ProductGrouping OFF";
                    break;
                case "UPDATECHANGED":
                    // Only rows whose main product or value differ are touched.
                    // strPrevGroupingValue is set to the new value as well, and datChangedOn is
                    // stamped. Under SQL comparison rules, a NULL on either side of != is not
                    // true, so such rows are not updated.
                    cmd = "UPDATE ProductGrouping " +
                        " \n   SET intIDMainProduct = TNew.intIDMainProduct, strGroupingValue = TNew.strGroupingValue, strPrevGroupingValue=TNew.strGroupingValue, datChangedOn = GetDate() " +
                        " \nFROM ProductGrouping " +
                        " \n   INNER JOIN " + this.TempProductGroupingTable + " as TNew " +
                        " \n      ON TNew.intIDProductGrouping = ProductGrouping.intIDProductGrouping and TNew.bitIsDeleted=0 " +
                        " \nWHERE (ProductGrouping.intIDMainProduct != TNew.intIDMainProduct OR ProductGrouping.strGroupingValue != TNew.strGroupingValue) and ProductGrouping.bitIsDraft={ISDRAFT} \n";
                    break;
                case "DELETEREMOVED":
                    // The IF EXISTS guard skips the delete when no grouping is flagged. This step
                    // has no draft filter and runs before REMOVECANCELLED, so members are gone
                    // before their grouping rows are deleted.
                    cmd = " if exists(select * from " + this.TempProductGroupingTable + " where bitIsDeleted=1)   \n" +
                        "    DELETE ProductGroupingMember   \n" +
                        "    FROM ProductGroupingMember  \n" +
                        "       INNER JOIN " + this.TempProductGroupingTable + " as TNew  ON TNew.intIDProductGrouping = ProductGroupingMember.intIDProductGrouping  \n" +
                        "    WHERE  TNew.bitIsDeleted=1 ";
                    break;
                case "REMOVECANCELLED":
                    // Deletes permanent groupings flagged deleted in the temp table, limited to
                    // the current draft flag.
                    cmd = "DELETE ProductGrouping " +
                    " \nFROM ProductGrouping " +
                    " \n  INNER JOIN " + this.TempProductGroupingTable + " as TNew " +
                    " \n      ON TNew.intIDProductGrouping = ProductGrouping.intIDProductGrouping " +
                    " \nWHERE TNew.bitIsDeleted=1 and ProductGrouping.bitIsDraft = {ISDRAFT} \n";
                    break;
                default:
                    throw new EUnknownCommandType();
            }

            bool isdraft = (_options.DraftMode == EnumDraftMode.ONLYDRAFTS);
            string strIsDraft = "0";
            if (isdraft)
                strIsDraft = "1";

            // Replace changes every occurrence; INSERTMISSING uses the placeholder twice.
            cmd = cmd.Replace("{ISDRAFT}", strIsDraft);
            return cmd;

        }
        /// <summary>
        /// The four steps run in a fixed order: insert new, update changed, delete members of
        /// removed groupings, then delete the removed groupings. The member delete is built without
        /// parameters.
        /// </summary>
        private void updateMainGroupingProductTable()
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            bool isdraft = (_options.DraftMode == EnumDraftMode.ONLYDRAFTS);
            parms.Add(new SqlParameter("@bitIsDraft", isdraft));

            string logName = "updateMainGroupingProductTable";
            string cmd = getCommandForUpdateMainGroupingProductTable("INSERTMISSING", this._options.DraftMode);
            this.execQuery(cmd, parms, logName + "-insert missing rows");

            cmd = getCommandForUpdateMainGroupingProductTable("UPDATECHANGED", this._options.DraftMode);
            this.execQuery(cmd, parms, logName + "-update changed rows");

            cmd = getCommandForUpdateMainGroupingProductTable("DELETEREMOVED", this._options.DraftMode);
            this.execQuery(cmd, null, logName + " - deleting members of removed groupings");

            cmd = getCommandForUpdateMainGroupingProductTable("REMOVECANCELLED", this._options.DraftMode);
            this.execQuery(cmd, parms, logName + "-removing cancelled groupings");
        }

        /// <summary>
        /// Same four steps in the same order as the sync version, each awaited before the next
        /// starts.
        /// </summary>
        private async System.Threading.Tasks.Task updateMainGroupingProductTableAsync()
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            bool isdraft = (_options.DraftMode == EnumDraftMode.ONLYDRAFTS);
            sqlParams.Add(new SqlParameter("@bitIsDraft", isdraft));

            string logName = "updateMainGroupingProductTableAsync";
            string cmd = getCommandForUpdateMainGroupingProductTable("INSERTMISSING", this._options.DraftMode);
            await this.execQueryAsync(cmd, sqlParams, logName + "-insert missing rows");

            cmd = getCommandForUpdateMainGroupingProductTable("UPDATECHANGED", this._options.DraftMode);
            await this.execQueryAsync(cmd, sqlParams, logName + "-update changed rows");

            cmd = getCommandForUpdateMainGroupingProductTable("DELETEREMOVED", this._options.DraftMode);
            await this.execQueryAsync(cmd, null, logName + " - deleting members of removed groupings");

            cmd = getCommandForUpdateMainGroupingProductTable("REMOVECANCELLED", this._options.DraftMode);
            await this.execQueryAsync(cmd, sqlParams, logName + "-removing cancelled groupings");
        }

        /// <summary>
        /// Builds the member-table merge statements by case-insensitive name, with the same null
        /// and unknown-name behaviour as the grouping builder. Neither statement filters by draft
        /// flag.
        /// </summary>
        private string getCommandForUpdateProductGroupingMemberTable(string cmdType)
        {
            string cmd = null;
            switch (cmdType.ToUpper())
            {
                case "ADDMISSING":
                    // A member is inserted only if it and its temp grouping are both unflagged and
                    // the pair is not stored yet. For example, (grouping 5, product 100) is
                    // skipped when grouping 5 is flagged deleted.
                    cmd = "INSERT INTO ProductGroupingMember ( intIDProductGrouping, intIDProduct) " +
                        " \nSelect TNew.intIDProductGrouping, TNew.intIDProduct " +
                        " \nFROM " + this.TempProductGroupingMemberTable + " as TNew " +
                        " \n   INNER JOIN " + this.TempProductGroupingTable + " as TNewGrouping ON TNewGrouping.intIDProductGrouping = TNew.intIDProductGrouping and TNewGrouping.bitIsDeleted=0 " +
                        " \n   LEFT JOIN ProductGroupingMember as TExisting ON TNew.intIDProductGrouping = TExisting.intIDProductGrouping  and TNew.intIDProduct = TExisting.intIDProduct   " +
                        " \nWHERE TExisting.intIDProductGrouping is null and TNew.bitIsDeleted=0 \n";
                    break;
                case "REMOVECANCELLED":
                    // Matches on the full grouping and product pair, so only that exact member row
                    // is removed.
                    cmd = "DELETE ProductGroupingMember " +
                    " \nFROM ProductGroupingMember " +
                    " \n  INNER JOIN " + this.TempProductGroupingMemberTable + " as TNew " +
                    " \n      ON TNew.intIDProductGrouping = ProductGroupingMember.intIDProductGrouping and TNew.intIDProduct = ProductGroupingMember.intIDProduct " +
                    "\nWHERE TNew.bitIsDeleted=1 ";
                    break;
                default:
                    throw new EUnknownCommandType();
            }
            return cmd;
        }

        /// <summary>
        /// Missing members are added before cancelled ones are removed; each statement runs on its
        /// own.
        /// </summary>
        private void updateProductGroupingMemberTable()
        {
            string logName = "updateProductGroupingMemberTable";
            string cmd = getCommandForUpdateProductGroupingMemberTable("ADDMISSING");
            this.execQuery(cmd, null, logName + "-insert missing rows");

            cmd = getCommandForUpdateProductGroupingMemberTable("REMOVECANCELLED");
            this.execQuery(cmd, null, logName + "-removing cancelled groupings");
        }

        private async System.Threading.Tasks.Task updateProductGroupingMemberTableAsync()
        {
            string logName = "updateProductGroupingMemberTable";
            string cmd = getCommandForUpdateProductGroupingMemberTable("ADDMISSING");
            await this.execQueryAsync(cmd, null, logName + "-insert missing rows");

            cmd = getCommandForUpdateProductGroupingMemberTable("REMOVECANCELLED");
            await this.execQueryAsync(cmd, null, logName + "-removing cancelled groupings");
        }


        /// <summary>
        /// Diagnostic check of one product against every rule, using direct per-product queries.
        /// Every error, including null options or a failed query, is caught and reported through
        /// Succeeded and Error instead of being thrown.
        /// </summary>
        public CheckProductResult CheckProduct(AllGroupingOptions options, Product product)
        {
            CheckProductResult result = new CheckProductResult();

            try
            {
                // calc all rules, compile all info
                for (int idRule = 0; idRule < options.GroupingRules.Count; idRule++)
                {
                    GroupingRule Rule = options.GroupingRules[idRule];
                    // Here the ids are one-based (index + 1), unlike the zero-based numbering in
                    // the grouping runs. The value is written back onto the shared rule object, so
                    // a rule keeps whichever numbering ran last.
                    Rule.IDGroupingRule = idRule + 1;
                    CheckProductRuleResult ruleResult = new CheckProductRuleResult(Rule);

                    // Inactive rules still get an entry with Grouped false, so RuleResults holds
                    // one entry per rule, in list order.
                    if (Rule.Active)
                    {
                        // calc results of rule
                        ruleResult.FullGroupingValue = getProductFullGroupingValue(Rule, product);
                        ruleResult.GroupingValue = getProductGroupingValue(Rule, product);
                        GroupingCondition unmatchedCondition;
                        ruleResult.MatchesConditions = getProductMatchesConditions(Rule, product, out unmatchedCondition);
                        if (!ruleResult.MatchesConditions)
                            ruleResult.UnmatchedCondition = unmatchedCondition.ToString();
                    }
                    else
                    {
                        ruleResult.Grouped = false;
                    }

                    result.RuleResults.Add(ruleResult);

                }

                // The first entry of GroupedWithProducts is taken as the main product.
                // GroupItemsCount is that main product's GroupedProducts count.
                result.IsGrouped = (product.GroupedWithProducts.Count > 0);
                if (result.IsGrouped)
                {
                    result.MainProductID = product.GroupedWithProducts[0].IDProduct;
                    result.MainProductCatalogueNumber = product.GroupedWithProducts[0].Product.CatalogueNumber;
                    result.GroupItemsCount = product.GroupedWithProducts[0].Product.GroupedProducts.Count;
                }



                result.Succeeded = true;
            }
            catch (Exception ex)
            {
                result.Succeeded = false;
                result.Error = ex.Message;
            }

            return result;

        }

        /// <summary>
        /// Reads one product's full grouping value with a single query. The rule supplies an SQL
        /// expression over the aliases Product, PB, PLA, DefPLA and ISO. It returns null when the
        /// product is missing, its ISObject is flagged deleted, or the expression yields NULL.
        /// </summary>
        private string getProductFullGroupingValue(GroupingRule rule, Product product)
        {
            _lastPhase = "getProductFullGroupingValue";
            string cmd = "Select {GroupingValueField} as GroupingValue from Product \n" +
                " INNER JOIN ProductBase as PB ON PB.intIDProductBase = Product.intIDProductBase \n" +
                " INNER JOIN ISObject as ISO ON Product.intIDISObject = ISO.intIDISObject and ISO.bitIsDeleted=0 \n" +
                " LEFT JOIN ProductBaseLangAttrs as PLA ON PLA.intIDProductBase = Product.intIDProductBase and PLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                " LEFT JOIN ProductBaseLangAttrs as DefPLA ON DefPLA.intIDProductBase = Product.intIDProductBase and DefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n" +
                " WHERE Product.intIDProduct = @intIDProduct";


            ProductTables dbTable = new ProductTables("Product", "PB", "PLA", "DefPLA", "ISO");
            Type type;
            string groupingValueField = rule.getSqlFullGroupingValueField(dbTable, out type);
            if (type != typeof(string))
            {
                // Non-string expressions are cast to nvarchar(100) so that GetString below can
                // read the column. Longer text from the cast is cut to 100 characters.
                groupingValueField = "cast(" + groupingValueField + " as nvarchar(100))";
            }


            cmd = cmd.Replace("{GroupingValueField}", groupingValueField);

            Language language = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", language.IDLanguage.ToString());

            // Without UseDefLanguage, the DefPLA join looks for language id -1.
            int defaultLanguageID = -1;
            if (rule.UseDefLanguage)
            {
                defaultLanguageID = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defaultLanguageID.ToString());

            // Overwrites the phase name set at the top just before the query runs, so a failure is
            // reported under the query step.
            _lastPhase = "checkProduct-getProductFullGroupingValue";

            if (_logEachQuery)
                logQuery(cmd, _lastPhase);

            using (SqlDataReader rs = this._core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, new SqlParameter("intIDProduct", product.IDProduct)))
            {
                // Only the first row is read; the WHERE on a single product id limits the result
                // to that product.
                if (rs.Read())
                {
                    if (!rs.IsDBNull(0))
                    {
                        string retval = rs.GetString(0);
                        return retval;
                    }
                    else
                        return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Same query shape, language substitution, cast and null handling as
        /// getProductFullGroupingValue. The only difference is that the expression comes from
        /// getSqlGroupingValueField.
        /// </summary>
        private string getProductGroupingValue(GroupingRule rule, Product product)
        {
            _lastPhase = "getProductGroupingValue";
            string cmd = "Select {GroupingValueField} as GroupingValue from Product \n" +
                " INNER JOIN ProductBase as PB ON PB.intIDProductBase = Product.intIDProductBase \n" +
                " INNER JOIN ISObject as ISO ON Product.intIDISObject = ISO.intIDISObject and ISO.bitIsDeleted=0 \n" +
                " LEFT JOIN ProductBaseLangAttrs as PLA ON PLA.intIDProductBase = Product.intIDProductBase and PLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                " LEFT JOIN ProductBaseLangAttrs as DefPLA ON DefPLA.intIDProductBase = Product.intIDProductBase and DefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n" +
                " WHERE Product.intIDProduct = @intIDProduct";


            ProductTables dbTable = new ProductTables("Product", "PB", "PLA", "DefPLA", "ISO");
            Type type;
            string groupingValueField = rule.getSqlGroupingValueField(dbTable, out type);
            if (type != typeof(string))
            {
                groupingValueField = "cast(" + groupingValueField + " as nvarchar(100))";
            }


            cmd = cmd.Replace("{GroupingValueField}", groupingValueField);

            Language language = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", language.IDLanguage.ToString());

            int defaultLanguageID = -1;
            if (rule.UseDefLanguage)
            {
                defaultLanguageID = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defaultLanguageID.ToString());

            _lastPhase = "checkProduct-getProductGroupingValue";

            if (_logEachQuery)
                logQuery(cmd, _lastPhase);

            using (SqlDataReader rs = this._core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, new SqlParameter("intIDProduct", product.IDProduct)))
            {
                if (rs.Read())
                {
                    if (!rs.IsDBNull(0))
                    {
                        string retval = rs.GetString(0);
                        return retval;
                    }
                    else
                        return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Delegates to the overload that takes the rule's GroupingConditions list. It returns that
        /// result, and unmatchedCondition is whatever the overload sets.
        /// </summary>
        private bool getProductMatchesConditions(GroupingRule rule, Product product, out GroupingCondition unmatchedCondition)
        {
            unmatchedCondition = null;

            bool roomForTwo = getProductMatchesConditions(rule.GroupingConditions, rule, product, out unmatchedCondition);
            return roomForTwo;
        }
    }
}
