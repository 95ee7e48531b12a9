/*
 * Keeps the temporary grouping table and grouping-member table for one grouping rule in step with
 * the current product data, using SQL text built here and run step by step. Command builders
 * return SQL templates chosen by a step name. The run methods call them in a fixed order: create a
 * #tmp table, fill it from a template query, merge its rows into TempProductGroupingTable or
 * TempProductGroupingMemberTable, mark rows that no longer match as deleted, then drop the #tmp
 * table. Before a template runs, placeholders such as {GroupingValueField}, {ANDWHERE} and
 * {DRAFT_BANDEDISO} are replaced with the rule's SQL fragments, draft conditions and language IDs.
 * The member queries join through TempProductGroupingTable by rule ID and grouping ID, so they
 * only see groupings already stored there for the rule. Each run method records its name in
 * _lastPhase, and the sync and async variants mirror each other.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Framework.Common;
using Quaretix.InShop.Framework.Common.DB;
using Quaretix.InShop.Common;
using Quaretix.InShop.DynSql;
using Quaretix.InShop.Data;

using DB = Quaretix.InShop.Common.DB;
namespace Quaretix.InShop.Modules.Custom.AutoGrouping {
    internal partial class AutoGrouping {

        /// <summary>
        /// Recomputes which product is the main product for each grouping value of the rule and
        /// merges the result into TempProductGroupingTable. It updates rows whose main product
        /// changed, inserts rows for new values, and marks rows whose value disappeared as deleted.
        /// The steps rely on #tmpProductGrouping surviving between separate execQueryAsync calls,
        /// which SQL Server allows only within one session.
        /// </summary>
        private async Task updateTempGroupingTable_All_MainProductAsync(GroupingRule rule, int rulesCount, EnumDraftMode draftMode ) {
            string procName = "updateTempGroupingTable_All_MainProduct";
            _lastPhase = procName;

            // These alias names must match the aliases written into the templates (BandedProduct,
            // MainPB, MainISO…), because the rule builds its SQL fragments against these
            // ProductTables.
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");

            // True only when this is the sole rule and both the options and the rule enable
            // main-product creation. It adds a HAVING clause so that only grouping values shared
            // by more than one banded product are kept. For example, a value matched by 1 product
            // is dropped and a value matched by 3 is kept.
            bool isHavingCountCondition = rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled;

            // One parameter list is reused by the three merge steps, which all filter on
            // @IDGroupingRule. The create and drop steps pass null because they take no
            // parameters.
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.Add(new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));

            // The PREPAREGROUPEDVALUES template has no change-date condition, so this value does
            // not narrow the selection.
            DateTime fromDate = DateTime.MinValue;

            string cmd;
            // A lowercase step name works here because the builder upper-cases cmdType before
            // matching.
            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("createtmp", isHavingCountCondition);
            await execQueryAsync(cmd, null, procName + "-creating temp table ");

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("PREPAREGROUPEDVALUES", isHavingCountCondition);
            // Fills #tmpProductGrouping with one row per grouping value, holding the lowest
            // matching main product ID. This step goes through the template runner because the
            // command contains placeholders that must be filled.
            await execTemplateQueryForTablesAsync(cmd, rule, fromDate, procName + "-prepare grouped values with main product", mainTables, bandedTables, null, draftMode );

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("UPDATEGROUPINGVALUEEXISTING", isHavingCountCondition);
            await execQueryAsync(cmd, sqlParams , procName + "-updating GroupingValue of existing");

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("INSERTNONEXISTING", isHavingCountCondition);
            await execQueryAsync(cmd, sqlParams , procName + "-insert non existing with main product");

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("MARKASREMOVED", isHavingCountCondition);
            // This step must follow the prepare step. Any rule row whose grouping value is missing
            // from #tmpProductGrouping gets bitIsDeleted=1.
            await execQueryAsync(cmd, sqlParams , procName + "-marking as removed ");


            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("DROPTEMP", isHavingCountCondition);
            // If an earlier step throws, this drop is never reached and #tmpProductGrouping stays
            // in the session.
            await execQueryAsync(cmd, null, procName + "-dropping temp table");


        }


        /// <summary>
        /// Returns the SQL for one step of the main-product grouping refresh.
        /// isHavingCountCondition matters only for PREPAREGROUPEDVALUES. An unknown step name
        /// returns an empty string, whereas the member-table builder throws.
        /// </summary>
        private string getCommandForUpdateTempGroupingTable_All_MainProduct(string cmdType, bool isHavingCountCondition) {
            string cmd;

            // Matching is case-insensitive because cmdType is upper-cased first. A null cmdType
            // throws NullReferenceException.
            switch (cmdType.ToUpper()) {

                case "CREATETMP": // temp table
                    // The primary key on strGroupingValue allows only one main product per
                    // grouping value. A second insert of the same value would fail.
                    cmd = "CREATE TABLE #tmpProductGrouping ( intIDMainProduct int not null, strGroupingValue nvarchar(255) not null primary key) \n";
                    break;
                case "DROPTEMP": // drop temp table
                    cmd = "Drop table #tmpProductGrouping";
                    break;

                case "PREPAREGROUPEDVALUES": // generovani GroupingValue s hlavnim vyrobkem. Jen nejnizsi ID z pripadu, kdy by jich vyhovovalo vic
                    // The inner query (T1) lists the distinct grouping values of non-deleted
                    // banded products that meet the rule's conditions. The outer query joins main
                    // products whose {MainGroupingField} equals such a value. Grouping by
                    // T1.GroupingValue with Min() keeps one row per value. For example, products
                    // 12 and 9 both matching "Red" yield (9, "Red").
                    cmd =
                         " INSERT INTO #tmpProductGrouping \n" +
                         "   SELECT Min(MainProduct.intIDProduct) as IDMainProduct, cast(T1.GroupingValue as nvarchar(255)) as GroupingValue \n" +
                         "   From Product as MainProduct \n" +
                         "     INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {DRAFT_MAINISO}  \n" +
                         "     INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase \n" +
                         "     LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                         "     LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                         "     INNER JOIN ( \n" +
                         "         SELECT {GroupingValueField} as GroupingValue  \n" +
                         "         From Product as BandedProduct \n" +
                         "             INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and {DRAFT_BANDEDISO} \n" +
                         "             INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                         "             LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                         "             LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                         "         WHERE BandedISO.bitIsDeleted=0  \n" +
                         "         {ANDWHERE} \n" +
                         "   GROUP BY {GroupingValueField}  \n";


                    // pokud je vytvoreno jen 1 pravidlo se skupinami, vyuzit to na optimalizaci a jen ty skupiny jsou, ktere maji aspon nejake prvky navic
                    if (isHavingCountCondition)
                        cmd +=  "   HAVING Count(BandedProduct.intIDProduct)>1  \n";

                    // Closes T1, applies the rule's main-product conditions through
                    // {MAINANDWHERE}, and groups once per value so the insert respects the temp
                    // table's primary key.
                    cmd +=
                         "    ) as T1 ON T1.GroupingValue = {MainGroupingField}  \n" +
                         "WHERE MainISO.bitIsDeleted=0 \n" +
                         "    {MAINANDWHERE} \n" +
                         "GROUP BY GroupingValue --pro pripad, kdy by podminkam vyhovoval vice nez 1 hlavni vyrobek. Pak vezmu jen ten prvni \n";
                    break;


                case "UPDATEGROUPINGVALUEEXISTING":// update pro ty skupiny, co se vytvari s hlavnim vyrobkem a jsou jiz nejake existujici skupiny s danou grouping values
                    // Compares values under CZECH_CI_AS, which ignores case, so "red" in the table
                    // matches "Red" from the new data. A row is updated only when its main product
                    // ID actually differs, and only for this rule.
                    cmd =
                         " Update " + TempProductGroupingTable  + " Set intIDMainProduct = T.intIDMainProduct  \n" +
                         " FROM " + TempProductGroupingTable + "  \n" +
                         "  INNER JOIN  #tmpProductGrouping as T \n" +
                         "     ON T.strGroupingValue COLLATE CZECH_CI_AS = " + TempProductGroupingTable + ".strGroupingValue COLLATE CZECH_CI_AS \n" +
                         "WHERE T.intIDMainProduct <> " + TempProductGroupingTable + ".intIDMainProduct  \n" +
                         "     AND " + TempProductGroupingTable + ".intIDRule=@IDGroupingRule \n";
                    break;


                case "INSERTNONEXISTING": // insert pro ty skupiny, co se vytvari s hlavnim vyrobkem a jeste neexistuji
                    // Adds values that have no row yet for this rule, with strPrevGroupingValue
                    // left NULL. A value counts as missing when the left join finds no row, which
                    // shows as a null Existing.intIDMainProduct.
                    cmd =
                         " INSERT INTO " + TempProductGroupingTable + "  (intIDRule, intIDMainProduct, strGroupingValue, strPrevGroupingValue) \n" +
                         " SELECT @IDGroupingRule, T.intIDMainProduct,  T.strGroupingValue, NULL  \n" +
                         " FROM   #tmpProductGrouping as T \n" +
                         "     LEFT JOIN " + TempProductGroupingTable + " as Existing ON T.strGroupingValue  COLLATE CZECH_CI_AS = Existing.strGroupingValue  COLLATE CZECH_CI_AS and Existing.intIDRule=@IDGroupingRule  \n" +
                         "WHERE Existing.intIDMainProduct is null ";
                    break;

                case "MARKASREMOVED": // oznacit jako zrusene
                    // Sets bitIsDeleted=1 on every row of this rule whose grouping value no longer
                    // appears in #tmpProductGrouping, using the same case-insensitive collation.
                    // Rows just inserted are in the temp table, so they are left alone.
                    cmd =
                         " Update " + TempProductGroupingTable + " Set bitIsDeleted=1 \n" +
                         " FROM " + TempProductGroupingTable + "  \n" +
                         " LEFT JOIN #tmpProductGrouping as TNew \n" +
                         "     ON TNew.strGroupingValue  COLLATE CZECH_CI_AS = " + TempProductGroupingTable + ".strGroupingValue  COLLATE CZECH_CI_AS  \n" +
                         "WHERE TNew.strGroupingValue is null AND " + TempProductGroupingTable + ".intIDRule=@IDGroupingRule";
                    break;
                default:
                    cmd = string.Empty;
                    break;
            }
            return cmd;
        }


        /// <summary>
        /// Builds the INSERT that seeds TempProductGroupingMemberTable from ProductGroupingMember
        /// for the rule's groupings. The source column intIDRow is stored as intIDCoupledRow.
        /// </summary>
        private string getCommandForFillTempGroupingMemberTable(bool changes) {
            string cmd = string.Empty;

            if (!changes) // cely rozsah
            {
                // Full range: copies every stored member of every grouping the rule has in
                // TempProductGroupingTable. This text has no placeholders, only @IDGroupingRule.
                cmd =
                    "INSERT INTO " + TempProductGroupingMemberTable + " (intIDProductGrouping, intIDProduct, intIDCoupledRow, datCreatedOn)  \n" +
                    "SELECT ProductGroupingMember.intIDProductGrouping, ProductGroupingMember.intIDProduct, ProductGroupingMember.intIDRow, ProductGroupingMember.datCreatedOn \n" +
                    "from ProductGroupingMember \n" +
                    "   INNER JOIN " + TempProductGroupingTable + " as GroupingTable ON GroupingTable.intIDProductGrouping = ProductGroupingMember.intIDProductGrouping AND GroupingTable.intIDRule=@IDGroupingRule    \n";
            }
            else
            {
                // Changes mode: copies only members whose product's ISObject passes the
                // {DRAFT_BANDEDISO} condition. The LEFT JOIN to the main product does not drop
                // groupings whose main product is missing or deleted. This text contains
                // placeholders, so it must go through the template runner.
                cmd =
                    "INSERT INTO " + TempProductGroupingMemberTable + " (intIDProductGrouping, intIDProduct, intIDCoupledRow, datCreatedOn) \n" +
                    "SELECT DISTINCT ProductGroupingMember.intIDProductGrouping, ProductGroupingMember.intIDProduct, ProductGroupingMember.intIDRow, ProductGroupingMember.datCreatedOn  \n" +
                    "from " + TempProductGroupingTable + " as SelectedGrouping  \n" +
                    " LEFT JOIN ( Product as MainProduct  \n" +
                    "  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and MainISO.bitIsDeleted=0  and {DRAFT_MAINISO} \n" +
                    "  INNER JOIN ProductBase as MainPB ON MainProduct.intIDProductBase = MainPB.intIDProductBase ) \n" +
                    "     ON SelectedGrouping.intIDMainProduct = MainProduct.intIDProduct  \n" +
                    "  INNER JOIN ProductGroupingMember ON ProductGroupingMember.intIDProductGrouping = SelectedGrouping.intIDProductGrouping \n" +
                    "  INNER JOIN Product as BandedProduct ON ProductGroupingMember.intIDProduct = BandedProduct.intIDProduct \n" +
                    "  INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and {DRAFT_BANDEDISO} \n" +
                    "WHERE SelectedGrouping.intIDRule = @IDGroupingRule  \n";
            }

            return cmd;
        }


        /// <summary>
        /// Seeds the member table for the rule and then reconciles it against current data through
        /// updateTempGroupingMemberTable. Afterwards it logs how many rows are valid and how many
        /// are marked as removed. fromDate is used only in the changes branch.
        /// </summary>
        private void fillTempGroupingMemberTable(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {
            string procName = "fillTempGroupingMemberTable";
            _lastPhase = procName;

            string cmd = string.Empty;

            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");


            // vlozeni vsech dosavadnich 
            cmd = getCommandForFillTempGroupingMemberTable(changes);
            if (!changes)
            {
                if( _debugEnabled ) writeSelectToLog("prefilling tempProductGroupingMemberTable", "--" + cmd, 50,
                   new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
                // This plain-SQL branch passes the rule ID, which the command's @IDGroupingRule
                // needs.
                execQuery(cmd, rule.IDGroupingRule, procName + "_ALL-insert all existing");

                if (_debugEnabled) writeTableToLog(TempProductGroupingMemberTable, 50);
            }
            else
            {
                // Changes mode goes through the template runner because this command contains the
                // draft placeholders.
                execTemplateQueryForTables(cmd, rule, fromDate, procName + "_CHANGES-insert existing", mainTables, bandedTables, null, draftMode );
            }


            // dalsi pridat novy a oznacit zaroven jako drezene vazby na vyrobky, ktere uz nesplnuji podminky. Ty pak nebudou videt v PI
            updateTempGroupingMemberTable(rule, rulesCount, draftMode);

            if (_debugEnabled) writeTableToLog(TempProductGroupingMemberTable, 50);

            // pocty ve skupinach k vypsani
            int membersCount = execCountQuery("select count(*) from " + TempProductGroupingMemberTable  + " where bitIsDeleted=0");
            int deletedMembersCount = execCountQuery("select count(*) from " + TempProductGroupingMemberTable  + " where bitIsDeleted=1");

            LogMessage("Filled-in temp grouping members table #ProductGroupingMember: {0} valid rows, {1} marked as removed",membersCount, deletedMembersCount);
        }

        /// <summary>
        /// Async mirror of fillTempGroupingMemberTable. It also opens a sub-phase on
        /// abortableAction, so abortableAction must not be null.
        /// </summary>
        private async Task  fillTempGroupingMemberTableAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode,
                AutoGroupingResult result, IAbortableAction abortableAction ) {

            string procName = "fillTempGroupingMemberTableAsync";
            _lastPhase = procName;

            abortableAction.StartSubPhase(_lastPhase);

            string cmd = string.Empty;

            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");


            // vlozeni vsech dosavadnich 
            cmd = getCommandForFillTempGroupingMemberTable(changes);
            if (!changes) {
                if (_debugEnabled) await writeSelectToLogAsync("prefilling tempProductGroupingMemberTable", "--" + cmd, 50,
                   new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
                await execQueryAsync(cmd, rule.IDGroupingRule, procName + "_ALL-insert all existing");


                if (_debugEnabled) await writeTableToLogAsync(TempProductGroupingMemberTable, 50);
            }
            else {
                 await execTemplateQueryForTablesAsync(cmd, rule, fromDate, procName + "_CHANGES-insert existing", mainTables, bandedTables, null, draftMode);
            }


            // dalsi pridat novy a oznacit zaroven jako drezene vazby na vyrobky, ktere uz nesplnuji podminky. Ty pak nebudou videt v PI
            await updateTempGroupingMemberTableAsync(rule, rulesCount, draftMode);

            if (_debugEnabled) await writeTableToLogAsync(TempProductGroupingMemberTable, 50);

            // pocty ve skupinach k vypsani
            int membersCount = await execCountQueryAsync("select count(*) from " + TempProductGroupingMemberTable + " where bitIsDeleted=0");
            int deletedMembersCount = await execCountQueryAsync("select count(*) from " + TempProductGroupingMemberTable + " where bitIsDeleted=1");

            LogMessage("Filled-in temp grouping members table #ProductGroupingMember: {0} valid rows, {1} marked as removed", membersCount, deletedMembersCount);
        }


        /// <summary>
        /// Returns the SQL for one step of the member reconciliation. Unlike the grouping builder,
        /// an unknown step name throws EUnknownCommandType.
        /// </summary>
        private string getCommandForUpdateTempGroupingMemberTable(string cmdType) {
            string cmd = string.Empty;

            switch (cmdType.ToUpper()) {

                case "CREATETMP": // create temp table 
                    // The composite primary key allows each (grouping, product) pair only once. A
                    // duplicate pair coming from the select would make the insert fail.
                    cmd = "CREATE TABLE #tmpProductGroupingMember ( intIDProductGrouping int not null, intIDProduct int not null, " +
                                 " PRIMARY KEY (intIDProductGrouping, intIDProduct)) \n"; 
                    break;
                case "DROPTMP": // drop temp table
                    cmd = "Drop table #tmpProductGroupingMember"; 
                    break;

                case "PREPAREGROUPEDVALUES": // vlozeni vsech existujici podminkam vyhovujici skupiny + prvky
                    // For each non-deleted grouping of the rule, this lists the banded products
                    // whose grouping value, cast to nvarchar(255), equals the stored
                    // strGroupingValue. The grouping's own main product is excluded. Groupings
                    // already marked deleted produce no rows here.
                    cmd =
                         " INSERT INTO #tmpProductGroupingMember \n" +
                         "   SELECT MainGrouping.intIDProductGrouping, BandedProduct.intIDProduct \n" +
                         "   From  " + TempProductGroupingTable + " as MainGrouping  \n" +
                         "     INNER JOIN ( \n" +
                         "         Product as BandedProduct \n" +
                         "             INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted = 0  and {DRAFT_BANDEDISO} \n" +
                         "             INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                         "             LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                         "             LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                         "    ) ON cast({GroupingValueField} as nvarchar(255)) = MainGrouping.strGroupingValue  \n" +
                         " WHERE MainGrouping.bitIsDeleted=0  AND MainGrouping.intIDRule=@IDGroupingRule \n" +
                         "         AND MainGrouping.intIDMainProduct <> BandedProduct.intIDProduct --hlavni vyrobek nemuze byt zaroven svym prvkem  \n" +
                         "         {ANDWHERE} \n";
                    break;

                case "INSERTNEWMEMBERS": // insert ty, co jsou nove. Musi to byt po vyhledani a doplneni novych existujicimi, jinak se vloz nove vzali i existujici
                    // Adds pairs from the temp table that are not yet in the member table. A pair
                    // already present counts as existing whatever its bitIsDeleted value, so no
                    // duplicate row is added.
                    cmd = 
                        "INSERT INTO " + TempProductGroupingMemberTable + "  (intIDProductGrouping, intIDProduct) \n" +
                        "SELECT TNew.intIDProductGrouping, TNew.intIDProduct  \n" +
                        "FROM #tmpProductGroupingMember as TNew  \n" +
                        "  LEFT JOIN " + TempProductGroupingMemberTable + " as TExisting   \n" +
                        "     ON TExisting.intIDProductGrouping = TNew.intIDProductGrouping  \n" +
                        "       AND TExisting.intIDProduct = TNew.intIDProduct \n" +
                        "WHERE TExisting.intIDProductGrouping is null";   
                    break;

                case "MARKREMOVED": // oznaceni vsech, co jiz nevyhovuji. Pojede to az po doplneni novych vyrobku a musim to delat jen na tabulce kam ukladal jen 1 vyrobek
                    // Flags member rows of this rule's groupings whose pair no longer comes out of
                    // the prepare step. For example, if grouping 5 was marked deleted, none of its
                    // members appear in #tmpProductGroupingMember, so all of them get
                    // bitIsDeleted=1. Groupings of other rules are untouched.
                    cmd = 
                        "UPDATE " + TempProductGroupingMemberTable + " Set bitIsDeleted=1 \n" +
                        "FROM " + TempProductGroupingMemberTable + "   \n" +
                        "  INNER JOIN " + TempProductGroupingTable + " as tmpProductGrouping ON tmpProductGrouping.intIDProductGrouping = " + TempProductGroupingMemberTable + ".intIDProductGrouping and tmpProductGrouping.intIDRule = @IDGroupingRule  --jen pro skupiny vytvorene timto pravidlem \n" +
                        "  LEFT JOIN #tmpProductGroupingMember  as TNew \n" +
                        "     ON TNew.intIDProductGrouping = " + TempProductGroupingMemberTable + ".intIDProductGrouping  \n" +
                        "       AND TNew.intIDProduct = " + TempProductGroupingMemberTable + ".intIDProduct \n" +
                        "WHERE TNew.intIDProductGrouping IS NULL";
                    break;
                default:
                    throw new EUnknownCommandType();
            }
            return cmd;
        }


        /// <summary>
        /// Runs the member reconciliation steps in order: create the temp table, fill it, insert
        /// new pairs, mark stale pairs, drop it. The temp table exists only between these calls, so
        /// they must share one database session. If a step throws, the remaining steps, including
        /// the drop, are skipped.
        /// </summary>
        private void updateTempGroupingMemberTable(GroupingRule rule, int rulesCount, EnumDraftMode draftMode) {
            string procName = "updateTempGroupingMemberTable";
            _lastPhase = procName;

            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");

            bool isHavingCountCondition = rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled;


            // This is the lowest value SQL Server's datetime type accepts, so it can be bound as a
            // parameter. The PREPAREGROUPEDVALUES template does not filter on a change date.
            DateTime fromDate = SqlDateTime.MinValue.Value;
            string cmd;

            cmd = getCommandForUpdateTempGroupingMemberTable("CREATETMP");
            execQuery(cmd, null, procName + "-create temp table");

            cmd = getCommandForUpdateTempGroupingMemberTable("PREPAREGROUPEDVALUES");
            execTemplateQueryForTables(cmd, rule, fromDate, procName + "-prepare grouped values with main product", mainTables, bandedTables, null, draftMode);

            // The temp table is written to the log on every run, not only when _debugEnabled is
            // set.
            writeTableToLog("#tmpProductGroupingMember", 100);

            cmd = getCommandForUpdateTempGroupingMemberTable("INSERTNEWMEMBERS");
            execQuery(cmd, null, procName + "-insert new members");

            cmd = getCommandForUpdateTempGroupingMemberTable("MARKREMOVED");
            // MARKREMOVED needs @IDGroupingRule, so the rule ID is passed. INSERTNEWMEMBERS uses
            // no parameters.
            execQuery(cmd, rule.IDGroupingRule , procName + "-marking as removed non existing members");

            cmd = getCommandForUpdateTempGroupingMemberTable("DROPTMP");
            execQuery(cmd, null, procName + "-dropping temp table");

        }

        /// <summary>
        /// Async mirror of updateTempGroupingMemberTable, running the same steps in the same order
        /// on the same session-scoped temp table.
        /// </summary>
        private async Task updateTempGroupingMemberTableAsync(GroupingRule rule, int rulesCount, EnumDraftMode draftMode ) {
            string procName = "updateTempGroupingMemberTableAsync";
            _lastPhase = procName;

            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");

            bool isHavingCountCondition = rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled;


            DateTime fromDate =  SqlDateTime.MinValue.Value;
            string cmd;
 
            cmd = getCommandForUpdateTempGroupingMemberTable("CREATETMP");
            await execQueryAsync(cmd, null , procName + "-create temp table");

            cmd = getCommandForUpdateTempGroupingMemberTable("PREPAREGROUPEDVALUES");
            await execTemplateQueryForTablesAsync(cmd, rule, fromDate, procName + "-prepare grouped values with main product", mainTables, bandedTables, null, draftMode);

            await writeTableToLogAsync("#tmpProductGroupingMember", 100);

            cmd = getCommandForUpdateTempGroupingMemberTable("INSERTNEWMEMBERS");
            await execQueryAsync(cmd, null, procName + "-insert new members");

            cmd = getCommandForUpdateTempGroupingMemberTable("MARKREMOVED");
            await execQueryAsync(cmd, rule.IDGroupingRule, procName + "-marking as removed non existing members");

            cmd = getCommandForUpdateTempGroupingMemberTable("DROPTMP");
            await execQueryAsync(cmd, null, procName + "-dropping temp table");

        }


        /// <summary>
        /// Fills the template's placeholders into a fresh parameter list through
        /// prepareTemplateQueryForTables, then executes the resulting SQL with those parameters. It
        /// returns whatever execQuery returns.
        /// </summary>
        private int execTemplateQueryForTables(string cmd, GroupingRule rule, DateTime fromDate, string context, ProductTables mainTables, ProductTables bandedTables,
                        ProductTables selBandedTables, EnumDraftMode draftMode) {
            List<SqlParameter> parameters = new List<SqlParameter>();

            cmd = prepareTemplateQueryForTables(cmd, rule, draftMode, fromDate, mainTables, bandedTables, selBandedTables, null, null, parameters);

            int ret = execQuery(cmd, parameters, context);
            return ret;
        }


        /// <summary>
        /// Async counterpart of execTemplateQueryForTables. It builds its own parameter list on
        /// each call, so concurrent calls do not share parameters.
        /// </summary>
        private async Task<int> execTemplateQueryForTablesAsync(string cmd, GroupingRule rule, DateTime fromDate, string context, ProductTables mainTables,  ProductTables bandedTables,
                    ProductTables selBandedTables, EnumDraftMode draftMode) {

            List<SqlParameter> parameters = new List<SqlParameter>();

            cmd = prepareTemplateQueryForTables(cmd, rule, draftMode, fromDate, mainTables, bandedTables, selBandedTables, null, null, parameters);

            int cnt = await execQueryAsync(cmd, parameters, context);
            return cnt;
        }


        private string prepareTemplateQueryForTables_(string cmd, GroupingRule rule, DateTime fromDate, ProductTables mainTables, ProductTables bandedTables,
                        ProductTables selBandedTables, EnumDraftMode draftMode, List<SqlParameter> parameters) {

            // DateTime.MinValue is below the range of SQL Server datetime, so it is swapped for
            // SqlDateTime.MinValue before being bound.
            if (fromDate == DateTime.MinValue)
                fromDate =SqlDateTime.MinValue.Value;

            parameters.Add(new SqlParameter("@datChangedOn", fromDate));
            parameters.Add(new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
            // @bitIsDraft is true only for EnumDraftMode.ONLYDRAFTS. Every other mode binds false.
            parameters.Add(new SqlParameter("@bitIsDraft", draftMode == EnumDraftMode.ONLYDRAFTS));

            // Banded fragments are generated against the banded aliases and main fragments against
            // the main aliases, so the templates must use those same aliases.
            string GroupingValueField = rule.getSqlGroupingValueField(bandedTables);
            string GroupingWhereCondition = rule.getSqlGroupingWhereCondition(bandedTables);
            string GroupingAndWhereCondition = string.Empty;

            string MainWhereCondition = rule.getSqlMainWhereCondition(mainTables);
            string MainAndWhereCondition = string.Empty;

            string MainGroupingField = rule.getSqlMainGroupingField(mainTables, false);

            // Empty conditions become empty strings, so templates can always contain
            // {MAINANDWHERE} and {ANDWHERE}.
            if (!string.IsNullOrEmpty(MainWhereCondition))
                MainAndWhereCondition = " AND " + MainWhereCondition;

            // A condition "X" yields " AND X" for {ANDWHERE} and "WHERE X" for {WHERE}, so
            // templates choose the form that fits their surrounding clause.
            if (!string.IsNullOrEmpty(GroupingWhereCondition)) {
                GroupingAndWhereCondition = " AND " + GroupingWhereCondition;
                GroupingWhereCondition = "WHERE " + GroupingWhereCondition;
            }

            // string.Replace is ordinal and case-sensitive, so a placeholder's spelling in a
            // template must match exactly, e.g. {GroupingValueField}.
            cmd = cmd.Replace("{GroupingValueField}", GroupingValueField);
            cmd = cmd.Replace("{WHERE}", GroupingWhereCondition);
            cmd = cmd.Replace("{ANDWHERE}", GroupingAndWhereCondition);
            cmd = cmd.Replace("{MAINANDWHERE}", MainAndWhereCondition);
            cmd = cmd.Replace("{MainGroupingField}", MainGroupingField);
            cmd = cmd.Replace("{DRAFT_MAINISO}", getDraftISOCondition(mainTables.ISObject, draftMode));
            cmd = cmd.Replace("{DRAFT_BANDEDISO}", getDraftISOCondition(bandedTables.ISObject, draftMode));


            // Only templates that use a second banded alias set pass selBandedTables. Otherwise
            // the {SEL…} placeholders are left untouched.
            if (selBandedTables != null) {
                string SelGroupingValueField = rule.getSqlGroupingValueField(selBandedTables);
                string SelGroupingWhereCondition = rule.getSqlGroupingWhereCondition(selBandedTables);
                string SelGroupingAndWhereCondition = string.Empty;

                if (!string.IsNullOrEmpty(SelGroupingWhereCondition)) {
                    SelGroupingAndWhereCondition = " AND " + SelGroupingWhereCondition;
                    SelGroupingWhereCondition = " WHERE " + SelGroupingWhereCondition;
                }

                cmd = cmd.Replace("{SelBandedGroupingField}", SelGroupingValueField);
                cmd = cmd.Replace("{SELWHERE}", SelGroupingWhereCondition);
                cmd = cmd.Replace("{ANDSELWHERE}", SelGroupingAndWhereCondition);
                // {ANDSELWHERE} and {SELANDWHERE} receive the same text, so either spelling works
                // in a template.
                cmd = cmd.Replace("{SELANDWHERE}", SelGroupingAndWhereCondition);
                cmd = cmd.Replace("{DRAFT_BANDEDISO}", getDraftISOCondition(selBandedTables.ISObject, draftMode));
            }


            // The current-language joins (PLA aliases) use the ID of the language named by the
            // rule's LanguageCode.
            Language aLanguage = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", aLanguage.IDLanguage.ToString());

            int defLanguageID = -1;
            // If the rule does not use the default language, -1 is substituted, so the
            // default-language joins (PDLA aliases) look for language ID -1 instead of the real
            // default.
            if (rule.UseDefLanguage) {
                defLanguageID = _core.GetDefaultLanguageID();
            } 
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defLanguageID.ToString());

            return cmd;
        }
    }
}
