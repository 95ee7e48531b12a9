/*
 * Maintains the grouping's "first value" mark and the property text values for products being
 * grouped, working through the SQL Server temporary tables #AGMainProduct, #AGCoupledProduct and
 * #AGProductPropertyRefinement, which must already exist on the session the DB engine uses.
 * fillIsFirstPropertyValueMark picks one coupled product per main product and property value and
 * sets bitIsFirst on its refinement row. updateProductIsFirstPropertyValueMark then copies
 * bitIsFirst into Product.bitSign6 and clears bitSign6 on coupled products that have left the
 * grouping. createMissingPropertyTextValues saves a PropertyTextValue for each refinement value
 * that has none and writes the new ID back into the temp table. The remaining members dump temp
 * tables and query results to the log. Nearly every operation has a synchronous and an async twin
 * that run the same SQL in the same order.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessModules;
using System;
using Quaretix.zUF;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
	/// <summary>
	///  REPLACES SP  prCUSTInternalCreateProductGroupings, prCUSTPrepareProductGrouping
	/// </summary>
	internal partial class AutoGrouping
	{
        #region RangeProductsFormNewMainProductList

        /// <summary>
        /// Returns SQL text for a command type matched case-insensitively: "FIRST" reads refinement
        /// rows of one property for every coupled product of every main product, and "UPDATELIST"
        /// marks a list of products as first. Any other type leaves the result as an empty string.
        /// A null cmdType throws at ToUpper.
        /// </summary>
        private string getCommandForFillIsFirstpropertyValueMark(string cmdType)
        {
            string cmd = string.Empty;
            switch (cmdType.ToUpper())
            {
                case "FIRST":
                    // Rows are sorted by main product, then by the coupled product's catalogue
                    // number. fillIsFirstPropertyValueMark keeps the first row it sees for each
                    // main product and value, so this ORDER BY decides which coupled product wins.
                    cmd = @"Select #AGMainProduct.intIDProduct as intIDMainProduct, #AGProductPropertyRefinement.intIDProduct as intIDCoupledProduct, #AGProductPropertyRefinement.intIDProperty, #AGProductPropertyRefinement.strPropertyValue  
FROM #AGMainProduct 
  INNER JOIN #AGCoupledProduct ON #AGMainProduct.intIDProduct = #AGCoupledProduct.intIDProduct  
  INNER JOIN #AGProductPropertyRefinement ON #AGProductPropertyRefinement.intIDProduct = #AGCoupledProduct.intIDCoupledProduct  
  INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = #AGProductPropertyRefinement.intIDProduct  
  INNER JOIN ProductBase as BandedPB ON BandedProduct.intIDProductBase = BandedPB.intIDProductBase  
where #AGProductPropertyRefinement.intIDProperty=@IDProperty  
ORDER BY #AGMainProduct.intIDProduct, BandedPB.strCatalogueNumber ";
                    break;
                case "UPDATELIST":
                    // {IDLIST} is not a SQL parameter. The caller replaces it with a
                    // comma-separated list of product IDs before running the statement, and
                    // dbo.SplitList is joined on its Value column.
                    cmd = @"Update #AGProductPropertyRefinement Set bitIsFirst = 1 
FROM #AGProductPropertyRefinement  
   INNER JOIN dbo.SplitList('{IDLIST}') as idList ON idList.Value = #AGProductPropertyRefinement.intIDProduct 
";
                    break;
            } //switch
            return cmd;
        }


        /// <summary>
        /// Does nothing for properties defined per product. Otherwise it resolves the property ID,
        /// reads the ordered "FIRST" rows, and sets bitIsFirst on the winning coupled product of
        /// each main product and value pair. The updates run in batches built by
        /// getIDListFromTable.
        /// </summary>
        private void fillIsFirstPropertyValueMark(GroupingRule rule, PropertyValueBinding bind, AutoGroupingResult result)
        {
            if (bind.PropertyDefinition.PropertyByProduct) return;

            string cmd = getCommandForFillIsFirstpropertyValueMark("FIRST");
            // The property is looked up by name and language, so the ID can differ between rules
            // that use different languages.
            int IDProperty = getIDProperty(rule, bind);

            logQuery(cmd, "fillIsFirstPropertyValueMark");
            Dictionary<string, int> uniqueTable = new Dictionary<string, int>();
            using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd,
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule), new SqlParameter("@IDProperty", IDProperty)))
            {
                while (reader.Read())
                {
                    string propertyValue = reader["strPropertyValue"].ToString();
                    int idMain = Convert.ToInt32(reader["intIDMainProduct"]);
                    // The key joins the main product ID and the value. For example, main product
                    // 15 with value "Red" gives "15-Red". If coupled products 101 (catalogue A1)
                    // and 102 (catalogue A2) both carry "Red" under main 15, 101 arrives first and
                    // is kept, and 102 is skipped.
                    string key = idMain + "-" + propertyValue;
                    if (!uniqueTable.ContainsKey(key))
                    {
                        int idCoupledProduct = Convert.ToInt32(reader["intIDCoupledProduct"]);
                        uniqueTable.Add(key, idCoupledProduct);
                    }
                }
            }

            // The count is the number of distinct main product and value pairs, which equals the
            // number of products that will be marked.
            DebugMessage("  fillIsFirstPropertyValueMark: uniqueTable.Count: " + uniqueTable.Count);

            // Walks the dictionary in chunks. firstIndex is the position in the key order where
            // the next chunk starts, and totalCount is the number of IDs already sent. The
            // dictionary is not changed inside the loop, so its key order stays the same between
            // calls. An empty dictionary skips the loop and runs no update.
            int firstIndex = 0;
            int totalCount = 0;
            var cmdBase = getCommandForFillIsFirstpropertyValueMark("UPDATELIST");
            while (totalCount < uniqueTable.Count)
            {
                int count;
                // Each call returns at least one ID while keys remain, so count is never zero here
                // and the loop always ends. For example, 2500 short IDs are sent as 1000, 1000 and
                // 500.
                string idList = getIDListFromTable(uniqueTable, firstIndex, out count);
                totalCount += count;
                firstIndex = totalCount;
                cmd = cmdBase.Replace("{IDLIST}", idList);
                execQuery(cmd, rule.IDGroupingRule, "updateProductFirstPropertyValueMark");
            }
        }

        /// <summary>
        /// Async twin of fillIsFirstPropertyValueMark with the same early return, key rule and
        /// batching. Only the database calls are awaited.
        /// </summary>
        private async Task fillIsFirstPropertyValueMarkAsync(GroupingRule rule, PropertyValueBinding bind,
            AutoGroupingResult result)
        {
            if (bind.PropertyDefinition.PropertyByProduct) return;

            string cmd = getCommandForFillIsFirstpropertyValueMark("FIRST");
            int IDProperty = await getIDPropertyAsync(rule, bind);

            logQuery(cmd, "fillIsFirstPropertyValueMark");
            Dictionary<string, int> uniqueTable = new Dictionary<string, int>();
            using (SqlDataReader reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd,
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule), new SqlParameter("@IDProperty", IDProperty)))
            {
                while (await reader.ReadAsync())
                {
                    string propertyValue = reader["strPropertyValue"].ToString();
                    int idMain = Convert.ToInt32(reader["intIDMainProduct"]);
                    string key = idMain + "-" + propertyValue;
                    if (!uniqueTable.ContainsKey(key))
                    {
                        int idCoupledProduct = Convert.ToInt32(reader["intIDCoupledProduct"]);
                        uniqueTable.Add(key, idCoupledProduct);
                    }
                }
            }

            DebugMessage("  fillIsFirstPropertyValueMark: uniqueTable.Count: " + uniqueTable.Count);

            int firstIndex = 0;
            int totalCount = 0;
            var cmdBase = getCommandForFillIsFirstpropertyValueMark("UPDATELIST");
            while (totalCount < uniqueTable.Count)
            {
                int count;
                string idList = getIDListFromTable(uniqueTable, firstIndex, out count);
                totalCount += count;
                firstIndex = totalCount;
                cmd = cmdBase.Replace("{IDLIST}", idList);
                await execQueryAsync(cmd, rule.IDGroupingRule, "updateProductFirstPropertyValueMark");
            }
        }

        /// <summary>
        /// Applies the temp-table marks to real products in two statements: first it copies
        /// bitIsFirst into Product.bitSign6 where they differ, then it clears bitSign6 on coupled
        /// products that are no longer in #AGCoupledProduct. Both statements work from
        /// #AGMainProduct and take no grouping-rule parameter, so bitIsFirst must already be filled
        /// for the current run.
        /// </summary>
        private void updateProductIsFirstPropertyValueMark(AutoGroupingResult result)
        {
            string cmd = getCommand1ForUpdateProductIsFirstPropertyValueMark();
            execQuery(cmd, null, "updateProductIsFirstPropertyValueMark-update");

            cmd = getCommand2ForUpdateProductIsFirstPropertyValueMark();
            execQuery(cmd, null, "updateProductIsFirstPropertyValueMark-reset old");
        }

        /// <summary>
        /// Async twin of updateProductIsFirstPropertyValueMark, running the same two statements in
        /// the same order.
        /// </summary>
        private async Task updateProductIsFirstPropertyValueMarkAsync(AutoGroupingResult result)
        {
            string cmd = getCommand1ForUpdateProductIsFirstPropertyValueMark();
            await execQueryAsync(cmd, null, "updateProductIsFirstPropertyValueMark-update");

            cmd = getCommand2ForUpdateProductIsFirstPropertyValueMark();
            await execQueryAsync(cmd, null, "updateProductIsFirstPropertyValueMark-reset old");
        }

        /// <summary>
        /// Finds products coupled to a main product in CoupledProduct with intSignificance=7 that
        /// have no matching row in #AGCoupledProduct (the LEFT JOIN yields NULL). It resets
        /// bitSign6 only on those products that still have it set.
        /// </summary>
        private static string getCommand2ForUpdateProductIsFirstPropertyValueMark()
        {
            return @"Update Product Set bitSign6=0  
FROM #AGMainProduct  
   INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct and CoupledProduct.intSignificance=7  
   INNER JOIN Product ON CoupledProduct.intIDCoupledProduct = Product.intIDProduct  
   LEFT JOIN #AGCoupledProduct ON #AGCoupledProduct.intIDCoupledProduct = CoupledProduct.intIDCoupledProduct  
WHERE #AGCoupledProduct.intIDCoupledProduct IS NULL  --v nove skupine nemaji byt  
      and Product.bitSign6=1 ";
        }

        /// <summary>
        /// Sets Product.bitSign6 from bitIsFirst for every coupled product of the temp main
        /// products. The != condition limits the write to products whose flag actually changes.
        /// </summary>
        private static string getCommand1ForUpdateProductIsFirstPropertyValueMark()
        {
            return @"Update Product Set bitSign6 = #AGProductPropertyRefinement.bitIsFirst 
FROM #AGMainProduct 
 INNER JOIN #AGCoupledProduct ON #AGMainProduct.intIDProduct = #AGCoupledProduct.intIDProduct 
 INNER JOIN #AGProductPropertyRefinement ON #AGCoupledProduct.intIDCoupledProduct = #AGProductPropertyRefinement.intIDProduct  
 INNER JOIN Product ON Product.intIDProduct = #AGCoupledProduct.intIDCoupledProduct 
WHERE Product.bitSign6 != #AGProductPropertyRefinement.bitIsFirst ";
        }
        /// <summary>
        /// 1000-limited table of int values(intIDProduct)
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private string getIDListFromTable(Dictionary<string, int> table, int firstIndex, out int count)
        {
            string idList = string.Empty;
            // The key array is rebuilt on each call and firstIndex indexes into it. If firstIndex
            // is at or past the end, the method returns an empty string with count 0.
            var keys = table.Keys.ToArray();
            count = 0;

            // Each ID is appended and counted before the limits are checked, so a call that starts
            // inside the array always returns at least one ID.
            for (int i = firstIndex; i < keys.Length; i++)
            {
                string key = keys[i];
                var idCoupled = table[key];
                if (idList != string.Empty) idList += ",";
                idList += idCoupled.ToString();
                count++;
                // The length test runs after appending, so the returned list can be a few
                // characters longer than 7985 before the loop stops.
                if (idList.Length > 7985)
                {
                    break;
                }

                // Caps one batch at 1000 IDs. For example, with 1500 keys and firstIndex 1000, the
                // method returns the IDs at positions 1000 to 1499 with count 500.
                if (count >= 1000)
                {
                    break;
                }
            }

            return idList;
        }

        #endregion RangeProductsFormNewMainProductList

        #region Copy pro new main product

        /// <summary>
        /// Get property id - according to LangUsageMode
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="bind"></param>
        /// <returns></returns>
        private int getIDProperty(GroupingRule rule, PropertyValueBinding bind)
        {
            // Runs the lookup built by prepareCommandForGetIDProperty and takes its single integer
            // result through execCountQuery.
            string cmd = prepareCommandForGetIDProperty(rule, bind);
            int IDProperty = execCountQuery(cmd, rule.IDGroupingRule, "fillIsFirstPropertyValueMark-getIDProperty");
            return IDProperty;
        }

        /// <summary>
        /// Async twin of getIDProperty; only the label passed for logging differs.
        /// </summary>
        private async Task<int> getIDPropertyAsync(GroupingRule rule, PropertyValueBinding bind)
        {
            string cmd = prepareCommandForGetIDProperty(rule, bind);
            int idProperty = await execCountQueryAsync(cmd, rule.IDGroupingRule,
                "fillIsFirstPropertyValueMarkAsync-getIDProperty");
            return idProperty;
        }

        /// <summary>
        /// Builds the property lookup by text substitution. It puts in the SQL expression for the
        /// property name, the quoted property name, the rule's language ID and, optionally, the
        /// default language ID, so the name can be matched in either language's attributes.
        /// </summary>
        private string prepareCommandForGetIDProperty(GroupingRule rule, PropertyValueBinding bind)
        {
            string cmd = @"Select Property.intIDProperty 
from Property  
     INNER JOIN ISObject as ISO_Property ON ISO_Property.intIDISObject = Property.intIDISObject and ISO_Property.bitIsDeleted=0 
     INNER JOIN LanguageDependant ON LanguageDependant.intIDLanguageDependant = Property.intIDLanguageDependant  
       LEFT JOIN LanguageAttrs as PropertyLA ON PropertyLA.intIDLanguageDependant = Property.intIDLanguageDependant and PropertyLA.intIDLanguage = {CURRENTLANGUAGEID}  
       LEFT JOIN LanguageAttrs as DefPropertyLA ON DefPropertyLA.intIDLanguageDependant = Property.intIDLanguageDependant and DefPropertyLA.intIDLanguage = {DEFAULTLANGUAGEID}  
 where {PropertyNameField}='{PropertyName}'";

            string idpName = bind.PropertyDefinition.PropertyIdent;
            var propTables = new PropertyTables("Property", "ISO_Property", "PropertyLA", "DefPropertyLA");
            // getSqlPropertyNameField is given the aliases used in the query above. If either side
            // changes, the WHERE clause refers to aliases the query does not define.
            string pNameField = bind.PropertyDefinition.getSqlPropertyNameField(propTables);
            cmd = cmd.Replace("{PropertyNameField}", pNameField);
            // Single quotes are doubled so the name stays inside its SQL literal. A null
            // PropertyIdent gives a null replacement, which string.Replace treats as removal,
            // leaving the comparison against ''.
            cmd = cmd.Replace("{PropertyName}", idpName?.Replace("'", "''"));
            var l = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", l.IDLanguage.ToString());

            // When the rule does not use the default language, -1 is substituted into the
            // DefPropertyLA join instead of a real language ID.
            int defaultLanguageID = -1;
            if (rule.UseDefLanguage)
            {
                defaultLanguageID = _core.GetDefaultLanguageID();
            }

            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defaultLanguageID.ToString());
            return cmd;
        }

        /// <summary>
        /// Logs up to 2000 rows of #AGProductPropertyRefinement for the rule as a tab-separated
        /// table with a header line. Columns are read by position 0 to 5, matching the SELECT list
        /// order.
        /// </summary>
        private void writePropertiesTableToLog(GroupingRule rule)
        {
            string msg = string.Empty;
            //write Property table from DB to log 
            string cmd =
                "Select Top 2000 intIDProduct, intIDProperty, intIDPropertyTextValue, strPropertyName, strPropertyValue, bitIsFirst from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule";
            SqlParameter[] sqlParameter = new SqlParameter[]
            {
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule)
            };
            using (SqlDataReader reader =
                _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, sqlParameter))
            {
                var row = string.Empty;
                row += "intIDProduct, \t";
                row += "intIDProperty, \t";
                row += "intIDPropertyTextValue, \t";
                row += "strPropertyName, \t";
                row += "strPropertyValue, \t";
                row += "bitIsFirst";
                msg += "\t\t" + row + "\n";
                msg +=
                    "\t\t-----------------------------------------------------------------------------------\n";

                while (reader.Read())
                {
                    row = string.Empty;
                    row += reader.GetInt32(0) + ", \t";
                    row += reader.GetInt32(1) + ", \t";
                    // Only intIDPropertyTextValue and bitIsFirst are checked for NULL. The name
                    // and value columns are read directly, so they must be non-NULL for the dump
                    // to complete.
                    if (reader.IsDBNull(2)) row += "<NULL>, \t";
                    else row += reader.GetInt32(2) + ", \t";
                    row += "\"" + reader.GetString(3) + "\", \t";
                    row += "\"" + reader.GetString(4) + "\", \t";
                    if (reader.IsDBNull(5)) row += "<NULL>";
                    else row += reader.GetBoolean(5);
                    msg += "\t\t" + row + "\n";
                }
            }

            LogMessage("#AGProductPropertyRefinement:\n" + msg);
        }

        /// <summary>
        /// Async twin of writePropertiesTableToLog that reads each field with GetFieldValueAsync
        /// and IsDBNullAsync.
        /// </summary>
        private async Task writePropertiesTableToLogAsync(GroupingRule rule)
        {
            string msg = string.Empty;
            //write Property table from DB to log 
            string cmd =
                "Select Top 2000 intIDProduct, intIDProperty, intIDPropertyTextValue, strPropertyName, strPropertyValue, bitIsFirst from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule";
            SqlParameter[] sqlParameter = new SqlParameter[]
            {
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule)
            };
            using (SqlDataReader reader =
                await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd, sqlParameter))
            {
                var row = string.Empty;
                row += "intIDProduct, \t";
                row += "intIDProperty, \t";
                row += "intIDPropertyTextValue, \t";
                row += "strPropertyName, \t";
                row += "strPropertyValue, \t";
                row += "bitIsFirst";
                msg += "\t\t" + row + "\n";
                msg +=
                    "\t\t-----------------------------------------------------------------------------------\n";

                while (await reader.ReadAsync())
                {
                    row = string.Empty;
                    row += await reader.GetFieldValueAsync<int>(0) + ", \t";
                    row += await reader.GetFieldValueAsync<int>(1) + ", \t";
                    if (await reader.IsDBNullAsync(2)) row += "<NULL>, \t";
                    else row += await reader.GetFieldValueAsync<int>(2) + ", \t";
                    row += "\"" + await reader.GetFieldValueAsync<string>(3) + "\", \t";
                    row += "\"" + await reader.GetFieldValueAsync<string>(4) + "\", \t";
                    if (await reader.IsDBNullAsync(5)) row += "<NULL>";
                    else row += await reader.GetFieldValueAsync<bool>(5);
                    msg += "\t\t" + row + "\n";
                }
            }

            LogMessage("#AGProductPropertyRefinement:\n" + msg);
        }

        /// <summary>
        /// Builds "Select Top n * from table" and appends the where text as it is, so a caller's
        /// filter must include the WHERE keyword itself. A null where adds nothing. The result goes
        /// to writeSelectToLog under a "TABLE" caption.
        /// </summary>
        private void writeTableToLog(string tableName, int maxCount = 100, string where = null)
        {
            string cmd = $"Select Top {maxCount} * from {tableName} {where}";
            writeSelectToLog("TABLE \"" + tableName + "\"", cmd, maxCount);
        }

        /// <summary>
        /// Async twin of writeTableToLog.
        /// </summary>
        private async Task writeTableToLogAsync(string tableName, int maxCount = 100, string where = null)
        {
            string cmd = $"Select Top {maxCount} * from {tableName} {where}";
            await writeSelectToLogAsync("TABLE \"" + tableName + "\"", cmd, maxCount);
        }

        /// <summary>
        /// Runs any SELECT and logs its rows as right-aligned, comma-and-tab separated columns
        /// under a caption. Failures are logged with the command text and rethrown, so the caller
        /// still sees them.
        /// </summary>
        private void writeSelectToLog(string context, string cmd, int maxCount, params SqlParameter[] sqlParameters)
        {
            try
            {
                string msg = string.Empty;
                int iRow = 0;
                using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, sqlParameters))
                {
                    var row = string.Empty;
                    // Column types and widths are taken once from the reader's schema, before any
                    // row is read. They drive both the value conversion and the padding used for
                    // every row.
                    Type[] types = new Type[reader.FieldCount];
                    int[] colLens = new int[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        types[i] = reader.GetFieldType(i);
                        var fieldName = reader.GetName(i);
                        colLens[i] = fieldName.Length;
                        // DateTime columns are widened to at least 22 characters so the formatted
                        // dates line up. For example, a column named "dtCreated" (9 characters)
                        // gets a header padded with 13 leading spaces.
                        if (types[i] == typeof(DateTime))
                            if (colLens[i] < 22) colLens[i] = 22;
                        if (fieldName.Length < colLens[i])
                            fieldName = new string(' ', colLens[i] - fieldName.Length) + fieldName;
                        row += fieldName + ", \t";
                    }

                    msg += "\t\t" + row + "\n";
                    msg +=
                        "\t\t-----------------------------------------------------------------------------------\n";

                    while (reader.Read())
                    {
                        row = string.Empty;
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var fieldValue = string.Empty;
                            object value = null;
                            if (!reader.IsDBNull(i))
                            {
                                // Only int, short, string, DateTime and bool values are converted.
                                // A non-NULL value of any other type, such as decimal or long, is
                                // logged as an empty cell, while NULL is logged as "<NULL>".
                                if (types[i] == typeof(int)) value = reader.GetInt32(i);
                                else if (types[i] == typeof(short))
                                    value = reader.GetInt16(i);
                                else if (types[i] == typeof(string))
                                    value = reader.GetString(i);
                                else if (types[i] == typeof(DateTime))
                                    value = reader.GetDateTime(i);
                                else if (types[i] == typeof(bool))
                                    value = reader.GetBoolean(i);
                                if (value != null) fieldValue = value.ToString();
                            }
                            else fieldValue = "<NULL>";
                            var alignedValue = fieldValue;
                            // Values shorter than the column width are left-padded. For example,
                            // value 42 in column "intIDProduct" (width 12) becomes ten spaces
                            // followed by "42".
                            if (colLens[i] > fieldValue.Length)
                                alignedValue = new string(' ', colLens[i] - fieldValue.Length) + fieldValue;
                            if (!string.IsNullOrEmpty(row)) row += ", \t";
                            row += alignedValue;
                        }

                        msg += "\t\t" + row + "\n";
                        if (++iRow > maxCount)
                        {
                            break;
                        }
                    }
                }

                // The table is logged only after the whole result has been read, so a failure
                // part-way leaves just the error lines.
                LogMessage("*******  " + context + " ********\n" + msg);
            }
            catch (Exception x)
            {
                LogMessage($"ERROR EXECUTING COMMAND: {cmd}");
                LogException(context, x);
                // The exception is rethrown after logging, so a failed dump stops the caller.
                throw;
            }
        }

        /// <summary>
        /// Async twin of writeSelectToLog. It awaits the reader and ReadAsync, but reads each
        /// column synchronously within a row.
        /// </summary>
        private async Task writeSelectToLogAsync(string context, string cmd, int maxCount,
            params SqlParameter[] sqlParameters)
        {
            try
            {
                string msg = string.Empty;
                int iRow = 0;
                using (SqlDataReader reader =
                    await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd, sqlParameters))
                {
                    var row = string.Empty;
                    Type[] types = new Type[reader.FieldCount];
                    int[] colLens = new int[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        types[i] = reader.GetFieldType(i);
                        var fieldName = reader.GetName(i);
                        colLens[i] = fieldName.Length;
                        if (types[i] == typeof(DateTime))
                            if (colLens[i] < 22) colLens[i] = 22;
                        if (fieldName.Length < colLens[i])
                            fieldName = new string(' ', colLens[i] - fieldName.Length) + fieldName;
                        row += fieldName + ", \t";
                    }

                    msg += "\t\t" + row + "\n";
                    msg +=
                        "\t\t-----------------------------------------------------------------------------------\n";

                    while (await reader.ReadAsync())
                    {
                        row = string.Empty;
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var fieldValue = string.Empty;
                            object value = null;
                            if (!reader.IsDBNull(i))
                            {
                                if (types[i] == typeof(int)) value = reader.GetInt32(i);
                                else if (types[i] == typeof(short))
                                    value = reader.GetInt16(i);
                                else if (types[i] == typeof(string))
                                    value = reader.GetString(i);
                                else if (types[i] == typeof(DateTime))
                                    value = reader.GetDateTime(i);
                                else if (types[i] == typeof(bool))
                                    value = reader.GetBoolean(i);
                                if (value != null) fieldValue = value.ToString();
                            }
                            else fieldValue = "<NULL>";

                            var alignedValue = fieldValue;
                            if (colLens[i] > fieldValue.Length)
                                alignedValue = new string(' ', colLens[i] - fieldValue.Length) + fieldValue;
                            if (!string.IsNullOrEmpty(row)) row += ", \t";
                            row += alignedValue;
                        }

                        msg += "\t\t" + row + "\n";
                        if (++iRow > maxCount)
                        {
                            break;
                        }
                    }
                }

                LogMessage("*******  " + context + " ********\n" + msg);
            }
            catch (Exception x)
            {
                LogMessage($"ERROR EXECUTING COMMAND: {cmd}");
                LogException(context, x);
                throw;
            }
        }

        #endregion Copy pro new main product

        #region AGUpdateNewProductPropertyRefinements

        /// <summary>
        /// "CREATELIST" returns each distinct property and value pair in the rule's refinement rows
        /// that has no text value ID yet. The test strPropertyValue&gt;'' leaves out both empty and
        /// NULL values. "UPDATEVALUE" writes a new text value ID into every matching row, and any
        /// other type throws EUnknownCommandType.
        /// </summary>
        private string getCommandForCreateMissingPropertyTextValues(string cmdType)
        {
            string cmd = string.Empty;
            switch (cmdType.ToUpper())
            {
                case "CREATELIST":
                    cmd =
                        @"Select DISTINCT intIDProperty, strPropertyValue from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule and intIDPropertyTextValue is null and strPropertyValue>''"
                            .Trim();
                    break;
                case "UPDATEVALUE":
                    cmd =
                        @"Update #AGProductPropertyRefinement Set intIDPropertyTextValue=@intIDPropertyTextValue where IDGroupingRule=@IDGroupingRule and strPropertyValue=@strPropertyValue and intIDProperty=@intIDProperty"
                            .Trim();
                    break;
                default:
                    throw new EUnknownCommandType();
            } //switch

            return cmd;
        }

        /// <summary>
        /// For "UPDATEVALUE", clears the caller's list and fills it with the four parameters that
        /// statement uses, so the list must not be null. For other types, the list and the value
        /// arguments are left unused and only the SQL text is returned.
        /// </summary>
        private string prepareCommandForCreateMissingPropertyTextValues(string cmdType, GroupingRule rule,
            int IDProperty, int IDPropertyTextValue, string propertyValue, List<SqlParameter> parameters)
        {
            string cmd = getCommandForCreateMissingPropertyTextValues(cmdType);
            if (cmdType.ToUpper() == "UPDATEVALUE")
            {
                parameters.Clear();
                parameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));
                parameters.Add(new SqlParameter("strPropertyValue", propertyValue));
                parameters.Add(new SqlParameter("intIDProperty", IDProperty));
                parameters.Add(new SqlParameter("intIDPropertyTextValue", IDPropertyTextValue));
            }

            return cmd;
        }

        /// <summary>
        /// For each value that has no text value, creates a PropertyTextValue with a language entry
        /// for the rule's language holding that value, and saves it. The new ID is then written
        /// back into the temp table. The number created is stored in the result and logged.
        /// </summary>
        private void createMissingPropertyTextValues(GroupingRule rule, AutoGroupingResult result)
        {
            int createdValuesCount;
            var lang = _core.GetLanguage(rule.LanguageCode);
            Property property = null;
            string cmd = getCommandForCreateMissingPropertyTextValues("CREATELIST");
            logQuery(cmd, "createMissingPropertyTextValues-create list");
            createdValuesCount = 0;

            using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd,
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule)))
            {
                while (reader.Read())
                {
                    int IDProperty = reader.GetInt32(0);
                    string propertyValue = reader.GetString(1);
                    DebugMessage($"..creating propertytextvalue for IDProperty={IDProperty}, property value={propertyValue}");
                    PropertyTextValue ptv = new PropertyTextValue(_core);
                    // The text value is created only in the rule's language; no other language
                    // entry is added here.
                    PropertyTextValueLangAttrs langAttrs = ptv.AddNewLangTextValue(lang);
                    // The last loaded Property is reused when the next row has the same ID, saving
                    // a lookup. CREATELIST has no ORDER BY, so the reuse applies only when rows
                    // for one property happen to come one after another.
                    if (property != null && property.IDProperty == IDProperty) ptv.Property = property;
                    else
                    {
                        ptv.Property = _core.GetProperty(IDProperty);
                        property = ptv.Property;
                    }

                    langAttrs.Value = propertyValue;
                    // ptv.IDPropertyTextValue is read only after Save and written back to the temp
                    // table. Because of this order, the temp table never holds an ID for an
                    // unsaved value.
                    ptv.Save();
                    createdValuesCount++;

                    List<SqlParameter> parameters = new List<SqlParameter>();
                    cmd = prepareCommandForCreateMissingPropertyTextValues("UPDATEVALUE", rule, IDProperty,
                        ptv.IDPropertyTextValue, propertyValue, parameters);

                    // The update covers every refinement row of the rule with this property and
                    // value, so one new text value serves all products sharing it. For example,
                    // three products with property 12 and value "Oak" yield one saved
                    // PropertyTextValue and three updated rows.
                    execQuery(cmd, parameters,
                        "updateProductPropertyRefinement-update propertyvalue:" + propertyValue);
                }
            }

            // Overwrites the count rather than adding to it, so it reflects only this call.
            result.AffectedCounts.NewPropertyTextValues = createdValuesCount;
            LogMessage("Created missing PropertyTextValues: {0}", createdValuesCount);
        }

        /// <summary>
        /// Async twin of createMissingPropertyTextValues, using GetPropertyAsync and SaveAsync and
        /// the same per-row steps.
        /// </summary>
        private async Task createMissingPropertyTextValuesAsync(GroupingRule rule, AutoGroupingResult result)
        {
            int createdValuesCount;
            var currentLang = _core.GetLanguage(rule.LanguageCode);
            Property lastProperty = null;
            string cmd = getCommandForCreateMissingPropertyTextValues("CREATELIST");
            logQuery(cmd, "createMissingPropertyTextValuesAsync-create list");
            createdValuesCount = 0;

            using (SqlDataReader reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd,
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule)))
            {
                while (await reader.ReadAsync())
                {
                    int IDProperty = await reader.GetFieldValueAsync<int>(0);
                    string propertyValue = await reader.GetFieldValueAsync<string>(1);
                    DebugMessage($"..creating propertytextvalue for IDProperty={IDProperty}, property value={propertyValue}");
                    PropertyTextValue ptv = new PropertyTextValue(_core);
                    PropertyTextValueLangAttrs langAttrs = ptv.AddNewLangTextValue(currentLang);
                    if (lastProperty != null && lastProperty.IDProperty == IDProperty) ptv.Property = lastProperty;
                    else
                    {
                        ptv.Property = await _core.GetPropertyAsync(IDProperty);
                        lastProperty = ptv.Property;
                    }

                    langAttrs.Value = propertyValue;
                    await ptv.SaveAsync();
                    createdValuesCount++;

                    List<SqlParameter> parameters = new List<SqlParameter>();
                    cmd = prepareCommandForCreateMissingPropertyTextValues("UPDATEVALUE", rule, IDProperty,
                        ptv.IDPropertyTextValue, propertyValue, parameters);

                    await execQueryAsync(cmd, parameters,
                        "updateProductPropertyRefinementAsync-update propertyvalue:" + propertyValue);
                }
            }

            result.AffectedCounts.NewPropertyTextValues = createdValuesCount;
            LogMessage("Created missing PropertyTextValues: {0}", createdValuesCount);
        }

        /// <summary>
        /// Counts all rows in #AGProductPropertyRefinement, with no grouping-rule filter. Only when
        /// rows exist does it update the item products' refinements and then the main products'
        /// refinements, in that order. An empty table logs a debug note and changes nothing.
        /// </summary>
        private void updateExistingProductPropertyRefinements(GroupingRule rule, AutoGroupingResult result)
        {
            string cmd = string.Empty;
            cmd = @"Select count(*) from #AGProductPropertyRefinement";
            int tmpRowsCount = execCountQuery(cmd, null, "updateExistingMainProductPropertyRefinement");

            if (tmpRowsCount > 0)
            {
                updateExistingItemProductPropertyRefinements(rule, result);
                updateExistingMainProductPropertyRefinements(rule, result);
            }
            else
            {
                DebugMessage($"#AGProductPropertyRefinement is empty, there is no need in update of ProductPropertyRefinement table");
            }
        }

        /// <summary>
        /// Async twin of updateExistingProductPropertyRefinements, awaiting the item update before
        /// the main product update.
        /// </summary>
        private async Task updateExistingProductPropertyRefinementsAsync(GroupingRule rule, AutoGroupingResult result)
        {
            string cmd = string.Empty;
            cmd = @"Select count(*) from #AGProductPropertyRefinement";
            int tmpRowsCount = await execCountQueryAsync(cmd, null, "updateExistingMainProductPropertyRefinementAsync");

            if (tmpRowsCount > 0)
            {
                await updateExistingItemProductPropertyRefinementsAsync(rule, result);
                await updateExistingMainProductPropertyRefinementsAsync(rule, result);
            }
            else
            {
                DebugMessage($"#AGProductPropertyRefinement is empty, there is no need in update of ProductPropertyRefinement table");
            }
        }
        #endregion AGUpdateNewProductPropertyRefinements

    }
}
