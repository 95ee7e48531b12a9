/*
 * Builds and runs the T-SQL that stages auto-grouping results for one GroupingRule and then adds
 * new couplings to CoupledProduct. fillTempMainProductsTable collects the rule's main products
 * into #AGMainProduct. fillCoupledProductsTable then fills #AGCoupledProduct, either by pairing
 * those main products with matching banded products (so it must run after the main table is
 * filled) or by pairing each group member with the others, and finally copies the missing rows
 * into CoupledProduct. Every step has a synchronous and an async twin that share one command
 * builder. Counts go to the result's AffectedCounts, and _lastPhase records the running phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Framework;
using System.Data.SqlClient;
using BusinessConfigModule;
using DynSql;
using InShopModuleInterface.Shop;
using Logging;
using LayoutModule;
using ShopManager;
using System.Threading.Tasks;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    partial class AutoGrouping
    {
        private string prepareCommandForFillTempMainProductsTable(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, List<SqlParameter> parameters) {
            string cmd = string.Empty;

            // In full mode the first branch keeps every live main product that already has
            // couplings of significance 7, whatever the rule's filters. The second branch adds
            // live main products whose grouping field matches a grouping value found among the
            // live banded products that pass the rule's filter.
            if (!changes) {
                cmd = @"INSERT INTO #AGMainProduct (IDGroupingRule, intIDProduct)  
SELECT DISTINCT @IDGroupingRule, MainProduct.intIDProduct  
from Product as MainProduct 
  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {DRAFT_MAINISO}
  INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase 
  INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = MainProduct.intIDProduct 
 WHERE MainISO.bitIsDeleted=0  and CoupledProduct.intSignificance = 7  -- 7 = AUTOGROUPED   
UNION 
SELECT @IDGroupingRule, MainProduct.intIDProduct  
From Product as MainProduct 
  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {DRAFT_MAINISO}
  INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase 
  LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}
  LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
   INNER JOIN ( 
     SELECT {GroupingValueField} as GroupingValue  
     From Product as BandedProduct 
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO}
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
     WHERE BandedISO.bitIsDeleted=0  
    {ANDWHERE}
   GROUP BY {GroupingValueField}  
";
                // Only when this is the sole rule and both create-main switches are on are
                // grouping values carried by a single banded product dropped. For example, a value
                // shared by one product gives Count = 1 and is excluded, while a value shared by
                // two is kept.
                if (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled)
                    cmd +=
@"   HAVING Count(BandedProduct.intIDProduct)>1  
";
                // {MainGroupingFieldPrefix} is written directly before T1.GroupingValue, so it
                // must be SQL text that can stand in front of a column expression, or be empty.
                cmd +=
@"   ) as T1 ON {MainGroupingFieldPrefix}T1.GroupingValue = {MainGroupingField}  
WHERE MainISO.bitIsDeleted=0 
    {MAINANDWHERE}
";
            } 
      else {
                // jen zmenene
                cmd = @"INSERT INTO #AGMainProduct (IDGroupingRule, intIDProduct) 
SELECT DISTINCT @IDGroupingRule, MainProduct.intIDProduct  
from Product as MainProduct  
  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {DRAFT_MAINISO}
  INNER JOIN ProductBase as MainPB ON MainProduct.intIDProductBase = MainPB.intIDProductBase 
  INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = MainProduct.intIDProduct 
  INNER JOIN Product as BandedProduct ON CoupledProduct.intIDCoupledProduct = BandedProduct.intIDProduct 
  INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO}
 WHERE MainISO.bitIsDeleted=0  /*and BandedISO.bitIsDeleted=0 kdyby byl smazany po zadanem datu, tak je to taky zmena seskupeni */ and CoupledProduct.intSignificance = 7   -- 7 = AUTOGROUPED 
  AND ( IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn) >= @datChangedOn 
  or (IsNull(MainISO.datChangedOn, MainISO.datCreatedOn) >= @datChangedOn and IsNull(MainPB.Type,0) <> 4) ) 
UNION 
  -- skupiny, v jejichz polozkach doslo ke zmene  - bez podminky na pocet > 1 
SELECT @IDGroupingRule, MainProduct.intIDProduct  
FROM Product as MainProduct 
 INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {DRAFT_MAINISO}
 INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase 
  LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}
  LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
   INNER JOIN (  --subselekt zmenenych groupovanych vyrobku, bez podminky HAVING count > 1 
     SELECT {GroupingValueField} as GroupingValue from Product as BandedProduct 
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO} 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
     WHERE IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn) >= @datChangedOn  -- jen zmenene nebo vytvorene nebo smazane od zadaneho data: " + fromDate.ToString("s") + @"  
        --AND BandedISO.bitIsDeleted=0  
     {ANDWHERE}
     GROUP BY {GroupingValueField}  
   ) as T1 ON {MainGroupingFieldPrefix}T1.GroupingValue = {MainGroupingField}  
";
                // In changes mode the first branch takes existing autogrouped main products whose
                // coupled product, or whose main product of a type other than 4, changed since
                // @datChangedOn; banded rows there are not filtered by bitIsDeleted. The second
                // branch requires a grouping value that has a changed banded product (T1) and also
                // appears among all live banded products (T2). A value with one changed and one
                // unchanged product therefore passes both joins.
                cmd +=
@"   INNER JOIN (  --subselect vsech (i nezmenenych) groupovanych vyrobku, s podminkou HAVING count > 1  
     SELECT {GroupingValueField} as GroupingValue from Product as BandedProduct 
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO}
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
     WHERE BandedISO.bitIsDeleted=0  
         {ANDWHERE}
     GROUP BY {GroupingValueField}  
";
                // Same single-rule restriction as in full mode, but applied only to T2, so the
                // changed-values subselect T1 keeps groups of any size.
                if (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled)
                    cmd +=
@"     HAVING Count(BandedProduct.intIDProduct)>1  
";
                // T1 and T2 are both inner joins on the same main grouping field, so a main
                // product must match a value in each of them.
                cmd +=
@"   ) as T2 ON {MainGroupingFieldPrefix}T2.GroupingValue = {MainGroupingField}  
";
                // This WHERE belongs to the second UNION branch and is appended after both joins,
                // because SQL needs every JOIN clause to come before the WHERE.
                cmd +=
@" WHERE MainISO.bitIsDeleted=0  
    {MAINANDWHERE}
";
                // When the rule does not create main products, a third branch adds main products
                // that were themselves created or changed since @datChangedOn and still match a
                // live banded grouping value.
                if (!rule.CreateMainProductEnabled) {
                    cmd +=
@"UNION 
  -- skupiny, jejichz hlavni vyrobky byly zmeneny 
SELECT @IDGroupingRule, MainProduct.intIDProduct  
FROM Product as MainProduct 
 INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and {DRAFT_MAINISO}
 INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase 
  LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}
  LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
   INNER JOIN ( 
     SELECT {GroupingValueField} as GroupingValue from Product as BandedProduct 
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO}
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID}
     WHERE BandedISO.bitIsDeleted=0  
        {ANDWHERE}
   GROUP BY {GroupingValueField}  
";
                    // This condition requires rule.CreateMainProductEnabled, while the enclosing
                    // block only runs when that flag is false, so the test always evaluates false
                    // here.
                    if (rulesCount == 1 && _options.CreateMainEnabled && rule.CreateMainProductEnabled)
                        cmd +=
@"   HAVING Count(BandedProduct.intIDProduct)>1  
";
                    // Unlike the other branches, this one filters on the main product's own change
                    // timestamp, falling back to its creation time when the change time is null.
                    cmd +=
@"   ) as T1 ON {MainGroupingFieldPrefix}T1.GroupingValue = {MainGroupingField}  
 WHERE MainISO.bitIsDeleted=0  
    AND IsNull(MainISO.datChangedOn, MainISO.datCreatedOn) >= @datChangedOn --jen zmenene vyrobky 
    {MAINANDWHERE}
";
                }
                // Only changes mode references @datChangedOn. The fromDate inserted into the text
                // above sits inside an SQL line comment, so only this parameter affects the
                // filter.
                parameters.Add(new SqlParameter("datChangedOn", fromDate));

            }


            
            // The alias names given here must match the aliases written in the template above,
            // because the rule builds its SQL fragments from these ProductTables.
            ProductTables btables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mtables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");


            // The grouping expression is built against the banded aliases and replaces every
            // {GroupingValueField} occurrence in all subselects.
            string groupingFieldSql = rule.getSqlGroupingValueField(btables);

            // An empty rule condition leaves both prefixed forms empty, so the placeholders
            // disappear without leaving a dangling AND.
            string whereSql = rule.getSqlGroupingWhereCondition(btables);
            string andWhereSql = string.Empty;
            if (!string.IsNullOrEmpty(whereSql)) {
                andWhereSql = " AND " + whereSql;
                whereSql = "WHERE " + whereSql;
            }

            // The main-product condition is built against the Main aliases and is only ever used
            // in its AND-prefixed form.
            string mainWhereSql = rule.getSqlMainWhereCondition(mtables);
            string mainAndWhereSql = string.Empty;
            if (!string.IsNullOrEmpty(mainWhereSql))
                mainAndWhereSql = " AND " + mainWhereSql;

       

            // string.Replace substitutes every occurrence, so each UNION branch receives identical
            // fragments.
            cmd = cmd.Replace("{GroupingValueField}", groupingFieldSql);
            cmd = cmd.Replace("{WHERE}", whereSql);
            cmd = cmd.Replace("{ANDWHERE}", andWhereSql);
            cmd = cmd.Replace("{MAINANDWHERE}", mainAndWhereSql);




            // The main grouping field is requested with false as its second argument, and the
            // prefix is placed before the banded grouping value in the join conditions.
            string mainGroupingFieldSql = rule.getSqlMainGroupingField(mtables, false);
            string mainGroupingFieldPrefixSql = rule.getSqlMainGroupingFieldPrefix();
            cmd = cmd.Replace("{MainGroupingField}", mainGroupingFieldSql);
            cmd = cmd.Replace("{MainGroupingFieldPrefix}", mainGroupingFieldPrefixSql);



            // Each ISObject alias gets its own draft-mode condition, and the result is inserted
            // inside the JOIN's ON clause.
            string isoMainDraftCondition = getDraftISOCondition("MainISO", draftMode);
            string isoBandedDraftCondition = getDraftISOCondition("BandedISO", draftMode);

            cmd = cmd.Replace("{DRAFT_MAINISO}", isoMainDraftCondition);
            cmd = cmd.Replace("{DRAFT_BANDEDISO}", isoBandedDraftCondition);

            // The current-language ID comes from the rule's language code and is inlined as a
            // number instead of being passed as a parameter.
            Language currentLanguage = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", currentLanguage.IDLanguage.ToString());

            // When the rule does not use a default language, -1 is inlined, so the
            // default-language joins only match a language row whose ID is -1.
            int defLanguageID = -1;
            if (rule.UseDefLanguage) {
                defLanguageID = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defLanguageID.ToString());

            // Always added, last in the list, after any @datChangedOn added above.
            parameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));

            return cmd;

        }
        /// <summary>
        /// Records the phase, builds the command and stores the value returned by execQuery as the
        /// rule's GroupingsCount, which is logged as the number of rows put into #AGMainProduct.
        /// </summary>
        private void fillTempMainProductsTable(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {
            _lastPhase = "fillTempMainProductsTable";


            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = prepareCommandForFillTempMainProductsTable(rule, changes, fromDate, rulesCount, draftMode, parameters);


            // GroupingsCount is overwritten, not added to, so when several rules are processed
            // with the same result object, only the last rule's count remains.
            result.AffectedCounts.GroupingsCount =  execQuery( cmd, parameters, "fillMainProductsTable");
            LogMessage("Filled-in main products table: {0} rows", new object[] { result.AffectedCounts.GroupingsCount });



        }
        /// <summary>
        /// Async twin of fillTempMainProductsTable. It also opens a sub-phase on the abortable
        /// action, named after _lastPhase, before any SQL runs.
        /// </summary>
        private async Task fillTempMainProductsTableAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction) {
            _lastPhase = "fillTempMainProductsTable";
            abortableAction.StartSubPhase(_lastPhase);


            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = prepareCommandForFillTempMainProductsTable(rule, changes, fromDate, rulesCount, draftMode, parameters);


            result.AffectedCounts.GroupingsCount = await execQueryAsync(cmd, parameters, "fillMainProductsTable");
            LogMessage("Filled-in main products table: {0} rows", new object[] { result.AffectedCounts.GroupingsCount });



        }

        /// <summary>
        /// Fills #AGCoupledProduct for the rule using one of two pairing strategies, then always
        /// copies the new pairs into CoupledProduct. The main-products strategy reads
        /// #AGMainProduct, so fillTempMainProductsTable has to have run for this rule first.
        /// </summary>
        private void fillCoupledProductsTable(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {
            // With a main-product setting, each main product is coupled to its group's members.
            // Otherwise each member is coupled to every other member of its group.
            if (rule.MainSetting.IsMainProduct)
                fillCoupledProductsTableForMainProducts(rule, rulesCount, draftMode, result);
            else
                fillCoupledProductsTableForEachMember(rule, changes, fromDate, rulesCount, draftMode, result);

            //zapsani
            updateCoupledProductsTable(rule, draftMode, result);
            


        }
        /// <summary>
        /// Async twin of fillCoupledProductsTable, which first opens its own sub-phase on the
        /// abortable action.
        /// </summary>
        private async Task fillCoupledProductsTableAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction) {
            abortableAction.StartSubPhase("fillCoupledProductsTableAsync");


            if (rule.MainSetting.IsMainProduct)
                await fillCoupledProductsTableForMainProductsAsync(rule, rulesCount, draftMode, result);
            else
                await fillCoupledProductsTableForEachMemberAsync(rule, changes, fromDate, rulesCount, draftMode, result);

            //zapsani
            await updateCoupledProductsTableAsync(rule, draftMode, result);

   

        }
        /// <summary>
        /// Inserts main-to-member pairs and, when the single-rule create-main mode is active,
        /// removes groups that have only one member. It then stores the net number of pairs as
        /// CoupledProductCount.
        /// </summary>
        private void fillCoupledProductsTableForMainProducts(GroupingRule rule, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {

            string cmd = getCommandForFillCoupledProductsTableForMainProducts(rule, draftMode);

            int coupledProductsCount = execQuery(cmd, rule.IDGroupingRule, "fillCoupledProductsTable");
            LogMessage("Table #AGCoupledProduct filled-in, rows: {0}", new object[] { coupledProductsCount });


            // zde vyradim kody, ktere existuji pouze u jediny polozky - 
            // v tom pripade ty polozky budou bez hlavniho produktu
            int removedSingleItems = 0;
            // These are the same three switches that add HAVING Count > 1 when the main products
            // are selected.
            if (rulesCount == 1 && rule.CreateMainProductEnabled && _options.CreateMainEnabled) {
                removedSingleItems = removeOneMemberGroups(rule);

            }
            // Worked example: 10 inserted pairs with 3 removed single rows gives
            // CoupledProductCount = 7. If nothing is removed, the count equals the inserted rows.
            result.AffectedCounts.CoupledProductCount = coupledProductsCount - removedSingleItems;



        }
        /// <summary>
        /// Async twin of fillCoupledProductsTableForMainProducts, with the same single-member
        /// removal and net count.
        /// </summary>
        private async Task fillCoupledProductsTableForMainProductsAsync(GroupingRule rule, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {

            string cmd = getCommandForFillCoupledProductsTableForMainProducts(rule, draftMode);

            int coupledProductsCount = await execQueryAsync(cmd, rule.IDGroupingRule, "fillCoupledProductsTable");
            LogMessage("Table #AGCoupledProduct filled-in, rows: {0}", new object[] { coupledProductsCount });


            // zde vyradim kody, ktere existuji pouze u jediny polozky - 
            // v tom pripade ty polozky budou bez hlavniho produktu
            int removedSingleItems = 0;
            if (rulesCount == 1 && rule.CreateMainProductEnabled && _options.CreateMainEnabled) {
                removedSingleItems = await removeOneMemberGroupsAsync(rule);

            }
            result.AffectedCounts.CoupledProductCount = coupledProductsCount - removedSingleItems;



        }
        /// <summary>
        /// The inner query finds, among this rule's rows, each intIDProduct that occurs exactly
        /// once. The outer DELETE then removes #AGCoupledProduct rows with those product IDs,
        /// matching on intIDProduct alone.
        /// </summary>
        private string getCommandForRemoveOneMemberGroups() {
            string cmd = @"Delete #AGCoupledProduct  
from #AGCoupledProduct  
 INNER JOIN (Select intIDProduct from #AGCoupledProduct where IDGroupingRule=@IDGroupingRule GROUP BY #AGCoupledProduct.intIDProduct HAVING count(*)=1 ) as SingleItems  
   ON #AGCoupledProduct.intIDProduct = SingleItems.intIDProduct 
";
            return cmd;
        }
        /// <summary>
        /// Runs the single-member delete for the rule's ID and returns the value execQuery gives
        /// back, which the caller subtracts from the inserted count.
        /// </summary>
        private int removeOneMemberGroups(GroupingRule rule) {
            string cmd = getCommandForRemoveOneMemberGroups();
            int removedSingleItems = execQuery(cmd, rule.IDGroupingRule, "removeSingleCoupledItems");
            LogMessage("removed single items from #AGCoupledProduct table, rows: {0}", new object[] { removedSingleItems });
            return removedSingleItems;
        }
        /// <summary>
        /// Async twin of removeOneMemberGroups, returning the same removed-row count.
        /// </summary>
        private async Task<int> removeOneMemberGroupsAsync(GroupingRule rule) {
            string cmd = getCommandForRemoveOneMemberGroups();
            int removedSingleItems = await execQueryAsync(cmd, rule.IDGroupingRule, "removeSingleCoupledItems");
            LogMessage("removed single items from #AGCoupledProduct table, rows: {0}", new object[] { removedSingleItems });
            return removedSingleItems ;
        }
        /// <summary>
        /// Builds an INSERT that joins each #AGMainProduct row of the rule to every live banded
        /// product whose prefixed grouping value equals the main product's grouping field. A
        /// product is never paired with itself.
        /// </summary>
        private string getCommandForFillCoupledProductsTableForMainProducts(GroupingRule rule, EnumDraftMode draftMode) {

            string cmd = string.Empty;

            // The rule's significance enum is cast to short and inlined as a literal, so every row
            // inserted by this rule carries the same intSignificance.
            string significanceString = ((short)rule.CoupledSignificance).ToString();

            // The banded tables are wrapped in one parenthesised join so that a single ON
            // condition links the whole group to the main product. The draft and bitIsDeleted
            // filters sit inside the ON clauses.
            cmd =
@"INSERT INTO #AGCoupledProduct WITH (TABLOCK) (IDGroupingRule, intIDProduct, intIDCoupledProduct, intSignificance) 
  Select @IDGroupingRule, MainProduct.intIDProduct, BandedProduct.intIDProduct as intIDCoupledProduct, " + significanceString + @" 
  FROM #AGMainProduct WITH (TABLOCK) 
     INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = #AGMainProduct.intIDProduct  
     INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0 and {DRAFT_MAINISO}
     INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  
     LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}  
     LEFT JOIN ProductBaseLangAttrs as MainDefPLA ON MainDefPLA.intIDProductBase = MainProduct.intIDProductBase  and MainDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     INNER JOIN (Product as BandedProduct 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO}
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GroupingValueField}  
 WHERE #AGMainProduct.IDGroupingRule=@IDGroupingRule 
  and #AGMainProduct.intIDProduct <> BandedProduct.intIDProduct  
  {ANDWHERE}
  {MAINANDWHERE}
";

            // In this template the default-language aliases are MainDefPLA and BandedDefPLA, and
            // these ProductTables must use the same names.
            ProductTables mtables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainDefPLA", "MainISO");
            ProductTables btables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedDefPLA", "BandedISO");


            // The filling steps repeat those of prepareCommandForFillTempMainProductsTable,
            // applied to this template's aliases.
            string groupingFieldSql = rule.getSqlGroupingValueField(btables);

            string whereSql = rule.getSqlGroupingWhereCondition(btables);
            string andWhereSql = string.Empty;
            if (!string.IsNullOrEmpty(whereSql)) {
                andWhereSql = " AND " + whereSql;
                whereSql = "WHERE " + whereSql;
            }

            cmd = cmd.Replace("{GroupingValueField}", groupingFieldSql);
            cmd = cmd.Replace("{WHERE}", whereSql);
            cmd = cmd.Replace("{ANDWHERE}", andWhereSql);


            string mainGroupingFieldSql = rule.getSqlMainGroupingField(mtables, false);
            string mainGroupingFieldPrefixSql = rule.getSqlMainGroupingFieldPrefix();
            string mainWhereSql = rule.getSqlMainWhereCondition(mtables);
            string mainAndWhereSql = string.Empty;
            if (!string.IsNullOrEmpty(mainWhereSql))
                mainAndWhereSql = " AND " + mainWhereSql;

            cmd = cmd.Replace("{MainGroupingField}", mainGroupingFieldSql);
            cmd = cmd.Replace("{MainGroupingFieldPrefix}", mainGroupingFieldPrefixSql);
            cmd = cmd.Replace("{MAINANDWHERE}", mainAndWhereSql);


            string isoMainDraftCondition = getDraftISOCondition("MainISO", draftMode);
            string isoBandedDraftCondition = getDraftISOCondition("BandedISO", draftMode);

            cmd = cmd.Replace("{DRAFT_MAINISO}", isoMainDraftCondition);
            cmd = cmd.Replace("{DRAFT_BANDEDISO}", isoBandedDraftCondition);

            Language currentLanguage = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", currentLanguage.IDLanguage.ToString());

            // Uses the same -1 rule for a disabled default language as the main-products query.
            int defLanguageID = -1;
            if (rule.UseDefLanguage) {
                defLanguageID = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defLanguageID.ToString());
            return cmd;
        }

        /// <summary>
        /// Builds an INSERT that pairs each live member (SelBandedProduct) with every other live
        /// product sharing its grouping value, so a group of n members yields n × (n − 1) rows. For
        /// example, 3 members give 6 pairs. The remaining placeholders and parameters are left to
        /// prepareTemplateQueryForStandardTables.
        /// </summary>
        private string prepareCommandForFillCoupledProductsTableForEachMember(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, List<SqlParameter> parameters) {
            string cmd = string.Empty;
            string significanceString = ((short)rule.CoupledSignificance).ToString();

            // The significance is inlined as a literal, exactly as in the main-products command.
            cmd = @"INSERT INTO #AGCoupledProduct WITH (TABLOCK) (IDGroupingRule, intIDProduct, intIDCoupledProduct, intSignificance) 
  Select @IDGroupingRule, SelBandedProduct.intIDProduct, BandedProduct.intIDProduct as intIDCoupledProduct, " + significanceString + @" 
  FROM Product as SelBandedProduct   
     INNER JOIN ISObject as SelBandedISO ON SelBandedProduct.intIDISObject = SelBandedISO.intIDISObject and SelBandedISO.bitIsDeleted=0 and {DRAFT_SELBANDEDISO}
     INNER JOIN ProductBase as SelBandedPB ON SelBandedPB.intIDProductBase = SelBandedProduct.intIDProductBase  
     LEFT JOIN ProductBaseLangAttrs as SelBandedPLA ON SelBandedPLA.intIDProductBase = SelBandedProduct.intIDProductBase  and SelBandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
     LEFT JOIN ProductBaseLangAttrs as SelBandedDefPLA ON SelBandedDefPLA.intIDProductBase = SelBandedProduct.intIDProductBase  and SelBandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     INNER JOIN (Product as BandedProduct 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO}
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {SelGroupingValueField}={GroupingValueField}  
";

            // The WHERE clause is kept in a separate string because the changes-mode and
            // #AGMainProduct joins have to be appended to cmd before it.
            string mainCondition = @" WHERE  
   SelBandedProduct.intIDProduct <> BandedProduct.intIDProduct  
   {ANDWHERE}
   {SELANDWHERE}
";

            // In changes mode, members are limited to grouping values that have a live banded
            // product changed or created since @datChangedOn.
            if (changes) {
                cmd +=
@"  INNER JOIN (Select {GroupingValueField} as GroupingValue FROM Product as BandedProduct 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} and IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn)>= @datChangedOn 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
         {ANDWHERE}
       GROUP BY {GroupingValueField} 
     ) as Changed ON {SelGroupingValueField}=Changed.GroupingValue  
";
                // The member itself must also be new or changed in either its ISObject or its
                // ProductBase. Null timestamps are replaced by a constant literal so that each
                // comparison yields a value.
                mainCondition +=
@"   AND ( ISNULL(SelBandedISO.datCreatedOn, '1.1.1970') >= @datChangedOn 
       or ISNULL(SelBandedISO.datChangedOn, '1.1.1970') >= @datChangedOn 
       or ISNULL(SelBandedPB.datCreated, '1.1.1970') >= @datChangedOn 
       or ISNULL(SelBandedPB.datChanged, '1.1.1970') >= @datChangedOn ) 
";

            }
            // This LEFT JOIN keeps every row whether or not the coupled product appears in
            // #AGMainProduct.
            cmd +=
@" LEFT JOIN #AGMainProduct as Main ON Main.intIDProduct = BandedProduct.intIDProduct
";

            // Appended last so that the WHERE follows every JOIN.
            cmd += mainCondition;

            
            // The false, true, true flags and the parameter list are passed through unchanged, and
            // the returned text is the final command.
            cmd = prepareTemplateQueryForStandardTables(cmd, rule, draftMode, fromDate, false, true, true, parameters);

            return cmd;

        }
        private void fillCoupledProductsTableForEachMember(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = prepareCommandForFillCoupledProductsTableForEachMember(rule, changes, fromDate, rulesCount, draftMode, parameters);

            // The built parameters are passed here, including the datChangedOn filled in changes
            // mode. No CoupledProductCount is recorded in this
            // path.
            int coupledProductsCount = execQuery(cmd, parameters, "fillCoupledProductsTable.ForEachMember");

            LogMessage("Table #AGCoupledProduct filled-in, rows: {0}", new object[] { coupledProductsCount });
        }
        /// <summary>
        /// Async twin of fillCoupledProductsTableForEachMember, using the same command and
        /// parameter list.
        /// </summary>
        private async Task fillCoupledProductsTableForEachMemberAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result) {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = prepareCommandForFillCoupledProductsTableForEachMember(rule, changes, fromDate, rulesCount, draftMode, parameters);

            int coupledProductsCount = await execQueryAsync(cmd, parameters, "fillCoupledProductsTable.ForEachMember");

            LogMessage("Table #AGCoupledProduct filled-in, rows: {0}", new object[] { coupledProductsCount });
        }

        /// <summary>
        /// Copies this rule's new pairs into CoupledProduct and records the value from execQuery as
        /// NewCoupledProducts.
        /// </summary>
        private void updateCoupledProductsTable(GroupingRule rule, EnumDraftMode draftMode, AutoGroupingResult result) {
            
            string cmd = getCommandForUpdateCoupledProductsTable();
     
            int addedRows = execQuery(cmd, rule.IDGroupingRule, "UpdateCoupledProductsTable-Add new records");
            result.AffectedCounts.NewCoupledProducts = addedRows;
            LogMessage("Added missing rows in CoupledProduct: {0} rows", new object[] { addedRows });
        }
        private async Task updateCoupledProductsTableAsync(GroupingRule rule, EnumDraftMode draftMode, AutoGroupingResult result) {

            string cmd = getCommandForUpdateCoupledProductsTable();

            int addedRows = await execQueryAsync(cmd, rule.IDGroupingRule, "UpdateCoupledProductsTable-Add new records");
            result.AffectedCounts.NewCoupledProducts = addedRows;
            LogMessage("Added missing rows in CoupledProduct: {0} rows", new object[] { addedRows });
        }
        /// <summary>
        /// Selects #AGCoupledProduct rows of the rule that have no autocreated CoupledProduct row
        /// with the same product, coupled product and significance, so rerunning the step adds no
        /// duplicates of those rows.
        /// </summary>
        private string getCommandForUpdateCoupledProductsTable() {
            string cmd;
            // Outside test mode the rows are inserted with bitAutocreated = 1. In test mode only
            // the SELECT runs, so CoupledProduct is not written.
            if (!_testMode)
                cmd = @"INSERT INTO CoupledProduct (intIDProduct, intIDCoupledProduct, intSignificance, bitAutocreated) 
   Select TNew.intIDProduct, TNew.intIDCoupledProduct,  TNew.intSignificance, 1 as bitAutocreated  
   from #AGCoupledProduct as TNew  
     LEFT JOIN CoupledProduct as TOld ON TOld.intIDProduct = TNew.intIDProduct and TOld.intIDCoupledProduct = TNew.intIDCoupledProduct and TOld.intSignificance=TNew.intSignificance and TOld.bitAutocreated=1 
   WHERE TNew.IDGroupingRule=@IDGroupingRule and  TOld.intIDProduct is null  -- jeste v existujicich zaznamech takovy neni ";
            else
                cmd = @"Select TNew.intIDProduct, TNew.intIDCoupledProduct,  TNew.intSignificance, 1 as bitAutocreated  
   from #AGCoupledProduct as TNew  
     LEFT JOIN CoupledProduct as TOld ON TOld.intIDProduct = TNew.intIDProduct and TOld.intIDCoupledProduct = TNew.intIDCoupledProduct and TOld.intSignificance=TNew.intSignificance and TOld.bitAutocreated=1 
   WHERE TNew.IDGroupingRule=@IDGroupingRule and  TOld.intIDProduct is null  -- jeste v existujicich zaznamech takovy neni ";
            // Both variants filter by @IDGroupingRule, which the callers pass as the rule's ID.
            return cmd;
        }
    }
}
