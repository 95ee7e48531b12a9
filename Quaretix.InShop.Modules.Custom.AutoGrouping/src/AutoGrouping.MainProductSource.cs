/*
 * Builds the SQL text that matches existing main (set) products to the banded items sharing their
 * grouping value, and creates any missing main products by cloning a chosen banded item. Each
 * query is a string template whose {TOKEN} placeholders are filled with String.Replace from SQL
 * fragments that the GroupingRule generates for a given set of table aliases, plus draft-mode
 * conditions and language IDs. The rule's NewMainSetting.Source decides which banded item
 * represents a group: the marked one, the one with the smallest catalogue number, or the one with
 * the lowest price. createMissingMainProducts runs the missing-groups query, picks a banded
 * product per row by that source, clones it into a Set-type product, renames it, saves it and asks
 * the friendly-URL manager to reload once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

// reference InShopModuleInterface
using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Modules.FriendlyURL;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
  partial class AutoGrouping
  {
    private string getQueryForCreatedMainProductsUpdate(GroupingRule rule, List<SqlParameter> parameters, bool onlyJoin, Boolean selectMinPriceItem, EnumDraftMode draftMode)
    {
      String selectCmd = String.Empty;

      // The sign field name is pasted into a column name, so the default "Sign1" reads the column
      // bitSign1.
      String signAlias = "Sign1";
      if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null) signAlias = rule.MainSetting.NewMainSetting.SigningField;
      String joinToSelectedItem = String.Empty;
      // Selects the constant 0 unless the firstcataloguenumber source replaces it with the chosen
      // alias's intIDProduct column.
      String selectedProductField = "0 as SelectedProductID";
      if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.firstcataloguenumber)
      {
        // Passes the alias SelectedBandedProduct2 so this derived table doesn't clash with the
        // SelectedBandedProduct join added below; the CASE expression for that source refers to it
        // by this name.
        joinToSelectedItem = getJoinToSelectedItemByCatalogueNumber(rule, ref selectedProductField, "SelectedBandedProduct2", draftMode);
      }
      // Set only when the correlated min-price subquery is emitted, so the {SelBanded...} tokens
      // are filled only when they are present in the text.
      bool selectCurrentMinPriceItem = false;
      selectCmd = "SELECT MainProduct.intIDProduct, {MainGroupingField} as strGroupingValue, GroupedItems.MinBandedProductID, GroupedItems.MarkedBandedProductID, GroupedItems.MinQPrice, GroupedItems.FirstCatalogueNumber, {SELECTEDPRODUCTID}, GroupedItems.MaxBandedProductID  \n" +
                     "FROM  Product as MainProduct  \n" +
                     "   INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and MainISO.bitIsDeleted=0  and {DRAFT_MAINISO} \n" +
                     "   INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase   \n" +
                     "   LEFT JOIN ProductBaseLangAttrs as MainLA ON MainLA.intIDProductBase = MainProduct.intIDProductBase and MainLA.intIDLanguage = {CURRENTLANGUAGEID}  \n" +
                     "   LEFT JOIN ProductBaseLangAttrs as MainDefLA ON MainDefLA.intIDProductBase = Mainproduct.intIDProductBase and MainDefLA.intIDLanguage = {DEFAULTLANGUAGEID}  \n";

      // Requires the #AGMainProduct temp table in the same session; the rule ID is written into
      // the text, not bound as a parameter. The derived table GroupedItems then aggregates every
      // non-deleted banded product per grouping value.
      String joinToGroupedItems = "   INNER JOIN #AGMainProduct  ON #AGMainProduct.IDGroupingRule = " + rule.IDGroupingRule.ToString() + "  \n" +
                      "             AND #AGMainProduct.intIDProduct = MainProduct.intIDProduct  \n" +
                      "   INNER JOIN  \n" +
                      "    ( \n" +
                      "     SELECT {GroupingValueField} as GroupingValue, \n" +
                      "            Min(BandedProduct.intIDProduct) as MinBandedProductID, \n" +
                      "            Max(BandedProduct.intIDProduct) as MaxBandedProductID, \n";
      // For markedbysignitem, MarkedBandedProductID is the highest ID among items whose sign bit
      // is 1, or 0 when none is marked. Example: items 10 (flag 0), 12 (flag 1) and 15 (flag 1)
      // give 15.
      if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.markedbysignitem) joinToGroupedItems += "            Max(case when BandedProduct.bit" + signAlias + "=1 then BandedProduct.intIDProduct else 0 end) as MarkedBandedProductID, \n"; else joinToGroupedItems += "            0 as MarkedBandedProductID, \n";
      // FirstCatalogueNumber is the lowest catalogue number in the group by string order; the
      // firstcataloguenumber join matches on it to find that item.
      joinToGroupedItems += "            Min(BandedProduct.numOrderingQByPrice) as MinQPrice,  \n" +
                            "            Max( IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn)) as datLastChangedOn,  \n" +
                            "            Min( BandedPB.strCatalogueNumber) as FirstCatalogueNumber,  \n";

      // The correlated subquery picks one item per group, preferring items that are neither
      // forbidden nor hidden, then the lowest price, then the lowest catalogue number. It is
      // emitted only for the minpriceitem source and only when the caller sets selectMinPriceItem;
      // otherwise the column is 0.
      if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.minpriceitem & selectMinPriceItem)
      {
        joinToGroupedItems += "           (Select top 1 SelBandedProduct.intIDProduct  \n" +
                              "           from Product as SelBandedProduct  \n" +
                              "              INNER JOIN ProductBase as SelBandedPB ON SelBandedPB.intIDProductBase = SelBandedProduct.intIDProductBase  \n" +
                              "              INNER JOIN ISObject as SelBandedISO ON SelBandedISO.intIDISObject = SelBandedProduct.intIDISObject and SelBandedISO.bitIsDeleted=0  and {DRAFT_SELBANDEDISO}\n" +
                              "              LEFT JOIN ProductBaseLangAttrs as SelBandedPLA ON SelBandedPLA.intIDProductBase = SelBandedProduct.intIDProductBase and SelBandedPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                              "              LEFT JOIN ProductBaseLangAttrs as SelBandedPDLA ON SelBandedPDLA.intIDProductBase = SelBandedProduct.intIDProductBase and SelBandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                              "           WHERE {SelBandedGroupingField} = {GroupingValueField}  \n" +
                              "                 {ANDSELWHERE}  \n" +
                              "           ORDER BY IsNull(SelBandedProduct.bitForbidden,0), IsNull(SelBandedProduct.bitHidden,0), SelBandedProduct.numOrderingQByPrice, SelBandedPB.strCatalogueNumber \n" +
                              "           ) as MinPriceBandedProductID  \n";
        selectCurrentMinPriceItem = true;
      }
      else joinToGroupedItems += "            0 as MinPriceBandedProductID  \n";
      // {MainGroupingFieldPrefix} and {MainGroupingField} come from the rule, so the join back to
      // the main product compares the group value with the main product's own grouping field.
      joinToGroupedItems += "     From Product as BandedProduct \n" +
                              "         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and {DRAFT_BANDEDISO}\n" +
                              "         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                              "         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                              "         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                              "     WHERE BandedISO.bitIsDeleted=0   \n" +
                              "           {ANDWHERE} \n" +
                              "   GROUP BY {GroupingValueField}  \n" +
                              "   ) as GroupedItems   \n" +
                              "         ON {MainGroupingFieldPrefix}GroupedItems.GroupingValue = {MainGroupingField}   \n" +
                              "  {JOINTOSELECTEDITEM} ";
      // Resolves the representative item in order of priority: the min-price item, then the
      // first-catalogue-number match (firstcataloguenumber source only), then the marked item,
      // then the lowest ID. Example: MinPrice 0, marked 15 and min 10 resolve to 15.
      joinToGroupedItems += "  LEFT JOIN Product as SelectedBandedProduct   \n" +
                            "      ON  SelectedBandedProduct.intIDProduct = CASE WHEN IsNull(MinPriceBandedProductID,0)>0 then MinPriceBandedProductID \n";
      if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.firstcataloguenumber) joinToGroupedItems += "          WHEN IsNull(SelectedBandedProduct2.intIDProduct,0)>0 then SelectedBandedProduct2.intIDProduct  \n";
      joinToGroupedItems += "          WHEN IsNull(MarkedBandedProductID,0) > 0 then MarkedBandedProductID  \n" +
                            "          ELSE IsNull(MinBandedProductID,0) END  \n";
      // Limiting the query to products created before @datGroupingStart leaves out main products
      // that were created during the current grouping run.
      if (!onlyJoin)
      {
        selectCmd += joinToGroupedItems +
                      "WHERE MainPB.Type = {MAINPRODUCTTYPE}  \n" +
                      "   AND MainISO.datCreatedOn < @datGroupingStart  \n";
      }
      else
      {
        // Replaces the SELECT head built above, so the placeholders in that head (such as
        // {SELECTEDPRODUCTID}) are not present in the text in this mode.
        selectCmd = "  INNER JOIN Product as MainProduct ON Product.intIDProduct = MainProduct.intIDProduct  \n" +
                    "  INNER JOIN ProductBase as MainPB ON MainProduct.intIDProductBase = MainPB.intIDProductBase  \n" +
                    joinToGroupedItems;
      }

      // Each ProductTables names the aliases of one copy of the product tables in the query, so
      // the rule's generated SQL refers to the right copy.
      ProductTables BandedProductTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
      ProductTables SelBandedProductTables = new ProductTables("SelBandedProduct", "SelBandedPB", "SelBandedPLA", "SelBandedPDLA", "SelBandedISO");
      ProductTables MainProductTables = new ProductTables("MainProduct", "MainPB", "MainLA", "MainDefLA", "MainISO");

      String sqlGroupingField = rule.getSqlGroupingValueField(BandedProductTables);
      String sqlWhereCondition = rule.getSqlGroupingWhereCondition(BandedProductTables);
      String sqlWhereConditionAnd = String.Empty;
      // The rule condition is kept in two forms, with a WHERE prefix and with an AND prefix; an
      // empty condition leaves both empty, so the tokens disappear.
      if (!string.IsNullOrEmpty(sqlWhereCondition))
      {
        sqlWhereConditionAnd = " AND " + sqlWhereCondition;
        sqlWhereCondition = "WHERE " + sqlWhereCondition;
      }
      selectCmd = selectCmd.Replace("{GroupingValueField}", sqlGroupingField);
      selectCmd = selectCmd.Replace("{WHERE}", sqlWhereCondition);
      selectCmd = selectCmd.Replace("{ANDWHERE}", sqlWhereConditionAnd);

      selectCmd = selectCmd.Replace("{MAINPRODUCTTYPE}", ((short)ProductType.Set).ToString());

      // The SelBanded aliases get their own grouping field and condition, so the subquery compares
      // its own row with the outer grouping value.
      if (selectCurrentMinPriceItem)
      {
        String SelBandedSqlGroupingField = rule.getSqlGroupingValueField(SelBandedProductTables);
        String SelSqlWhereCondition = rule.getSqlGroupingWhereCondition(SelBandedProductTables);
        String SelSqlWhereConditionAnd = String.Empty;
        if (!string.IsNullOrEmpty(SelSqlWhereCondition))
        {
          SelSqlWhereConditionAnd = " AND " + SelSqlWhereCondition;
          SelSqlWhereCondition = " WHERE " + SelSqlWhereCondition;
        }
        selectCmd = selectCmd.Replace("{SelBandedGroupingField}", SelBandedSqlGroupingField);
        selectCmd = selectCmd.Replace("{SELWHERE}", SelSqlWhereCondition);
        selectCmd = selectCmd.Replace("{ANDSELWHERE}", SelSqlWhereConditionAnd);
        selectCmd = selectCmd.Replace("{SELANDWHERE}", SelSqlWhereConditionAnd);
      }
      selectCmd = selectCmd.Replace("{SELECTEDPRODUCTID}", selectedProductField);

      // The false argument is passed straight to the rule's main grouping field builder.
      String groupingField = rule.getSqlMainGroupingField(MainProductTables, false);
      string groupingFieldPrefix = rule.getSqlMainGroupingFieldPrefix();
      selectCmd = selectCmd.Replace("{MainGroupingField}", groupingField);
      selectCmd = selectCmd.Replace("{MainGroupingFieldPrefix}", groupingFieldPrefix);

      // The catalogue-number fragment still contains {CURRENTLANGUAGEID} and {DEFAULTLANGUAGEID},
      // so it must be inserted before the language tokens are replaced below.
      selectCmd = selectCmd.Replace("{JOINTOSELECTEDITEM}", joinToSelectedItem);

      // Each ISObject alias gets its own draft condition for the requested draft mode.
      string mainISODraftCondition = getDraftISOCondition("MainISO", draftMode);
      string bandedISODraftCondition = getDraftISOCondition("BandedISO", draftMode);
      string selBandedISODraftCondition = getDraftISOCondition("SelBandedISO", draftMode);

      selectCmd = selectCmd.Replace("{DRAFT_MAINISO}", mainISODraftCondition);
      selectCmd = selectCmd.Replace("{DRAFT_BANDEDISO}", bandedISODraftCondition);
      selectCmd = selectCmd.Replace("{DRAFT_SELBANDEDISO}", selBandedISODraftCondition);


      Language language = _core.GetLanguage(rule.LanguageCode);
      selectCmd = selectCmd.Replace("{CURRENTLANGUAGEID}", language.IDLanguage.ToString());
      // Without the default-language option, the default-language joins are keyed to -1 instead of
      // a real language ID.
      Int32 defaultLangID = -1;
      if (rule.UseDefLanguage)
      {
        defaultLangID = _core.GetDefaultLanguageID();
      }
      selectCmd = selectCmd.Replace("{DEFAULTLANGUAGEID}", defaultLangID.ToString());

      parameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));
      parameters.Add(new SqlParameter("datGroupingStart", _dateGroupingStarted));

      return selectCmd;
    }

    /// <summary>
    /// Builds an INNER JOIN to a derived table of banded items with their grouping value and
    /// catalogue number, matched on the group and on GroupedItems.FirstCatalogueNumber, so it finds
    /// the item holding the group's lowest catalogue number. Groups without such a match drop out
    /// of the outer query. Through selectedProductIDField it hands back the select-list entry for
    /// that item's ID. The language tokens are left for the caller to replace.
    /// </summary>
    private string getJoinToSelectedItemByCatalogueNumber(GroupingRule rule, ref string selectedProductIDField, string aliasName, EnumDraftMode draftMode)
    {
      String joinCmd = getDraftISOCondition("SelBandedISO", draftMode);

      // An empty alias falls back to SelectedBandedProduct.
      if (String.IsNullOrEmpty(aliasName)) aliasName = "SelectedBandedProduct";

      String sqlCmd = "   INNER JOIN ( \n" +
                         "   Select {GroupingValueField} as GroupingValue, SelBandedProduct.intIDProduct, SelBandedPB.strCatalogueNumber  \n" +
                         "   FROM Product as SelBandedProduct  \n" +
                         "     INNER JOIN ProductBase as SelBandedPB ON SelBandedPB.intIDProductBase = SelBandedProduct.intIDProductBase  \n" +
                         "     INNER JOIN ISObject as SelBandedISO ON SelBandedISO.intIDISObject = SelBandedProduct.intIDISObject and SelBandedISO.bitIsDeleted = 0  and {DRAFT_SELBANDEDISO}\n" +
                         "        LEFT JOIN ProductBaseLangAttrs as SelBandedLA ON SelBandedLA.intIDProductBase = SelBandedProduct.intIDProductBase and SelBandedLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                         "        LEFT JOIN ProductBaseLangAttrs as SelBandedDefLA ON SelBandedDefLA.intIDProductBase = SelBandedProduct.intIDProductBase and SelBandedDefLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                         "   {WHERE}  \n" +
                         "   ) as {ALIASNAME}  \n" +
                         "      ON {ALIASNAME}.GroupingValue = GroupedItems.GroupingValue   \n" +
                         "         AND GroupedItems.FirstCatalogueNumber = {ALIASNAME}.strCatalogueNumber   \n ";
      // Example: alias SelectedBandedProduct2 gives "SelectedBandedProduct2.intIDProduct as
      // SelectedProductID".
      selectedProductIDField = "{ALIASNAME}.intIDProduct as SelectedProductID".Replace("{ALIASNAME}", aliasName);

      // These aliases must match the names written in the template above (SelBandedLA and
      // SelBandedDefLA), or the rule's fragments would refer to tables that are not in the query.
      ProductTables selBandedTables = new ProductTables("SelBandedProduct", "SelBandedPB", "SelBandedLA", "SelBandedDefLA", "SelBandedISO");

      String sqlGroupingField = rule.getSqlGroupingValueField(selBandedTables);
      String sqlWhereCondition = rule.getSqlGroupingWhereCondition(selBandedTables);
      String sqlWhereConditionAnd = String.Empty;
      if (!string.IsNullOrEmpty(sqlWhereCondition))
      {
        sqlWhereConditionAnd = " AND " + sqlWhereCondition;
        sqlWhereCondition = "WHERE " + sqlWhereCondition;
      }
      sqlCmd = sqlCmd.Replace("{GroupingValueField}", sqlGroupingField);
      sqlCmd = sqlCmd.Replace("{WHERE}", sqlWhereCondition);
      sqlCmd = sqlCmd.Replace("{ANDWHERE}", sqlWhereConditionAnd);
      sqlCmd = sqlCmd.Replace("{ALIASNAME}", aliasName);
      sqlCmd = sqlCmd.Replace("{DRAFT_SELBANDEDISO}", getDraftISOCondition("SelBandedISO", draftMode));

      return sqlCmd;
    }


    /// <summary>
    /// remove suffix from name - (første_art@30, 2.díl@100)
    /// </summary>
    private void removeSuffixFromName(Product mainProduct, Product bandedProduct, NewMainSetting newMainSetting)
    {
      // Iterates the main product's language entries. A language with no matching entry on the
      // banded product keeps the name that was cloned.
      for (int i = 0; i < mainProduct.LanguageAttrs.Count; i++)
      {
        ProductBaseLangAttrs langAttrs = mainProduct.LanguageAttrs[i];
        ProductBaseLangAttrs bandedProductLangAttrs = bandedProduct.LanguageAttrs.FindValueByLanguage(langAttrs.IDLanguage);
        if (bandedProductLangAttrs != null)
        {
          String name = bandedProductLangAttrs.Name;
          name = removeSuffixFromName(name, newMainSetting);
          langAttrs.Name = name;
        }
      }

    }

    private string removeSuffixFromName(String name, NewMainSetting newMainSetting)
    {
      if (String.IsNullOrEmpty(name)) return name;
      String noprefix = name;
      int lastIndex = noprefix.LastIndexOf(newMainSetting.SuffixStartingChar);
      if (lastIndex > 0)
      {
        string s = noprefix.Substring(0, lastIndex).TrimEnd();
        return s;
      }
      else
        return name;
    }

    /// <summary>
    /// Callers treat a result of zero or less as no matching item.
    /// </summary>
    private Int32 getBandedProductByPrice(GroupingRule rule, string strGroupingValue, double qPrice)
    {
      String cmd = getCommandForGetBandedProductByPrice(rule);
      List<SqlParameter> parameters = new List<SqlParameter>();
      parameters.Add(new SqlParameter("QPrice", qPrice));
      parameters.Add(new SqlParameter("strGroupingValue", strGroupingValue));

      Int32 ret = execCountQuery(cmd, parameters, "getting banded id by price");

      return ret;
    }
    /// <summary>
    /// Async counterpart; it builds the same command and parameters and awaits the query.
    /// </summary>
    private async Task<Int32> getBandedProductByPriceAsync(GroupingRule rule, string strGroupingValue, double qPrice)
    {
      String bandedCmd = getCommandForGetBandedProductByPrice(rule);
      List<SqlParameter> bandedParameters = new List<SqlParameter>();
      bandedParameters.Add(new SqlParameter("QPrice", qPrice));
      bandedParameters.Add(new SqlParameter("strGroupingValue", strGroupingValue));

      Int32 IDBanded = await execCountQueryAsync(bandedCmd, bandedParameters, "getting banded id by price");

      return IDBanded;
    }
    private string getCommandForGetBandedProductByPrice(GroupingRule rule)
    {

      ProductTables BandedProductTables = new ProductTables("BandedProduct", "BandedPB", "BandedLA", "BandedDefLA", "BandedISO");

      Language mainProductLanguage = _core.GetLanguage(rule.LanguageCode);
      Int32 mainProductDefaultLangID = -1;
      if (rule.UseDefLanguage)
      {
        mainProductDefaultLangID = _core.GetDefaultLanguageID();
      }

      String sqlWhereCondition = rule.getSqlGroupingWhereCondition(BandedProductTables);
      String sqlWhereConditionAnd = String.Empty;
      if (!string.IsNullOrEmpty(sqlWhereCondition))
      {
        sqlWhereConditionAnd = " AND " + sqlWhereCondition;
        sqlWhereCondition = "WHERE " + sqlWhereCondition;
      }
      // The tolerance lets a float price match, e.g. @QPrice 12.5 matches a stored 12.4999999995.
      String selectCmd = "select TOP 1 BandedProduct.intIDProduct  \n" +
            "from Product as BandedProduct  \n" +
            "  INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 \n" +
            "  INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  \n" +
            "  LEFT JOIN  ProductBaseLangAttrs as BandedLA ON BandedLA.intIDProductBase = BandedProduct.intIDProductBase and BandedLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
            "  LEFT JOIN  ProductBaseLangAttrs as BandedDefLA ON BandedDefLA.intIDProductBase = BandedProduct.intIDProductBase and BandedDefLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
            "WHERE (BandedProduct.numOrderingQByPrice <= @QPrice+0.000000001  AND BandedProduct.numOrderingQByPrice >= @QPrice-0.000000001)  AND BandedProduct.numOrderingQByPrice > 0 \n" +
            "  AND {GroupingValueField}=@strGroupingValue  \n" +
            "  {ANDWHERE}  \n" +
            "  AND IsNull(BandedPB.Type,0) <> 4  -- neni to hlavni vyrobek \n" +
            "ORDER BY IsNull(BandedProduct.bitForbidden,0), IsNull(BandedProduct.bitHidden,0), BandedPB.strCatalogueNumber  \n";

      String groupingValueField = rule.getSqlGroupingValueField(BandedProductTables);
      selectCmd = selectCmd.Replace("{GroupingValueField}", groupingValueField);
      selectCmd = selectCmd.Replace("{ANDWHERE}", sqlWhereConditionAnd);
      selectCmd = selectCmd.Replace("{CURRENTLANGUAGEID}", mainProductLanguage.IDLanguage.ToString());
      selectCmd = selectCmd.Replace("{DEFAULTLANGUAGEID}", mainProductDefaultLangID.ToString());

      return selectCmd;
    }

    /// <summary>
    /// For each row of the missing-main-products query, picks a banded product by the rule's
    /// source, clones it into a new main product and saves it. The row is read by position: 0 is
    /// the grouping value, 1 the fallback item ID, 2 the marked item, 3 the minimum price, 4 the
    /// source-selected item and 5 a second item used for name merging. The number of products
    /// created is stored in result.
    /// </summary>
    private void createMissingMainProducts(GroupingRule rule, Boolean changes, DateTime dateFrom, Int32 rulesCount, EnumDraftMode draftMode, AutoGroupingResult result)
    {
      IFriendlyURLManager friendlyUrlManager = FriendlyURLManagerAccessor.Current;
      bool friendlyUrlManagerReloadingRequired = false;

      String cmdQuery;

      List<SqlParameter> cmdParameters = new List<SqlParameter>();

      cmdQuery = getQueryForMissingMainProducts(rule, changes, dateFrom, rulesCount, draftMode, cmdParameters);
      // The rule ID is added after the builder has filled its own parameters.
      cmdParameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));

      logQuery(cmdQuery, "createMissingMainProducts");

      // Switches the core's active language to the rule's language. The switch stays in effect
      // after the method, and it decides which name the common-part branch overwrites.
      if (_core.ActiveLanguage.Code != rule.LanguageCode && !String.IsNullOrEmpty(rule.LanguageCode)) _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);

      int newProductsCount = 0;

      using (DataSet ds = _core.DBEngineMod.ExecuteDataset(CommandType.Text, cmdQuery, cmdParameters.ToArray<SqlParameter>()))
      {
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {

          DataRow dr = ds.Tables[0].Rows[i];
          String strGroupingValue = (String)dr[0];
          int selectedBandedProductIDProduct = (Int32)dr[1];
          Int32 selectedBandedProductIDProductToCreate = selectedBandedProductIDProduct;
          Int32 selBandedProductID = (Int32)dr[5];

          // With markedbysignitem, a group without a marked item is skipped when
          // CreateNewOnlyWhenMarkedExists is set; otherwise it falls back to the item in column 1.
          if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.markedbysignitem)
          {
            selectedBandedProductIDProductToCreate = (Int32)dr[2];
            if (selectedBandedProductIDProductToCreate == 0)
            {
              if (rule.MainSetting.CreateNewOnlyWhenMarkedExists)
              {
                DebugMessage("..skipping new main item creation for value: {0}, no marked item found", strGroupingValue);
                continue;
              }
              else
                selectedBandedProductIDProductToCreate = selectedBandedProductIDProduct;
            }
          }
          else if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.firstcataloguenumber)
          {
            // With firstcataloguenumber, column 4 is used, and 0 falls back to column 1.
            selectedBandedProductIDProductToCreate = (Int32)dr[4];
            if (selectedBandedProductIDProductToCreate == 0) selectedBandedProductIDProductToCreate = selectedBandedProductIDProduct;
          }
          else if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.minpriceitem)
          {
            // With minpriceitem, the order is: the item in column 4 if it is positive, else a
            // lookup by the minimum price in column 3, else column 1. The group is skipped if all
            // three give zero or less. Conversion errors are swallowed and leave the previous
            // value in place.
            double minQPrice = Int32.MinValue;
            if (!dr.IsNull(3)) minQPrice = (double)dr[3];
            object selectedBandedProductIDProduct2 = dr[4];
            Int32 IDSelectedBandedProductIDProduct2 = 0;
            if (selectedBandedProductIDProduct2 != null && selectedBandedProductIDProduct2 != System.DBNull.Value)
            {
              try
              {
                IDSelectedBandedProductIDProduct2 = Convert.ToInt32(selectedBandedProductIDProduct2);
              }
              catch (Exception) { }
            }

            if (IDSelectedBandedProductIDProduct2 > 0) selectedBandedProductIDProductToCreate = IDSelectedBandedProductIDProduct2;
            else
            {
              selectedBandedProductIDProductToCreate = getBandedProductByPrice(rule, strGroupingValue, minQPrice);
              if (selectedBandedProductIDProductToCreate <= 0)
              {
                try
                {
                  Int32 i32 = Convert.ToInt32(dr[1]);
                  selectedBandedProductIDProductToCreate = i32;
                }
                catch (Exception) { }
              }
              if (selectedBandedProductIDProductToCreate <= 0)
              {
                DebugMessage("..skipping new main item creation for value: {0}, no item with min price found. minPrice: {1}, minPriceIDProduct: {2}", strGroupingValue, minQPrice, IDSelectedBandedProductIDProduct2);
                continue;
              }
            }
          }

          // _lastPhase holds the current step, so the progress text describes the item being
          // processed.
          _lastPhase = "creating Main product for " + strGroupingValue + "  by banded IDProduct: " + selectedBandedProductIDProductToCreate.ToString();
          Product bandedProduct = new Product(_core, selectedBandedProductIDProductToCreate);
          _lastPhase = _lastPhase + ", catnum: " + bandedProduct.CatalogueNumber;
          DebugMessage(_lastPhase);

          // The main product starts as a full copy of the banded item; the fields set below
          // override the copied values.
          Product mainProduct = (Product)bandedProduct.CloneItem();

          // The new product is always flagged as auto-created, and it is a draft only in
          // ONLYDRAFTS mode.
          mainProduct.ISObject.IsAutocreated = true;
          if (draftMode == EnumDraftMode.ONLYDRAFTS)
          {
            mainProduct.ISObject.IsDraft = true;
          }

          // When the grouping field is not the catalogue number, a new one is generated from the
          // grouping value. Otherwise the optional prefix is prepended to it, e.g. prefix "SET-"
          // and value "A100" give "SET-A100".
          mainProduct.SetValue(rule.MainSetting.GroupingValueField.ValueField, strGroupingValue);
          if (!rule.MainSetting.GroupingValueField.IsCatalogueNumber)
          {
            mainProduct.CatalogueNumber = rule.MainSetting.GetNewCatalogueNumber(strGroupingValue);
          }
          else
          {
            if (rule.MainSetting.NewMainSetting.UseCatalogueNumberPrefix) mainProduct.CatalogueNumber = rule.MainSetting.NewMainSetting.CatalogueNumberPrefix + mainProduct.CatalogueNumber;
          }
          // Set is the same type that the update query filters main products by.
          mainProduct.Type = (Int16)ProductType.Set;

          // Suffix removal takes precedence; the common-part logic runs only when it is off.
          if (rule.MainSetting.NewMainSetting.RemoveSuffixFromName)
          {
            removeSuffixFromName(mainProduct, bandedProduct, rule.MainSetting.NewMainSetting);
          }
          else if (rule.MainSetting.NewMainSetting.UseCommonPartOfName)
          {
            string name1 = dr["FirstName"] as string;
            string name2 = dr["LastName"] as string;
            // Merges names with a second banded product unless the product has at most one
            // language and both name columns are filled. The second product is the one in column
            // 5, or the one in column 1 if column 5 is the clone source; the merge is skipped when
            // it would still be the same product.
            if (!(mainProduct.LanguageAttrs.Count <= 1 && !String.IsNullOrEmpty(name1) && !String.IsNullOrEmpty(name2)))
            {
              Int32 selBandedProductID2 = selBandedProductID;
              if (selBandedProductID2 == selectedBandedProductIDProductToCreate)
              {
                selBandedProductID2 = selectedBandedProductIDProduct;
              }
              if (selBandedProductID2 != selectedBandedProductIDProductToCreate)
              {
                Product selBandedProduct = new Product(_core, selBandedProductID2);
                useCommonPartOfName(mainProduct, selBandedProduct, rule.MainSetting.NewMainSetting);
              }
            }

            // When both names are present, their common part overwrites the name in the active
            // language only.
            if (!String.IsNullOrEmpty(name1) && !String.IsNullOrEmpty(name2))
            {
              String commonName = getCommonNamePart(name1, name2, rule.MainSetting.NewMainSetting.CommonPartOfNameMethod, mainProduct.CatalogueNumber);
              if (!String.IsNullOrEmpty(commonName))
              {
                ProductBaseLangAttrs langAttrs = mainProduct.LanguageAttrs.FindValueByLanguage(_core.ActiveLanguage.IDLanguage);
                if (langAttrs != null) langAttrs.Name = commonName;
              }
            }
          }

          // Friendly names are generated before saving; the reload is requested once, after the
          // loop.
          if (friendlyUrlManager != null && friendlyUrlManager.Enabled && friendlyUrlManager.IsInitialized)
          {
            DebugMessage("..calling GenerateAutoFriendlyNames for product");
            friendlyUrlManager.GenerateAutoFriendlyNames(mainProduct);
            DebugMessage("..GenerateAutoFriendlyNames for product finished");
            friendlyUrlManagerReloadingRequired = true;
          }

          // save all subobjects, because product saveto call saves only root object with is child and in IsChild()==true saveto do not call save 
          if (mainProduct.ActionDiscount != null) mainProduct.ActionDiscount.Save();
          if (mainProduct.MarginToBuyingPrice != null) mainProduct.MarginToBuyingPrice.Save();
          if (mainProduct.DiscountToRecommendedPrice != null) mainProduct.DiscountToRecommendedPrice.Save();
          if (mainProduct.MinimalMarginToBuyingPrice != null) mainProduct.MinimalMarginToBuyingPrice.Save();
          mainProduct.Save();

          DebugMessage("..saving new main product with IDProduct={0}, cataloguenumber=\"{1}\", IsDraft={2}", mainProduct.IDProduct, mainProduct.CatalogueNumber, mainProduct.ISObject.IsDraft.ToString());
          newProductsCount++;
          DebugMessage("..saved new main product with IDProduct={0}, cataloguenumber=\"{1}\", IsDraft={2}", mainProduct.IDProduct, mainProduct.CatalogueNumber, mainProduct.ISObject.IsDraft.ToString());
        }
      }

      // Counts only the products that were saved; skipped rows are not included.
      result.AffectedCounts.NewMainProducts = newProductsCount;
      LogMessage("Created {0} new main products.", newProductsCount);

      // The reload runs only if at least one product got friendly names.
      if (friendlyUrlManagerReloadingRequired) FriendlyURLManager.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
    }


  }
}
