/*
 * Builds and runs SQL that rolls values of grouped member products up onto their main product, and
 * drives the steps that create, fill, clear and finish product groupings. The update command
 * groups member products linked through CoupledProduct into a derived SumTable, computes "All" and
 * "Visible" aggregates there, and writes them to Product or ProductBase only where a stored value
 * differs. The per-rule pipelines, synchronous and async, run a fixed order of steps: temporary
 * grouping tables are filled, then empty groupings are marked, then coupled products and
 * attributes are written. Many steps read the shared _options field, which RemoveAllGroupings sets
 * from its argument before running any step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Data.SqlClient;

using Quaretix.InShop.Core.Utils;

using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Filters;
using static Quaretix.InShop.Modules.Custom.AutoGrouping.GroupingRule;
using Quaretix.InShop.Misc.General.Threading;
using static Quaretix.InShop.BusinessLayer.Filters.ExpNode;


namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    ///  Shodne zarazeni produktu do grouping pro mass upload s tim rozdilem, ze se samotna hledani a kontrola produktu deji v databazi
    ///  jako spetni mapovani vyslednych vysledku.
    /// </summary>
    internal partial class AutoGrouping
    {
        #region Update Main store and availability

        private string getCommandForUpdateMainstoreStateAndAvailability(EnumDraftMode draftMode, string updateTable)
        {
            // Holds the latest SQL fragment produced for a sign or number before it is appended to
            // the SET list or the WHERE clause.
            String phase;
            // Comma-separated SET assignments; if it is still empty at the end, there is nothing
            // to update and the method returns null.
            String updateFields = String.Empty;
            // Extra aggregate columns added to SumTable's select list; each starts with a comma
            // because the fixed aggregate columns come before them.
            String selectAggregatedFields = String.Empty;
            // OR-joined conditions, each true when one stored value differs from its aggregate, so
            // rows that are already up to date are not rewritten.
            String where = string.Empty;

            if (_options.UpdateMainStoreState == AllGroupingOptions.SignAggregationModeEnum.none)
            {
                // nedelej
            }
            else
            {
                // Example with mode atleastone: the SET term becomes "bitNotInStore = case when
                // NotInStoreSumAll > 0 then 1 else 0 end", so the main product is marked when any
                // member is marked.
                if (updateTable == "Product")
                {
                    // jen bit atributy produktu
                    if (!string.IsNullOrEmpty(updateFields)) updateFields += ",  \n";
                    // The same field is built twice: opeq gives the assignment, and opiseq gives
                    // an IsNull-guarded inequality for the WHERE, so a null stored flag compares
                    // as 0.
                    updateFields += "\t\t " + getAggregatedSignFieldCompare(_options.UpdateMainStoreState, "NotInStore", EnumCompareOperator.opeq);
                    where = append(where, getAggregatedSignFieldCompare(_options.UpdateMainStoreState, "NotInStore", EnumCompareOperator.opiseq), " OR ");
                }
            }

            if (_options.UpdateMainStoreAmount == AllGroupingOptions.AggregationModeEnum.none)
            {
                //  nedelej
            }
            else
            {
                if (updateTable == "Product")
                {
                    // jen numeric atributy produktu
                    if (!string.IsNullOrEmpty(updateFields)) updateFields += ", \n";
                    // With mode all this yields "numAmountInStore = AmountInStoreSumAll"; with
                    // onlyvisible it yields "numAmountInStore = AmountInStoreSumVisible".
                    updateFields += "\t\t " + getAggregatedNumFieldCompare(_options.UpdateMainStoreAmount, "AmountInStore", EnumCompareOperator.opeq);

                    // on specificky prikaz, kde se nejdriv zapise aktualni pocet ale uz ne vetsi, nez je to rezervovano
                    string reservedAmountSum = getAggregatedFieldName("ReservedAmountSum", _options.UpdateMainStoreAmount);
                    // Both names take the same All or Visible suffix from the amount mode, so the
                    // reserved total and the stock total come from the same set of members.
                    string amountInStoreSum = getAggregatedFieldName("AmountInStoreSum", _options.UpdateMainStoreAmount);

                    // Named placeholders for StringUtils.Format; the SET expression and the WHERE
                    // condition below both reuse them.
                    Dictionary<string, string> f = new Dictionary<string, string>();
                    f.Add("ReservedAmountSum", reservedAmountSum);
                    f.Add("AmountInStoreSum", amountInStoreSum);

                    // The reserved amount needs its own WHERE term, added below, because a row
                    // whose stock already matches can still hold a different reserved amount.
                    if (!string.IsNullOrEmpty(updateFields)) updateFields += ", \n";
                    // Caps the main product's reserved amount at its stock total. With
                    // ReservedAmountSumAll 5 and AmountInStoreSumAll 3 it becomes 3; with 2 and 3
                    // it stays 2.
                    updateFields += "\t\t " + Misc.General.StringUtils.Format("numReservedAmount = case when {ReservedAmountSum} > {AmountInStoreSum} then {AmountInStoreSum} ELSE {ReservedAmountSum} END", f);


                    where = append(where, getAggregatedNumFieldCompare(_options.UpdateMainStoreAmount, "AmountInStore", EnumCompareOperator.opiseq), " OR ");

                    // a pak vymeni, to kdyz je rezervovano vic, nez aktualni pocet. 
                    String where2 = Misc.General.StringUtils.Format("numReservedAmount != case when {ReservedAmountSum} > {AmountInStoreSum} then {AmountInStoreSum} ELSE {ReservedAmountSum} END", f);
                    where = append(where, where2, " OR ");
                }
            }

            // Each configured sign adds a SET term, a WHERE term and two SumTable columns. The
            // column names (SignName + "SumAll"/"SumVisible") must match the names
            // getAggregatedSignFieldCompare builds from the same SignName.
            if (_options.MainStoreAggregateSigns != null && _options.MainStoreAggregateSigns.Count > 0)
            {
                if (updateTable == "Product")
                {
                    foreach (AllGroupingOptions.AggregableSign aggregableSign in _options.MainStoreAggregateSigns)
                    {
                        if (!string.IsNullOrEmpty(updateFields)) updateFields += ", \n";


                        string allName = aggregableSign.SignName + "SumAll";
                        string visibleName = aggregableSign.SignName + "SumVisible";

                        phase = getAggregatedSignFieldCompare(aggregableSign.Mode, aggregableSign.SignName, EnumCompareOperator.opeq);
                        updateFields += "\t\t " + phase;

                        phase = getAggregatedSignFieldCompare(aggregableSign.Mode, aggregableSign.SignName, EnumCompareOperator.opiseq);
                        where = append(where, phase, " OR ");


                        // Counts members whose flag is set and treats null as 0. Example: three
                        // members with bitX values 1, null and 1 give XSumAll = 2.
                        selectAggregatedFields += ", \n\t\t " + "Sum( cast(IsNull(BandedProduct." + "bit" + aggregableSign.SignName + ",0) as int)) as " + allName;
                        // Same count, limited to members whose bitHidden is 0 or null; hidden
                        // members add 0, so with no visible members the sum is 0.
                        selectAggregatedFields += ", \n\t\t " + "Sum( case when IsNull(BandedProduct.bitHidden,0) = 0 then cast(IsNull(BandedProduct." + "bit" + aggregableSign.SignName + ",0) as int) else 0 end ) as " + visibleName;
                    }
                }
            }

            // Aggregated numbers go to ProductBase only. Their SET, WHERE and aggregate SQL all
            // come from the AggregableNumber itself; passing true asks it for the visible-only
            // variant.
            if (_options.MainStoreAggregateNumbers != null && _options.MainStoreAggregateNumbers.Count > 0)
            {
                if (updateTable == "ProductBase")
                {
                    foreach (AllGroupingOptions.AggregableNumber aggregableNumber in _options.MainStoreAggregateNumbers)
                    {


                        if (!string.IsNullOrEmpty(updateFields)) updateFields += ", \n";

                        string allName = aggregableNumber.PropertyName + "SumAll";
                        string visibleName = aggregableNumber.PropertyName + "SumVisible";

                        phase = aggregableNumber.getAggregatedNumFieldAssign();
                        updateFields += "\t\t " + phase;
                        phase = aggregableNumber.getAggregatedNumFieldCompare(EnumCompareOperator.opiseq);
                        where = append(where, phase, " OR ");


                        // toto jde rovnou do tabulky ProductBase protoze to nema bitove priznaky
                        string aggregatingFunction = aggregableNumber.Function.ToString();
                        string nullTreatedAllSQL = aggregableNumber.getNullTreatedAggregatedFieldSQL("BandedProductBase", false);
                        string nullTreatedVisibleSQL = aggregableNumber.getNullTreatedAggregatedFieldSQL("BandedProductBase", true);

                        // The columns are exposed in SumTable as PropertyName + "SumAll" and
                        // PropertyName + "SumVisible".
                        selectAggregatedFields += ", \n\t\t " + nullTreatedAllSQL + " as " + allName;
                        selectAggregatedFields += ", \n\t\t " + nullTreatedVisibleSQL + " as " + visibleName;
                    }
                }
            }

            if (_options.UpdateMainAvailability == AllGroupingOptions.AggregationModeEnum.none)
            {
                // nedelej
            }
            else
            {
                if (updateTable == "ProductBase")
                {
                    if (!string.IsNullOrEmpty(updateFields)) updateFields += ", \n";

                    //  jen numerico atributy produktu  
                    String cond = String.Empty;

                    // UseMinItemsAvailability takes the smallest member delivery time, otherwise
                    // the largest. With onlyvisible and Min this yields "numDeliveryTime =
                    // DeliveryTimeMinVisible".
                    if (_options.UseMinItemsAvailability)
                    {
                        updateFields += "\t\t " + getAggregatedNumFieldCompare(_options.UpdateMainAvailability, "DeliveryTime", "DeliveryTimeMin", EnumCompareOperator.opeq);
                        cond = getAggregatedNumFieldCompare(_options.UpdateMainAvailability, "DeliveryTime", "DeliveryTimeMin", EnumCompareOperator.opiseq);
                    }
                    else
                    {
                        updateFields += "\t\t " + getAggregatedNumFieldCompare(_options.UpdateMainAvailability, "DeliveryTime", "DeliveryTimeMax", EnumCompareOperator.opeq);
                        cond = getAggregatedNumFieldCompare(_options.UpdateMainAvailability, "DeliveryTime", "DeliveryTimeMax", EnumCompareOperator.opiseq);
                    }


                    where = append(where, cond, " OR ");
                }
            }

            String res;

            // Returning null lets the caller tell "nothing configured for this table" apart from
            // an actual command.
            if (string.IsNullOrEmpty(updateFields))
            {
                return null;
            }
            else
            {
                // In test mode a SELECT with the same SumTable and WHERE is returned instead of
                // the UPDATE, so the aggregates and the rows that differ can be inspected without
                // writing.
                if (!_testMode)
                {
                    // SumTable holds one row per Product that has CoupledProduct rows with
                    // intSignificance 7, aggregating its linked, non-deleted member products over
                    // all members and over visible ones. The inner join to SumTable leaves out
                    // products without such members, and the outer ISObject join skips deleted
                    // main products. When updateTable is ProductBase, the joined ProductBase row
                    // is the one updated.
                    res = "Update " + updateTable + $" \n    SET  \n{updateFields}  \n" +
                    $" FROM Product  \n" +
                    $"   INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase   \n" +
                        $"   INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0 and {{DRAFT_ISOBJECT}}   \n" +
                    $"   INNER JOIN (  \n" +
                    $"     Select Product.intIDProduct,   \n " +
                        $"            Count(BandedProduct.intIDProduct) as AllItemsCount,   \n" +
                  $"            Count(case when IsNull(BandedProduct.bitHidden, 0) = 0 then BandedProduct.intIDProduct else null end) as VisibleItemsCount,   \n" +
                        $"            Sum(IsNull(BandedProduct.numAmountInStore,0)) as AmountInStoreSumAll,   \n" +
                $"            Sum(case when IsNull(BandedProduct.numReservedAmount,0) > IsNull(BandedProduct.numAmountInStore,0) then IsNull(BandedProduct.numAmountInStore,0) ELSE IsNull(BandedProduct.numReservedAmount,0) end) as ReservedAmountSumAll,   \n" +
                        $"            Sum(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN IsNull(BandedProduct.numAmountInStore,0) ELSE 0 END) as AmountInStoreSumVisible,   \n" +
              $"            Sum(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN case when IsNull(BandedProduct.numReservedAmount,0) > IsNull(BandedProduct.numAmountInStore,0) then IsNull(BandedProduct.numAmountInStore,0) ELSE IsNull(BandedProduct.numReservedAmount,0) end ELSE 0 END) as ReservedAmountSumVisible,   \n" +
                        $"            Sum(cast(IsNull(BandedProduct.bitNotInStore,0) as int)) as NotInStoreSumAll,   \n" +
                        $"            Sum(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN cast(IsNull(BandedProduct.bitNotInStore,0) as int) ELSE NULL END) as NotInStoreSumVisible,   \n" +
                        $"            Min(IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime)) as DeliveryTimeMinAll,  \n" +
                        $"            Min(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime) ELSE 1000 END) as DeliveryTimeMinVisible,  \n" +
                        $"            Max(IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime)) as DeliveryTimeMaxAll,  \n" +
                        $"            Max(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime) ELSE 0 END) as DeliveryTimeMaxVisible  \n" +
                        $"" + selectAggregatedFields + "   \n" +
                        $"     From Product  \n" +
                        $"       INNER JOIN CoupledProduct ON Product.intIDProduct = CoupledProduct.intIDProduct and CoupledProduct.intSignificance = 7  \n" +
                        $"       INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct  \n" +
                        $"       INNER JOIN ProductBase as BandedProductBase ON BandedProductBase.intIDProductBase = BandedProduct.intIDProductBase  \n" +
                        $"       INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {{DRAFT_BANDEDISO}} \n" +
                    $"     WHERE BandedISO.bitIsDeleted=0  \n" +
                    $"     GROUP BY Product.intIDProduct \n" +
                    $"    ) as SumTable  \n" +
                    $"     ON SumTable.intIDProduct = Product.intIDProduct \n" +
                     $" WHERE " + where;
                }
                else
                {
                    // test mode
                    res = "Select Product.intIDProduct, SumTable.*   \n" +
                    $"  FROM Product  \n" +
                    $"   INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase   \n" +
                    $"   INNER JOIN (  \n" +
                    $"     Select Product.intIDProduct,   \n " +
                    $"            Count(BandedProduct.intIDProduct) as AllItemsCount,   \n" +
                    $"            Count(case when IsNull(BandedProduct.bitHidden, 0) = 0 then BandedProduct.intIDProduct else null end) as VisibleItemsCount,   \n" +
                    $"            Sum(IsNull(BandedProduct.numAmountInStore,0)) as AmountInStoreSumAll,   \n" +
                    $"            Sum(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN IsNull(BandedProduct.numAmountInStore,0) ELSE 0 END) as AmountInStoreSumVisible,   \n" +
                    $"            Sum(cast(IsNull(BandedProduct.bitNotInStore,0) as int)) as NotInStoreSumAll,   \n" +
                    $"            Sum(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN cast(IsNull(BandedProduct.bitNotInStore,0) as int) ELSE NULL END) as NotInStoreSumVisible,   \n" +
                    $"            Min(IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime)) as DeliveryTimeMinAll,  \n" +
                    $"            Min(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime) ELSE 1000 END) as DeliveryTimeMinVisible,  \n" +
                    $"            Max(IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime)) as DeliveryTimeMaxAll,  " +
                        $"            Max(CASE WHEN IsNull(BandedProduct.bitHidden,0)=0 THEN IsNull(BandedProductBase.numDeliveryTime, @DefaultDeliveryTime) ELSE 0 END) as DeliveryTimeMaxVisible  " +
                        $"" + selectAggregatedFields + "   \n" +
                        $"     From Product  \n" +
                        $"       INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0 and {{DRAFT_ISOBJECT}}   \n" +
                        $"       INNER JOIN CoupledProduct ON Product.intIDProduct = CoupledProduct.intIDProduct and CoupledProduct.intSignificance = 7  \n" +
                        $"       INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct  \n" +
                        $"       INNER JOIN ProductBase as BandedProductBase ON BandedProductBase.intIDProductBase = BandedProduct.intIDProductBase  \n" +
                    $"       INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject  and {{DRAFT_BANDEDISO}}\n" +
                    $"     WHERE BandedISO.bitIsDeleted=0  \n" +
                    $"     GROUP BY Product.intIDProduct  \n" +
                    $")  as SumTable  \n" +
                    $"     ON SumTable.intIDProduct = Product.intIDProduct \n" +
                     $" WHERE " + where;
                }

                // The doubled braces in the interpolated strings produced literal {DRAFT_...}
                // markers. Here they are replaced with getDraftISOCondition's filter for each
                // ISObject alias, so members and main products follow the same draftMode.
                res = res.Replace("{DRAFT_BANDEDISO}", getDraftISOCondition("BandedISO", draftMode));
                res = res.Replace("{DRAFT_ISOBJECT}", getDraftISOCondition("ISObject", draftMode));
                return res;

            }
        }

        /// <summary>
        /// Builds "bit&lt;field&gt; &lt;op&gt; case ... end" from the SumAll/SumVisible columns and
        /// the item counts. Example: allvisible for X gives "bitX = case when XSumVisible =
        /// VisibleItemsCount then 1 else 0 end", which is 1 only when every visible member has the
        /// flag; with no visible members both sides are 0, so the result is 1. Modes without a
        /// case, such as none, return an empty string.
        /// </summary>
        private string getAggregatedSignFieldCompare(AllGroupingOptions.SignAggregationModeEnum mode, string fieldName, EnumCompareOperator compareOperator)
        {
            String op = "=";
            string field = "bit" + fieldName;

            if (compareOperator == EnumCompareOperator.opiseq)
            {
                op = "<>";  // <> za rovno neumi
                field = "IsNull(" + field + ",0)";  // pokud je diferencni pouzivame isNull, aby to obecne davalo vysledek, byt tam byl vstupni null
            }

            switch (mode)
            {
                case AllGroupingOptions.SignAggregationModeEnum.atleastone:
                    return field + " " + op + " case when " + fieldName + "SumAll > 0 then 1 else 0 end";
                case AllGroupingOptions.SignAggregationModeEnum.atleastonevisible:
                    return field + " " + op + " case when " + fieldName + "SumVisible > 0 then 1 else 0 end";
                case AllGroupingOptions.SignAggregationModeEnum.allvisible:
                    return field + " " + op + " case when " + fieldName + "SumVisible = VisibleItemsCount then 1 else 0 end";
                case AllGroupingOptions.SignAggregationModeEnum.all:
                    return field + " " + op + " case when " + fieldName + "SumAll = AllItemsCount then 1 else 0 end";
                default:
                    return String.Empty;
            }
        }

        private string getAggregatedNumFieldCompare(AllGroupingOptions.AggregationModeEnum mode, string fieldName, EnumCompareOperator compareOperator)
        {
            // Defaults the aggregate column base to fieldName + "Sum"; for example "AmountInStore"
            // becomes "AmountInStoreSum" before the mode suffix is added.
            return getAggregatedNumFieldCompare(mode, fieldName, fieldName + "Sum", compareOperator);
        }

        private string getAggregatedNumFieldCompare(AllGroupingOptions.AggregationModeEnum mode, string fieldName, string aggregatedFieldName, EnumCompareOperator compareOperator)
        {
            // Passes an empty mask, so the aggregate column is used as is, without wrapping.
            return getAggregatedNumFieldCompare(mode, fieldName, aggregatedFieldName, String.Empty, compareOperator);
        }

        /// <summary>
        /// Builds "num&lt;field&gt; &lt;op&gt; &lt;aggregate column&gt;". The column is named by
        /// getAggregatedFieldName and optionally wrapped through String.Format with the mask as
        /// format string and the column name as {0}.
        /// </summary>
        private string getAggregatedNumFieldCompare(AllGroupingOptions.AggregationModeEnum mode, string fieldName, string aggregatedFieldName, string aggregatedFieldMask, EnumCompareOperator compareOperator)
        {
            String op = "=";
            fieldName = "num" + fieldName;

            if (compareOperator == EnumCompareOperator.opiseq)
            {
                op = "<>";  // <> za rovno neumi
                fieldName = "IsNull(" + fieldName + ", 0)";  // pokud je diferencni pouzivame isNull, aby to obecne davalo vysledek, byt tam byl vstupni null
            }

            String aggregatedField = getAggregatedFieldName(aggregatedFieldName, mode);

            if (!String.IsNullOrEmpty(aggregatedFieldMask))
                aggregatedField = String.Format(aggregatedFieldMask, aggregatedField);

            String res = fieldName + " " + op + " " + aggregatedField;

            return res;
        }


        /// <summary>
        /// Appends "All" or "Visible" according to the mode; other modes, including none, leave the
        /// name unchanged. Example: ("DeliveryTimeMin", onlyvisible) gives
        /// "DeliveryTimeMinVisible".
        /// </summary>
        private static string getAggregatedFieldName(string aggregatedFieldName, AllGroupingOptions.AggregationModeEnum mode)
        {
            String modeStrPart = String.Empty;

            switch (mode)
            {
                case AllGroupingOptions.AggregationModeEnum.all:
                    modeStrPart = "All";
                    break;
                case AllGroupingOptions.AggregationModeEnum.onlyvisible:
                    modeStrPart = "Visible";
                    break;
            }

            String usingFieldName = aggregatedFieldName + modeStrPart;
            return usingFieldName;
        }

        /// <summary>
        /// True when at least one of the stock state, stock amount or availability modes is not
        /// none, or when the options report a sign to aggregate.
        /// </summary>
        private bool isSetMainStoreAggregation()
        {
            return !(_options.UpdateMainStoreState == AllGroupingOptions.SignAggregationModeEnum.none &&
                     _options.UpdateMainStoreAmount == AllGroupingOptions.AggregationModeEnum.none &&
                     _options.UpdateMainAvailability == AllGroupingOptions.AggregationModeEnum.none) || _options.IsSignToAggregate();
        }

        #endregion

        /// <summary>
        /// Returns the constant 7 and consults no option.
        /// </summary>
        private double getDefaultDeliveryTime()
        {
            return 7d;
        }

        /// <summary>
        /// Removes all groupings, their coupled products, auto-created main products and
        /// refinements, then unhides products, recording counts in the returned result. An
        /// exception does not propagate: the remaining steps are skipped, Result becomes false with
        /// the message as Reason, and steps already completed are not undone here.
        /// </summary>
        public AutoGroupingResult RemoveAllGroupings(AllGroupingOptions options)
        {
            LogMessage("RemoveGroupings STARTING...");

            _options = options; // tohle si udelame, abychom zvladli bocni volani procedur apod.
            AutoGroupingResult result = new AutoGroupingResult();
            result.Result = true;
            String phase = String.Empty;
            DateTime start = DateTime.Now;

            try
            {

                // Runs before the deletes because removeAllCoupledProducts later removes the
                // CoupledProduct rows this query reads.
                result.AffectedCounts.GroupingsCount = execQuery("select Distinct intIDProduct from CoupledProduct where intSignificance=7", null, "RemoveAllGroupings-counting groupings");

                // phase names the step in progress, so the log written by the catch block shows
                // where the failure happened.
                phase = "removeAllProductGroupingMembers";
                // Members are deleted before the groupings they belong to.
                removeAllProductGroupingMembers(result);

                phase = "removeAllProductGroupings";
                removeAllProductGroupings(result);

                phase = "removeAllCoupledProducts";
                removeAllCoupledProducts(result);

                phase = "removeAllCreatedMainProducts";
                removeAllCreatedMainProducts(result);

                phase = "removeAllProductPropertyRefinements";
                removeAllProductPropertyRefinements(result);

                phase = "unhideAllProducts";
                unhideAllProducts(result);
            }
            catch (Exception e)
            {
                // The phase is logged with the exception, while the caller only receives the
                // exception message in Reason.
                LogException("RemoveAllGroupings in phase: " + phase, e);

                result.Result = false;
                result.Reason = "Exception: " + e.Message;

            }

            String resStr = "SUCCESS";
            String resReasonStr = String.Empty;

            if (!result.Result)
            {
                resReasonStr = ", reason: " + result.Reason;
                resStr = "FAILED";
            }

            // Measured on both the success path and the failure path, so the summary log always
            // carries a duration.
            TimeSpan elapsed = DateTime.Now - start;

            LogMessage("REMOVING FINISHED. Result=" + resStr + resReasonStr + ", Duration: {0:0.0#} s", elapsed.TotalSeconds);
            LogMessage("---------------------------------------------------------------------------------------------------------");

            return result;
        }

        /// <summary>
        /// Runs the stored procedure sp_update_all_inlevels with no parameters; the async variant
        /// below does the same with an await.
        /// </summary>
        private void GenerateInlevels()
        {
            string phase = "GenerateInlevels";
            execProcedure("sp_update_all_inlevels", null, phase);
        }

        private async Task GenerateInlevelsAsync()
        {
            string phase = "GenerateInlevels";
            await execProcedureAsync("sp_update_all_inlevels", null, phase);
        }

        /// <summary>
        /// With WITHOUTDRAFTS, runs each procedure in proceduresForUpdateCataloguePrefilledTables
        /// in list order; every other draft mode drops the _P tables instead of rebuilding
        /// anything.
        /// </summary>
        private void UpdateCataloguePrefilledTables()
        {
            string phase = "UpdateCataloguePrefilledTables";

            if (_options.DraftMode == EnumDraftMode.WITHOUTDRAFTS)
            {
                foreach (string sp in proceduresForUpdateCataloguePrefilledTables)
                    execProcedure(sp, null, phase);
            }
            else
            {
                DropPrecalculatedTablesForPreview(phase);
            }
        }

        /// <summary>
        /// Awaits each procedure before it starts the next one, so the order matches the
        /// synchronous version.
        /// </summary>
        private async Task UpdateCataloguePrefilledTablesAsync()
        {
            string phase = "UpdateCataloguePrefilledTables";

            if (_options.DraftMode == EnumDraftMode.WITHOUTDRAFTS)
            {
                foreach (string sp in proceduresForUpdateCataloguePrefilledTables)
                    await execProcedureAsync(sp, null, phase);
            }
            else
            {
                await DropPrecalculatedTablesForPreviewAsync(phase);
            }
        }

        /// <summary>
        /// Writes a start marker, generates the ordering, then writes a finish marker. If
        /// generation throws, the finish marker is not written and the exception reaches the
        /// caller.
        /// </summary>
        private async Task GenerateOrderingQByPriceAsync()
        {
            string phase = "GenerateOrderingQByPriceAsync";

            await _core.writeSVRGarbageAsync("CatalogueFinalization.OrderingQByPriceStart", DateTime.Now);
            await _core.GenerateOrderingQByPriceAsync(true);
            await _core.writeSVRGarbageAsync("CatalogueFinalization.OrderingQByPriceFinished", DateTime.Now);
        }

        /// <summary>
        /// Each drop is guarded by OBJECT_ID, so a table that does not exist is skipped without an
        /// error; the async variant below runs the same four statements in the same order.
        /// </summary>
        public void DropPrecalculatedTablesForPreview(string phase)
        {
            execQuery("if OBJECT_ID('dbo.PropertyUsedInLevel_P') IS NOT NULL drop table dbo.PropertyUsedInLevel_P", null, phase);
            execQuery("if OBJECT_ID('dbo.PropertyTextValueUsedInLevel_P') IS NOT NULL drop table dbo.PropertyTextValueUsedInLevel_P", null, phase);
            execQuery("if OBJECT_ID('dbo.ManufacturerUsedInLevel_P') IS NOT NULL drop table dbo.ManufacturerUsedInLevel_P", null, phase);
            execQuery("if OBJECT_ID('dbo.ProductCountInLevel_P') IS NOT NULL drop table dbo.ProductCountInLevel_P", null, phase);
        }

        public async Task DropPrecalculatedTablesForPreviewAsync(string phase)
        {
            await execQueryAsync("if OBJECT_ID('dbo.PropertyUsedInLevel_P') IS NOT NULL drop table dbo.PropertyUsedInLevel_P", null, phase);
            await execQueryAsync("if OBJECT_ID('dbo.PropertyTextValueUsedInLevel_P') IS NOT NULL drop table dbo.PropertyTextValueUsedInLevel_P", null, phase);
            await execQueryAsync("if OBJECT_ID('dbo.ManufacturerUsedInLevel_P') IS NOT NULL drop table dbo.ManufacturerUsedInLevel_P", null, phase);
            await execQueryAsync("if OBJECT_ID('dbo.ProductCountInLevel_P') IS NOT NULL drop table dbo.ProductCountInLevel_P", null, phase);
        }

        /// <summary>
        /// Only rows with bitAutoCreated=1 are deleted; the affected count is stored as
        /// DeletedProductPropertyRefinements.
        /// </summary>
        private void removeAllProductPropertyRefinements(AutoGroupingResult result)
        {
            string command = "Delete from ProductPropertyRefinement where bitAutoCreated=1";
            result.AffectedCounts.DeletedProductPropertyRefinements = execQuery(command, null, "removeAllProductPropertyRefinements");
        }

        private async Task removeAllProductPropertyRefinementsAsync(AutoGroupingResult result)
        {
            string command = "Delete from ProductPropertyRefinement where bitAutoCreated=1";
            result.AffectedCounts.DeletedProductPropertyRefinements = await execQueryAsync(command, null, "removeAllProductPropertyRefinements");
        }


        /// <summary>
        /// Does nothing unless CreateMainEnabled is set, and then DeletedMainProducts keeps its
        /// default value.
        /// </summary>
        private void removeAllCreatedMainProducts(AutoGroupingResult result)
        {
            if (_options.CreateMainEnabled)
            {
                ProductCollection mainProducts = new ProductCollection(_core, "AutoCreatedMainProducts");

                mainProducts.setBoolFilterConditionNullable("IsDraft", false);  // i draft produkty

                // Restricts the collection to products whose ProductType equals mainAutoCreated.
                var filterVal = mainProducts.DynamicSql.FilterRoot.AddFilterValue(_core.Config.GetConstraint("ProductType"));
                filterVal.CompareOperator = EnumCompareOperator.opeq;
                filterVal.Value = (short)EnumProductType.mainAutoCreated;

                // Captured before ClearItems and SaveCollection and reported as
                // DeletedMainProducts.
                int deleteCount = mainProducts.Count;

                // The collection's query is logged when either per-query logging or test mode is
                // on.
                if (_logEachQuery || _testMode)
                    logQuery(mainProducts.UsedQuery, "Deleting all created main products");

                mainProducts.ClearItems();
                mainProducts.SaveCollection();

                result.AffectedCounts.DeletedMainProducts = deleteCount;
                DebugMessage("Deleting created main products finished, deleted count: {0}", result.AffectedCounts.DeletedMainProducts);
            }
        }

        /// <summary>
        /// Removes rows with intSignificance 7 and also any auto-created coupling, whatever its
        /// significance.
        /// </summary>
        private void removeAllCoupledProducts(AutoGroupingResult result)
        {
            string command = "Delete from CoupledProduct where intSignificance = 7 or bitAutocreated=1";
            result.AffectedCounts.DeletedCoupledProducts = execQuery(command, null, "removeAllCoupledProducts");
        }


        /// <summary>
        /// Deletes every row without a filter; the affected count goes into the result.
        /// </summary>
        private void removeAllProductGroupingMembers(AutoGroupingResult result)
        {
            string command = "Delete from ProductGroupingMember";
            result.AffectedCounts.DeletedProductGroupingMembers = execQuery(command, null, "removeAllProductGroupingMembers");
        }

        /// <summary>
        /// Deletes every row without a filter; this runs after the member rows are gone.
        /// </summary>
        private void removeAllProductGroupings(AutoGroupingResult result)
        {
            string command = "Delete from ProductGrouping";
            result.AffectedCounts.DeletedProductGroupings = execQuery(command, null, "removeAllProductGroupings");
        }

        /// <summary>
        /// Runs one rule's grouping steps in a fixed order and returns a result with Result true;
        /// exceptions from any step are not caught here and reach the caller. An empty LanguageCode
        /// is filled in on the rule itself, and ProductSegmentationDisabled is set on the shared
        /// core and left set.
        /// </summary>
        private AutoGroupingResult doGroupingByRule(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode)
        {
            LogMessage("STARTING GROUPING BY RULE {0}, grouping field: {1}, DraftMode: {2}", rule.IDGroupingRule, rule.GroupingValue.ToString(), draftMode.ToString());
            AutoGroupingResult result = new AutoGroupingResult();
            _core.ProductSegmentationDisabled = true;

            if (String.IsNullOrEmpty(rule.LanguageCode)) rule.LanguageCode = getDefLanguageCode();

            // Draft copies of existing main products are made only in ONLYDRAFTS mode with
            // CreateMissingDraftsEnabled, and only when the rule does not create its own main
            // products.
            if (draftMode == EnumDraftMode.ONLYDRAFTS && _options.CreateMissingDraftsEnabled)
            {
                // zde s nastavenimi  
                if (rule.MainSetting.IsMainProduct && !rule.CreateMainProductEnabled)
                    createMissingDraftMainProducts(rule, changes, fromDate, rulesCount);    // vytvoreni draftu existujicich produktu
            }

            // Main products are created only when the global option, the rule flag and the rule's
            // main setting all allow it.
            if (_options.CreateMainEnabled && rule.CreateMainProductEnabled && rule.MainSetting.IsMainProduct)
            {
                // Create main product if not exists
                createMissingMainProducts(rule, changes, fromDate, rulesCount, draftMode, result);
            }

            // Missing draft members are created after main products and before any temporary table
            // is filled.
            if (draftMode == EnumDraftMode.ONLYDRAFTS && _options.CreateMissingDraftsEnabled)
            {
                createMissingDraftMembers(rule, changes, fromDate, rulesCount);
            }

            // The grouping table is filled first, then main products for rules with a main
            // product, then members; the empty-grouping step below joins the grouping and member
            // tables.
            fillTempMainGroupingTable(rule, changes, fromDate, rulesCount, draftMode, result);

            if (rule.MainSetting.IsMainProduct)
                fillTempMainProductsTable(rule, changes, fromDate, rulesCount, draftMode, result);

            fillTempGroupingMemberTable(rule, changes, fromDate, rulesCount, draftMode, result);

            // 2 teprve ted muzu smazat groupingmember a grouping tabulky, ktere zustanou prazdne
            removeTempMainProductsTableWithoutMembers(rule);

            fillCoupledProductsTable(rule, changes, fromDate, rulesCount, draftMode, result);

            setAttributesOfCoupledProducts(rule, changes, fromDate, result);

            // Updating created main products checks CreateMainEnabled and the rule flag, but
            // unlike creation above it does not check IsMainProduct.
            if (_options.CreateMainEnabled && rule.CreateMainProductEnabled)
            {
                updateCreatedMainProducts(rule, changes, fromDate, draftMode, result);
            }
            if (rule.MainSetting.IsMainProduct)
                setAttributesOfMainProducts(rule, result);

            // Property refinements are filled only when the rule has at least one binding.
            if (rule.PropertyBindings != null && rule.PropertyBindings.Count > 0)
                fillProductPropertyRefinement(rule, draftMode, result);

            // Reached only when no step threw.
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Same steps and order as doGroupingByRule, awaited one after another. It also reports a
        /// phase to abortableAction and hands the action to most steps, as
        /// removeTempMainProductsTableWithoutMembersAsync does with StartSubPhase.
        /// </summary>
        private async Task<AutoGroupingResult> doGroupingByRuleAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, EnumDraftMode draftMode, IAbortableAction abortableAction)
        {
            LogMessage("STARTING ASYNC GROUPING BY RULE {0}, grouping field: {1}, DraftMode: {2}", rule.IDGroupingRule, rule.GroupingValue.ToString(), draftMode.ToString());
            // The phase name uses the same rule ID, grouping field and draft mode as the log line
            // above.
            abortableAction.StartPhase(string.Format("Grouping by rule {0}, grouping field: {1}, DraftMode: {2}", rule.IDGroupingRule, rule.GroupingValue.ToString(), draftMode.ToString()));

            var result = new AutoGroupingResult();
            _core.ProductSegmentationDisabled = true;

            if (String.IsNullOrEmpty(rule.LanguageCode)) rule.LanguageCode = getDefLanguageCode();

            if (draftMode == EnumDraftMode.ONLYDRAFTS && _options.CreateMissingDraftsEnabled)
            {
                // zde s nastavenimi  
                if (rule.MainSetting.IsMainProduct && !rule.CreateMainProductEnabled)
                    await createMissingDraftMainProductsAsync(rule, changes, fromDate, rulesCount);    // vytvoreni draftu existujicich produktu
            }

            if (_options.CreateMainEnabled && rule.CreateMainProductEnabled && rule.MainSetting.IsMainProduct)
            {
                // Create main product if not exists
                await createMissingMainProductsAsync(rule, changes, fromDate, rulesCount, draftMode, result, abortableAction);
            }

            if (draftMode == EnumDraftMode.ONLYDRAFTS && _options.CreateMissingDraftsEnabled)
            {
                await createMissingDraftMembersAsync(rule, changes, fromDate, rulesCount, abortableAction);
            }

            await fillTempMainGroupingTableAsync(rule, changes, fromDate, rulesCount, draftMode, result, abortableAction);

            if (rule.MainSetting.IsMainProduct)
                await fillTempMainProductsTableAsync(rule, changes, fromDate, rulesCount, draftMode, result, abortableAction);

            await fillTempGroupingMemberTableAsync(rule, changes, fromDate, rulesCount, draftMode, result, abortableAction);

            // 2 teprve ted muzu smazat groupingmember a grouping tabulky, ktere zustanou prazdne
            await removeTempMainProductsTableWithoutMembersAsync(rule, abortableAction);

            await fillCoupledProductsTableAsync(rule, changes, fromDate, rulesCount, draftMode, result, abortableAction);

            await setAttributesOfCoupledProductsAsync(rule, changes, fromDate, result, abortableAction);

            if (_options.CreateMainEnabled && rule.CreateMainProductEnabled)
            {
                await updateCreatedMainProductsAsync(rule, changes, fromDate, draftMode, result, abortableAction);
            }

            if (rule.MainSetting.IsMainProduct)
                await setAttributesOfMainProductsAsync(rule, result, abortableAction);

            if (rule.PropertyBindings != null && rule.PropertyBindings.Count > 0)
                await fillProductPropertyRefinementAsync(rule, draftMode, result, abortableAction);

            result.Result = true;
            return result;
        }

        #region Temp tables

        /// <summary>
        /// Marks groupings as deleted instead of deleting them. The LEFT JOIN with "is null"
        /// selects groupings that have no row in the member table: grouping 10 with no members gets
        /// bitIsDeleted=1, while grouping 11 with two members is left unchanged.
        /// </summary>
        private string getCommandForRemoveTempMainProductsTableWithoutMembers()
        {
            string command = "Update " + TempProductGroupingTable + " Set bitIsDeleted=1 from " + TempProductGroupingTable + " as GroupingTable LEFT JOIN " + TempProductGroupingMemberTable + " as MemberTable ON GroupingTable.intIDProductGrouping = MemberTable.intIDProductGrouping  \n WHERE MemberTable.intIDProductGrouping is null ";

            return command;
        }

        private void removeTempMainProductsTableWithoutMembers(GroupingRule rule)
        {
            // _lastPhase records the current step in the shared field before the command runs.
            _lastPhase = "removeTempMainProductsTableWithoutMembers";

            string command = getCommandForRemoveTempMainProductsTableWithoutMembers();
            // The rule ID is passed along with the command and the description that names the temp
            // table.
            execQuery(command, rule.IDGroupingRule, "remove empty groupings from temp table " + TempProductGroupingTable);
        }

        private async Task removeTempMainProductsTableWithoutMembersAsync(GroupingRule rule, IAbortableAction abortableAction)
        {
            _lastPhase = "removeTempMainProductsTableWithoutMembers";
            // The sub-phase is reported to the abortable action before the command starts.
            abortableAction.StartSubPhase(_lastPhase);
            string command = getCommandForRemoveTempMainProductsTableWithoutMembers();
            await execQueryAsync(command, rule.IDGroupingRule, "remove empty groupings from temp table " + TempProductGroupingTable);
        }



        #endregion



    }
}
