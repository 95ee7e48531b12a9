/*
 * Brings product property refinements in the database into line with rows held in the session temp
 * tables #AGProductPropertyRefinement, #AGMainProductPropertyRefinement and
 * #AGMainProductPropertyRefinementValues, one grouping rule at a time, and gathers database-wide
 * totals. Each operation pairs a builder that returns SQL text with a runner that executes it
 * through execQuery or execCountQuery. Each runner comes in a synchronous and an awaited variant,
 * and both issue the same statements in the same order. Item rows drive three kinds of change:
 * updates of existing refinements, inserts of missing refinements followed by their missing text
 * values, and removal of stale values. Main products get the same update and insert steps from
 * their own tables. When _testMode is set, every builder returns a SELECT with the same joins and
 * filters, so a run lists the rows it would touch instead of writing them.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Threading.Tasks;

using Quaretix.Framework;
using Quaretix.Framework.Data;
using Quaretix.Framework.Data.Dynsql;
using Quaretix.Framework.DynSql;
using Quaretix.Framework.EngineCaching;
using ISAdminLib;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    using InlineModule = Quaretix.InShop.Modules.ModulesEngine.NonCached.InlineModule;
    using InlineParameter = Quaretix.InShop.Modules.ModulesEngine.NonCached.InlineParameter;
    using InlineResult = Quaretix.InShop.Modules.ModulesEngine.NonCached.InlineResult;
    using ModuleResult = Quaretix.InShop.Modules.ModulesEngine.NonCached.ModuleResult;
    using Quaretix.InShop.Client;

    /// <summary>
    /// aktualizuje produktové vlastnosti pro každý mainitem
    /// </summary>
    internal partial class AutoGrouping
    {
        /// <summary>
        /// vrátí příkaz pro update vlastností položek
        /// </summary>
        private string getCommandForUpdateExistingItemProductPropertyRefinements(string cmdType)
        {
            // Picks one of two statements by cmdType. ToUpper makes the match case-insensitive, so
            // "updateExisting" and "UPDATEEXISTING" choose the same branch. A null cmdType throws
            // NullReferenceException at the ToUpper call.
            string s = string.Empty;
            switch (cmdType.ToUpper())
            {
                // UPDATEEXISTING copies the temp row's intIDPropertyTextValue into
                // intIDDefaultPropertyTextValue of the stored refinement with the same product and
                // property. The IS NULL branch is needed because an SQL comparison with NULL is
                // unknown rather than true: a stored default of NULL against a temp value of 12
                // would otherwise never be updated. Rows whose default already matches are
                // filtered out, so only real changes are touched.
                case "UPDATEEXISTING":
                    // In test mode the same join and filter feed a SELECT of the temp rows, so the
                    // caller sees which refinements would change without writing anything.
                    if (this._testMode)
                        s =
@"Select #AGProductPropertyRefinement.*  
 FROM #AGProductPropertyRefinement  
    INNER JOIN ProductPropertyRefinement ON ProductPropertyRefinement.intIDProduct = #AGProductPropertyRefinement.intIDProduct  
         AND ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty  
 WHERE (ProductPropertyRefinement.intIDDefaultPropertyTextValue IS NULL OR ProductPropertyRefinement.intIDDefaultPropertyTextValue <> #AGProductPropertyRefinement.intIDPropertyTextValue) and #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule ";
                    else
                        s =
@"Update ProductPropertyRefinement  
     Set intIDDefaultPropertyTextValue= #AGProductPropertyRefinement.intIDPropertyTextValue  
 FROM #AGProductPropertyRefinement  
    INNER JOIN ProductPropertyRefinement ON ProductPropertyRefinement.intIDProduct = #AGProductPropertyRefinement.intIDProduct  
         AND ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty  
 WHERE (ProductPropertyRefinement.intIDDefaultPropertyTextValue IS NULL OR ProductPropertyRefinement.intIDDefaultPropertyTextValue <> #AGProductPropertyRefinement.intIDPropertyTextValue) and #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule ";
                    break;
                // INSERTMISSING adds a ProductPropertyTextValueRefinement row, with bitIsDefault =
                // 1, for each temp value that the matching refinement does not yet list. The LEFT
                // JOIN with OldTable.intIDRow IS NULL keeps only temp rows that have no stored row
                // for the same refinement and value. Temp rows with a NULL value are excluded by
                // the last condition. Temp rows without a stored refinement drop out at the INNER
                // JOIN; those pairs are created by the add-missing builder instead.
                case "INSERTMISSING":
                    // Test mode returns the rows the insert would write, with the same columns and
                    // bitIsDefault = 1.
                    if (this._testMode)
                        s =
@"SELECT ProductPropertyRefinement.intIDProductPropertyRefinement, #AGProductPropertyRefinement.intIDPropertyTextValue, 1 as bitIsDefault  
 FROM #AGproductPropertyRefinement  
   INNER JOIN ProductPropertyRefinement   
         ON     ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty 
            AND ProductPropertyRefinement.intIDProduct  = #AGProductPropertyRefinement.intIDProduct  
   LEFT JOIN ProductPropertyTextValueRefinement as OldTable  
         ON OldTable.intIDProductPropertyRefinement=ProductPropertyRefinement.intIDProductPropertyRefinement 
             AND OldTable.intIDPropertyTextValue = #AGProductPropertyRefinement.intIDPropertyTextValue  
WHERE #AGProductPropertyRefinement.IDGroupingRule=@IDGroupingRule   
      and OldTable.intIDRow IS NULL  
      and #AGProductPropertyRefinement.intIDPropertyTextValue IS NOT NULL 
";
                    else
                        s =
@"INSERT INTO ProductPropertyTextValueRefinement (intIDProductPropertyRefinement, intIDPropertyTextValue, bitIsDefault)  
 SELECT ProductPropertyRefinement.intIDProductPropertyRefinement, #AGProductPropertyRefinement.intIDPropertyTextValue, 1 as bitIsDefault  
 FROM #AGproductPropertyRefinement  
   INNER JOIN ProductPropertyRefinement   
         ON     ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty 
            AND ProductPropertyRefinement.intIDProduct  = #AGProductPropertyRefinement.intIDProduct  
   LEFT JOIN ProductPropertyTextValueRefinement as OldTable  
         ON OldTable.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement 
             AND OldTable.intIDPropertyTextValue    = #AGProductPropertyRefinement.intIDPropertyTextValue  
WHERE #AGProductPropertyRefinement.IDGroupingRule=@IDGroupingRule   
      and OldTable.intIDRow IS NULL  
      and #AGProductPropertyRefinement.intIDPropertyTextValue IS NOT NULL 
";
                    break;
                // Any other cmdType raises EUnknownCommandType, so no caller can receive empty SQL
                // from this builder.
                default:
                    throw new EUnknownCommandType();
            }
            // Every branch that does not throw assigns s, so the returned text is one of the four
            // statements above.
            return s;
        }

        /// <summary>
        /// Refreshes item refinements that already exist for the rule: first their default values,
        /// then the value rows that list those defaults.
        /// </summary>
        private void updateExistingItemProductPropertyRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            string sQ = string.Empty;

            // aktualizace existujících záznamů
            sQ = "Select count(*) from #AGProductPropertyRefinement";
            // This emptiness check counts every row of #AGProductPropertyRefinement, whatever its
            // rule. It passes null because the count has no parameter; the rule filter applies
            // only inside the two statements below.
            int tmpRowsCount = execCountQuery(sQ, null, "updateExistingItemProductPropertyRefinement");
            // With no temp rows at all, neither statement could match anything, so both are
            // skipped and only a debug message is written.
            if (tmpRowsCount > 0)
            {
                // The update runs before the insert. The insert then adds a value row for the temp
                // value, which by now is also the refinement's default, so the new row's
                // bitIsDefault = 1 agrees with the stored default.
                sQ = getCommandForUpdateExistingItemProductPropertyRefinements("UPDATEEXISTING");
                // The rule ID is passed next to SQL that refers to it as @IDGroupingRule.
                int updatedCount = execQuery(sQ, rule.IDGroupingRule, "updateExistingProductPropertyRefinements");
                LogMessage("updated existing item ProductPropertyRefinements: {0}", updatedCount);

                sQ = getCommandForUpdateExistingItemProductPropertyRefinements("INSERTMISSING");
                int addedProductPropertyTextValueRefinements = execQuery(sQ, rule.IDGroupingRule, "updateExistingPropertyRefinements-adding ProductPropertyTextValueRefinement");
                LogMessage("added misssing item ProductPropertyTextValueRefinements: {0}", addedProductPropertyTextValueRefinements);

            }
            else
            {
                // This branch is reached only when the temp table has no rows for any rule.
                DebugMessage("#AGProductPropertyRefinement is empty, there is no need in update of ProductPropertyRefinement table");
            }
        }

        /// <summary>
        /// Awaited counterpart of updateExistingItemProductPropertyRefinements. Each await
        /// completes before the next statement is built, so the update still precedes the value
        /// insert.
        /// </summary>
        private async Task updateExistingItemProductPropertyRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            string sQ = string.Empty;

            // aktualizace existujících záznamů
            sQ = "Select count(*) from #AGProductPropertyRefinement";
            // This is the same rule-independent emptiness check as the synchronous version.
            int tmpRowsCount = await execCountQueryAsync(sQ, null, "updateExistingItemProductPropertyRefinement");
            if (tmpRowsCount > 0)
            {
                sQ = getCommandForUpdateExistingItemProductPropertyRefinements("UPDATEEXISTING");
                int updatedCount = await execQueryAsync(sQ, rule.IDGroupingRule, "updateExistingProductPropertyRefinements");
                LogMessage("updated existing item ProductPropertyRefinements: {0}", updatedCount);

                sQ = getCommandForUpdateExistingItemProductPropertyRefinements("INSERTMISSING");
                int addedProductPropertyTextValueRefinements = await execQueryAsync(sQ, rule.IDGroupingRule, "updateExistingPropertyRefinements-adding ProductPropertyTextValueRefinement");
                LogMessage("added misssing item ProductPropertyTextValueRefinements: {0}", addedProductPropertyTextValueRefinements);

            }
            else
            {
                DebugMessage("#AGProductPropertyRefinement is empty, there is no need in update of ProductPropertyRefinement table");
            }
        }

        /// <summary>
        /// vrátí příkaz pro update vlastností MainItem
        /// </summary>        
        private string getCommandForUpdateExistingMainProductPropertyRefinements()
        {
            string s = string.Empty;
            // Unlike the item variant, main refinements also take intOrdering from the temp table,
            // and a row qualifies when either the default value or the ordering differs.
            // IsNull(intOrdering,0) treats a stored NULL ordering as 0. A temp ordering of 0
            // against a stored NULL therefore counts as unchanged, while a temp ordering of 3
            // against NULL triggers the update. This builder takes no cmdType and returns one of
            // these two statements.
            if (this._testMode)
                s = @"Select #AGMainProductPropertyRefinement.*  
 FROM #AGMainProductPropertyRefinement  
    INNER JOIN ProductPropertyRefinement  ON ProductPropertyRefinement.intIDProperty = #AGMainProductPropertyRefinement.intIDProperty  
             AND ProductPropertyRefinement.intIDProduct = #AGMainProductPropertyRefinement.intIDProduct  
 WHERE #AGMainProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  
     AND (ProductPropertyRefinement.intIDDefaultPropertyTextValue is null or ProductPropertyRefinement.intIDDefaultPropertyTextValue <> #AGMainProductPropertyRefinement.intIDPropertyTextValue or IsNull(ProductPropertyRefinement.intOrdering,0) <> #AGMainProductPropertyRefinement.intOrdering) 
     AND #AGMainProductPropertyRefinement.IDGroupingRule = @IDGroupingRule 
";
            else
                s = @"Update ProductPropertyRefinement  
     Set intIDDefaultPropertyTextValue= #AGMainProductPropertyRefinement.intIDPropertyTextValue,  
         intOrdering = #AGMainProductPropertyRefinement.intOrdering FROM #AGMainProductPropertyRefinement 
    INNER JOIN ProductPropertyRefinement  ON ProductPropertyRefinement.intIDProperty = #AGMainProductPropertyRefinement.intIDProperty  
             AND ProductPropertyRefinement.intIDProduct = #AGMainProductPropertyRefinement.intIDProduct  
 WHERE #AGMainProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  
     AND (ProductPropertyRefinement.intIDDefaultPropertyTextValue is null or ProductPropertyRefinement.intIDDefaultPropertyTextValue <> #AGMainProductPropertyRefinement.intIDPropertyTextValue or IsNull(ProductPropertyRefinement.intOrdering,0) <> #AGMainProductPropertyRefinement.intOrdering) 
     AND #AGMainProductPropertyRefinement.IDGroupingRule = @IDGroupingRule 
";
            return s;
        }

        /// <summary>
        /// Updates default value and ordering of existing main-product refinements for the rule
        /// with a single statement.
        /// </summary>
        private void updateExistingMainProductPropertyRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            // aktualizace existujících záznamů
            string s = getCommandForUpdateExistingMainProductPropertyRefinements();

            // There is no emptiness pre-check here. An empty #AGMainProductPropertyRefinement
            // makes the update match no rows.
            int updatedCount = execQuery(s, rule.IDGroupingRule, "updateExistingMainProductPropertyRefinements");
            LogMessage("updated existing main ProductPropertyRefinements: {0}", updatedCount);
        }

        /// <summary>
        /// Awaited counterpart of updateExistingMainProductPropertyRefinements, running the same
        /// single statement.
        /// </summary>
        private async Task updateExistingMainProductPropertyRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            // aktualizace existujících záznamů
            string s = getCommandForUpdateExistingMainProductPropertyRefinements();

            int updatedCount = await execQueryAsync(s, rule.IDGroupingRule, "updateExistingMainProductPropertyRefinements");
            LogMessage("updated existing main ProductPropertyRefinements: {0}", updatedCount);
        }
        

        /// <summary>
        /// doplnění table ProductPropertyRefinement o chybějící záznamy
        /// </summary>        
        private void addMissingProductPropertyRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            string s = string.Empty;

            // Unlike the update path, this count is limited to the current rule through
            // @IDGroupingRule, so rows left by other rules do not keep the insert steps running.
            s = "Select count(*) from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule";
            int tmpRowsCount = execCountQuery(s, rule.IDGroupingRule, "addMissingProductPropertyRefinement");
            // When the item table has no row for the rule, the method returns before both inserts.
            // The main-item step is then skipped too, even if the main temp tables hold rows for
            // the rule.
            if (tmpRowsCount == 0)
            {
                DebugMessage("addMissingProductPropertyRefinements: #AGProductPropertyRefinement has not any record for this rule, so there isn't no need to add misssing product property refinements.");
                return;
            }

            // položky
            this.addMissingItemProductPropertyRefinements(rule, result);

            // mainItems
            this.addMissingMainProductPropertyRefinements(rule, result);
        }

        /// <summary>
        /// Awaited counterpart of addMissingProductPropertyRefinements. It uses the same
        /// rule-filtered guard and awaits the item inserts fully before the main inserts.
        /// </summary>
        private async Task addMissingProductPropertyRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            string s = string.Empty;

            s = "Select count(*) from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule";
            // The guard result decides whether either of the awaited insert groups below runs.
            int tmpRowsCount = await execCountQueryAsync(s, rule.IDGroupingRule, "addMissingProductPropertyRefinement");
            if (tmpRowsCount == 0)
            {
                DebugMessage("addMissingProductPropertyRefinementsAsync: #AGProductPropertyRefinement has not any record for this rule, so there isn't no need to add misssing product property refinements.");
                return;
            }

            // položky
            await this.addMissingItemProductPropertyRefinementsAsync(rule, result);

            // mainItems
            await this.addMissingMainProductPropertyRefinementsAsync(rule, result);
        }

        /// <summary>
        /// vrátí SQL příkaz pro doplnění chybějících záznamů o vlastnostech a hodnotách v ProductPropertyRefinement a o hodnotách v ProductPropertyTextValueRefinement
        /// </summary>
        private string getCommandForAddMissingItemProductPropertyRefinements(string cmdType)
        {
            // Builds the two insert statements used by addMissingItemProductPropertyRefinements.
            // cmdType is matched case-insensitively, and any other value throws
            // EUnknownCommandType.
            string s = string.Empty;
            switch(cmdType.ToUpper())
            {
                // ADDMISSINGREFINEMENTS is an anti-join: it inserts a ProductPropertyRefinement
                // for each temp row whose product and property pair has no stored refinement yet.
                // New rows take the temp value as default and the temp ordering, with
                // bitSelectable = 0 and bitAutoCreated = 1. That flag is what the stale-value
                // delete and the RefinementsCount total filter on. The existence check looks only
                // at stored rows, so the temp table is expected to hold at most one row per
                // product and property for the rule.
                case "ADDMISSINGREFINEMENTS":
                    if (this._testMode)
                        s = 
@"Select #AGProductPropertyRefinement.intIDProduct, #AGProductPropertyRefinement.intIDProperty, #AGProductPropertyRefinement.intIDPropertyTextValue, 0 as bitSelectable, #AGProductPropertyRefinement.intOrdering  
 FROM #AGProductPropertyRefinement  
    LEFT JOIN ProductPropertyRefinement as OldTable ON OldTable.intIDProduct = #AGProductPropertyRefinement.intIDProduct  
         AND OldTable.intIDProperty = #AGProductPropertyRefinement.intIDProperty  
 WHERE OldTable.intIDProductPropertyRefinement is null and #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  
";
                    else
                        s = 
@"INSERT INTO ProductPropertyRefinement  (intIDProduct, intIDProperty, intIDDefaultPropertyTextValue, bitSelectable, bitAutoCreated, intOrdering)  
Select #AGProductPropertyRefinement.intIDProduct, #AGProductPropertyRefinement.intIDProperty, #AGProductPropertyRefinement.intIDPropertyTextValue, 0 as bitSelectable, 1 as bitAutoCreated, #AGProductPropertyRefinement.intOrdering  
 FROM #AGProductPropertyRefinement  
    LEFT JOIN ProductPropertyRefinement as OldTable ON OldTable.intIDProduct = #AGProductPropertyRefinement.intIDProduct  
         AND OldTable.intIDProperty = #AGProductPropertyRefinement.intIDProperty  
 WHERE OldTable.intIDProductPropertyRefinement is null and #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  
";
                    break;
                // ADDMISSINGVALUES is the same value insert as INSERTMISSING in the update
                // builder. It must run after ADDMISSINGREFINEMENTS, because its INNER JOIN only
                // finds refinements that already exist. Run first, it would skip every pair
                // created in this pass.
                case "ADDMISSINGVALUES":
                    if (this._testMode)
                        s =
@"SELECT ProductPropertyRefinement.intIDProductPropertyRefinement, #AGProductPropertyRefinement.intIDPropertyTextValue, 1 as bitIsDefault  
 FROM #AGproductPropertyRefinement  
   INNER JOIN ProductPropertyRefinement   
         ON     ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty 
            AND ProductPropertyRefinement.intIDProduct  = #AGProductPropertyRefinement.intIDProduct  
   LEFT JOIN ProductPropertyTextValueRefinement as OldTable  
         ON OldTable.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement 
             AND OldTable.intIDPropertyTextValue    = #AGProductPropertyRefinement.intIDPropertyTextValue   
WHERE #AGProductPropertyRefinement.IDGroupingRule=@IDGroupingRule  and OldTable.intIDRow IS NULL  and #AGProductPropertyRefinement.intIDPropertyTextValue IS NOT NULL  
";
                    else
                        s =
@"INSERT INTO ProductPropertyTextValueRefinement (intIDProductPropertyRefinement, intIDPropertyTextValue, bitIsDefault)  
 SELECT ProductPropertyRefinement.intIDProductPropertyRefinement, #AGProductPropertyRefinement.intIDPropertyTextValue, 1 as bitIsDefault  
 FROM #AGproductPropertyRefinement  
   INNER JOIN ProductPropertyRefinement   
         ON     ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty 
            AND ProductPropertyRefinement.intIDProduct  = #AGProductPropertyRefinement.intIDProduct  
   LEFT JOIN ProductPropertyTextValueRefinement as OldTable  
         ON OldTable.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement 
             AND OldTable.intIDPropertyTextValue    = #AGProductPropertyRefinement.intIDPropertyTextValue  
WHERE #AGProductPropertyRefinement.IDGroupingRule=@IDGroupingRule  
      and OldTable.intIDRow IS NULL  
      and #AGProductPropertyRefinement.intIDPropertyTextValue IS NOT NULL 
";
                    break;
                default:
                    // An unknown cmdType stops the caller here, before any SQL runs.
                    throw new EUnknownCommandType();
            }
            return s;
        }

        /// <summary>
        /// Creates missing item refinements for the rule and then lists their default values; the
        /// two steps must stay in this order.
        /// </summary>
        private void addMissingItemProductPropertyRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            string s = string.Empty;

            // nejdříve zapíšeme hodnoty podle předpisu do nově založených záznamů
            s = this.getCommandForAddMissingItemProductPropertyRefinements("ADDMISSINGREFINEMENTS");
            // Step one creates the missing refinement rows. The value insert below joins on them,
            // so they must already be present.
            int addedCount = execQuery(s, rule.IDGroupingRule, "addMissingProductPropertyRefinements");
            LogMessage("added missing ProductPropertyRefinements: {0}", addedCount);

            // Step two attaches a default value row wherever that value is not yet listed, for new
            // and existing refinements alike.
            s = this.getCommandForAddMissingItemProductPropertyRefinements("ADDMISSINGVALUES");
            int addedProductPropertyTextValueRefinements = execQuery(s, rule.IDGroupingRule, "addMissingProductPropertyRefinements-adding ProductPropertyTextValueRefinement");
            LogMessage("added misssing ProductPropertyTextValueRefinements: {0}", addedProductPropertyTextValueRefinements);            
        }

        /// <summary>
        /// Awaited counterpart of addMissingItemProductPropertyRefinements.
        /// </summary>
        private async Task addMissingItemProductPropertyRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            string s = string.Empty;

            // nejdříve zapíšeme hodnoty podle předpisu do nově založených záznamů
            s = this.getCommandForAddMissingItemProductPropertyRefinements("ADDMISSINGREFINEMENTS");
            // Awaiting the refinement insert before building the value insert keeps the order the
            // value insert depends on.
            int addedCount = await execQueryAsync(s, rule.IDGroupingRule, "addMissingProductPropertyRefinements");
            LogMessage("added missing ProductPropertyRefinements: {0}", addedCount);

            s = this.getCommandForAddMissingItemProductPropertyRefinements("ADDMISSINGVALUES");
            int addedProductPropertyTextValueRefinements = await execQueryAsync(s, rule.IDGroupingRule, "addMissingProductPropertyRefinements-adding ProductPropertyTextValueRefinement");
            LogMessage("added misssing ProductPropertyTextValueRefinements: {0}", addedProductPropertyTextValueRefinements);            
        }

        /// <summary>
        /// vrátí SQL příkaz pro doplnění chybějících záznamů o vlastnostech a hodnotách v ProductPropertyRefinement a o hodnotách v ProductPropertyTextValueRefinement pro main položky
        /// </summary>
        private string getCommandForAddMissingMainProductPropertyRefinements(string cmdType)
        {
            string s = string.Empty;
            switch (cmdType.ToUpper())
            {
                // Main products take their refinement rows from #AGMainProductPropertyRefinement.
                // The anti-join on product and property and the bitSelectable = 0, bitAutoCreated
                // = 1 defaults are the same as in the item variant.
                case "ADDMISSINGREFINEMENTS":
                    if (this._testMode)
                        s =
@"Select #AGMainProductPropertyRefinement.intIDProduct, #AGMainProductPropertyRefinement.intIDProperty, #AGMainProductPropertyRefinement.intIDPropertyTextValue, 0 as bitSelectable  
 FROM #AGMainProductPropertyRefinement  
    LEFT JOIN ProductPropertyRefinement as OldTable ON OldTable.intIDProduct = #AGMainProductPropertyRefinement.intIDProduct  
         AND OldTable.intIDProperty = #AGMainProductPropertyRefinement.intIDProperty  
 WHERE OldTable.intIDProductPropertyRefinement is null and #AGMainProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  
";
                    else
                        s =
@"INSERT INTO ProductPropertyRefinement  (intIDProduct, intIDProperty, intIDDefaultPropertyTextValue, bitSelectable, bitAutoCreated, intOrdering)  
Select #AGMainProductPropertyRefinement.intIDProduct, #AGMainProductPropertyRefinement.intIDProperty, #AGMainProductPropertyRefinement.intIDPropertyTextValue, 0 as bitSelectable, 1 as bitAutoCreated, #AGMainProductPropertyRefinement.intOrdering  
 FROM #AGMainProductPropertyRefinement  
    LEFT JOIN ProductPropertyRefinement as OldTable ON OldTable.intIDProduct = #AGMainProductPropertyRefinement.intIDProduct  
         AND OldTable.intIDProperty = #AGMainProductPropertyRefinement.intIDProperty  
 WHERE OldTable.intIDProductPropertyRefinement is null and #AGMainProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  
";
                    break;
                // Main values come from a separate table, #AGMainProductPropertyRefinementValues,
                // so one main refinement can gain a value row for each distinct value listed
                // there, each with bitIsDefault = 1. The default itself is set from
                // #AGMainProductPropertyRefinement. The OldTable anti-join prevents re-inserting a
                // value the refinement already lists, and NULL values are excluded.
                case "ADDMISSINGVALUES":
                    if (this._testMode)
                        s = 
@"SELECT ProductPropertyRefinement.intIDProductPropertyRefinement, #AGMainProductPropertyRefinementValues.intIDPropertyTextValue, 1 as bitIsDefault  
 FROM #AGMainProductPropertyRefinementValues  
   INNER JOIN ProductPropertyRefinement   
         ON     ProductPropertyRefinement.intIDProperty = #AGMainProductPropertyRefinementValues.intIDProperty 
            AND ProductPropertyRefinement.intIDProduct  = #AGMainProductPropertyRefinementValues.intIDProduct  
   LEFT JOIN ProductPropertyTextValueRefinement as OldTable  
         ON OldTable.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement 
             AND OldTable.intIDPropertyTextValue    = #AGMainProductPropertyRefinementValues.intIDPropertyTextValue   
WHERE #AGMainProductPropertyRefinementValues.IDGroupingRule=@IDGroupingRule  and OldTable.intIDRow IS NULL  and #AGMainProductPropertyRefinementValues.intIDPropertyTextValue IS NOT NULL  
";
                    else
                        s = 
@"INSERT INTO ProductPropertyTextValueRefinement (intIDProductPropertyRefinement, intIDPropertyTextValue, bitIsDefault)  
 SELECT ProductPropertyRefinement.intIDProductPropertyRefinement, #AGMainProductPropertyRefinementValues.intIDPropertyTextValue, 1 as bitIsDefault  
 FROM #AGMainProductPropertyRefinementValues  
   INNER JOIN ProductPropertyRefinement   
         ON     ProductPropertyRefinement.intIDProperty = #AGMainProductPropertyRefinementValues.intIDProperty 
            AND ProductPropertyRefinement.intIDProduct  = #AGMainProductPropertyRefinementValues.intIDProduct  
   LEFT JOIN ProductPropertyTextValueRefinement as OldTable  
         ON OldTable.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement 
             AND OldTable.intIDPropertyTextValue    = #AGMainProductPropertyRefinementValues.intIDPropertyTextValue  
WHERE #AGMainProductPropertyRefinementValues.IDGroupingRule=@IDGroupingRule  
      and OldTable.intIDRow IS NULL  
      and #AGMainProductPropertyRefinementValues.intIDPropertyTextValue IS NOT NULL 
";
                    break;
                default:
                    // An unknown cmdType raises EUnknownCommandType, as in the item builder.
                    throw new EUnknownCommandType();
            }
            return s;
        }

        /// <summary>
        /// Creates missing main refinements for the rule and then inserts their value rows, in the
        /// same order as the item variant.
        /// </summary>
        private void addMissingMainProductPropertyRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            string s = string.Empty;

            // nejdříve zapíšeme hodnoty podle předpisu do nově založených záznamů
            s = this.getCommandForAddMissingMainProductPropertyRefinements("ADDMISSINGREFINEMENTS");
            // Refinements for main products must exist before the value insert below can join to
            // them.
            int addedCount = execQuery(s, rule.IDGroupingRule, "addMissingMainProductPropertyRefinements");
            LogMessage("added missing main ProductPropertyRefinements: {0}", addedCount);

            // The value insert reads the main values table, not the table used for the refinement
            // insert above.
            s = this.getCommandForAddMissingMainProductPropertyRefinements("ADDMISSINGVALUES");
            int addedProductPropertyTextValueRefinements = execQuery(s, rule.IDGroupingRule, "addMissingMainProductPropertyRefinements-adding ProductPropertyTextValueRefinement");
            LogMessage("added missing main ProductPropertyTextValueRefinements: {0}", addedProductPropertyTextValueRefinements);            
        }

        /// <summary>
        /// Awaited counterpart of addMissingMainProductPropertyRefinements.
        /// </summary>
        private async Task addMissingMainProductPropertyRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            string s = string.Empty;

            // nejdříve zapíšeme hodnoty podle předpisu do nově založených záznamů
            s = this.getCommandForAddMissingMainProductPropertyRefinements("ADDMISSINGREFINEMENTS");
            // The refinement insert is awaited before the value insert is built, so the INNER JOIN
            // sees the new rows.
            int addedCount = await execQueryAsync(s, rule.IDGroupingRule, "addMissingMainProductPropertyRefinements");
            LogMessage("added missing main ProductPropertyRefinements: {0}", addedCount);

            s = this.getCommandForAddMissingMainProductPropertyRefinements("ADDMISSINGVALUES");
            int addedProductPropertyTextValueRefinements = await execQueryAsync(s, rule.IDGroupingRule, "addMissingMainProductPropertyRefinements-adding ProductPropertyTextValueRefinement");
            LogMessage("added missing main ProductPropertyTextValueRefinements: {0}", addedProductPropertyTextValueRefinements);            
        }

        /// <summary>
        /// vrátí příkaz pro odstranění přebytečných hodnot v ProductPropertyTextValueRefinement
        /// </summary>
        private string getCommandForRemoveInvalidProductPropertyTextValueRefinements()
        {
            string s = string.Empty;

            // Deletes value rows whose value differs from their refinement's current default. Only
            // refinements with bitAutoCreated = 1 that match a temp row of the current rule are
            // affected; others keep all their values. Because <> with NULL is unknown in SQL, a
            // refinement whose default is NULL keeps every value row. Example: with the default at
            // 12 and stored values 12 and 15, only the 12 row remains.
            if (this._testMode)
                s = "Select ProductPropertyTextValueRefinement.*  \n" +
                            "FROM ProductPropertyTextValueRefinement  \n" +
                            " INNER JOIN ProductPropertyRefinement ON ProductPropertyRefinement.intIDProductPropertyRefinement = ProductPropertyTextValueRefinement.intIDProductPropertyRefinement  \n" +
                            " INNER JOIN #AGProductPropertyRefinement ON ProductPropertyRefinement.intIDProduct = #AGProductPropertyRefinement.intIDProduct and ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty  \n" +
                            " WHERE ProductPropertyTextValueRefinement.intIDPropertyTextValue <> ProductPropertyRefinement.intIDDefaultPropertyTextValue  \n" +
                            "     AND #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  \n" +
                            "     AND ProductPropertyRefinement.bitAutoCreated = 1  \n";
            else
                s = "Delete ProductPropertyTextValueRefinement  \n" +
                            "FROM ProductPropertyTextValueRefinement  \n" +
                            " INNER JOIN ProductPropertyRefinement ON ProductPropertyRefinement.intIDProductPropertyRefinement = ProductPropertyTextValueRefinement.intIDProductPropertyRefinement  \n" +
                            " INNER JOIN #AGProductPropertyRefinement ON ProductPropertyRefinement.intIDProduct = #AGProductPropertyRefinement.intIDProduct and ProductPropertyRefinement.intIDProperty = #AGProductPropertyRefinement.intIDProperty  \n" +
                            " WHERE ProductPropertyTextValueRefinement.intIDPropertyTextValue <> ProductPropertyRefinement.intIDDefaultPropertyTextValue  \n" +
                            "     AND #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule  \n" +
                            "     AND ProductPropertyRefinement.bitAutoCreated = 1  \n";
            return s;
        }

        /// <summary>
        /// Runs the stale-value delete for the rule and logs how many rows execQuery reports.
        /// </summary>
        private void removeInvalidProductPropertyTextValueRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            string s = this.getCommandForRemoveInvalidProductPropertyTextValueRefinements();
            // There is no emptiness pre-check. With no matching temp rows, the inner join selects
            // nothing and nothing is deleted.
            int removedCount = execQuery(s, rule.IDGroupingRule, "removeInvalidProductPropertyTextValueRefinements");
            LogMessage("Removed invalid ProductPropertyTextValueRefinements: {0} rows", removedCount);
        }

        /// <summary>
        /// Awaited counterpart of removeInvalidProductPropertyTextValueRefinements.
        /// </summary>
        private async Task removeInvalidProductPropertyTextValueRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            string s = this.getCommandForRemoveInvalidProductPropertyTextValueRefinements();
            int removedCount = await execQueryAsync(s, rule.IDGroupingRule, "removeInvalidProductPropertyTextValueRefinements");
            LogMessage("Removed invalid ProductPropertyTextValueRefinements: {0} rows", removedCount);
        }

        /// <summary>
        /// vrací celkové počty záznamů přidané na základě seskupovacího pravidla
        /// </summary>
        private GroupingCounts getTotalCounts()
        {
            // _lastPhase is set to the phase name before any count query runs; the async variant
            // sets the same value.
            this._lastPhase = "getTotalCounts";

            // Six count queries fill a fresh GroupingCounts. None of them is filtered by grouping
            // rule or temp table, so the figures are database-wide totals.
            GroupingCounts r = new GroupingCounts();
            string s = string.Empty;

            // celkový počet seskupovaných položek
            s = this.getCommandForGetTotalCounts("GroupingsCount");
            // execCountQuery gets only the SQL here, since none of the count statements takes a
            // parameter.
            r.GroupingsCount = execCountQuery(s);
            // MainCoupledCount is not queried separately. It copies GroupingsCount, the number of
            // distinct products in CoupledProduct with intSignificance = 7.
            r.MainCoupledCount = r.GroupingsCount;

            // celkový počet vytvořených main položek
            s = this.getCommandForGetTotalCounts("CreatedMainProducts");
            r.CreatedMainProducts = execCountQuery(s);

            // celkový počet nalinkovaných položek
            s = this.getCommandForGetTotalCounts("CoupledProductCount");
            // CoupledProductCount counts rows rather than distinct products under the same filter.
            // A product listed in three such rows adds 3 here but only 1 to GroupingsCount.
            r.CoupledProductCount = execCountQuery(s);

            // celkový počet hidden položek
            s = this.getCommandForGetTotalCounts("HiddenItemsCount");
            r.HiddenItemsCount = execCountQuery(s);

            // celkový počet upravených řádků o vlastnostech položek
            s = this.getCommandForGetTotalCounts("RefinementsCount");
            // RefinementsCount counts refinements with bitAutoCreated = 1, the flag that the
            // refinement inserts in this class set.
            r.RefinementsCount = execCountQuery(s);

            // celkový počet položek "Nelze nabídnout k prodeji"
            s = this.getCommandForGetTotalCounts("SaleForbiddenProductCount");
            r.SaleForbiddenProductCount = execCountQuery(s);

            return r;
        }
        
        /// <summary>
        /// Awaited counterpart of getTotalCounts.
        /// </summary>
        private async Task<GroupingCounts> getTotalCountsAsync()
        {
            // It awaits the same six queries one after another in the same order, so the filled
            // fields match the synchronous variant.
            this._lastPhase = "getTotalCounts";

            GroupingCounts r = new GroupingCounts();
            string s = string.Empty;

            // celkový počet seskupovaných položek
            s = this.getCommandForGetTotalCounts("GroupingsCount");
            r.GroupingsCount = await execCountQueryAsync(s);
            r.MainCoupledCount = r.GroupingsCount;

            // celkový počet vytvořených main položek
            s = this.getCommandForGetTotalCounts("CreatedMainProducts");
            r.CreatedMainProducts = await execCountQueryAsync(s);

            // celkový počet nalinkovaných položek
            s = this.getCommandForGetTotalCounts("CoupledProductCount");
            r.CoupledProductCount = await execCountQueryAsync(s);

            // celkový počet hidden položek
            s = this.getCommandForGetTotalCounts("HiddenItemsCount");
            r.HiddenItemsCount = await execCountQueryAsync(s);

            // celkový počet upravených řádků o vlastnostech položek
            s = this.getCommandForGetTotalCounts("RefinementsCount");
            r.RefinementsCount = await execCountQueryAsync(s);

            // celkový počet položek "Nelze nabídnout k prodeji"
            s = this.getCommandForGetTotalCounts("SaleForbiddenProductCount");
            r.SaleForbiddenProductCount = await execCountQueryAsync(s);

            return r;
        }
        
        /// <summary>
        /// Maps a count name to its SQL for getTotalCounts and getTotalCountsAsync.
        /// </summary>
        private string getCommandForGetTotalCounts(string countType)
        {
            // countType is matched case-insensitively through ToLower. An unknown type matches no
            // case, so the method returns string.Empty instead of throwing as the other builders
            // do.
            string s = string.Empty;
            switch (countType.ToLower())
            {
                case "groupingscount":
                    s = "select count(Distinct intIDProduct) from CoupledProduct where intSignificance=7 ";
                    break;
                case "createdmainproducts":
                    // Counts products not marked deleted in ISObject whose ProductBase has Type =
                    // 4. The inner joins also leave out products that have no ISObject or
                    // ProductBase row.
                    s = "select count(intIDProduct) from Product  \n" +
                        "  INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0  \n" +
                        "  INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase   \n" +
                        " WHERE ProductBase.Type=4";
                    break;
                case "coupledproductcount":
                    s = "select count(*) from CoupledProduct where intSignificance=7";
                    break;
                case "hiddenitemscount":
                    // Hidden items are products not marked deleted in ISObject that have
                    // bitAGHidden = 1.
                    s = "select count(*) from Product  \n" +
                        "  INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0  \n" +
                        "WHERE bitAGHidden=1";
                    break;
                case "refinementscount":
                    s = "select count(*) from ProductPropertyRefinement where bitAutoCreated=1";
                    break;
                case "saleforbiddenproductcount":
                    // Sale-forbidden products are products not marked deleted that have a
                    // ProductBase row and bitSaleForbidden = 1.
                    s = "select count(*) from Product \n" +
                        " INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0  \n" +
                        "  INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase   \n" +
                        " WHERE bitSaleForbidden=1";
                    break;
            }
            return s;
        }
    }
}
