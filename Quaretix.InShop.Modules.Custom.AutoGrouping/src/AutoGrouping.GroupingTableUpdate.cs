/*
 * Rebuilds, for one grouping rule, the working table named by TempProductGroupingTable, which
 * lists each group as a grouping value plus an optional main product. Each update method creates
 * the session temp table #tmpProductGrouping, fills it through SQL templates, merges it into the
 * working table with inserts, updates and delete marks, and then drops it. The command builders
 * only produce SQL text. The runners call them in a fixed order, because each later statement
 * reads the temp table that the earlier ones filled. The builders leave most placeholders in
 * braces for execTemplateQueryForTables to fill.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Xml;
using XmlWriter = System.Xml.XmlWriter;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    partial class AutoGrouping
    {
        private string getCommandForUpdateTempGroupingTable_Changes_MainProduct(string cmdType, bool isHavingCountCondition, DateTime fromDate, EnumDraftMode draftMode)
        {
            string cmd;
            // ToUpper makes the step name case-insensitive. An unknown name falls through to the
            // default case and yields an empty command.
            switch (cmdType.ToUpper())
            {
                case "CREATETMP":
                    // The primary key on intIDMainProduct allows each main product in only one
                    // temp row. Later inserts must therefore filter out products that are already
                    // present.
                    cmd = "  --Naplnim si docasnou tabulku hodnot skupin se zmenenymi polozkami, tj. skupin, v nichz doslo ke zmene  \nCREATE TABLE #tmpProductGrouping ( intIDMainProduct int not null primary key, strGroupingValue nvarchar(255) not null ) \n";
                    break;
                case "DROPTMP":
                    cmd = "Drop table #tmpProductGrouping";
                    break;
                case "PREPAREGROUPEDVALUES":
                    // Collects groups in which some banded product changed, together with the main
                    // product matched to each group. The inner T1 lists every main product whose
                    // {MainGroupingField} equals a changed grouping value. The outer select then
                    // reduces T1 to one row per value.
                    cmd = $"INSERT INTO #tmpProductGrouping (intIDMainProduct, strGroupingValue)  \nSELECT T.intIDProduct, T.GroupingValue  \nFROM ( SELECT Min(T1.intIDProduct) as intIDProduct, cast(T1.GroupingValue as nvarchar(255)) as GroupingValue \n FROM (  \n  SELECT MainProduct.intIDProduct, TChanged.GroupingValue  \n  FROM Product as MainProduct \n    INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {{DRAFT_MAINISO}} \n    INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase \n";
                    cmd += $"    LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n    LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n    INNER JOIN (      --joinuji na subselekt zmenenych groupovanych vyrobku, v ni NEMUZE byt podminka HAVING Count > 1, protoze zmenena by mohla byt jen jedna polozka\n      SELECT {{GroupingValueField}} as GroupingValue from Product as BandedProduct \n         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {{DRAFT_BANDEDISO}} \n         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n";
                    // The deleted-row filter is inside an SQL comment here. A banded product
                    // deleted since @datChangedOn still marks its group as changed, so the group
                    // can later lose members or be marked removed.
                    cmd += $"         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n      WHERE IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn) >= @datChangedOn  -- jen zmenene nebo vytvorene nebo smazane od zadaneho data: {fromDate.ToString("s")}  \n        --AND BandedISO.bitIsDeleted=0  \n        {{ANDWHERE}} \n     GROUP BY {{GroupingValueField}}  \n";
                    // Main and banded products are matched only by equal grouping values.
                    // {MainGroupingField} and {GroupingValueField} must produce comparable
                    // expressions for the same rule.
                    cmd += $"   ) as TChanged ON TChanged.GroupingValue = {{MainGroupingField}}  \n";

                    // With a single rule and main-product creation enabled both globally and on
                    // the rule, an extra join keeps only groups that still have at least two
                    // non-deleted banded products. Otherwise a changed group of any size is kept.
                    if (isHavingCountCondition)
                    {
                        cmd += $"   INNER JOIN (     --joinuji na vsechny groupovane vyrobky - zde teprve lze dat podminku HAVING Count > 1\n     SELECT {{GroupingValueField}} as GroupingValue from Product as BandedProduct \n         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and BandedISO.bitIsDeleted=0 and {{DRAFT_BANDEDISO}} \n         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n";
                        cmd += $"         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n     WHERE   \n         BandedISO.bitIsDeleted=0  --jen nesmazane polozky\n         {{ANDWHERE}} \n   GROUP BY {{GroupingValueField}}  \n";
                        cmd += "   HAVING Count(BandedProduct.intIDProduct) > 1  \n";
                        cmd += $"   ) as TAll ON TAll.GroupingValue = {{MainGroupingField}}  \n";
                    }

                    // Min picks the lowest product id per grouping value. For example, if main
                    // products 15 and 42 both match the value Red, only (15, Red) is inserted. The
                    // cast to nvarchar(255) makes the value fit the temp column.
                    cmd += $" WHERE MainISO.bitIsDeleted=0  \n    {{MAINANDWHERE}} \n) as T1  \n GROUP BY T1.GroupingValue  --pro pripad, kdy vyhovuje vice hlavnich vyrobku, bere se jen prvni \n) as T ";

                    break;
                case "PREPAREGROUPEDVALUESWITHCHANGEDMAIN":
                    // Runs only when the rule does not create main products. It adds groups whose
                    // main product changed since @datChangedOn. Here TChanged also excludes
                    // deleted banded products.
                    cmd = $" --do docasne tabulky doplnim skupiny, u nichz doslo ke zmene jen v hlavnim vyrobku  \nINSERT INTO #tmpProductGrouping (intIDMainProduct, strGroupingValue)  \nSELECT T.intIDProduct, cast(T.GroupingValue as nvarchar(255))  \n FROM ( --subselect skupin se zmenenym hlavnim vyrobkem \nSELECT MainProduct.intIDProduct, TChanged.GroupingValue \nFROM Product as MainProduct \n INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {{DRAFT_MAINISO}} \n INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase \n";
                    cmd += $"  LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n  LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n   INNER JOIN (      --joinuji na subselekt vsech zgrupovanych vyrobku    \n     SELECT {{GroupingValueField}} as GroupingValue from Product as BandedProduct \n         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {{DRAFT_BANDEDISO}} \n         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n";
                    cmd += $"         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n     WHERE IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn) >= @datChangedOn  -- jen zmenene nebo vytvorene nebo smazane od zadaneho data: {fromDate.ToString("s")}  \n        AND BandedISO.bitIsDeleted=0  \n     {{ANDWHERE}} \n   GROUP BY {{GroupingValueField}}  \n";
                    // In this step the HAVING filter applies to the changed banded products
                    // themselves. It does not apply to all members of the group.
                    if (isHavingCountCondition)  cmd += "  HAVING count(BandedProduct.intIDProduct)>1   \n";
                    cmd += $"   ) as TChanged ON TChanged.GroupingValue = {{MainGroupingField}}  \n";
                    // Only values not yet inserted by PREPAREGROUPEDVALUES are added, so a group
                    // found in both steps keeps the main product chosen first.
                    cmd += $" WHERE MainISO.bitIsDeleted=0 and IsNull(MainISO.datChangedOn, MainISO.datCreatedOn) >= @datChangedOn  --jen zmenene hlavni vyrobky \n    {{MAINANDWHERE}} \n ) as T \n LEFT JOIN #tmpProductGrouping as TExisting ON TExisting.strGroupingValue = T.GroupingValue \n WHERE TExisting.strGroupingValue is null --jeste se v docasne tabulce nenachazeji  \n";
                    break;
                case "ADDMISSINGEXISTING":
                    // Copies rows from the working table back into the temp table when their
                    // grouping value still belongs to existing non-deleted banded products.
                    // Without this step, MARKREMOVED would flag groups that still exist but had no
                    // recent change.
                    cmd = $"INSERT INTO #tmpProductGrouping (intIDMainProduct, strGroupingValue)  \n SELECT  G.intIDMainProduct, G.strGroupingValue  \n FROM  {TempProductGroupingTable} as G \n";
                    cmd += $"   INNER JOIN (     --join na vsechny groupovane vyrobky s podminkou HAVING Count > 1, tj. skutecne existujici skupiny   \n     SELECT {{GroupingValueField}} as GroupingValue from Product as BandedProduct \n         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and BandedISO.bitIsDeleted=0 and {{DRAFT_BANDEDISO}} \n         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n";
                    cmd += $"         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n     WHERE   \n         BandedISO.bitIsDeleted=0  --jen nesmazane polozky\n         {{ANDWHERE}} \n   GROUP BY {{GroupingValueField}}  \n";
                    if (isHavingCountCondition)  cmd += "   HAVING Count(BandedProduct.intIDProduct) > 1  \n";
                    // T2 skips grouping values that are already present. T3 skips main products
                    // that are already present, which would otherwise violate the temp table's
                    // primary key on intIDMainProduct.
                    cmd += "   ) as T ON Cast(T.GroupingValue as nvarchar(255)) = G.strGroupingValue  \n   LEFT JOIN #tmpProductGrouping as T2 ON T2.strGroupingValue = G.strGroupingValue  \n   LEFT JOIN #tmpProductGrouping as T3 ON T3.intIDMainProduct = G.intIDMainProduct  \nWHERE T2.strGroupingValue is null and T3.intIDMainProduct is null ";
                    break;

                case "ADDINDIRECTLYMODIFIEDGROUPS":
                    // For temp values that have a row in ProductGrouping for this rule and draft
                    // flag, but no row yet in the working table, this inserts a row that keeps the
                    // existing intIDProductGrouping. IDENTITY_INSERT is switched on only around
                    // that insert, so the existing id can be written. strPrevGroupingValue
                    // receives the value stored in ProductGrouping.
                    cmd = $"--pridam neprimo zmenene skupiny, (v jejich polozkach nedoslo ke zmene) a ktere jeste nejsou v tabulce {TempProductGroupingTable} \nSET IDENTITY_INSERT {TempProductGroupingTable} ON; \nINSERT INTO {TempProductGroupingTable} (intIDRule, intIDProductGrouping, intIDMainProduct, strGroupingValue, strPrevGroupingValue, datCreatedOn)\nSELECT ProductGrouping.intIDRule, ProductGrouping.intIDProductGrouping, TNew.intIDMainProduct, TNew.strGroupingValue, ProductGrouping.strGroupingValue, ProductGrouping.datCreatedOn  \n FROM #tmpProductGrouping as TNew \n    LEFT JOIN {TempProductGroupingTable} as TExisting ON TNew.strGroupingValue = TExisting.strGroupingValue  and TExisting.intIDRule=@IDGroupingRule   \n    INNER JOIN ProductGrouping ON TNew.strGroupingValue = ProductGrouping.strGroupingValue and ProductGrouping.intIDRule=@IDGroupingRule and ProductGrouping.bitIsDraft={{ISDRAFT}}  \nWHERE  TExisting.strGroupingValue is null  \n; SET IDENTITY_INSERT {TempProductGroupingTable} OFF; \n";
                    break;
                case "ADDNEWGROUPS":

                    // Inserts the remaining temp values as new groups with a null previous value.
                    // This must run after ADDINDIRECTLYMODIFIEDGROUPS. If it ran first, groups
                    // already known in ProductGrouping would be inserted here without their
                    // existing ids, and the earlier step would then skip them.
                    cmd = $"--pridam nove skupiny, ktere jeste nejsou v tabulce {TempProductGroupingTable}\nINSERT INTO {TempProductGroupingTable} (intIDRule, intIDMainProduct, strGroupingValue, strPrevGroupingValue)\nSELECT @IDGroupingRule, TNew.intIDMainProduct, TNew.strGroupingValue, null  \n FROM #tmpProductGrouping as TNew \n    LEFT JOIN {TempProductGroupingTable} as TExisting ON TNew.strGroupingValue = TExisting.strGroupingValue and TExisting.intIDRule=@IDGroupingRule   \nWHERE  TExisting.strGroupingValue is null ";
                    break;
                case "UPDATECHANGEDGROUPS":
                    // Only rows whose main product differs are updated, and they also get a new
                    // datChangedOn. Rows inserted by the two steps above already carry the temp
                    // main product, so they are not touched.
                    cmd = $"--opravuji zmenene skupiny v {TempProductGroupingTable}  \nUPDATE {TempProductGroupingTable}  \n     SET intIDMainProduct = TNew.intIDMainProduct, datChangedOn=GetDate()  \nFROM {TempProductGroupingTable}   \n INNER JOIN #tmpProductGrouping as TNew  ON TNew.strGroupingValue = {TempProductGroupingTable}.strGroupingValue    \nWHERE  {TempProductGroupingTable}.intIDMainProduct <> TNew.intIDMainProduct  \n    AND {TempProductGroupingTable}.intIDRule=@IDGroupingRule \n";
                    break;
                case "MARKREMOVED":
                    // Every row of this rule whose grouping value is missing from the temp table
                    // gets bitIsDeleted = 1. This includes rows that the earlier steps did not
                    // fetch, which is why ADDMISSINGEXISTING must run first.
                    cmd = $"--oznacim v {TempProductGroupingTable} jako smazane skupiny, ktere jiz nejsou v nove docasne tabulce #tmpProductGrouping \nUPDATE {TempProductGroupingTable} Set bitIsDeleted = 1 \n FROM {TempProductGroupingTable} \n    LEFT JOIN  #tmpProductGrouping as TNew ON TNew.strGroupingValue = {TempProductGroupingTable}.strGroupingValue    \nWHERE  TNew.strGroupingValue is null \n    AND {TempProductGroupingTable}.intIDRule = @IDGroupingRule  \n";
                    break;
                default:
                    // An empty command is returned so the caller still gets a string. The
                    // {ISDRAFT} replacement below then has no effect on it.
                    cmd = string.Empty;
                    break;
            }

            // {ISDRAFT} becomes 1 only in ONLYDRAFTS mode and 0 in every other mode. The
            // ADDINDIRECTLYMODIFIEDGROUPS step runs through execQuery instead of the template
            // runner, so its draft filter has to be filled here.
            string drmode = "0";
            if (draftMode == EnumDraftMode.ONLYDRAFTS) drmode="1";
            cmd = cmd.Replace("{ISDRAFT}", drmode);
            return cmd;
        }
        /// <summary>
        /// Updates the working table from changes since fromDate while keeping a main product per
        /// group. The steps run in this order: create temp table, collect changed groups,
        /// optionally add groups with a changed main product, re-add still existing groups, insert
        /// known and new groups, update main products, mark vanished groups, drop. Every step
        /// depends on #tmpProductGrouping staying in the same database session between the separate
        /// execQuery calls.
        /// </summary>
        private void updateTempGroupingTable_Changes_MainProduct(GroupingRule rule, int rulesCount, DateTime fromDate, EnumDraftMode draftMode)
        {
            string procName = "updateTempGroupingTable_Changes_MainProduct";
            _lastPhase = procName;
            // The alias strings match the table aliases written into the SQL templates, such as
            // BandedISO and MainPLA. Renaming an alias in only one place breaks the generated SQL.
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            // The HAVING conditions are enabled only for a lone rule that creates main products.
            // For example, rulesCount 2 gives false, so groups of any size are kept even when the
            // rule creates main products.
            bool isHavingCountCondition = (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled);

            //create temp table
            string cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("CREATETMP", isHavingCountCondition, fromDate, draftMode);
            // The CREATE has no existence check, so the table must not already exist in the
            // session. The DROPTMP step at the end is what allows the next run to create it again.
            execQuery(cmd, (List<SqlParameter>) null, $"{procName} - create temp table");

            //EXISTING
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("PREPAREGROUPEDVALUES", isHavingCountCondition, fromDate, draftMode);
            // The template runner receives both alias sets and fromDate to complete the
            // placeholders of this step.
            execTemplateQueryForTables(cmd, rule, fromDate, $"{procName}-prepare grouped values with main product, where banded is changed", mainTables, bandedTables, null, draftMode);
            

            //NEW or ADDED - je-li tam jen CreateMain.Enabled, je treba nacist take skupiny s nezmenenym hl. produktem, protoze se jeste mohlo zmenit pridani nebo odebrani doplnkovych produktu, na ktere to nebude brane v potaz, pokud nezmeni polozku
            if (!rule.CreateMainProductEnabled)
            {
                cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("PREPAREGROUPEDVALUESWITHCHANGEDMAIN", isHavingCountCondition, fromDate, draftMode);
                execTemplateQueryForTables(cmd, rule, fromDate, $"{procName}-prepare grouped values with changed main product", mainTables, bandedTables, null, draftMode);
            }
            
            //zapsat do souboru
            writeTableToLog("#tmpProductGrouping", 100);

            // at uz jsou nove skupiny z changedProducts, nebo tyto i z exportPlanem: 
            // mohlo se totiz stat, ze je sice zmenena jen jedna polozka groupovane skupiny (aktualizuje se prici v _ProductGrouping), ale ostatni se zrovna nemeni a jsou vylouceny clausuli where. Je ale tu ale stav na exportnim planu ~~tj. je nutne nahrat vsechny w skupiny, a porovnat k sobe ty, ktere byly nejakym zpusobem zmeneny a uz existuji
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("ADDMISSINGEXISTING", isHavingCountCondition, fromDate, draftMode);
            // The returned count decides whether the temp table is logged again, so the log is
            // repeated only when rows were added.
            int addedCount = execTemplateQueryForTables(cmd, rule, fromDate,$"{procName}-adding missing existing values to temp table", mainTables, bandedTables, null, draftMode );
            if (addedCount > 0) writeTableToLog("#tmpProductGrouping", 100);

            //nastrcit jiz existujici skupiny, u nichz se nezmenila polozka se skupinou, ta by jinak byla oznacena jako neexistujici
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("ADDINDIRECTLYMODIFIEDGROUPS", isHavingCountCondition, fromDate, draftMode);
            // This step and the later ones need no template filling, so execQuery runs them with
            // just the rule id behind @IDGroupingRule.
            addedCount = execQuery(cmd, rule.IDGroupingRule, $"{procName}-adding indirectly modified groups");
            if (addedCount > 0) writeTableToLog($"{TempProductGroupingTable}", 100);

            //a doplnit nove nazvy skupin, ktere nejsou v tableProductGrouping. 
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("ADDNEWGROUPS", isHavingCountCondition, fromDate, draftMode);
            // Values handled by the previous step are already in the working table and are skipped
            // by the LEFT JOIN.
            addedCount = execQuery(cmd, rule.IDGroupingRule, $"{procName}-adding new groups");
            if (addedCount > 0) writeTableToLog($"{TempProductGroupingTable}", 100);

            // Must run before MARKREMOVED, which uses the same temp table as its list of surviving
            // values.
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("UPDATECHANGEDGROUPS", isHavingCountCondition, fromDate,draftMode);
            int updatedCount = execQuery(cmd, rule.IDGroupingRule, $"{procName}-updating changed groups");

            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("MARKREMOVED", isHavingCountCondition, fromDate, draftMode);
            execQuery(cmd, rule.IDGroupingRule, $"{procName}-marking deleted groups");

            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("DROPTMP", isHavingCountCondition, fromDate, draftMode);
            // Dropping the table here frees its name for the next call in the same session.
            execQuery(cmd, (List<SqlParameter>) null, $"{procName}-dropping temp table");
        }
        /// <summary>
        /// Asynchronous twin of updateTempGroupingTable_Changes_MainProduct with the same steps and
        /// SQL. Each step is awaited before the next is built, which keeps the order that the
        /// shared temp table requires.
        /// </summary>
        private async Task updateTempGroupingTable_Changes_MainProductAsync(GroupingRule rule, int rulesCount, DateTime fromDate, EnumDraftMode draftMode)
        {
            string procName = "updateTempGroupingTable_Changes_MainProduct";
            _lastPhase = procName;
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            bool isHavingCountCondition = (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled);

            //create temp table
            string cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("CREATETMP", isHavingCountCondition, fromDate, draftMode);
            await execQueryAsync(cmd, (List<SqlParameter>) null, $"{procName} - create temp table");

            //EXISTING
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("PREPAREGROUPEDVALUES", isHavingCountCondition, fromDate, draftMode);
            await execTemplateQueryForTablesAsync(cmd, rule, fromDate, $"{procName}-prepare grouped values with main product, where banded is changed", mainTables, bandedTables, null, draftMode);

            //NEW or ADDED - je-li tam jen CreateMain.Enabled, je treba nacist take skupiny s nezmenenym hl. produktem, protoze se jeste mohlo zmenit pridani nebo odebrani doplnkovych produktu, na ktere to nebude brane v potaz, pokud nezmeni polozku
            if (!rule.CreateMainProductEnabled)
            {
                cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("PREPAREGROUPEDVALUESWITHCHANGEDMAIN", isHavingCountCondition, fromDate, draftMode);
                await execTemplateQueryForTablesAsync(cmd, rule, fromDate, $"{procName}-prepare grouped values with changed main product", mainTables, bandedTables, null, draftMode);
            }

            //zapsat do souboru
            await writeTableToLogAsync("#tmpProductGrouping", 100);

            // at uz jsou nove skupiny z changedProducts, nebo tyto i z exportPlanem: 
            // mohlo se totiz stat, ze je sice zmenena jen jedna polozka groupovane skupiny (aktualizuje se prici v _ProductGrouping), ale ostatni se zrovna nemeni a jsou vylouceny clausuli where. Je ale tu ale stav na exportnim planu ~~tj. je nutne nahrat vsechny w skupiny, a porovnat k sobe ty, ktere byly nejakym zpusobem zmeneny a uz existuji
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("ADDMISSINGEXISTING", isHavingCountCondition, fromDate, draftMode);
            int addedCount = await execTemplateQueryForTablesAsync(cmd, rule, fromDate, $"{procName}-adding missing existing values to temp table", mainTables, bandedTables, null, draftMode);
            if (addedCount > 0) await writeTableToLogAsync("#tmpProductGrouping", 100);

            //nastrcit jiz existujici skupiny, u nichz se nezmenila polozka se skupinou, ta by jinak byla oznacena jako neexistujici
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("ADDINDIRECTLYMODIFIEDGROUPS", isHavingCountCondition, fromDate, draftMode);
            addedCount = await execQueryAsync(cmd, rule.IDGroupingRule, $"{procName}-adding indirectly modified groups");
            if (addedCount > 0) await writeTableToLogAsync($"{TempProductGroupingTable}", 100);

            //a doplnit nove nazvy skupin, ktere nejsou v tableProductGrouping. 
            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("ADDNEWGROUPS", isHavingCountCondition, fromDate, draftMode);
            addedCount = await execQueryAsync(cmd, rule.IDGroupingRule, $"{procName}-adding new groups");
            if (addedCount > 0) await writeTableToLogAsync($"{TempProductGroupingTable}", 100);

            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("UPDATECHANGEDGROUPS", isHavingCountCondition, fromDate, draftMode);
            int updatedCount = await execQueryAsync(cmd, rule.IDGroupingRule, $"{procName}-updating changed groups");

            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("MARKREMOVED", isHavingCountCondition, fromDate, draftMode);
            await execQueryAsync(cmd, rule.IDGroupingRule, $"{procName}-marking deleted groups");

            cmd = getCommandForUpdateTempGroupingTable_Changes_MainProduct("DROPTMP", isHavingCountCondition, fromDate, draftMode);
            await execQueryAsync(cmd, (List<SqlParameter>) null, $"{procName}-dropping temp table");
        }

        /// <summary>
        /// Returns SQL steps for a full rebuild of groups without a main product. None of these
        /// steps contain {ISDRAFT}, so no draft substitution is done here. An unknown step name
        /// returns the initial empty string.
        /// </summary>
        private string getCommandForUpdateTempGroupingTable_All_NoMainProduct(string cmdType)
        {
            string cmd = string.Empty;
            switch (cmdType.ToUpper())
            {
                case "CREATETMP":
                    // The temp table is dropped first if it exists, so a table left over in the
                    // session does not make the CREATE fail. Its only column is the grouping
                    // value, which is also its primary key.
                    cmd= "if OBJECT_ID('tempdb..#tmpProductGrouping') is not null drop table #tmpProductGrouping; CREATE TABLE #tmpProductGrouping ( strGroupingValue nvarchar(255) not null primary key) \n";
                    break;
                case "DROPTMP":
                    cmd= "Drop table #tmpProductGrouping";
                    break;
                case "PREPAREGROUPEDVALUES":
                    // Takes all non-deleted banded products with no date filter and keeps only
                    // grouping values shared by more than one product. For example, a value held
                    // by a single product is left out.
                    cmd= $"INSERT INTO #tmpProductGrouping  \n SELECT cast(TAll.GroupingValue as nvarchar(255) ) \n FROM  \n (  \n     SELECT {{GroupingValueField}} as GroupingValue  \n         From Product as BandedProduct \n             INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {{DRAFT_BANDEDISO}} \n             INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n";
                    cmd += $"             LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {{CURRENTLANGUAGEID}} \n             LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {{DEFAULTLANGUAGEID}} \n         WHERE BandedISO.bitIsDeleted=0  \n         {{ANDWHERE}} \n   GROUP BY {{GroupingValueField}}  \n   HAVING Count(*) > 1  \n ) as TAll \n";
                    break;
                case "INSERTNONEXISTING":
                    // Inserts a main-productless row for each temp value unless the rule already
                    // has such a row whose strPrevGroupingValue equals the value and whose draft
                    // flag equals @bitIsDraft.
                    cmd= $"INSERT INTO {TempProductGroupingTable} (intIDRule, intIDMainProduct, strGroupingValue, strPrevGroupingValue) \n SELECT @IDGroupingRule, null, T.strGroupingValue, null  \n FROM  #tmpProductGrouping as T \n   LEFT JOIN {TempProductGroupingTable} as Existing ON Existing.strPrevGroupingValue = T.strGroupingValue and Existing.intIDMainProduct is null  and Existing.intIDRule = @IDGroupingRule and Existing.bitIsDraft=@bitIsDraft \n WHERE Existing.intIDProductGrouping is null  \n";
                    break;
                case "MARKDELETED":
                    // Any row of the rule whose current grouping value is absent from the temp
                    // table is flagged deleted. The check does not look at whether the row has a
                    // main product.
                    cmd= $"UPDATE {TempProductGroupingTable} Set bitIsDeleted=1  \nFROM {TempProductGroupingTable}  \n   LEFT JOIN #tmpProductGrouping as TNew  ON TNew.strGroupingValue = {TempProductGroupingTable}.strGroupingValue  \nWHERE  {TempProductGroupingTable}.intIDRule = @IDGroupingRule and TNew.strGroupingValue is null \n";
                    break;
            }

            // The empty string remains for unknown step names.
            return cmd;
        }
        private void updateTempGroupingTable_All_NoMainProduct(GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            string procName = "updateTempGroupingTable_All_NoMainProduct";
            _lastPhase = procName;
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            bool isHavingCountCondition = (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled);
            // DateTime.MinValue only satisfies the template runner's signature. These templates
            // have no @datChangedOn filter.
            DateTime fromDate = DateTime.MinValue;

            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.Add(new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
            // The bool becomes the bit compared in INSERTNONEXISTING. It is true only in
            // ONLYDRAFTS mode.
            sqlParams.Add(new SqlParameter("@bitIsDraft", (draftMode == EnumDraftMode.ONLYDRAFTS)));

            //create temp table
            string cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("CREATETMP");
            execQuery(cmd, (List<SqlParameter>) null, $"{procName}-creating tmp table");
            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("PREPAREGROUPEDVALUES");
            // The only templated step, so it is the only one given the alias sets and the draft
            // mode.
            execTemplateQueryForTables(cmd, rule, fromDate, $"{procName}-prepare grouped values without main product", mainTables, bandedTables, null, draftMode);

            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("INSERTNONEXISTING");
            // Needs both parameters from sqlParams, unlike MARKDELETED below, which needs only the
            // rule id.
            execQuery(cmd, sqlParams, $"{procName}-insert non existing without main product");

            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("MARKDELETED");
            // Runs after the insert, so rows inserted just now match their temp values and are not
            // flagged.
            execQuery(cmd, rule.IDGroupingRule, $"{procName}-marking deleted");

            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("DROPTMP");
            execQuery(cmd, (List<SqlParameter>) null, $"{procName}-dropping temp table");
        }
        /// <summary>
        /// Asynchronous twin of updateTempGroupingTable_All_NoMainProduct. Each awaited step
        /// completes before the next step reads the shared temp table.
        /// </summary>
        private async Task updateTempGroupingTable_All_NoMainProductAsync(GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            string procName = "updateTempGroupingTable_All_NoMainProduct";
            _lastPhase = procName;
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            bool isHavingCountCondition = (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled);
            DateTime fromDate = DateTime.MinValue;

            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.Add(new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
            sqlParams.Add(new SqlParameter("@bitIsDraft", (draftMode==EnumDraftMode.ONLYDRAFTS)));

            //create temp table
            string cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("CREATETMP");
            await execQueryAsync(cmd, (List<SqlParameter>) null, $"{procName}-creating tmp table");
            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("PREPAREGROUPEDVALUES");
            await execTemplateQueryForTablesAsync(cmd, rule, fromDate, $"{procName}-prepare grouped values without main product", mainTables, bandedTables, null, draftMode);

            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("INSERTNONEXISTING");
            await execQueryAsync(cmd, sqlParams, $"{procName}-insert non existing without main product");

            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("MARKDELETED");
            await execQueryAsync(cmd, rule.IDGroupingRule, $"{procName}-marking deleted");

            cmd = getCommandForUpdateTempGroupingTable_All_NoMainProduct("DROPTMP");
            await execQueryAsync(cmd, (List<SqlParameter>) null, $"{procName}-dropping temp table");
        }

        /// <summary>
        /// Rebuilds all groups of the rule with main products. It creates and fills the temp table,
        /// updates the grouping values of existing rows, inserts missing rows, marks rows as
        /// removed, and then drops the temp table. The steps come from
        /// getCommandForUpdateTempGroupingTable_All_MainProduct, which also receives the HAVING
        /// flag. Only the prepare step goes through the template runner.
        /// </summary>
        private void updateTempGroupingTable_All_MainProduct(GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            string procName = "updateTempGroupingTable_All_MainProduct";
            _lastPhase = procName;
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            bool isHavingCountCondition = (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled);

            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.Add(new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
            // DateTime.MinValue is passed as the date to the template runner, so this rebuild has
            // no change window.
            DateTime fromDate = DateTime.MinValue;

            string cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("createtmp", isHavingCountCondition);
            execQuery(cmd, (List<SqlParameter>) null, $"{procName}-creating temp table ");
            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("PREPAREGROUPEDVALUES", isHavingCountCondition);
            execTemplateQueryForTables(cmd, rule, fromDate, $"{procName}-prepare grouped values with main product", mainTables, bandedTables, null, draftMode);

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("UPDATEGROUPINGVALUEEXISTING", isHavingCountCondition);
            // Existing rows are updated before new rows are inserted. The same sqlParams list,
            // holding only @IDGroupingRule, serves all three merge steps.
            execQuery(cmd, sqlParams, $"{procName}-updating GroupingValue of existing");

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("INSERTNONEXISTING", isHavingCountCondition);
            execQuery(cmd, sqlParams, $"{procName}-insert non existing with main product");

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("MARKASREMOVED", isHavingCountCondition);
            // Marking runs last among the merge steps, after the updates and inserts above have
            // run.
            execQuery(cmd, sqlParams, $"{procName}-marking as removed ");

            cmd = getCommandForUpdateTempGroupingTable_All_MainProduct("DROPTEMP", isHavingCountCondition);
            // The temp table is dropped at the end of the run, after all merge steps.
            execQuery(cmd, (List<SqlParameter>) null, $"{procName}-dropping temp table");
        }

    }
}
