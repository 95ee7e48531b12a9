/*
 * Builds and runs the SQL that derives property refinements for one grouping rule and keeps them
 * in temp tables keyed by IDGroupingRule. For each property binding, an INSERT…SELECT reads
 * product pairs from #AGCoupledProduct and resolves a property name and value into
 * #AGProductPropertyRefinement. Rows whose name matches no Property get intIDProperty 0; they are
 * either turned into new Property records or deleted. For main products the rows are then rolled
 * up into #AGMainProductPropertyRefinementValues and #AGMainProductPropertyRefinement before the
 * final update step. Each synchronous method has an async twin that runs the same steps in the
 * same order.
 */
using Quaretix.InShop.BusinessLayer;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Data;
using System.Linq;
using System.Text;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping {
    internal partial class AutoGrouping {
        /// <summary>
        /// The steps must run in this order. Each bind's insert must come before
        /// createMissingProperties, which resolves the zero-id rows that insert produced. The
        /// main-product rollup reads the temp table before the zero-id delete, so rows that are
        /// still unresolved are present when it runs. The first-value mark and the final update see
        /// only the rows left after the delete.
        /// </summary>
        private void fillProductPropertyRefinement(GroupingRule rule, AutoGrouping.EnumDraftMode draftMode, AutoGroupingResult result) {
            string cmd = string.Empty;
            bool needRemoveMissing = false;
            if (_options.BindProperties) {
                for (int i = 0; i < rule.PropertyBindings.Count; i++) {
                    PropertyValueBinding bind = rule.PropertyBindings[i];
                    // This gives each binding a rising sort number by position. For example, i=0
                    // gives -10, i=1 gives -9 and i=3 gives -7. An eleventh binding (i=10) gets 0,
                    // and later ones get positive numbers.
                    int ordering = -(10 - i);
                    fillProductPropertyRefinementForBind(rule, bind, draftMode, result, ordering);
                    // createMissingProperties selects every zero-id row of the rule, not just this
                    // bind's. So a later bind with CreateMissingEnabled also resolves zero-id rows
                    // left by an earlier bind that had it disabled.
                    if (bind.PropertyDefinition.CreateMissingEnabled)
                        createMissingProperties(rule, bind, result);
                    else
                        needRemoveMissing = true;
                }
            } else DebugMessage("property binding disabled");
            if (rule.MainSetting.IsMainProduct) 
                fillMainProductPropertyRefinement(rule, result);
            // The delete runs once, after the loop. It fires if at least one binding had
            // CreateMissingEnabled off, and it removes every row of the rule that still has
            // intIDProperty 0.
            if (needRemoveMissing) {
                cmd = "Delete from #AGProductPropertyRefinement where IDGroupingRule = @IDGroupingRule " +
                        "and intIDProperty=0";
                execQuery(cmd, rule.IDGroupingRule, "fillProductPropertyRefinement-remove rows for missing properties");
            }
            // Only the first binding is used for the first-value mark, and only when bindings
            // exist and binding is enabled.
            if(_options.BindProperties && _options.MarkItemWithFirstPropertyValue) {
                if (rule.PropertyBindings.Count > 0) {
                    PropertyValueBinding bind = rule.PropertyBindings[0];
                    fillIsFirstPropertyValueMark(rule, bind, result);
                }
            }
            updateProductPropertyRefinement(rule, result);
        }

        /// <summary>
        /// Async twin of fillProductPropertyRefinement. It first records the phase name in
        /// _lastPhase and opens a sub-phase on abortableAction. It then awaits the same steps one
        /// at a time, in the same order. abortableAction is not passed on to the steps it calls.
        /// </summary>
        private async Task fillProductPropertyRefinementAsync(GroupingRule rule, AutoGrouping.EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction) {
            _lastPhase = nameof(fillProductPropertyRefinementAsync);
            abortableAction.StartSubPhase(_lastPhase);
            string cmd = string.Empty;
            bool needRemoveMissing = false;
            if (_options.BindProperties) {
                for (int i = 0; i < rule.PropertyBindings.Count; i++) {
                    PropertyValueBinding bind = rule.PropertyBindings[i];
                    int ordering = -(10 - i);
                    await fillProductPropertyRefinementForBindAsync(rule, bind, draftMode, result, ordering);
                    if (bind.PropertyDefinition.CreateMissingEnabled)
                        await createMissingPropertiesAsync(rule, bind, result);
                    else
                        needRemoveMissing = true;
                }
            } else DebugMessage("property binding disabled");
            if (rule.MainSetting.IsMainProduct) 
                await fillMainProductPropertyRefinementAsync(rule, result);
            if (needRemoveMissing) {
                cmd = "Delete from #AGProductPropertyRefinement where IDGroupingRule = @IDGroupingRule " +
                        "and intIDProperty=0";
                await execQueryAsync(cmd, rule.IDGroupingRule, "fillProductPropertyRefinement-remove rows for missing properties");
            }
            if (_options.BindProperties && _options.MarkItemWithFirstPropertyValue) {
                if (rule.PropertyBindings.Count > 0) {
                    PropertyValueBinding bind = rule.PropertyBindings[0];
                    await fillIsFirstPropertyValueMarkAsync(rule, bind, result);
                }
            }
            await updateProductPropertyRefinementAsync(rule, result);
        }

        /// <summary>
        /// Builds the per-bind insert, runs it, and stores its row count. RefinementsCount is
        /// assigned, not added to, so after the bind loop it holds the count from the last binding
        /// only.
        /// </summary>
        private void fillProductPropertyRefinementForBind(GroupingRule rule, PropertyValueBinding bind, AutoGrouping.EnumDraftMode draftMode, AutoGroupingResult result, int ordering) {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = prepareCommandForFillProductPropertyRefinementForBind(rule, bind, draftMode, ordering, parameters);
            // The label passed here is the caller's name, so log entries from every bind share one
            // tag.
            int rowsCount = execQuery(cmd, parameters, nameof(fillProductPropertyRefinement));
            DebugMessage("Filled-in #AGProductPropertyRefinement, rows count: {0}", rowsCount);
            result.AffectedCounts.RefinementsCount = rowsCount;
        }

        /// <summary>
        /// Async twin of fillProductPropertyRefinementForBind. It uses the same command builder and
        /// the same assignment of the last row count.
        /// </summary>
        private async Task fillProductPropertyRefinementForBindAsync(GroupingRule rule, PropertyValueBinding bind, AutoGrouping.EnumDraftMode draftMode, AutoGroupingResult result, int ordering) {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = prepareCommandForFillProductPropertyRefinementForBind(rule, bind, draftMode, ordering, parameters);
            int rowsCount = await execQueryAsync(cmd, parameters, nameof(fillProductPropertyRefinement));
            DebugMessage("Filled-in #AGProductPropertyRefinement, rows count: {0}", rowsCount);
            result.AffectedCounts.RefinementsCount = rowsCount;
        }

        /// <summary>
        /// Turns the SQL template into a runnable command by replacing each {…} placeholder with an
        /// SQL fragment taken from the rule and the binding. It appends two parameters,
        /// xmlCodeTable and IDGroupingRule, to the caller's list; the caller must pass that list to
        /// the query together with the returned text. The alias names used by the ProductTables and
        /// PropertyTables objects must match the aliases written in the template.
        /// </summary>
        private string prepareCommandForFillProductPropertyRefinementForBind(GroupingRule rule, PropertyValueBinding bind, AutoGrouping.EnumDraftMode draftMode, int ordering, List<SqlParameter> parameters) {
            string cmd = string.Empty;

            // The main product supplies the property name by default and the coupled (banded)
            // product supplies the value. The left join to #AGProductPropertyRefinement with IS
            // NULL skips product/property pairs that an earlier bind already inserted. "> ''"
            // rejects both empty and NULL strings. When several text values match, Min keeps the
            // lowest id, and it yields NULL when none match.
            cmd =         "INSERT INTO #AGProductPropertyRefinement (IDGroupingRule, intIDProduct, intIDProperty, strPropertyName, intIDPropertyTextValue, strPropertyValue, intOrdering, bitIsFirst ) " +
                    " \n Select @IDGroupingRule, BandedProduct.intIDProduct, IsNull(Property.intIDProperty,0), {ProductPropertyId} as strPropertyName, Min(PropertyTextValue.intIDPropertyTextValue) as intIDPropertyTextValue, {StrPropertyValue}, " + ordering.ToString() + ", 0 as bitIsFirst " +
                    " \n FROM #AGCoupledProduct " +
                    " \n   INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = #AGCoupledProduct.intIDCoupledProduct " +
                    " \n   INNER JOIN ProductBase as BandedProductBase ON BandedProductBase.intIDProductBase = BandedProduct.intIDProductBase " +
                    " \n   INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} " +
                    " \n     LEFT JOIN ProductBaseLangAttrs as BandedProductLA ON BandedProductLA.intIDProductBase = BandedProduct.intIDProductBase and BandedProductLA.intIDLanguage = {CURRENTLANGUAGEID} " +
                    " \n     LEFT JOIN ProductBaseLangAttrs as DefBandedProductLA ON DefBandedProductLA.intIDProductBase = BandedProduct.intIDProductBase and DefBandedProductLA.intIDLanguage = {DEFAULTLANGUAGEID} " +
                    " \n   INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = #AGCoupledProduct.intIDProduct " +
                    " \n   INNER JOIN ProductBase as MainProductBase ON MainProduct.intIDProductBase = MainProductBase.intIDProductBase " +
                    " \n   INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0  " +
                                                                    " and {DRAFT_MAINISO} " +
                    " \n     LEFT JOIN ProductBaseLangAttrs as MainProductLA ON MainProductLA.intIDProductBase = MainProduct.intIDProductBase and MainProductLA.intIDLanguage = {CURRENTLANGUAGEID} " +
                    " \n     LEFT JOIN ProductBaseLangAttrs as DefMainProductLA ON DefMainProductLA.intIDProductBase = MainProduct.intIDProductBase and DefMainProductLA.intIDLanguage = {DEFAULTLANGUAGEID} " +
                    " \n   LEFT JOIN (Property " +
                    "                 INNER JOIN ISObject as ISO_Property ON ISO_Property.intIDISObject = Property.intIDISObject and ISO_Property.bitIsDeleted=0" +
                    "                        INNER JOIN LanguageDependant ON LanguageDependant.intIDLanguageDependant = Property.intIDLanguageDependant " +
                    "                        LEFT JOIN LanguageAttrs as PropertyLA ON PropertyLA.intIDLanguageDependant = Property.intIDLanguageDependant and PropertyLA.intIDLanguage = {CURRENTLANGUAGEID} " +
                    "                        LEFT JOIN LanguageAttrs as DefPropertyLA ON DefPropertyLA.intIDLanguageDependant = Property.intIDLanguageDependant and DefPropertyLA.intIDLanguage = {DEFAULTLANGUAGEID} " +
                    "     ) ON {PropertyNameField}={ProductPropertyId} " +
                    " \n   {JOINTOCODEMAPPING}" +
                    "   LEFT JOIN (PropertyTextValue " +
                    "       INNER JOIN ISObject as ISO_PropertyTextValue ON ISO_PropertyTextValue.intIDISObject = PropertyTextValue.intIDISObject and ISO_PropertyTextValue.bitIsDeleted=0 " +
                    "        LEFT JOIN PropertyTextValueLangAttrs as PTVLA ON PTVLA.intIDPropertyTextValue = PropertyTextValue.intIDPropertyTextValue and PTVLA.intIDLanguage = {CURRENTLANGUAGEID} " +
                    "        LEFT JOIN PropertyTextValueLangAttrs as DefPTVLA ON DefPTVLA.intIDPropertyTextValue = PropertyTextValue.intIDPropertyTextValue and DefPTVLA.intIDLanguage = {DEFAULTLANGUAGEID} " +
                    "  ) ON {PropertyValueField} = {ProductPropertyValueField}" +
                    "        AND PropertyTextValue.intIDProperty = Property.intIDProperty " +
                    "  LEFT JOIN  #AGProductPropertyRefinement " +
                    "        ON #AGProductPropertyRefinement.intIDProduct = BandedProduct.intIDProduct and #AGProductPropertyRefinement.intIDProperty = Property.intIDProperty  " +
                    " \nWHERE #AGCoupledProduct.IDGroupingRule = @IDGroupingRule " +
                    " \n      AND #AGProductPropertyRefinement.intIDProduct IS NULL   -- jeste v tabulce neni " +
                    " \n      AND {ProductPropertyId} > ''  --nazev vlastnosti neni prazdny  " +
                    " \n {ProductPropertyValueCondition}      AND {ProductPropertyValueField} > ''  --hodnota vlastnosti neni prazdna  \n" +
                    "  GROUP BY BandedProduct.intIDProduct, IsNull(Property.intIDProperty,0), {ProductPropertyNameField}, {StrPropertyValue} \n";
            string jointocodemapping = string.Empty, PropertyNameField= "IsNull(PropertyLA.strName, DefPropertyLA.strName)";
            string JoinToCodingTable = string.Empty, codeTableAsXml = string.Empty;
            // The empty strings fill alias slots that a property-name expression does not need;
            // only the PropertyLA and DefPropertyLA aliases are relevant here.
            PropertyNameField = GroupingRule.getSqlValueField("Name", new ProductTables(string.Empty,string.Empty,"PropertyLA","DefPropertyLA",string.Empty),rule.UseDefLanguage);
            // These aliases must stay in step with the template: MainProduct* for the product that
            // owns the name, and BandedProduct* for the coupled product that provides the value.
            ProductTables mainProductTables = new ProductTables("MainProduct", "MainProductBase", "MainProductLA", "DefMainProductLA", "MainISO");
            ProductTables bandedProductTables = new ProductTables("BandedProduct", "BandedProductBase", "BandedProductLA", "DefBandedProductLA", "BandedISO");
            PropertyTables propertyTables = new PropertyTables("Property", "ISO_Property", "PropertyLA", "DefPropertyLA");

            // When the binding has a property definition, its own name expression replaces the
            // rule default used to look up Property rows.
            if (bind.PropertyDefinition != null) {
                PropertyNameField = bind.PropertyDefinition.getSqlPropertyNameField(propertyTables);
            }
            string PropertyValueField = "IsNull(PTVLA.strValue, DefPTVLA.strValue)";
            string ProductPropertyId = "IsNull(MainProductLA.strText2, MainProductLA.strText2)";
            // By default the property name comes from the main product's Text2 attribute. A
            // property definition replaces this, and its expression may use either product's
            // aliases.
            ProductPropertyId = GroupingRule.getSqlValueField("Text2",mainProductTables,rule.UseDefLanguage);
            if (bind.PropertyDefinition!=null) {
                ProductPropertyId = bind.PropertyDefinition.getSqlProductPropertyNameField(mainProductTables, bandedProductTables, rule.UseDefLanguage);
            }
            string ProductPropertyNameField=string.Empty;
                // A value quoted on both ends is an SQL literal, so it is left out of GROUP BY.
                // For example, 'Color' leaves ProductPropertyNameField empty and the GROUP BY
                // entry is dropped at 168. Any other text, including one quoted only on one side,
                // is treated as an expression and grouped.
                if (!ProductPropertyId.StartsWith("'") || !ProductPropertyId.EndsWith("'"))
                    ProductPropertyNameField=ProductPropertyId;
            string ProductPropertyValueField = "IsNull(BandedProductLA.strText2, DefBandedProductLA.strText2)";
            // By default the value comes from the banded product's Text2 attribute.
            // StrPropertyValue, the text that is stored, starts as the same expression.
            ProductPropertyValueField = GroupingRule.getSqlValueField("Text2",bandedProductTables,rule.UseDefLanguage);
            string StrPropertyValue = ProductPropertyValueField;
            string ProductPropertyValueCondition = string.Empty;
            // A value field on the binding replaces the default expression and may add an extra
            // WHERE condition. The out type is received but not used here.
            if (bind.PropertyValueField != null) {
                Type type;
                ProductPropertyValueField = bind.PropertyValueField.getSqlValueField(bandedProductTables, rule.UseDefLanguage,true, out type);
                ProductPropertyValueCondition = bind.PropertyValueField.getSqlValueFieldCondition(bandedProductTables, rule.UseDefLanguage);
                // With UseValueAsCode, the raw value is treated as a code. A mapping join is
                // added, the code table is sent as XML, and the stored value becomes the value
                // mapped from that code. The PropertyTextValue join and the non-empty filter still
                // use ProductPropertyValueField.
                if (!bind.UseValueAsCode) { 
                    StrPropertyValue = ProductPropertyValueField;
                }
                else {
                    jointocodemapping = bind.getJoinToCodeMapping(ProductPropertyValueField);
                    codeTableAsXml = bind.getCodeTableAsXml();
                    StrPropertyValue = bind.getSqlPropertyValueByCode(ProductPropertyValueField);
                }
            }
            // The replacements run one after another on the whole command. Any placeholder text
            // inside an inserted fragment, such as {CURRENTLANGUAGEID}, is therefore filled in by
            // a later step.
            cmd = cmd.Replace("{JOINTOCODEMAPPING}", jointocodemapping);
            cmd = cmd.Replace("{PropertyNameField}", PropertyNameField);
            cmd = cmd.Replace("{PropertyValueField}", PropertyValueField);
            cmd = cmd.Replace("{ProductPropertyId}", ProductPropertyId);
            // When the name is a literal, the placeholder is removed together with its trailing
            // comma, so the GROUP BY list stays valid SQL.
            if (!string.IsNullOrEmpty(ProductPropertyNameField))
                cmd = cmd.Replace("{ProductPropertyNameField}", ProductPropertyNameField);
            else cmd = cmd.Replace("{ProductPropertyNameField},", "");
            cmd = cmd.Replace("{ProductPropertyValueField}", ProductPropertyValueField);
            // A condition is wrapped as an extra AND line. An empty condition makes the
            // placeholder disappear without leaving a dangling AND.
            if (!string.IsNullOrEmpty(ProductPropertyValueCondition))
                ProductPropertyValueCondition = "     AND " + ProductPropertyValueCondition + "   \n";
            cmd = cmd.Replace("{ProductPropertyValueCondition}", ProductPropertyValueCondition);

            cmd = cmd.Replace("{StrPropertyValue}", StrPropertyValue);
            // The draft filter is applied to each ISObject alias separately, using the same
            // draftMode for both the main and the banded product.
            cmd = cmd.Replace("{DRAFT_MAINISO}", getDraftISOCondition("MainISO", draftMode));
            cmd = cmd.Replace("{DRAFT_BANDEDISO}", getDraftISOCondition("BandedISO", draftMode));

            // The current-language id comes from the rule's LanguageCode and is put into every
            // current-language join: product, property and text value.
            Language currentLanguage = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", currentLanguage.IDLanguage.ToString());
            // When the default language is not used, -1 is put into every {DEFAULTLANGUAGEID}, and
            // those Def* joins are keyed on that id.
            int defLanguageId = -1;
            if (rule.UseDefLanguage) {
                defLanguageId = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defLanguageId.ToString());

            // xmlCodeTable is always added. Its value stays an empty string unless UseValueAsCode
            // set a code table.
            SqlParameter par = new SqlParameter("xmlCodeTable", SqlDbType.Xml);
            par.Value = codeTableAsXml;
            parameters.Add(par);
            par = new SqlParameter("IDGroupingRule", rule.IDGroupingRule);
            parameters.Add(par);
            return cmd;
        }

        private string getCommandForFillMainProductPropertyRefinement(string cmdType, GroupingRule rule) {
            // select id produktu a id atributu pro vsechny produkty z coupled tabulky, pro produkty coupled k upravovanemu produktu findne nove: 
            string cmd = string.Empty;
            switch (cmdType.ToUpper()) {
                // Copies every distinct property/value pair that the bindings gave a main
                // product's coupled products. Rows without a resolved text value are skipped, so
                // the values table holds only real text values.
                case "BINDPROPERTIES-VALUES":
                    cmd = @"INSERT INTO #AGMainProductPropertyRefinementValues (IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue) " +
                         @" select IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue FROM  (
     Select #AGCoupledProduct.intIDProduct, 
             #AGCoupledProduct.IDGroupingRule, 
		        #AGProductPropertyRefinement.intIDProperty, 
             #AGProductPropertyRefinement.intIDPropertyTextValue  
     from #AGCoupledProduct 
         INNER JOIN #AGProductPropertyRefinement  ON #AGProductPropertyRefinement.intIDProduct = #AGCoupledProduct.intIDCoupledProduct 
             AND #AGCoupledProduct.IDGroupingRule = #AGProductPropertyRefinement.IDGroupingRule   
     WHERE #AGCoupledProduct.IDGroupingRule = @IDGroupingRule  
             and #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule 
             and #AGProductPropertyRefinement.intIDPropertyTextValue is not null 
     GROUP BY #AGCoupledProduct.intIDProduct, #AGCoupledProduct.IDGroupingRule, #AGProductPropertyRefinement.intIDProperty, #AGProductPropertyRefinement.intIDPropertyTextValue, #AGProductPropertyRefinement.intOrdering  
     ) as T ";
                    break;

                // Adds values from persisted refinements of coupled products that have
                // bitAutoCreated=0. The anti-join works per main product and property, not per
                // value. For example, if binding already put any value of property 5 on product
                // 12, no persisted value of property 5 is added for product 12.
                case "MERGEPROPERTIES-VALUES":
                    cmd = @"INSERT INTO #AGMainProductPropertyRefinementValues (IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue) " +
                         @"select IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue 
FROM  (
     Select #AGCoupledProduct.intIDProduct, 
             #AGCoupledProduct.IDGroupingRule, 
		        ProductPropertyRefinement.intIDProperty, 
             ProductPropertyRefinement.intIDPropertyTextValue  
     from #AGCoupledProduct 
         INNER JOIN ProductPropertyRefinement  ON ProductPropertyRefinement.intIDProduct = #AGCoupledProduct.intIDCoupledProduct 
             AND ProductPropertyRefinement.bitAutoCreated=0   
     WHERE #AGCoupledProduct.IDGroupingRule = @IDGroupingRule  
     GROUP BY #AGCoupledProduct.intIDProduct, #AGCoupledProduct.IDGroupingRule, ProductPropertyRefinement.intIDProperty, ProductPropertyRefinement.intIDPropertyTextValue  
     ) as T  
  LEFT JOIN #AGMainProductPropertyRefinementValues as Existing ON T.IDGroupingRule = Existing.IDGroupingRule AND T.intIDProduct = Existing.intIDProduct AND T.intIDProperty = Existing.intIDProperty  
WHERE Existing.intIDProduct IS NULL -- jen zaznamy, ktere se jeste v #AGMainProductPropertyRefinementValues nenachazeji ";
                    break;

                // One row per main product and property. Min picks the value id and the ordering.
                // For example, coupled rows with orderings -10 and -9 for the same property give
                // -10.
                case "BINDPROPERTIES-PROPS":
                    cmd = @"INSERT INTO #AGMainProductPropertyRefinement (IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue, intOrdering) " +
                         @"select IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue, intOrdering FROM  (
     Select #AGCoupledProduct.intIDProduct, 
             #AGCoupledProduct.IDGroupingRule, 
		        #AGProductPropertyRefinement.intIDProperty, 
             Min(#AGProductPropertyRefinement.intIDPropertyTextValue) as intIDPropertyTextValue, 
             Min(#AGProductPropertyRefinement.intOrdering) as intOrdering 
     from #AGCoupledProduct 
         INNER JOIN #AGProductPropertyRefinement  ON #AGProductPropertyRefinement.intIDProduct = #AGCoupledProduct.intIDCoupledProduct 
             AND #AGCoupledProduct.IDGroupingRule = #AGProductPropertyRefinement.IDGroupingRule   
     WHERE #AGCoupledProduct.IDGroupingRule = @IDGroupingRule  
             and #AGProductPropertyRefinement.IDGroupingRule = @IDGroupingRule 
     GROUP BY #AGCoupledProduct.intIDProduct, #AGCoupledProduct.IDGroupingRule, #AGProductPropertyRefinement.intIDProperty 
     ) as T ";
                    break;

                // Same rollup taken from persisted, non-auto-created refinements. It inserts only
                // main product/property pairs that binding has not already placed in
                // #AGMainProductPropertyRefinement.
                case "MERGEPROPERTIES-PROPS":
                    cmd = @"INSERT INTO #AGMainProductPropertyRefinement (IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue, intOrdering) " +
                         @"select IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue, intOrdering FROM  (
     Select #AGCoupledProduct.intIDProduct, 
             #AGCoupledProduct.IDGroupingRule, 
		        ProductPropertyRefinement.intIDProperty, 
             Min(ProductPropertyRefinement.intIDPropertyTextValue) as intIDPropertyTextValue, 
             Min(ProductPropertyRefinement.intOrdering) as intOrdering 
     from #AGCoupledProduct 
         INNER JOIN ProductPropertyRefinement  ON ProductPropertyRefinement.intIDProduct = #AGCoupledProduct.intIDCoupledProduct 
             AND ProductPropertyRefinement.bitAutoCreated=0   
     WHERE #AGCoupledProduct.IDGroupingRule = @IDGroupingRule  
             and ProductPropertyRefinement.bitAutoCreated=0 
     GROUP BY #AGCoupledProduct.intIDProduct, #AGCoupledProduct.IDGroupingRule, ProductPropertyRefinement.intIDProperty 
     ) as T   LEFT JOIN #AGMainProductPropertyRefinement as Existing ON T.IDGroupingRule = Existing.IDGroupingRule AND T.intIDProduct = Existing.intIDProduct AND T.intIDProperty = Existing.intIDProperty  
 WHERE Existing.intIDProduct IS NULL  -- jen poku jeste v tabulce #AGMainProductPropertyRefinement nejsou ";
                    break;

                case "":
                    break;
                default:
                    throw new EUnknownCommandType();
            }
            return cmd;
        }

        /// <summary>
        /// The values table is filled before the property table, and the binding source goes before
        /// the merge source in each. That order lets the merge commands' anti-joins keep the
        /// binding rows in place of persisted ones. If neither BindProperties nor MergeProperties
        /// is set, nothing runs.
        /// </summary>
        private void fillMainProductPropertyRefinement(GroupingRule rule, AutoGroupingResult result) {
            // select id produktu a id atributu pro vsechny produkty z coupled tabulky, pro produkty coupled k upravovanemu produktu findne nove: 
            string cmd;
            int rows;

            if (_options.BindProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("BINDPROPERTIES-VALUES", rule);
                // The returned row count is only logged; result is not updated here.
                rows = execQuery(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinementValues-by binding");
                LogMessage("filled-in #AGMainProductPropertyRefinementValues table: {0}", rows);
            }
            if (rule.MainSetting.MergeProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("MERGEPROPERTIES-VALUES", rule);
                rows = execQuery(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinementValues-others");
                LogMessage("filled-in #AGMainProductPropertyRefinementValues table: {0}", rows);
            }

            if (_options.BindProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("BINDPROPERTIES-PROPS", rule);
                rows = execQuery(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinement-by binding");
                LogMessage("filled-in #AGMainProductPropertyRefinement table: {0}", rows);
            }
            if (rule.MainSetting.MergeProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("MERGEPROPERTIES-PROPS", rule);
                rows = execQuery(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinement-others");
                LogMessage("filled-in #AGMainProductPropertyRefinement table: {0}", rows);
            }
        }

        /// <summary>
        /// Async twin of fillMainProductPropertyRefinement, with the same four commands in the same
        /// order and under the same flags.
        /// </summary>
        private async Task fillMainProductPropertyRefinementAsync(GroupingRule rule, AutoGroupingResult result) {
            // select id produktu a id atributu pro vsechny produkty z coupled tabulky, pro produkty coupled k upravovanemu produktu findne nove: 
            string cmd;
            int count;

            if (_options.BindProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("BINDPROPERTIES-VALUES", rule);
                count = await execQueryAsync(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinementValues-by binding");
                LogMessage("filled-in #AGMainProductPropertyRefinementValues table: {0}", count);
            }
            if (rule.MainSetting.MergeProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("MERGEPROPERTIES-VALUES", rule);
                count = await execQueryAsync(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinementValues-others");
                LogMessage("filled-in #AGMainProductPropertyRefinementValues table: {0}", count);
            }

            if (_options.BindProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("BINDPROPERTIES-PROPS", rule);
                count = await execQueryAsync(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinement-by binding");
                LogMessage("filled-in #AGMainProductPropertyRefinement table: {0}", count);
            }
            if (rule.MainSetting.MergeProperties) {
                cmd = getCommandForFillMainProductPropertyRefinement("MERGEPROPERTIES-PROPS", rule);
                count = await execQueryAsync(cmd, rule.IDGroupingRule, "fillMainProductPropertyRefinement-others");
                LogMessage("filled-in #AGMainProductPropertyRefinement table: {0}", count);
            }
        }

        /// <summary>
        /// The temp table is written to the debug log only when debugging is enabled and the last
        /// bind's insert produced rows. The four persistence steps then run in a fixed sequence,
        /// each reading what the previous one left for this rule.
        /// </summary>
        private void updateProductPropertyRefinement(GroupingRule rule, AutoGroupingResult result) {
            if (_debugEnabled && result.AffectedCounts.RefinementsCount > 0) { // write content of temporary table into debuglog
                writePropertiesTableToLog(rule);
            }
            createMissingPropertyTextValues(rule, result);
            updateExistingProductPropertyRefinements(rule, result);
            addMissingProductPropertyRefinements(rule, result);
            removeInvalidProductPropertyTextValueRefinements(rule, result);
        }

        /// <summary>
        /// Async twin of updateProductPropertyRefinement, awaiting the same steps in the same
        /// order.
        /// </summary>
        private async Task updateProductPropertyRefinementAsync(GroupingRule rule, AutoGroupingResult result) {
            if (_debugEnabled && result.AffectedCounts.RefinementsCount > 0) { // write content of temporary table into debuglog
                await writePropertiesTableToLogAsync(rule);
            }
            await createMissingPropertyTextValuesAsync(rule, result);
            await updateExistingProductPropertyRefinementsAsync(rule, result);
            await addMissingProductPropertyRefinementsAsync(rule, result);
            await removeInvalidProductPropertyTextValueRefinementsAsync(rule, result);
        }

        /// <summary>
        /// Creates one Property for each distinct unresolved name of the rule and writes its new id
        /// back into every matching temp row. The names cannot be NULL or empty, because the bind
        /// insert kept only rows whose name was greater than ''.
        /// </summary>
        private void createMissingProperties(GroupingRule rule, PropertyValueBinding bind, AutoGroupingResult result) { 
            string cmd = string.Empty;
            cmd = "Select Distinct strPropertyName from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule and intIDProperty=0";
            logQuery(cmd, "createMissingProperties-create list");
            // The core's active language is switched to the rule's language when that differs and
            // the rule's language is not empty. The switch is not undone, so code that runs after
            // this method sees the changed language.
            if (_core.ActiveLanguage.Code != rule.LanguageCode && !string.IsNullOrEmpty(rule.LanguageCode))
                _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);

            int addedPropertiesCount = 0; List<string> namesList = new List<string>();
            using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd,
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule))) {
                while (reader.Read()) {
                    string strPropertyName = reader.GetString(0); namesList.Add(strPropertyName);
                    Property newProperty = _core.CreateProperty();
                    // IdentType chooses which field receives the name (Name, Description, TextID
                    // or ExternalID). No field from the switch is set for other enum values.
                    switch (bind.PropertyDefinition.IdentType) {
                        case PropertyIdentTypeEnum.Name:
                            newProperty.Name = strPropertyName;
                            break;
                        case PropertyIdentTypeEnum.Description:
                            newProperty.Description = strPropertyName;
                            break;
                        case PropertyIdentTypeEnum.TextID:
                            newProperty.ISObject.TextID = strPropertyName;
                            break;
                        case PropertyIdentTypeEnum.UniqueID:
                            newProperty.ISObject.ExternalID = strPropertyName;
                            break;
                        default:
                            break;
                    }
                    // Name is set in every case, so a property identified by TextID or ExternalID
                    // also gets the same text as its Name.
                    newProperty.Name = strPropertyName;
                    newProperty.Type = (int)PropertyType.TextValue;
                    newProperty.Save();
                    int IDProperty = newProperty.IDProperty;

                    // The update matches by name across the whole rule. One new property therefore
                    // resolves rows from every binding that produced that same name.
                    cmd = "Update #AGProductPropertyRefinement Set intIDProperty = @IDProperty where IDGroupingRule=@IDGroupingRule and intIDProperty=0 and strPropertyName=@strPropertyName";
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    parameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));
                    parameters.Add(new SqlParameter("IDProperty", IDProperty));
                    parameters.Add(new SqlParameter("strPropertyname", strPropertyName));
                    int updatedRows = execQuery(cmd, parameters, "createMissingProperties-supply intIDProperty: " + IDProperty.ToString() + " for PropertyName: "+strPropertyName);
                    // The counter goes up once per created property, whatever updatedRows
                    // returned.
                    addedPropertiesCount++;
                }
            }
            // At most the first five names, passed through getFirstItems, appear in the debug
            // message.
            if (addedPropertiesCount > 0)
                DebugMessage("Created {0} new properties for names: " + getFirstItems(namesList, 5), addedPropertiesCount);
            else DebugMessage("No new properties created");
            // Added, not assigned, so the total builds up across all bindings of the rule.
            result.AffectedCounts.NewPropertiesCount += addedPropertiesCount;
        }

        /// <summary>
        /// Async twin of createMissingProperties. It uses the async reader calls and SaveAsync, and
        /// it has the same language switch, naming rules and counting.
        /// </summary>
        private async Task createMissingPropertiesAsync(GroupingRule rule, PropertyValueBinding bind, AutoGroupingResult result) {
            string cmd = string.Empty;
            cmd = "Select Distinct strPropertyName from #AGProductPropertyRefinement where IDGroupingRule=@IDGroupingRule and intIDProperty=0";
            logQuery(cmd, "createMissingProperties-create list");
            if (_core.ActiveLanguage.Code != rule.LanguageCode && !string.IsNullOrEmpty(rule.LanguageCode))
                _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);

            int addedPropertiesCount = 0; List<string> namesList = new List<string>();
            using (SqlDataReader reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd,
                new SqlParameter("IDGroupingRule", rule.IDGroupingRule))) {
                while (await reader.ReadAsync()) {
                    // GetFieldValueAsync<string> reads the same column as GetString in the
                    // synchronous version. The insert's "> ''" filter keeps it from being NULL.
                    string strPropertyName = await reader.GetFieldValueAsync<string>(0); namesList.Add(strPropertyName);
                    Property newProperty = _core.CreateProperty();
                    switch (bind.PropertyDefinition.IdentType) {
                        case PropertyIdentTypeEnum.Name:
                            newProperty.Name = strPropertyName;
                            break;
                        case PropertyIdentTypeEnum.Description:
                            newProperty.Description = strPropertyName;
                            break;
                        case PropertyIdentTypeEnum.TextID:
                            newProperty.ISObject.TextID = strPropertyName;
                            break;
                        case PropertyIdentTypeEnum.UniqueID:
                            newProperty.ISObject.ExternalID = strPropertyName;
                            break;
                        default:
                            break;
                    }
                    newProperty.Name = strPropertyName;
                    newProperty.Type = (int)PropertyType.TextValue;
                    await newProperty.SaveAsync();
                    int IDProperty = newProperty.IDProperty;

                    cmd = "Update #AGProductPropertyRefinement Set intIDProperty = @IDProperty where IDGroupingRule=@IDGroupingRule and intIDProperty=0 and strPropertyName=@strPropertyName";
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    parameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));
                    parameters.Add(new SqlParameter("IDProperty", IDProperty));
                    parameters.Add(new SqlParameter("strPropertyname", strPropertyName));
                    int updatedRows = await execQueryAsync(cmd, parameters, "createMissingProperties-supply intIDProperty: " + IDProperty.ToString() + " for PropertyName: " + strPropertyName);
                    addedPropertiesCount++;
                }
            }
            if (addedPropertiesCount > 0)
                DebugMessage("Created {0} new properties for names: " + getFirstItems(namesList, 5), addedPropertiesCount);
            else DebugMessage("No new properties created");
            result.AffectedCounts.NewPropertiesCount += addedPropertiesCount;
        }
    }
}
