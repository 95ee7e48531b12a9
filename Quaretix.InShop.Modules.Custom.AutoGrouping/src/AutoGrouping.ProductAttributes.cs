/*
 * Applies a grouping rule's effects to coupled products and stages the rule's product groupings in
 * a temporary table, all through SQL built as strings. Each getCommandFor... helper switches on a
 * command key and returns SQL text. The caller runs that text with the rule id through execQuery
 * or execQueryAsync, or through execTemplateQueryForTables when the text still holds {...}
 * placeholders. The coupled-product steps read pairs from the session temp table
 * #AGCoupledProduct, and the grouping steps write to the table named by TempProductGroupingTable,
 * so those tables must exist in the session when these methods run. Where a sync and an async
 * version exist, both issue the same commands in the same order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Logging;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    internal partial class AutoGrouping
    {
        #region SetAttributesOfMainProducts
        /// <summary>
        /// Builds the main-product command for the rule and runs it only when the builder returns a
        /// non-empty string; an empty result is logged as needing no changes. The affected-row
        /// count is only logged, not stored in result.
        /// </summary>
        private async Task setAttributesOfMainProductsAsync(GroupingRule rule, AutoGroupingResult result, IAbortableAction abortableAction)
        {
            DebugMessage("setAttributesOfMainProducts, SetSaleForbidden=" + rule.MainSetting.SetSaleForbidden.ToString());
            // _lastPhase is a shared field that each phase method overwrites with its own step
            // name before it issues queries.
            _lastPhase = "setAttributesOfMainProducts";        
            abortableAction.StartSubPhase(_lastPhase);
            string cmd = getCommandForSetAttributesOfMainProducts(rule);
            if (!string.IsNullOrEmpty(cmd))
            {
                int setSaleForbiddenCount = await execQueryAsync(cmd, rule.IDGroupingRule, "setAttributesOfMainProducts");
                DebugMessage("Flag SaleForbidden set to {0} main products.", setSaleForbiddenCount);
            }
            else
                DebugMessage("setAttributesOfMainProducts: No changes required");
        }
        #endregion

        #region SetAttributesOfCoupledProducts
        /// <summary>
        /// Convenience overload for callers that do not need the name flags; it calls the full
        /// builder and discards both out values.
        /// </summary>
        private string getCommandForSetAttributesOfCoupledProducts(string cmdType, GroupingRule rule)
        {
            bool notUsed1;
            bool notUsed2;
            return getCommandForSetAttributesOfCoupledProducts(cmdType, rule, out notUsed1, out notUsed2);
        }

        /// <summary>
        /// Returns the SQL for one coupled-product step, chosen by a case-insensitive key. In
        /// _testMode each write becomes a SELECT over the same joins and filters, so nothing is
        /// written. The out flags can only become true in the UPDATE branch, and the language
        /// branches return an empty string when no columns are configured.
        /// </summary>
        private string getCommandForSetAttributesOfCoupledProducts(string cmdType, GroupingRule rule, out bool isNameUpdate, out bool isFriendlyNameUpdate)
        {
            // Out parameters must be assigned on every path, including the throwing default, so
            // both flags start false here.
            isNameUpdate = false;
            isFriendlyNameUpdate = false;
            string result = string.Empty;
            switch (cmdType.ToUpper())
            {
                // Hides the coupled products of this rule. Because of the bitAGHidden=0 filter,
                // products that are already hidden are not matched again, so the affected-row
                // count covers only newly hidden products, which the caller stores as
                // NewHiddenItemsCount.
                case "HIDECOUPLED":
                    if (!_testMode)
                        result =  @"Update Product Set bitAGHidden=1  
FROM Product     
    INNER JOIN #AGCoupledProduct  
       ON #AGCoupledProduct.intIDCoupledProduct = Product.intIDProduct  
           AND #AGCoupledProduct.IDGroupingRule = @IDGroupingRule 
WHERE Product.bitAGHidden=0";
                    else
                        result = @"select Product.intIDProduct  
FROM Product     
    INNER JOIN #AGCoupledProduct  
       ON #AGCoupledProduct.intIDCoupledProduct = Product.intIDProduct  
           AND #AGCoupledProduct.IDGroupingRule = @IDGroupingRule 
WHERE Product.bitAGHidden=0";
                    break;

                case "SETFLAGTOCUPLED":
                    {
                        // The column name is "bit" plus rule.SetFlagToCoupled, wrapped in
                        // brackets, with every "]" doubled so that the value cannot end the
                        // identifier early. For example, "Sale" gives [bitSale] and "A]B" gives
                        // [bitA]]B].
                        string flagAttrName = "[" + ("bit" + rule.SetFlagToCoupled).Replace("]", "]]") + "]";
                        // Only rows whose flag equals 0 are set, so the count covers newly marked
                        // products; rows where the flag is NULL do not satisfy "=0" in SQL and are
                        // left unchanged.
                        if (!_testMode)
                            result = "Update Product Set " + flagAttrName + "=1  \n" +
                                                              "FROM Product     \n" +
                                                              "    INNER JOIN #AGCoupledProduct  \n" +
                                                              "       ON #AGCoupledProduct.intIDCoupledProduct = Product.intIDProduct  \n" +
                                                              "           AND #AGCoupledProduct.IDGroupingRule = @IDGroupingRule \n" +
                                                              "WHERE Product." + flagAttrName + "=0";
                        else
                            result = "select Product.intIDProduct  \n" +
                                                              "FROM Product     \n" +
                                                              "    INNER JOIN #AGCoupledProduct  \n" +
                                                              "       ON #AGCoupledProduct.intIDCoupledProduct = Product.intIDProduct  \n" +
                                                              "           AND #AGCoupledProduct.IDGroupingRule = @IDGroupingRule \n" +
                                                              "WHERE Product." + flagAttrName + "=0";
                    }
                    break;

                // Builds an UPDATE that copies each attribute listed in rule.LangAttrsToCopy from
                // the main product's language row to the coupled product's row in the same
                // language.
                case "COPYLANGATTRSFROMMAINTOCOUPLED-UPDATE":
                    {
                        string attrsToUpdate = string.Empty;
                        foreach (string item in rule.LangAttrsToCopy)
                        {
                            string attrName = item;
                            // Every name except EnhancedDescription (compared case-insensitively)
                            // gets the "str" prefix. For example, "Name" becomes [strName], while
                            // "enhancedDescription" stays [enhancedDescription] after bracketing.
                            if (attrName.ToUpper() != "ENHANCEDDESCRIPTION")
                                attrName = "str" + attrName;
                            attrName = "[" + attrName.Replace("]", "]]") + "]";
                            string sourceAttrName  = "MainPLA." + attrName;
                            // Each item becomes an assignment from the MainPLA alias. Items after
                            // the first are joined with a comma and a newline; for Name and
                            // FriendlyName the list reads "[strName]=MainPLA.[strName],
                            // [strFriendlyName]=MainPLA.[strFriendlyName]".
                            string attrToUpdate = attrName + "=" + sourceAttrName;
                            if (!string.IsNullOrEmpty(attrsToUpdate))
                                attrsToUpdate += ", " + "\n";
                            attrsToUpdate += "      " + attrToUpdate;
                            // The flags test the raw item text, not the prefixed column,
                            // case-insensitively; the caller uses them to decide whether friendly
                            // names must be regenerated.
                            if (!isNameUpdate && item.ToUpper() == "NAME")
                                isNameUpdate = true;
                            if (!isFriendlyNameUpdate && item.ToUpper() == "FRIENDLYNAME")
                                isFriendlyNameUpdate = true;
                        }
                        // When Name is copied, the same UPDATE also sets strAutoFriendlyName to
                        // NULL on the coupled product's language rows.
                        if (isNameUpdate)
                        {
                            string attrName = "AutoFriendlyName";
                            attrName = "str" + attrName;
                            string attrToUpdate = attrName + "= NULL";
                            if (!string.IsNullOrEmpty(attrsToUpdate))
                                attrsToUpdate += ", " + "\n";
                            attrsToUpdate += "     " + attrToUpdate;
                        }
                        // With an empty LangAttrsToCopy nothing is appended, so the method returns
                        // an empty string; the caller then skips both the UPDATE and the INSERT.
                        if (!string.IsNullOrEmpty(attrsToUpdate))
                        {
                            // The join goes from the coupled product to its language rows and from
                            // the main product to MainPLA in the same intIDLanguage. Only
                            // languages that exist on both sides are updated, and the count is in
                            // language rows, not products; missing languages are added by the
                            // INSERT branch.
                            if (!_testMode)
                                result = "Update ProductBaseLangAttrs  \n" +
                                                              "  SET  \n" + attrsToUpdate + "  \n" +
                                                              " FROM #AGCoupledProduct \n" +
                                                              "    INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = #AGCoupledProduct.intIDCoupledProduct  \n" +
                                                              "    INNER JOIN ProductBaseLangAttrs ON BandedProduct.intIDProductBase = ProductBaseLangAttrs.intIDProductBase   \n" +
                                                              "    INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = #AGCoupledProduct.intIDProduct  \n" +
                                                              "    INNER JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = ProductBaseLangAttrs.intIDLanguage \n" +
                                                              "where #AGCoupledProduct.IDGroupingRule=@IDGroupingRule ";
                            else
                                result = "select ProductBaseLangAttrs.intIDProductBase, ProductBaseLangAttrs.intIDLanguage  \n" +
                                                              " FROM #AGCoupledProduct \n" +
                                                              "    INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = #AGCoupledProduct.intIDCoupledProduct  \n" +
                                                              "    INNER JOIN ProductBaseLangAttrs ON BandedProduct.intIDProductBase = ProductBaseLangAttrs.intIDProductBase   \n" +
                                                              "    INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = #AGCoupledProduct.intIDProduct  \n" +
                                                              "    INNER JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = ProductBaseLangAttrs.intIDLanguage \n" +
                                                              "where #AGCoupledProduct.IDGroupingRule=@IDGroupingRule ";
                        }
                        else
                            result = string.Empty;
                    }
                    break;

                // Builds an INSERT that creates language rows for coupled products in languages
                // where the main product has a row and the coupled product has none. It uses the
                // same name mapping as the UPDATE but neither resets strAutoFriendlyName nor sets
                // the out flags.
                case "COPYLANGATTRSFROMMAINTOCOUPLED-INSERT":
                    {
                        string strColumnList = string.Empty;
                        string strSelectList = string.Empty;
                        string strCondition = string.Empty;
                        foreach (string item in rule.LangAttrsToCopy)
                        {
                            string attrName = item;
                            if (attrName.ToUpper() != "ENHANCEDDESCRIPTION")
                                attrName = "str" + attrName;
                            attrName = "[" + attrName.Replace("]", "]]") + "]";
                            string strColumnItem = attrName;
                            // The separator is added to both lists at once, so the nth inserted
                            // column always receives the nth MainPLA value.
                            if (!string.IsNullOrEmpty(strColumnList))
                            {
                                strColumnList = strColumnList + ", ";
                                strSelectList = strSelectList + ", ";
                            }
                            strColumnList = strColumnList + strColumnItem;
                            strSelectList = strSelectList + "MainPLA." + attrName;
                        }
                        if (!string.IsNullOrEmpty(strColumnList))
                        {
                            // The "--" SQL comment in the MainPLA join ends at that line's "\n",
                            // so the language filter after it is inactive and every language row
                            // of the main product is used. The LEFT JOIN on BandedPLA with "is
                            // null" then keeps only languages the coupled product lacks.
                            if (!_testMode)
                                result = "INSERT INTO ProductBaseLangAttrs  \n" +
                                                              "  (intIDProductBase, intIDLanguage, " + strColumnList + ")  \n" +
                                                              "Select BandedProduct.intIDProductBase, MainPLA.intIDLanguage, " + strSelectList + "   \n" +
                                                              " FROM #AGCoupledProduct \n" +
                                                              "    INNER JOIN Product as BandedProduct ON #AGCoupledProduct.intIDCoupledProduct = BandedProduct.intIDProduct  \n" +
                                                              "    INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = #AGCoupledProduct.intIDProduct  \n" +
                                                              "    INNER JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  --and  MainPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                                                              "    LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and  BandedPLA.intIDLanguage = MainPLA.intIDLanguage \n" +
                                                              "WHERE #AGCoupledProduct.IDGroupingRule=@IDGroupingRule and BandedPLA.intIDProductBase is null";
                            else
                                result = "Select BandedProduct.intIDProductBase, MainPLA.intIDLanguage, " + strSelectList + "   \n" +
                                                              " FROM #AGCoupledProduct \n" +
                                                              "    INNER JOIN Product as BandedProduct ON #AGCoupledProduct.intIDCoupledProduct = BandedProduct.intIDProduct  \n" +
                                                              "    INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = #AGCoupledProduct.intIDProduct  \n" +
                                                              "    INNER JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  --and  MainPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                                                              "    LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and  BandedPLA.intIDLanguage = MainPLA.intIDLanguage \n" +
                                                              "WHERE #AGCoupledProduct.IDGroupingRule=@IDGroupingRule and BandedPLA.intIDProductBase is null";
                        }
                        else
                            result = string.Empty;
                    }
                    break;

                default:
                    // Any key other than the four above, after upper-casing, throws
                    // EUnknownCommandType.
                    throw new EUnknownCommandType();
            }
            return result;
        }

        /// <summary>
        /// Runs up to three independent steps, each gated by its own rule setting: hide coupled
        /// products, set a flag on them, and copy language attributes. The hidden and marked counts
        /// go into result.AffectedCounts, while the language-row counts are only logged.
        /// </summary>
        private void setAttributesOfCoupledProducts(GroupingRule rule, bool changes, DateTime fromDate, AutoGroupingResult result)
        {
            string cmd = string.Empty;
            if (rule.HideCoupled)
            {
                cmd = getCommandForSetAttributesOfCoupledProducts("HIDECOUPLED", rule);
                // The command's only parameter is @IDGroupingRule, and the rule id is passed with
                // it.
                int hiddenCount = execQuery(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-Set Hidden");
                result.AffectedCounts.NewHiddenItemsCount = hiddenCount;
                LogMessage("Hidden coupled products: {0}", hiddenCount);
            }
            if (!string.IsNullOrEmpty(rule.SetFlagToCoupled))
            {
                cmd = getCommandForSetAttributesOfCoupledProducts("SETFLAGTOCUPLED", rule);
                int markedCount = execQuery(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-Set Flag");
                result.AffectedCounts.NewMarkedItemsCount = markedCount;
                LogMessage("Marked coupled products: {0}", markedCount);
            }
            if (rule.CopyLangAttrsFromMainToCoupled)
            {
                bool isNameUpdate = false;
                bool isFriendlyNameUpdate = false;
                // The UPDATE runs before the INSERT. If the order were reversed, the freshly
                // inserted rows would also match the UPDATE joins and inflate updatedLangAttrs.
                cmd = getCommandForSetAttributesOfCoupledProducts("COPYLANGATTRSFROMMAINTOCOUPLED-UPDATE", rule, out isNameUpdate, out isFriendlyNameUpdate);
                // Both language commands come from the same LangAttrsToCopy list, so an empty
                // UPDATE means the INSERT would be empty too, and neither is run.
                if (!string.IsNullOrEmpty(cmd))
                {
                    int updatedLangAttrs = execQuery(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-Update lang attrs");
                    LogMessage("Updated lang attrs, affected {0} rows", updatedLangAttrs);
                    cmd = getCommandForSetAttributesOfCoupledProducts("COPYLANGATTRSFROMMAINTOCOUPLED-INSERT", rule);
                    int addedLangAttrs = execQuery(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-insert new lang attrs");
                    LogMessage("Added missing lang attrs, added rows {0}", addedLangAttrs);
                    // The flag is raised only when at least one language row changed and Name or
                    // FriendlyName was copied. For example, copying only Description with 5
                    // updated rows leaves _friendlyGenerateNeeded unchanged. Nothing here sets it
                    // back to false.
                    if ( ((updatedLangAttrs > 0) || (addedLangAttrs > 0)) && (isNameUpdate || isFriendlyNameUpdate ) )
                    {
                        _friendlyGenerateNeeded = true;
                    }
                }
            }            
        }

        /// <summary>
        /// Async form of the coupled-product step. It also records _lastPhase and reports the
        /// sub-phase before running the same three gated steps in the same order.
        /// </summary>
        private async Task setAttributesOfCoupledProductsAsync(GroupingRule rule, bool changes, DateTime fromDate, AutoGroupingResult result, IAbortableAction abortableAction)
        {
            _lastPhase = "setAttributesOfCoupledProductsAsync";
            abortableAction.StartSubPhase(_lastPhase);
            string cmd = string.Empty;
            if (rule.HideCoupled)
            {
                cmd = getCommandForSetAttributesOfCoupledProducts("HIDECOUPLED", rule);
                int hiddenCount = await execQueryAsync(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-Set Hidden");
                result.AffectedCounts.NewHiddenItemsCount = hiddenCount;
                LogMessage("Hidden coupled products: {0}", hiddenCount);
            }
            if (!string.IsNullOrEmpty(rule.SetFlagToCoupled))
            {
                cmd = getCommandForSetAttributesOfCoupledProducts("SETFLAGTOCUPLED", rule);
                int markedCount = await execQueryAsync(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-Set Flag");
                result.AffectedCounts.NewMarkedItemsCount = markedCount;
                LogMessage("Marked coupled products: {0}", markedCount);
            }
            if (rule.CopyLangAttrsFromMainToCoupled)
            {
                bool isNameUpdate = false;
                bool isFriendlyNameUpdate = false;
                cmd = getCommandForSetAttributesOfCoupledProducts("COPYLANGATTRSFROMMAINTOCOUPLED-UPDATE", rule, out isNameUpdate, out isFriendlyNameUpdate);
                if (!string.IsNullOrEmpty(cmd))
                {
                    int updatedLangAttrs = await execQueryAsync(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-Update lang attrs");
                    LogMessage("Updated lang attrs, affected {0} rows", updatedLangAttrs);
                    cmd = getCommandForSetAttributesOfCoupledProducts("COPYLANGATTRSFROMMAINTOCOUPLED-INSERT", rule);
                    int addedLangAttrs = await execQueryAsync(cmd, rule.IDGroupingRule, "setAttributesOfCoupledProducts-insert new lang attrs");
                    LogMessage("Added missing lang attrs, added rows {0}", addedLangAttrs);
                    if ( ((updatedLangAttrs > 0) || (addedLangAttrs > 0)) && (isNameUpdate || isFriendlyNameUpdate ) )
                    {
                        _friendlyGenerateNeeded = true;
                    }
                }
            }
        }

        #endregion

        #region Filling-in temp main grouping table
        /// <summary>
        /// Loads the rule's existing ProductGrouping rows into TempProductGroupingTable, either all
        /// of them or, when changes is true, only those touched since fromDate. It then hands off
        /// to one of four update routines, chosen by changes and rule.MainSetting.IsMainProduct,
        /// and finally logs the table and its row count.
        /// </summary>
        private void fillTempMainGroupingTable(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result)
        {
            LogMessage("Starting fillTempMainGroupingTable, draftMode=" + draftMode.ToString());
            string defaultProcName = "fillTempMainGroupingTable";
	        _lastPhase = defaultProcName;
	
            string cmd = string.Empty;
            // These alias names are the same ones used in the SQL text (BandedProduct, MainISO and
            // so on), so any change to them has to be made in the commands as well.
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            // True only when exactly one rule is processed and creating main products is enabled
            // both in _options and on the rule. For example, rulesCount 2 gives false whatever the
            // settings are.
            bool isHavingCountCondition = ((rulesCount==1) && _options.CreateMainEnabled && rule.CreateMainProductEnabled);

	        //Insert existing into the temp table
	        if ( !changes)
	        {
                // Full run: every grouping of the rule in the selected draft state is copied in
                // before the new groups are computed.
                cmd = getCommandForFillTempMainGroupingTable("ALL");
                execTemplateQueryForTables(cmd, rule, fromDate, defaultProcName + "_ALL-insert all existing", mainTables, bandedTables, null, draftMode);               
                if (rule.MainSetting.IsMainProduct)
                {
                    //apply rule for new groups
                    updateTempGroupingTable_All_MainProduct(rule, rulesCount, draftMode);
                }
                else
                {
                    //apply rule for new groups
                    updateTempGroupingTable_All_NoMainProduct(rule, rulesCount, draftMode);
                }
	        }
	        else
	        {


                // Incremental run: only groupings with a member or main product changed since
                // fromDate are loaded, and fromDate is passed along to the changes routines.
                cmd = getCommandForFillTempMainGroupingTable("CHANGES");
                execTemplateQueryForTables(cmd, rule, fromDate, defaultProcName + "_CHANGES-insert existing", mainTables, bandedTables, null, draftMode);                
                if (rule.MainSetting.IsMainProduct)
                {
                    //apply rule for new changes
                    updateTempGroupingTable_Changes_MainProduct(rule, rulesCount, fromDate, draftMode);
                }
                else
                {
                    //apply rule for new changes
                    updateTempGroupingTable_Changes_NoMainProduct(rule, rulesCount, fromDate, draftMode);
                }
	        }

            writeTableToLog(TempProductGroupingTable, 100);

	        // The count covers the whole temp table, with no filter on intIDRule, so it can
	        // include rows from other rules already staged in that table.
	        int groupingsCount = execCountQuery("select count(*) from " + TempProductGroupingTable);
            LogMessage("Filled-in temp main groupings table #ProductGrouping: {0} rows", groupingsCount);
        }

        /// <summary>
        /// Async form of fillTempMainGroupingTable. It reports the sub-phase, then issues the same
        /// load, the same choice among the four update routines, and the same logging.
        /// </summary>
        private async Task fillTempMainGroupingTableAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction)
        {
            LogMessage("Starting fillTempMainGroupingTable, draftMode=" + draftMode.ToString());            
            abortableAction.StartSubPhase("fillTempMainGroupingTable");
            string procName = "fillTempMainGroupingTable";
            _lastPhase = procName;
            string cmd = string.Empty;
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");            
            bool isHavingCountCondition = ((rulesCount == 1) && _options.CreateMainEnabled && rule.CreateMainProductEnabled);

            //Insert existing into the temp table
            if (!changes)
            {
                cmd = getCommandForFillTempMainGroupingTable("ALL");
                await execTemplateQueryForTablesAsync(cmd, rule, fromDate, procName + "_ALL-insert all existing", mainTables, bandedTables, null, draftMode);                
                if (rule.MainSetting.IsMainProduct)
                {
                    await updateTempGroupingTable_All_MainProductAsync(rule, rulesCount, draftMode);
                }
                else
                {
                    await updateTempGroupingTable_All_NoMainProductAsync(rule, rulesCount, draftMode);
                }
            }
            else
            {
                cmd = getCommandForFillTempMainGroupingTable("CHANGES");
                await execTemplateQueryForTablesAsync(cmd, rule, fromDate, procName + "_CHANGES-insert existing", mainTables, bandedTables, null, draftMode);                
                if (rule.MainSetting.IsMainProduct)
                {
                    await updateTempGroupingTable_Changes_MainProductAsync(rule, rulesCount, fromDate, draftMode);
                }
                else
                {
                    await updateTempGroupingTable_Changes_NoMainProductAsync(rule, rulesCount, fromDate, draftMode);
                }
            }
            await writeTableToLogAsync(TempProductGroupingTable, 100);
            int groupingsCount = await execCountQueryAsync("select count(*) from " + TempProductGroupingTable);
            LogMessage("Filled-in temp main groupings table #ProductGrouping: {0} rows", groupingsCount);
        }

        /// <summary>
        /// Both variants turn IDENTITY_INSERT on so that each staged row keeps the
        /// intIDProductGrouping of its ProductGrouping row, then turn it off again, because SQL
        /// Server allows only one table per session to have it on. strPrevGroupingValue starts
        /// equal to the current value. Any key other than the exact, case-sensitive "ALL" yields
        /// the CHANGES command.
        /// </summary>
        private string getCommandForFillTempMainGroupingTable(string cmdType)
        {
            if (cmdType == "ALL")
            {
                // The LEFT JOIN to the main product keeps groupings whose main product is missing,
                // deleted or filtered out by draft state; intIDMainProduct is copied from
                // ProductGrouping either way. {DRAFT_MAINISO} and {ISDRAFT} are left for the
                // template executor to fill.
                return "SET IDENTITY_INSERT " + TempProductGroupingTable + " ON;  \n" +
                      "INSERT INTO " + TempProductGroupingTable + " (intIDProductGrouping, intIDRule, intIDMainProduct, strGroupingValue, strPrevGroupingValue, datCreatedOn)  \n" +
                      "SELECT ProductGrouping.intIDProductGrouping, @IDGroupingRule, ProductGrouping.intIDMainProduct, ProductGrouping.strGroupingValue, ProductGrouping.strGroupingValue, ProductGrouping.datCreatedOn \n" +
                      "from ProductGrouping \n" +
                      "  LEFT JOIN (Product as MainProduct  \n" +
                      "     INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject AND MainISO.bitIsDeleted=0 and {DRAFT_MAINISO}  \n" +
                      "     INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  \n" +
                      " )  ON MainProduct.intIDProduct = ProductGrouping.intIDMainProduct  \n" +
                      " WHERE ProductGrouping.intIDRule = @IDGroupingRule and ProductGrouping.bitIsDraft={ISDRAFT} \n" +
	                  "; \n" +
                      "SET IDENTITY_INSERT " + TempProductGroupingTable + " OFF;  \n";
            }
            else
            {
                // A grouping is selected when any member's ISObject was changed or created on or
                // after @datChangedOn, including deleted members, since BandedISO has no
                // bitIsDeleted filter. It is also selected when its live main product changed
                // since then and that product base's Type is not 4, where NULL counts as 0.
                // DISTINCT is needed because the member join yields one row per member, so a
                // grouping with three changed members would otherwise be inserted three times.
                return "SET IDENTITY_INSERT " + TempProductGroupingTable + " ON;  \n" +
                      "INSERT INTO " + TempProductGroupingTable + " (intIDProductGrouping, intIDRule, intIDMainProduct, strGroupingValue, strPrevGroupingValue, datCreatedOn) \n" +
                      "SELECT DISTINCT ProductGrouping.intIDProductGrouping, ProductGrouping.intIDRule, ProductGrouping.intIDMainProduct, ProductGrouping.strGroupingValue, ProductGrouping.strGroupingValue, ProductGrouping.datCreatedOn  \n" +
                      "from ProductGrouping  \n" +
                      " LEFT JOIN ( Product as MainProduct  \n" +
                      "  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject AND MainISO.bitIsDeleted=0 and {DRAFT_MAINISO} \n" +
                      "  INNER JOIN ProductBase as MainPB ON MainProduct.intIDProductBase = MainPB.intIDProductBase ) \n" +
                      "     ON ProductGrouping.intIDMainProduct = MainProduct.intIDProduct  \n" +
                      "  INNER JOIN ProductGroupingMember ON ProductGroupingMember.intIDProductGrouping = ProductGrouping.intIDProductGrouping \n" +
                      "  INNER JOIN Product as BandedProduct ON ProductGroupingMember.intIDProduct = BandedProduct.intIDProduct \n" +
                      "  INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO} \n" +
                      " WHERE   /* BandedISO.bitIsDeleted=0 kdyby byl smazany po zadanem datu, tak je to taky zmena seskupeni */  \n" +
                      "   ( IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn) >= @datChangedOn  or ( MainProduct.intIDProduct is not null and IsNull(MainISO.datChangedOn, MainISO.datCreatedOn) >= @datChangedOn and IsNull(MainPB.Type,0) <> 4) ) \n" +
                      "   AND ProductGrouping.intIDRule = @IDGroupingRule   \n" +
                      "   AND ProductGrouping.bitIsDraft = {ISDRAFT}   \n" +
	                  "; \n" +
                      "SET IDENTITY_INSERT " + TempProductGroupingTable + " OFF;  \n";
            }

        }

        #endregion
        #region Update temp Groping Table - 2. rozhodnuti

        #region Update rule, if there is no main product (Changes)
        /// <summary>
        /// Returns one step of the incremental no-main-product update, chosen by a case-insensitive
        /// key. The only placeholder replaced here is {ISDRAFT}; an unknown key throws
        /// EUnknownCommandType.
        /// </summary>
        private string getCommandForUpdateTempGroupingTable_Changes_NoMainProduct(string cmdType, bool isHavingCountCondition, EnumDraftMode draftMode)
        {
            string result = null;
            switch (cmdType.ToUpper())
            {
                case "CREATETMP":
                    // The grouping value is the primary key, so each value can appear once;
                    // PREPAREGROUPEDVALUES groups by value, which keeps its output unique.
                    result = "CREATE TABLE #tmpProductGrouping ( strGroupingValue nvarchar(255) not null primary key) \n";
                    break;
                case "DROPTMP":
                    // Dropped at the end so that the next call's CREATETMP does not fail because a
                    // #tmpProductGrouping with that name already exists in the session.
                    result = "Drop table #tmpProductGrouping";
                    break;
                case "PREPAREGROUPEDVALUES":
                    // Keeps the values that are in both derived sets. TAll holds values shared by
                    // more than one live product; TChanged holds values of any product changed or
                    // created since @datChangedOn, deleted ones included. For example, value X
                    // held by 3 live products, one of them changed, is kept, while value Y held by
                    // 1 live product is dropped even if it changed.
                    result = "INSERT INTO #tmpProductGrouping  \n" +
                            " SELECT cast(TAll.GroupingValue as nvarchar(255) ) \n" +
                            " FROM  \n" +
                            " (   -- vsechny skupiny, kde je pocet prvku vetsi nez 1     \n" +
                            "     SELECT {GroupingValueField} as GroupingValue  \n" +
                            "         From Product as BandedProduct \n" +
                            "             INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and {DRAFT_BANDEDISO} \n" +
                            "             INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                            "             LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                            "             LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                            "         WHERE BandedISO.bitIsDeleted=0  \n" +
                            "         {ANDWHERE} \n" +
                            "   GROUP BY {GroupingValueField}  \n" +
                            "   HAVING Count(*) > 1  \n" +
                            " ) as TAll \n" +
                            " INNER JOIN (  --zmenene skupiny - muze byt zmeneny jen jeden, proto zde nesmi byt podminka HAVING Count>1    \n" +
                            "     SELECT {GroupingValueField} as GroupingValue  \n" +
                            "         From Product as BandedProduct \n" +
                            "             INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and {DRAFT_BANDEDISO} \n" +
                            "             INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                            "             LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                            "             LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n" +
                            "         WHERE -- BandedISO.bitIsDeleted=0  --i smazany je zmeneny \n" +
                            "             IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn)>= @datChangedOn \n" +
                            "         {ANDWHERE} \n" +
                            "   GROUP BY {GroupingValueField}  \n" +
                            " ) as TChanged \n" +
                            "      ON TChanged.GroupingValue = TAll.GroupingValue \n";       
                    break;

                // Adds values from #tmpProductGrouping that already have a ProductGrouping row for
                // this rule and draft state but are not yet staged. They keep their existing
                // intIDProductGrouping through IDENTITY_INSERT, and strPrevGroupingValue is NULL.
                case "ADDINDIRECTLYMODIFIEDGROUPS":
                    result = "--pridam neprimo zmenene existujici skupiny (v jejich polozkach nedoslo ke zmene) a jeste je nemam v tabulce " + TempProductGroupingTable + "  \n" +
                         "SET IDENTITY_INSERT " + TempProductGroupingTable + " ON; INSERT INTO " + TempProductGroupingTable + " (intIDProductGrouping, intIDRule, strGroupingValue, strPrevGroupingValue)\n" +
                         "SELECT ProductGrouping.intIDProductGrouping, ProductGrouping.intIDRule, TNew.strGroupingValue, null  \n" +
                         " FROM #tmpProductGrouping as TNew \n" +
                         "    INNER JOIN ProductGrouping ON ProductGrouping.strGroupingValue = TNew.strGroupingValue  and ProductGrouping.intIDRule = @IDGroupingRule and ProductGrouping.bitIsDraft={ISDRAFT} \n" +
                         "    LEFT JOIN " + TempProductGroupingTable + " as TExisting ON TNew.strGroupingValue = TExisting.strGroupingValue  and TExisting.intIDRule = @IDGroupingRule   \n" +
                         "WHERE  TExisting.strGroupingValue is null  \n" +
                         ";SET IDENTITY_INSERT " + TempProductGroupingTable + " OFF";
                    break;
                // Values still missing from the staged table are inserted without
                // intIDProductGrouping, so the identity column assigns them new ids, and the rule
                // id comes from the parameter.
                case "ADDNEWGROUPS":
                    result = "--pridam nove skupiny, v jejichz polozkach doslo ke zmene a ktere jeste nejsou v tabulce  \n" +
                        "INSERT INTO " + TempProductGroupingTable + " (intIDRule, strGroupingValue, strPrevGroupingValue)\n" +
                         "SELECT @IDGroupingRule, TNew.strGroupingValue, null  \n" +
                         " FROM #tmpProductGrouping as TNew \n" +
                         "    LEFT JOIN " + TempProductGroupingTable + " as TExisting ON TNew.strGroupingValue = TExisting.strGroupingValue  and TExisting.intIDRule = @IDGroupingRule   \n" +
                         "WHERE  TExisting.strGroupingValue is null ";
                    break;
                // Flags this rule's staged rows whose value is no longer in #tmpProductGrouping,
                // including rows loaded by the CHANGES step. For example, group X loaded because a
                // member changed, but now held by only one live product, gets bitIsDeleted = 1.
                case "MARKREMOVED":
                    result = "--oznacim jako smazane skupiny, ktere jiz nejsou v nove docasne tabulce  \n" +
                         "UPDATE " + TempProductGroupingTable + " Set bitIsDeleted = 1 \n" +
                         " FROM " + TempProductGroupingTable + " \n" +
                         "    LEFT JOIN  #tmpProductGrouping as TNew ON TNew.strGroupingValue = " + TempProductGroupingTable + ".strGroupingValue  \n" +
                         "WHERE  TNew.strGroupingValue is null \n" +
                         "   AND " + TempProductGroupingTable + ".intIDRule=@IDGroupingRule  \n";
                    break;
                default:
                    result = string.Empty;
                    throw new EUnknownCommandType();
            }
            // Example: EnumDraftMode.ONLYDRAFTS gives "1", and any other mode gives "0". Only
            // PREPAREGROUPEDVALUES still contains other placeholders after this, and it is the
            // only step sent through execTemplateQueryForTables.
            string strIsDraftValue = "0";
            if (draftMode == EnumDraftMode.ONLYDRAFTS)
                strIsDraftValue = "1";
            result = result.Replace("{ISDRAFT}", strIsDraftValue);
            return result;
        }
        /// <summary>
        /// Runs the steps in a fixed order: create #tmpProductGrouping, fill it, add existing
        /// groups, add new groups, flag removed groups, then drop it. Each later step reads the
        /// temp table filled by PREPAREGROUPEDVALUES, so the steps cannot be reordered or skipped.
        /// </summary>
        private void updateTempGroupingTable_Changes_NoMainProduct(GroupingRule rule, int rulesCount, DateTime fromDate, EnumDraftMode draftMode)
        {
            string defaultProcName = "updateTempGroupingTable_Changes_NoMainProduct";
            _lastPhase = defaultProcName;            
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");            
            bool isHavingCountCondition = ((rulesCount == 1) && _options.CreateMainEnabled && rule.CreateMainProductEnabled);

            //vyrobim docasnou tabulku, kam ulozim nove vypoctena GV
            string cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("CREATETMP", isHavingCountCondition, draftMode);
            // The command has no parameters, so a typed null selects the execQuery overload that
            // takes a parameter list.
            execQuery(cmd, (List<SqlParameter>)null, defaultProcName + "-create temp table");
            //naplnim ji
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("PREPAREGROUPEDVALUES", isHavingCountCondition, draftMode);
            // Goes through the template executor because this text still holds
            // {GroupingValueField}, {ANDWHERE} and the language and draft placeholders; fromDate
            // supplies the cut-off used by @datChangedOn.
            execTemplateQueryForTables(cmd, rule, fromDate, defaultProcName + "-prepare grouped values without main product", mainTables, bandedTables, null, draftMode);                        
            //pridam neprimo zmenene skupiny (v jejich polozkach nedoslo ke zmene)
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("ADDINDIRECTLYMODIFIEDGROUPS", isHavingCountCondition, draftMode);
            // This step must come before ADDNEWGROUPS. Otherwise ADDNEWGROUPS would stage existing
            // values under fresh identity ids, and this step would then skip them as already
            // present, losing the link to their ProductGrouping rows.
            execQuery(cmd, rule.IDGroupingRule, defaultProcName + "-adding indirectly modified groups");
            //pridam z docasne tabulky nove skupiny, v jejichz polozkach doslo ke zmene a ktere jeste nejsou v tabulce
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("ADDNEWGROUPS", isHavingCountCondition, draftMode);
            execQuery(cmd, rule.IDGroupingRule, defaultProcName + "-adding new groups");
            //oznacim jako smazane skupiny, ktere jiz nejsou v nove docasne tabulce
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("MARKREMOVED", isHavingCountCondition, draftMode);
            // Runs after both insert steps, so values added by them are present in
            // #tmpProductGrouping and the staged table and are not flagged.
            execQuery(cmd, rule.IDGroupingRule, defaultProcName + "-marking deleted groups");
            //zrusim docasnou tabulku
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("DROPTMP", isHavingCountCondition, draftMode);
            execQuery(cmd, (List<SqlParameter>)null, defaultProcName + "-dropping temp table");
        }

        /// <summary>
        /// Async form with the same six steps in the same order. It records its own _lastPhase name
        /// but takes no IAbortableAction, so it reports no sub-phase of its own.
        /// </summary>
        private async Task updateTempGroupingTable_Changes_NoMainProductAsync(GroupingRule rule, int rulesCount, DateTime fromDate, EnumDraftMode draftMode)
        {
            string procName = "updateTempGroupingTable_Changes_NoMainProductAsync";
            _lastPhase = procName;            
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");            
            bool isHavingCountCondition = ((rulesCount == 1) && _options.CreateMainEnabled && rule.CreateMainProductEnabled);
            //vyrobim docasnou tabulku, kam ulozim nove vypoctena GV
            string cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("CREATETMP", isHavingCountCondition, draftMode);
            await execQueryAsync(cmd, (List<SqlParameter>)null, procName + "-create temp table");
            //naplnim ji
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("PREPAREGROUPEDVALUES", isHavingCountCondition, draftMode);
            await execTemplateQueryForTablesAsync(cmd, rule, fromDate, procName + "-prepare grouped values without main product", mainTables, bandedTables, null, draftMode);                       
            //pridam neprimo zmenene skupiny (v jejich polozkach nedoslo ke zmene)
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("ADDINDIRECTLYMODIFIEDGROUPS", isHavingCountCondition, draftMode);
            await execQueryAsync(cmd, rule.IDGroupingRule, procName + "-adding indirectly modified groups");
            //pridam z docasne tabulky nove skupiny, v jejichz polozkach doslo ke zmene a ktere jeste nejsou v tabulce
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("ADDNEWGROUPS", isHavingCountCondition, draftMode);
            await execQueryAsync(cmd, rule.IDGroupingRule, procName + "-adding new groups");
            //oznacim jako smazane skupiny, ktere jiz nejsou v nove docasne tabulce
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("MARKREMOVED", isHavingCountCondition, draftMode);
            await execQueryAsync(cmd, rule.IDGroupingRule, procName + "-marking deleted groups");
            //zrusim docasnou tabulku
            cmd = getCommandForUpdateTempGroupingTable_Changes_NoMainProduct("DROPTMP", isHavingCountCondition, draftMode);
            await execQueryAsync(cmd, (List<SqlParameter>)null, procName + "-dropping temp table");
        }



        #endregion

        #endregion
    }
}
