/*
 * Cleans up after an automatic product grouping run. It deletes auto-created main products that no
 * longer have a grouped product, and removes coupled-product links and auto-created property
 * refinements that the new grouping no longer contains. It also clears the hidden flag on products
 * that are no longer coupled and recomputes store state and availability for main products. Most
 * queries compare live tables with the SQL Server session temp tables #AGMainProduct,
 * #AGCoupledProduct and their refinement counterparts, so those must be filled earlier on the same
 * connection. All steps write into one AutoGroupingResult, whose DeletedCoupledProducts count also
 * enforces call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Logging;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    partial class AutoGrouping
    {
        //---cleaning methods
        private async Task removeUnnecessaryCreatedMainProductsAsync(AutoGroupingResult result)
        {
            // The whole cleanup is skipped when main-product creation is switched off, and then
            // DeletedMainProducts keeps whatever value it already had.
            if (!_options.CreateMainEnabled) return;
            // The phase name is appended to the logged context, so a failure shows whether it
            // happened while querying and reading ("opening") or while saving the emptied
            // collection ("deleting").
            string phase = "opening";
            try
            {
                ProductCollection agMainProducts = getCollectionForRemoveUnnecessaryCreatedMainProducts();
                // The count is taken before the items are read and is stored as
                // DeletedMainProducts as it stands. The reported number is therefore the number of
                // matches, not a figure confirmed by the later save.
                int count = await agMainProducts.GetCountAsync();
                result.AffectedCounts.DeletedMainProducts = count;
                await agMainProducts.ReadItemsAsync(0);
                DebugMessage("Deleting unnecessary created main products, queryName=" + agMainProducts.DynamicSql.SqlProcedure.QueryConfig.Name + ", query=" + agMainProducts.UsedQuery);
                // From here on, a failure is logged as a deleting-phase error.
                phase = "deleting";
                // Clearing the loaded items and then saving the collection is the step that the
                // surrounding log messages report as the deletion.
                agMainProducts.ClearItems();
                await agMainProducts.SaveCollectionAsync(false);
                DebugMessage("Deleting unnecessary created main products finished, deleted count: {0}", result.AffectedCounts.DeletedMainProducts);
            }
            catch (Exception exc)
            {
                // The error is logged with the phase and then rethrown with a bare throw, so the
                // caller still sees the original exception and its stack trace.
                LogException("removeUnnecessaryCreatedMainProducts-" + phase, exc);
                throw;
            }
        }

        /// <summary>
        /// Builds the "AutoCreatedMainProducts" query with three filters. IsDraft matches the draft
        /// mode, ProductType equals USER_DEFINED_1, and HasAutoGroupedProduct equals 0. Together
        /// they select main products of the user-defined type that no longer group any product.
        /// </summary>
        private ProductCollection getCollectionForRemoveUnnecessaryCreatedMainProducts()
        {
            ProductCollection agMainProducts = new ProductCollection(_core, "AutoCreatedMainProducts");
            // With WITHOUTDRAFTS only non-draft products match; every other draft mode selects
            // drafts only, so a single run never mixes the two.
            if (_options.DraftMode == EnumDraftMode.WITHOUTDRAFTS) 
                agMainProducts.setBoolFilterConditionNullable("IsDraft", false); 
            else 
                agMainProducts.setBoolFilterConditionNullable("IsDraft", true); 
            //--only AutoGrouping - MainProducts
            WhereFilterValue fv3 = agMainProducts.DynamicSql.FilterRoot.AddFilterValue(_core.Config.GetConstraint("ProductType"));
            fv3.CompareOperator = EnumCompareOperator.Equal;
            // The enum value is cast to short before it is assigned, so the filter value has the
            // type the ProductType constraint compares against.
            fv3.Value = (short) EnumProductType.USER_DEFINED_1;
            WhereFilterValue fv4 = agMainProducts.DynamicSql.FilterRoot.AddFilterValue(_core.Config.GetConstraint("HasAutoGroupedProduct"));
            fv4.CompareOperator = EnumCompareOperator.Equal;
            fv4.Value = 0;
            return agMainProducts;
        }

        /// <summary>
        /// Clears bitAGHidden on products that are still coupled to a main product in
        /// #AGMainProduct but whose pair is missing from #AGCoupledProduct. It must run while the
        /// old CoupledProduct rows still exist.
        /// </summary>
        private void unhideUngroupedProducts(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            // The unhide query finds stale pairs by joining the existing CoupledProduct rows. Once
            // they have been deleted, those products would stay hidden. A nonzero
            // DeletedCoupledProducts count is taken as proof that deletion has already happened,
            // so this result object must not have been used for a previous removal pass.
            if (result.AffectedCounts.DeletedCoupledProducts > 0) throw new InvalidOperationException("Function unhideUngroupedProduct MUST be called before deleting unnecessary CoupledProduct");
            bool isHideCoupled = true;
            if (isHideCoupled)
            {
                string cmd = string.Empty;
                cmd = getCommandForUnhideUngroupedProducts(draftMode);
                // A null parameter list is passed, because the command has no parameters; its only
                // variable part, the draft condition, is inlined as text.
                int unhiddenCount = execQuery(cmd, null, "unhideUngroupedProducts");
                DebugMessage("UnHidden ex-coupled products: {0}", unhiddenCount);
                // This assignment overwrites the count instead of adding to it, so only the most
                // recent unhide call is reported.
                result.AffectedCounts.UnhiddenUnCoupledProducts = unhiddenCount;
            }
        }

        /// <summary>
        /// Asynchronous counterpart of unhideUngroupedProducts. It has the same order guard and
        /// runs the same command through execQueryAsync.
        /// </summary>
        private async Task unhideUngroupedProductsAsync(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            if (result.AffectedCounts.DeletedCoupledProducts > 0) throw new InvalidOperationException("Function unhideUngroupedProduct MUST be called before deleting unnecessary CoupledProduct");
            bool isHideCoupled = true;
            if (isHideCoupled)
            {
                string cmd = string.Empty;
                cmd = getCommandForUnhideUngroupedProducts(draftMode);
                int unhiddenCount = await execQueryAsync(cmd, null, "unhideUngroupedProducts");
                DebugMessage("UnHidden ex-coupled products: {0}", unhiddenCount);
                result.AffectedCounts.UnhiddenUnCoupledProducts = unhiddenCount;
            }
        }

        /// <summary>
        /// Returns either an UPDATE or, in test mode, a SELECT over the same join. A product
        /// matches when it is the coupled side of a significance-7 link under a main in
        /// #AGMainProduct, its ISObject is not deleted and fits the draft condition, it is hidden,
        /// and the LEFT JOIN finds no matching pair in #AGCoupledProduct.
        /// </summary>
        private string getCommandForUnhideUngroupedProducts(EnumDraftMode draftMode)
        {
            string cmd;
            // In test mode, the same rows are listed with their ID, catalogue number and hidden
            // flag, and no data is changed. The extra ProductBase join exists only to supply the
            // catalogue number.
            if (! _testMode) 
                cmd = @"Update Product Set bitAGHidden=0  
 FROM #AGMainProduct   
  INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct and CoupledProduct.intSignificance = 7  
  INNER JOIN Product ON Product.intIDProduct = CoupledProduct.intIDCoupledProduct  
  INNER JOIN ISObject ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 and {DRAFT_ISOBJECT} 
  LEFT JOIN #AGCoupledProduct ON #AGCoupledProduct.intIDProduct = #AGMainProduct.intIDProduct AND #AGCoupledProduct.intIDCoupledProduct = Product.intIDProduct   
where Product.bitAGHidden=1 and #AGCoupledProduct.intIDProduct is null ";
            else 
                cmd = @"Select Product.intIDProduct, ProductBase.strCatalogueNumber, Product.bitAGHidden  
 FROM #AGMainProduct   
  INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct and CoupledProduct.intSignificance = 7  
  INNER JOIN Product ON Product.intIDProduct = CoupledProduct.intIDCoupledProduct  
  INNER JOIN ProductBase ON Product.intIDProductBase = ProductBase.intIDProductBase  
  INNER JOIN ISObject ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0  and {DRAFT_ISOBJECT} 
  LEFT JOIN #AGCoupledProduct ON #AGCoupledProduct.intIDProduct = #AGMainProduct.intIDProduct AND #AGCoupledProduct.intIDCoupledProduct = Product.intIDProduct   
where Product.bitAGHidden=1 and #AGCoupledProduct.intIDProduct is null ";
            // The {DRAFT_ISOBJECT} placeholder is swapped for a condition built against the alias
            // "ISObject", which is the name the join uses.
            string draftIsoCondition = getDraftISOCondition("ISObject", draftMode);
            cmd = cmd.Replace("{DRAFT_ISOBJECT}", draftIsoCondition);
            return cmd;
        }

        /// <summary>
        /// Clears bitAGHidden on every hidden product whose ISObject is not deleted, regardless of
        /// draft state or grouping. In test mode it only lists those products.
        /// </summary>
        private void unhideAllProducts(AutoGroupingResult result)
        {
            bool isLimitByHideProduct = true;
            if (isLimitByHideProduct)
            {
                string cmd = string.Empty;
                if (! _testMode) 
                    cmd = @"Update Product Set bitAGHidden=0  
 FROM Product   
   INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject  
where Product.bitAGHidden=1 and ISObject.bitIsDeleted=0 ";
                else
                    cmd = @"Select Product.intIDProduct, ProductBase.strCatalogueNumber, Product.bitAGHidden  
 FROM Product   
   INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject  
where Product.bitAGHidden=1 and ISObject.bitIsDeleted=0 ";

                // The count overwrites UnhiddenUnCoupledProducts, the same field that
                // unhideUngroupedProducts sets.
                int cnt = execQuery(cmd, null, "unhideAllProducts");
                DebugMessage("UnHidden all products: {0}", cnt);
                result.AffectedCounts.UnhiddenUnCoupledProducts = cnt;
            }
        }


        /// <summary>
        /// Runs the full link cleanup in a fixed order. First it unhides products before any links
        /// disappear. In draft modes it then cancels draft member products. Next it runs three
        /// deletes, and finally it resets hidden flags that no remaining link justifies.
        /// </summary>
        private void removeUnnecessaryCoupledProducts(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            // This must come first, because the unhide query depends on the CoupledProduct rows
            // that the deletes below remove. Its guard throws if DeletedCoupledProducts is already
            // above zero.
            unhideUngroupedProducts(draftMode, result);

            string cmd = string.Empty;
            // Draft member products are cancelled only when drafts are involved; with
            // WITHOUTDRAFTS this step is skipped.
            if (draftMode != EnumDraftMode.WITHOUTDRAFTS)
            {
                cancelUnnecessaryDraftMemberProducts();
            }

            cmd = getCommand1ForRemoveUnnecessaryCoupledProducts();
            // For the debug preview, the leading "DELETE CoupledProduct  " (with two spaces) is
            // rewritten into "SELECT TOP 50 CoupledProduct.*  ", which logs up to 50 of the rows
            // that are about to be deleted. The replacement only works while the command text
            // starts with exactly that string.
            if (_debugEnabled) writeSelectToLog("Removing CoupledProduct 1", cmd.Replace("DELETE CoupledProduct  ", "SELECT TOP 50 CoupledProduct.*  "), 50);
            int count = execQuery(cmd, null, "removeUnnecessaryCoupledProducts 1 (with main product)");
            DebugMessage("Deleted unnecessary coupled products 1 (groups with main): {0} rows", count);
            // The three delete counts are added together, so DeletedCoupledProducts ends up as the
            // total. For example, 5, 2 and 2 deleted rows give 9.
            result.AffectedCounts.DeletedCoupledProducts += count;

            cmd = getCommand2ForRemoveUnnecessaryCoupledProducts();
            if (_debugEnabled) writeSelectToLog("Removing CoupledProduct 2", cmd.Replace("DELETE CoupledProduct  ", "SELECT TOP 50 CoupledProduct.*  "), 50);
            count = execQuery(cmd, null, "removeUnnecessaryCoupledProducts 2 (left, without main product)");
            DebugMessage("Deleted unnecessary coupled products 2 (left, groups without main): {0} rows", count);
            result.AffectedCounts.DeletedCoupledProducts += count;

            // Deletes 2 and 3 remove opposite directions of the same member pairs, so both run to
            // clear each link completely.
            cmd = getCommand3ForRemoveUnnecessaryCoupledProducts();
            if (_debugEnabled) writeSelectToLog("Removing CoupledProduct 3", cmd.Replace("DELETE CoupledProduct  ", "SELECT TOP 50 CoupledProduct.*  "), 50);
            count = execQuery(cmd, null, "removeUnnecessaryCoupledProducts 3 (right, without main product)");
            DebugMessage("Deleted unnecessary coupled products 3 (right, groups without main): {0} rows", count);
            result.AffectedCounts.DeletedCoupledProducts += count;

            // This runs last, after all deletions, so it can see which hidden products are no
            // longer the coupled side of any auto-created link.
            resetMissplacedAGHidden(draftMode, result);
        }

        /// <summary>
        /// Asynchronous counterpart of removeUnnecessaryCoupledProducts, with the same steps in the
        /// same order.
        /// </summary>
        private async Task removeUnnecessaryCoupledProductsAsync(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            await unhideUngroupedProductsAsync(draftMode, result);

            string cmd = string.Empty;
            if (draftMode != EnumDraftMode.WITHOUTDRAFTS)
            {
                await cancelUnnecessaryDraftMemberProductsAsync();
            }

            cmd = getCommand1ForRemoveUnnecessaryCoupledProducts();
            if (_debugEnabled) await writeSelectToLogAsync("Removing CoupledProduct 1", cmd.Replace("DELETE CoupledProduct  ", "SELECT TOP 50 CoupledProduct.*  "), 50);
            int deletedRows = await execQueryAsync(cmd, null, "removeUnnecessaryCoupledProducts 1 (with main product)");
            DebugMessage("Deleted unnecessary coupled products 1 (groups with main): {0} rows", deletedRows);
            result.AffectedCounts.DeletedCoupledProducts += deletedRows;

            cmd = getCommand2ForRemoveUnnecessaryCoupledProducts();
            if (_debugEnabled) await writeSelectToLogAsync("Removing CoupledProduct 2", cmd.Replace("DELETE CoupledProduct  ", "SELECT TOP 50 CoupledProduct.*  "), 50);
            deletedRows = await execQueryAsync(cmd, null, "removeUnnecessaryCoupledProducts 2 (left, without main product)");
            DebugMessage("Deleted unnecessary coupled products 2 (left, groups without main): {0} rows", deletedRows);
            result.AffectedCounts.DeletedCoupledProducts += deletedRows;

            cmd = getCommand3ForRemoveUnnecessaryCoupledProducts();
            if (_debugEnabled) writeSelectToLog("Removing CoupledProduct 3", cmd.Replace("DELETE CoupledProduct  ", "SELECT TOP 50 CoupledProduct.*  "), 50);
            deletedRows = await execQueryAsync(cmd, null, "removeUnnecessaryCoupledProducts 3 (right, without main product)");
            DebugMessage("Deleted unnecessary coupled products 3 (right, groups without main): {0} rows", deletedRows);
            result.AffectedCounts.DeletedCoupledProducts += deletedRows;

            await resetMissplacedAGHiddenAsync(draftMode, result);
        }

        /// <summary>
        /// Used for groupings in the temp grouping table that have no main product. For each member
        /// flagged as deleted in the temp member table, it deletes auto-created links in which that
        /// member is the coupled side and a previous member of the same grouping (taken from
        /// ProductGroupingMember) is the owning side. This is the mirror of
        /// getCommand2ForRemoveUnnecessaryCoupledProducts.
        /// </summary>
        private string getCommand3ForRemoveUnnecessaryCoupledProducts()
        {
            string cmd;
            cmd =  "DELETE CoupledProduct  " + "\n" +
                        "FROM " + this.TempProductGroupingTable + " as SelectedGrouping  " + "\n" +
                        "   INNER JOIN " + TempProductGroupingMemberTable + " as DeletedMembers ON SelectedGrouping.intIDProductGrouping = DeletedMembers.intIDProductGrouping  and DeletedMembers.bitIsDeleted=1 " + "\n" +
                        "   INNER JOIN ProductGroupingMember as PrevMembers ON SelectedGrouping.intIDProductGrouping = PrevMembers.intIDProductGrouping   " + "\n" +
                        "   INNER JOIN CoupledProduct  " + "\n" +
                        "        ON  (DeletedMembers.intIDProduct = CoupledProduct.intIDCoupledProduct and CoupledProduct.intIDProduct = PrevMembers.intIDProduct)  " + "\n" +
                        "WHERE CoupledProduct.bitAutocreated=1  AND SelectedGrouping.intIDMainProduct IS NULL ";
            return cmd;
        }

        /// <summary>
        /// Same grouping and deleted-member selection as command 3, but with the link direction
        /// reversed: the deleted member owns the link and the previous member is the coupled side.
        /// For example, if member 5 is removed from a grouping that held 5 and 6, this deletes link
        /// 5→6, and command 3 deletes 6→5.
        /// </summary>
        private string getCommand2ForRemoveUnnecessaryCoupledProducts()
        {
            string cmd;
            cmd =  "DELETE CoupledProduct  " + "\n" +
                        "FROM " + this.TempProductGroupingTable + " as SelectedGrouping  " + "\n" +
                        "   INNER JOIN " + TempProductGroupingMemberTable + " as DeletedMembers ON SelectedGrouping.intIDProductGrouping = DeletedMembers.intIDProductGrouping  and DeletedMembers.bitIsDeleted=1 " + "\n" +
                        "   INNER JOIN ProductGroupingMember as PrevMembers ON SelectedGrouping.intIDProductGrouping = PrevMembers.intIDProductGrouping   --puvodni clenove stejne skupiny " + "\n" +
                        "   INNER JOIN CoupledProduct  " + "\n" +
                        "        ON  (DeletedMembers.intIDProduct = CoupledProduct.intIDProduct and CoupledProduct.intIDCoupledProduct = PrevMembers.intIDProduct)  " + "\n" +
                        "WHERE CoupledProduct.bitAutocreated=1  AND SelectedGrouping.intIDMainProduct IS NULL ";
            return cmd;
        }

        /// <summary>
        /// Static because, unlike commands 2 and 3, it uses only fixed temp table names and no
        /// instance properties.
        /// </summary>
        private static string getCommand1ForRemoveUnnecessaryCoupledProducts()
        {
            //smazat nypni CoupledProduct, jejichz sparovana dvojice neni v #AGCoupledProduct 
            string cmd;
            // Deletes significance-7 links owned by a product in #AGMainProduct whose (product,
            // coupled product) pair is missing from #AGCoupledProduct. For example, if main 10
            // links to 11 and 12 but #AGCoupledProduct holds only (10, 11), the 10→12 link is
            // deleted. Unlike commands 2 and 3, this delete does not check bitAutocreated.
            cmd =          "DELETE CoupledProduct  " + "\n" +
                            "from CoupledProduct " + "\n" +
                            "   INNER JOIN #AGMainProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct " + "\n" +
                            "   LEFT JOIN #AGCoupledProduct as TNew WITH (TABLOCK) ON TNew.intIDProduct= CoupledProduct.intIDProduct  " + "\n" +
                            "       and TNew.intIDCoupledProduct = CoupledProduct.intIDCoupledProduct  " + "\n" +
                            "       and CoupledProduct.intSignificance = 7    " + "\n" +
                            "WHERE CoupledProduct.intSignificance = 7 and TNew.intIDProduct is null  ";
            return cmd;
        }


        /// <summary>
        /// Clears bitAGHidden on products that are hidden but are not the coupled side of any
        /// auto-created significance-7 link. It stores the count in ResetedMissplacedAGHidden.
        /// </summary>
        private void resetMissplacedAGHidden(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            string cmd = string.Empty;
            cmd = getCommandForResetMissplacedAGHidden(draftMode);
            // For the debug preview, the UPDATE head is rewritten into a SELECT of up to 20
            // product IDs with catalogue numbers. This works because the command already joins
            // ProductBase under the alias PB.
            if (_debugEnabled) writeSelectToLog("resetMissplacedAGHidden", cmd.Replace("UPDATE Product Set bitAGHidden=0 ", "SELECT TOP 20 Product.intIDProduct, PB.strCatalogueNumber "), 20);
            int updatedRows = execQuery(cmd, null, "resetMissplacedAGHidden");
            DebugMessage("Reseted missplaced bitAGHidden: {0} rows", updatedRows);
            result.AffectedCounts.ResetedMissplacedAGHidden = updatedRows;
        }

        private async Task resetMissplacedAGHiddenAsync(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            string cmd = string.Empty;
            cmd = getCommandForResetMissplacedAGHidden(draftMode);
            if (_debugEnabled) await writeSelectToLogAsync("resetMissplacedAGHidden", cmd.Replace("UPDATE Product Set bitAGHidden=0 ", "SELECT TOP 20 Product.intIDProduct, PB.strCatalogueNumber "), 20);
            int updatedRows = await execQueryAsync(cmd, null, "resetMissplacedAGHidden");
            DebugMessage("Reseted missplaced bitAGHidden: {0} rows", updatedRows);
            result.AffectedCounts.ResetedMissplacedAGHidden = updatedRows;
        }

        /// <summary>
        /// The LEFT JOIN combined with "intIDRow is null" keeps only hidden products that no
        /// auto-created significance-7 link points to as its coupled side, within the non-deleted
        /// objects allowed by the draft condition.
        /// </summary>
        private string getCommandForResetMissplacedAGHidden(EnumDraftMode draftMode)
        {
            string cmd;
            cmd =        
                        "UPDATE Product Set bitAGHidden=0 " + "\n" +
                        "from Product " + "\n" +
                        "   INNER JOIN ProductBase as PB ON PB.intIDProductBase = Product.intIDProductBase   " + "\n" +
                            "   INNER JOIN ISObject ON Product.intIDISObject=ISObject.intIDISObject and ISObject.bitIsDeleted=0 and {DRAFT_ISOBJECT} " + "\n" +
                        "   LEFT JOIN CoupledProduct ON CoupledProduct.intIDCoupledProduct=Product.intIDProduct and CoupledProduct.bitAutocreated = 1 AND CoupledProduct.intSignificance = 7 " + "\n" +
                        "WHERE Product.bitAGHidden=1 and CoupledProduct.intIDRow is null  ";
            // The draft condition is built for the name "ISOBJECT" and replaces the placeholder in
            // the ISObject join.
            cmd = cmd.Replace("{DRAFT_ISOBJECT}", getDraftISOCondition("ISOBJECT", draftMode));
            return cmd;
        }


        /// <summary>
        /// Marks as deleted the auto-created property refinements that the new grouping no longer
        /// produces. Like the unhide step, it must run before any coupled links are deleted.
        /// </summary>
        private void removeUnnecessaryProductPropertyRefinements(AutoGroupingResult result)
        {
            // The ID query reaches the refinements of coupled products through the existing
            // CoupledProduct rows. After those rows are deleted, the stale refinements could no
            // longer be found.
            if (result.AffectedCounts.DeletedCoupledProducts > 0) throw new InvalidOperationException("Function removeUnnecessaryProductPropertyRefinement MUST be called before deleting unnecessary CoupledProduct");
            string cmd = string.Empty;
            // A top-10 select on #AGCoupledProduct is run first, and its result is not used.
            cmd =  "select top 10 * from #AGCoupledProduct";
            execQuery(cmd, null, "removeUnnecessaryProductPropertyRefinements-test #AGCoupledProduct");
            cmd = getCommandForRemoveUnnecessaryProductPropertyRefinements();
            // Outside test mode, each ID is processed as a business object instead of through a
            // bulk SQL delete. Test mode only counts the rows that would be affected.
            if (! _testMode)
            {
                int deletedCount = 0;
                int errorsCount = 0;
                _lastPhase = "removeUnnecessaryProductPropertyRefinement-create list";
                if (_logEachQuery) logQuery(cmd, _lastPhase);
                // Every row returned by the reader carries one refinement ID in column 0.
                using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(System.Data.CommandType.Text, cmd))
                {
                    while (reader.Read())
                    {
                        int IDProductPropertyRefinement = reader.GetInt32(0);
                        try
                        {
                            ProductPropertyRefinement refinement = new ProductPropertyRefinement(_core, IDProductPropertyRefinement);
                            // Each refinement is loaded by its ID, marked with
                            // SignedAsDeleted(true) and saved on its own. As a result, one failing
                            // record does not stop the rest.
                            refinement.SignedAsDeleted(true);
                            refinement.Save();
                            deletedCount++;
                        }
                        catch(EdbItmNotExists)
                        {
                            // A refinement that no longer exists is counted as an error and
                            // logged, and the loop moves on to the next ID.
                            errorsCount++;
                            LogMessage("ERROR: Nenalezen objekt ProductPropertyRefinement, IDProductPropertyRefinement={0}", IDProductPropertyRefinement);
                        }
                        catch(Exception exc)
                        {
                            // Any other failure is also counted and logged without stopping the
                            // loop, so deletedCount includes only the refinements that saved
                            // successfully.
                            errorsCount++;
                            LogException("removeUnnecessaryProductPropertyRefinements", exc);
                        }
                    }
                }


                // For example, with 12 IDs read, 1 missing and 1 failing save, the count stored
                // here is 10, and 2 errors are logged.
                result.AffectedCounts.DeletedProductPropertyRefinements = deletedCount;

                DebugMessage("deleted {0} rows of ProductPropertyRefinement, {1} errors", deletedCount, errorsCount);
            }
            else
            {
                // In test mode, the count that execQuery returns for the select is stored as the
                // number of rows that would be deleted.
                int rowsToDelete = execQuery(cmd, null, "removeUnnecessaryProductPropertyRefinements");
                result.AffectedCounts.DeletedProductPropertyRefinements = rowsToDelete;
                DebugMessage("removeUnnecessaryProductPropertyRefinements: {0} rows to delete", rowsToDelete);
            }
        }

        /// <summary>
        /// Asynchronous counterpart of removeUnnecessaryProductPropertyRefinements. It has the same
        /// guard, the same per-record marking and the same error counting.
        /// </summary>
        private async Task removeUnnecessaryProductPropertyRefinementsAsync(AutoGroupingResult result)
        {
            if (result.AffectedCounts.DeletedCoupledProducts > 0) throw new InvalidOperationException("Function removeUnnecessaryProductPropertyRefinement MUST be called before deleting unnecessary CoupledProduct");
            string cmd = string.Empty;
            cmd = "select top 10 * from #AGCoupledProduct";
            await execQueryAsync(cmd, null, "removeUnnecessaryProductPropertyRefinementsAsync-test #AGCoupledProduct");
            cmd = getCommandForRemoveUnnecessaryProductPropertyRefinements();
            if (!_testMode)
            {
                int deletedCount = 0;
                int errorsCount = 0;
                _lastPhase = "removeUnnecessaryProductPropertyRefinementsAsync-create list";
                if (_logEachQuery) logQuery(cmd, _lastPhase);
                // The result of ExecuteReaderAsync is cast to SqlDataReader so it can be disposed
                // and read in the same way as in the synchronous version.
                using (SqlDataReader reader = (SqlDataReader)await _core.DBEngineMod.ExecuteReaderAsync(System.Data.CommandType.Text, cmd))
                {
                    while (reader.Read())
                    {
                        int IDProductPropertyRefinement = reader.GetInt32(0);
                        try
                        {
                            ProductPropertyRefinement refinement = new ProductPropertyRefinement(_core, IDProductPropertyRefinement);
                            refinement.SignedAsDeleted(true);
                            refinement.Save();
                            deletedCount++;
                        }
                        catch (EdbItmNotExists)
                        {
                            errorsCount++;
                            LogMessage("ERROR: Nenalezen objekt ProductPropertyRefinement, IDProductPropertyRefinement={0}", IDProductPropertyRefinement);
                        }
                        catch (Exception exc)
                        {
                            errorsCount++;
                            LogException("removeUnnecessaryProductPropertyRefinements", exc);
                        }
                    }
                }


                result.AffectedCounts.DeletedProductPropertyRefinements = deletedCount;

                DebugMessage("deleted {0} rows of ProductPropertyRefinement, {1} errors", deletedCount, errorsCount);
            }
            else
            {
                int rowsToDelete = execQuery(cmd, null, "removeUnnecessaryProductPropertyRefinements");
                result.AffectedCounts.DeletedProductPropertyRefinements = rowsToDelete;
                DebugMessage("removeUnnecessaryProductPropertyRefinements: {0} rows to delete", rowsToDelete);
            }
        }


        /// <summary>
        /// Builds one query that returns refinement IDs from two parts. The first part covers
        /// auto-created refinements on coupled products that are missing from
        /// #AGProductPropertyRefinement. The second part covers auto-created refinements on the
        /// main product itself that are missing from #AGMainProductPropertyRefinement.
        /// </summary>
        private static string getCommandForRemoveUnnecessaryProductPropertyRefinements()
        {
            // pozor: u "bezothody" se nevytvareji zaznamy v #AGProductPropertyRefinement, proto ty tam nesmi byt
            string cmd = @"Select ProductPropertyRefinement.intIDProductPropertyRefinement  
from #AGMainProduct  --vybrana (zmenena) seskupeni 
  INNER JOIN CoupledProduct ON #AGMainProduct.intIDProduct=CoupledProduct.intIDProduct  --drive existujici vazby 
  INNER JOIN ProductPropertyRefinement  
           ON ( CoupledProduct.intIDCoupledProduct=ProductPropertyRefinement.intIDProduct) 
               AND CoupledProduct.intSignificance=7  -- mazat jen vlastnosti vyrobku, ktere jsou vybrane v CoupledProduct 
  LEFT JOIN #AGProductPropertyRefinement as NewTab  
     ON NewTab.intIDProperty = ProductPropertyRefinement.intIDProperty  
        AND NewTab.intIDProduct = ProductPropertyRefinement.intIDProduct  
 WHERE NewTab.intIDProperty IS NULL  -- jen zaznamy neexistujici v docasne tabulce  
      AND ProductPropertyRefinement.bitAutoCreated=1  -- jen automaticky vytvorene zaznamy 
";
            // UNION ALL keeps duplicate IDs. The second part joins CoupledProduct without using it
            // in its conditions, so it returns one row per link of the main product.
            cmd += @" UNION ALL 
 Select ProductPropertyRefinement.intIDProductPropertyRefinement 
 FROM #AGMainProduct   
   INNER JOIN CoupledProduct ON #AGMainProduct.intIDProduct = CoupledProduct.intIDProduct  
   INNER JOIN ProductPropertyRefinement  
         ON #AGMainProduct.intIDProduct = ProductPropertyRefinement.intIDProduct  
   LEFT JOIN #AGMainProductPropertyRefinement as NewTab  
     ON NewTab.intIDProperty = ProductPropertyRefinement.intIDProperty  
        AND NewTab.intIDProduct = ProductPropertyRefinement.intIDProduct  
 WHERE NewTab.intIDProperty IS NULL  -- jen zaznamy neexistujici v docasne tabulce  
      AND ProductPropertyRefinement.bitAutoCreated=1  -- jen automaticky vytvorene zaznamy ";
            return cmd;
        }

        /// <summary>
        /// Recalculates store state and availability for main products, first in Product and then
        /// in ProductBase, and only when store aggregation is enabled by setting.
        /// </summary>
        private void updateMainStoreStateAndAvailability(EnumDraftMode draftMode, AutoGroupingResult result)
        {
            string cmd = string.Empty;
            if (isSetMainStoreAggregation())
            {
                int updatedProductsCount = 0, updatedProductBaseCount = 0;
                string[] ProductTables = { "Product", "ProductBase" };
                // The table name selects which command is built. The per-table count is kept apart
                // so the two tables can be compared at the end.
                foreach (string updateTable in ProductTables)
                {
                    cmd = getCommandForUpdateMainstoreStateAndAvailability(draftMode, updateTable);
                    // An empty command means this table has nothing to update in the current
                    // configuration, so it is skipped and its count stays 0.
                    if (string.IsNullOrEmpty(cmd))
                    {
                        continue;
                    }

                    // double.MinValue marks the delivery time as not loaded yet. It is read once
                    // and then cached in the field for all later tables and calls, and it is
                    // passed to the command as the DefaultDeliveryTime parameter.
                    if (_defaultDeliveryTime == double.MinValue) _defaultDeliveryTime = getDefaultDeliveryTime();
                    List<SqlParameter> parameters = new List<SqlParameter>();                    
                    parameters.Add(new SqlParameter("DefaultDeliveryTime", _defaultDeliveryTime));
                    int storeStateCount = execQuery(cmd, parameters, "updateMainStoreStateAndAvailability");
                    if (updateTable == "Product") updatedProductsCount = storeStateCount; else updatedProductBaseCount = storeStateCount; 
                }
                // The larger of the two table counts is reported. For example, 120 Product rows
                // and 80 ProductBase rows give 120.
                result.AffectedCounts.StateUpdatedMainProducts = Math.Max(updatedProductsCount, updatedProductBaseCount);
                DebugMessage("Updated store state and availability, products affected: {0}", result.AffectedCounts.StateUpdatedMainProducts);
            }
            else
            {
                DebugMessage("No store aggregation is enabled by setting");
            }
        }

        /// <summary>
        /// Asynchronous counterpart of updateMainStoreStateAndAvailability. It also reports a
        /// phase, plus one sub-phase per table, to the abortable action.
        /// </summary>
        private async Task updateMainStoreStateAndAvailabilityAsync(EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction)
        {
            string cmd = string.Empty;
            if (isSetMainStoreAggregation())
            {
                // The phase name includes the draft mode, so progress output tells the
                // Product/ProductBase passes of different draft modes apart.
                abortableAction.StartPhase("updateMainStoreStateAndAvailabilityAsync, DraftMode: " + draftMode);
                int updatedProductBaseCount = 0;
		int updatedProductsCount = 0;
                string[] ProductTables = { "Product", "ProductBase" };
                foreach (string updateTable in ProductTables)
                {
                    abortableAction.StartSubPhase("Table: " + updateTable);

                    cmd = getCommandForUpdateMainstoreStateAndAvailability(draftMode, updateTable);
                    if (string.IsNullOrEmpty(cmd))
                    {
                        continue;
                    }

                    if (_defaultDeliveryTime == double.MinValue) _defaultDeliveryTime = getDefaultDeliveryTime();
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    parameters.Add(new SqlParameter("DefaultDeliveryTime", _defaultDeliveryTime));
                    int storeStateCount = await execQueryAsync(cmd, parameters, "updateMainStoreStateAndAvailabilityAsync");
                    if (updateTable == "Product") updatedProductsCount = storeStateCount; else updatedProductBaseCount = storeStateCount; 
                }
                result.AffectedCounts.StateUpdatedMainProducts = Math.Max(updatedProductsCount, updatedProductBaseCount); 
                DebugMessage("Updated store state and availability, products affected: {0}", result.AffectedCounts.StateUpdatedMainProducts);
                // result.Result is set to true only on the path where aggregation is enabled; when
                // it is disabled, the flag keeps its previous value.
                result.Result = true;
            }
            else
            {
                DebugMessage("No store aggregation is enabled by setting");
            }
        }
    }
}
