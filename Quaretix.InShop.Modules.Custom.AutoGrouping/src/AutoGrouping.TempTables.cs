/*
 * Builds and tears down the SQL Server working tables that an auto-grouping run fills, and holds
 * the smaller steps run around them: checking one product against a tree of grouping conditions,
 * pruning main products left with a single coupled product, filling in missing friendly names,
 * removing main products that a collection marks as unnecessary, and refreshing store states for
 * non-draft and then draft products. #AGMainProduct, #AGCoupledProduct and the property refinement
 * tables are always session tables in tempdb. The grouping and grouping member tables live in
 * tempdb only when their configured name starts with '#'; otherwise they are dbo tables with a
 * draft suffix. State is shared through instance fields: _options, which the refresh entry points
 * set and the suffix and pruning code read, _guid for constraint names, and the cached
 * _tmpTableSuffix. Most steps come as a blocking and an awaitable pair that issue the same SQL.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
  internal partial class AutoGrouping
  {
    #region prepojeni na tmp tabulky gorupingu

    /// <summary>
    /// Checks one product against a condition tree in two stages. First the whole tree is rendered
    /// to one SQL predicate and appended to a query that selects the product by ID, and the
    /// execQuery result code decides: 1 means a match, and true is returned without looking at the
    /// children. On 0 the children are tried one by one, subtrees recursively and leaves through
    /// getProductMatchesCondition, to find the first one the product fails; that leaf is handed
    /// back in unmatchedCondition. An empty predicate means the tree imposes nothing, and the
    /// product matches.
    /// </summary>
    private Boolean getProductMatchesConditions(GroupingConditionTree conditions, GroupingRule rule, BusinessLayer.Product product, out GroupingCondition unmatchedCondition)
    {
      // Cleared first because an out parameter must be assigned on every path, and so that a match
      // reports null.
      unmatchedCondition = null;
      // The alias names given here match the aliases used in the joins of the query below.
      ProductTables productTables = new ProductTables("Product", "PB", "PLA", "DefPLA", "ISO");
      // The product row is kept only if its object row is not flagged deleted. The language
      // attributes are left-joined, so a missing translation leaves the PLA or DefPLA columns null
      // rather than dropping the row. The language IDs stay as brace placeholders in the text
      // passed on to execQuery.
      String cmd = @"Select Product.intIDProduct from Product 
   INNER JOIN ProductBase as PB ON PB.intIDProductBase = Product.intIDProductBase
   INNER JOIN ISObject as ISO ON ISO.intIDISObject = Product.intIDISObject and ISO.bitIsDeleted=0
   LEFT JOIN ProductBaseLangAttrs as PLA ON PLA.intIDProductBase = Product.intIDProductBase and PLA.intIDLanguage = {CURRENTLANGUAGEID}
   LEFT JOIN ProductBaseLangAttrs as DefPLA ON DefPLA.intIDProductBase = Product.intIDProductBase and DefPLA.intIDLanguage = {DEFAULTLANGUAGEID}
 WHERE Product.intIDProduct = @intIDProduct
";
      String rootConditions = conditions.getSqlCondition(productTables, rule.UseDefLanguage);
      if (!String.IsNullOrEmpty(rootConditions))
      {
        // Wrapped in parentheses after the ID filter, so an OR inside the rendered predicate
        // cannot escape the AND with the product ID.
        cmd += " AND (" + rootConditions + ")";
        var parameters = new List<System.Data.SqlClient.SqlParameter>();
        parameters.Add(new System.Data.SqlClient.SqlParameter("intIDProduct", product.IDProduct));
        int executedCode = execQuery(cmd, parameters, "getProductMatchesConditions");
        // Only code 0 starts the child walk that looks for the failing condition; any other code
        // skips it.
        if (executedCode == 0)
        {
          foreach (var item in conditions.ChildItems)
          {
            Boolean result = false;
            if (item is GroupingConditionTree)
            {
              // The recursive call writes unmatchedCondition itself, so for a failing subtree the
              // deepest failing leaf is passed straight up.
              result = getProductMatchesConditions(item as GroupingConditionTree, rule, product, out unmatchedCondition);
              if (result == false)
                return result;
            }
            else
            {
              result = getProductMatchesCondition(item as GroupingCondition, rule, product);
              if (result == false)
              {
                // A failing leaf at this level becomes the reported condition, and the walk stops
                // at the first one in ChildItems order.
                unmatchedCondition = item as GroupingCondition;
                return false;
              }
            }
          }
        }
        // After a walk this is always false, because the walk runs only for code 0. If no child
        // failed on its own, unmatchedCondition remains null, since every passing recursive call
        // resets it.
        return executedCode == 1;
      }
      return true; //nejsou zadne vlastni podminky
    }
    /// <summary>
    /// Leaf counterpart of getProductMatchesConditions: it renders a single condition with the same
    /// aliases and base query, and treats an execQuery code of 1 as a match. It never touches
    /// unmatchedCondition; the caller sets that. An empty predicate counts as a match.
    /// </summary>
    private Boolean getProductMatchesCondition(GroupingCondition condition, GroupingRule rule, BusinessLayer.Product product)
    {
      ProductTables productTables = new ProductTables("Product", "PB", "PLA", "DefPLA", "ISO");
      String cmd = @"Select Product.intIDProduct from Product 
   INNER JOIN ProductBase as PB ON PB.intIDProductBase = Product.intIDProductBase
   INNER JOIN ISObject as ISO ON ISO.intIDISObject = Product.intIDISObject and ISO.bitIsDeleted=0
   LEFT JOIN ProductBaseLangAttrs as PLA ON PLA.intIDProductBase = Product.intIDProductBase and PLA.intIDLanguage = {CURRENTLANGUAGEID}
   LEFT JOIN ProductBaseLangAttrs as DefPLA ON DefPLA.intIDProductBase = Product.intIDProductBase and DefPLA.intIDLanguage = {DEFAULTLANGUAGEID}
 WHERE Product.intIDProduct = @intIDProduct
";
      String rootCondition = condition.getSqlCondition(productTables, rule.UseDefLanguage);
      if (!String.IsNullOrEmpty(rootCondition))
      {
        cmd += " AND (" + rootCondition + ")";
        var parameters = new List<System.Data.SqlClient.SqlParameter>();
        parameters.Add(new System.Data.SqlClient.SqlParameter("intIDProduct", product.IDProduct));
        int executedCode = execQuery(cmd, parameters, "getProductMatchesCondition");
        // Any code other than 1, including 0, is reported as no match.
        return executedCode == 1;
      }
      return true; //nejsou zadne vlastni podminky
    }
    /// <summary>
    /// Final pruning of groups that end up with one member. For each main product in #AGMainProduct
    /// that has exactly one row in #AGCoupledProduct, that coupled row is deleted. When properties
    /// are bound, the coupled product's rows in #AGProductPropertyRefinement are deleted first.
    /// </summary>
    private void removeSingleItemGroups()
    {//posledni kontrola, pokud dojde k vyprazdneni celé skupiny n
      String cmd;
      int deletedCount;
      // The property delete must run before the coupled delete, because it finds its rows through
      // the single coupled row in #AGCoupledProduct; once that row is gone, the property rows
      // could no longer be matched.
      if (_options.BindProperties)
      {
        cmd = getCommand1ForRemoveSingleItemGroups();
        deletedCount = execQuery(cmd, null, "removeSingleItemGroups Properties at last");
      }
      cmd = getCommand2ForRemoveSingleItemGroups();
      // The debug preview reuses the delete text by swapping its opening words for a TOP 20
      // select, so the log shows up to 20 rows that the delete will remove. The swap only takes
      // effect while the command text begins with exactly that phrase, including the trailing
      // space.
      if (_debugEnabled)
        writeSelectToLog("Odstranene vazby jednoclennych skupin", cmd.Replace("DELETE #AGCoupledProduct ", "SELECT TOP 20 #AGCoupledProduct.* "), 20);
      deletedCount = execQuery(cmd, null, "removeSingleItemGroups at last");
    }

    /// <summary>
    /// Awaitable twin of removeSingleItemGroups with the same order: property rows first when
    /// BindProperties is set, then the coupled rows.
    /// </summary>
    private async System.Threading.Tasks.Task removeSingleItemGroupsAsync()
    {//posledni kontrola, pokud dojde k vyprazdneni celé skupiny n
      String cmd;
      int deletedCount;
      if (_options.BindProperties)
      {
        cmd = getCommand1ForRemoveSingleItemGroups();
        deletedCount = await execQueryAsync(cmd, null, "removeSingleItemGroups Properties at last");
      }
      cmd = getCommand2ForRemoveSingleItemGroups();
      if (_debugEnabled)
        await writeSelectToLogAsync("Odstranene vazby jednoclennych skupin", cmd.Replace("DELETE #AGCoupledProduct ", "SELECT TOP 20 #AGCoupledProduct.* "), 20);
      deletedCount = await execQueryAsync(cmd, null, "removeSingleItemGroups at last");
    }

    /// <summary>
    /// Deletes every #AGCoupledProduct row whose intIDProduct has exactly one row in the join with
    /// #AGMainProduct. Example: main product 10 with coupled row (10, 11) gives a count of 1, and
    /// that row is deleted; main product 20 with (20, 21) and (20, 22) gives a count of 2, and both
    /// rows stay.
    /// </summary>
    private static string getCommand2ForRemoveSingleItemGroups()
    {
      return @"DELETE #AGCoupledProduct from #AGCoupledProduct 
   INNER JOIN (Select #AGCoupledProduct.intIDProduct from #AGMainProduct INNER JOIN #AGCoupledProduct ON #AGMainProduct.intIDProduct = #AGCoupledProduct.intIDProduct GROUP BY #AGCoupledProduct.intIDProduct HAVING count(*) = 1) as SingleItems 
      ON SingleItems.intIDProduct=#AGCoupledProduct.intIDProduct ";
    }
    /// <summary>
    /// Uses the same count-of-one test. With only one row per group, Min(intIDCoupledProduct) is
    /// simply that coupled product's ID, and the #AGProductPropertyRefinement rows whose
    /// intIDProduct equals it are deleted. For main product 10 with sole coupled product 11, the
    /// rows with intIDProduct 11 are removed.
    /// </summary>
    private static string getCommand1ForRemoveSingleItemGroups()
    {
      return @"Delete #AGProductPropertyRefinement 
from #AGProductPropertyRefinement 
   INNER JOIN (Select #AGCoupledProduct.intIDProduct, Min(intIDCoupledProduct) as intIDCoupledProduct from #AGMainProduct INNER JOIN #AGCoupledProduct ON #AGMainProduct.intIDProduct = #AGCoupledProduct.intIDProduct GROUP BY #AGCoupledProduct.intIDProduct HAVING count(*) = 1) as SingleItems 
         ON SingleItems.intIDCoupledProduct=#AGProductPropertyRefinement.intIDProduct 
";
    }

    /// <summary>
    /// Finds products whose automatic friendly name is empty, by comparing the configured
    /// HasEmptyAutoFriendlyName constraint equal to 1. If any exist, it generates names for that
    /// collection, marks the friendly-URL manager as needing a reload, and runs the core-level
    /// GenerateAutoFriendlyNames overload with false.
    /// </summary>
    private void generateMissingFriendlyNames()
    {
      DebugMessage("generateMissingFriendlyNames");
      BusinessLayer.ProductCollection products = new BusinessLayer.ProductCollection(_core, "products with empty AutoFriendlyName");
      BusinessLayer.DynSql.WhereFilterValue value = products.DynamicSql.FilterRoot.AddFilterValue(_core.Config.GetConstraint("HasEmptyAutoFriendlyName"));
      value.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.Equal;
      value.Value = 1;
      if (products.Count > 0)
      {
        DebugMessage("..UsedQuery for count: " + products.UsedQuery);
        // GenerateAutoFriendlyNameDisabled stays true for the whole generation and is reset in
        // finally, so an exception from any of these calls does not leave it set on the shared
        // core object.
        _core.GenerateAutoFriendlyNameDisabled = true;
        try
        { // generate friendly names
          _core.FriendlyUrlManager.GenerateAutoFriendlyNames(products);
          LogMessage("generated missing friendly names for {0} products", products.Count);
          Quaretix.InShop.Modules.FriendlyURL.FriendlyUrlGenerate.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
          _core.FriendlyUrlManager.GenerateAutoFriendlyNames(_core, false);
        }
        catch (Exception ex)
        {
          // Logs the message and the query behind the collection, then rethrows with the original
          // stack so the caller still sees the failure.
          LogMessage("ERROR generating friendly names: " + ex.Message);
          DebugMessage("..UsedQuery: " + products.UsedQuery);
          throw;
        }
        finally
        {
          _core.GenerateAutoFriendlyNameDisabled = false;
        }
      }
      else
        DebugMessage("Any products need generate friendly names");
    }

    /// <summary>
    /// Awaitable twin of generateMissingFriendlyNames. Whether to generate is decided by the
    /// awaited GetCountAsync rather than the Count property. The first generation call is awaited,
    /// while the reload flag and the core-level overload run synchronously.
    /// </summary>
    private async System.Threading.Tasks.Task generateMissingFriendlyNamesAsync()
    {
      DebugMessage("generateMissingFriendlyNames");
      BusinessLayer.ProductCollection products = new BusinessLayer.ProductCollection(_core, "products with empty AutoFriendlyName");
      BusinessLayer.DynSql.WhereFilterValue value = products.DynamicSql.FilterRoot.AddFilterValue(_core.Config.GetConstraint("HasEmptyAutoFriendlyName"));
      value.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.Equal;
      value.Value = 1;
      int productsCount = await products.GetCountAsync();
      if (productsCount > 0)
      {
        DebugMessage("..UsedQuery for count: " + products.UsedQuery);
        _core.GenerateAutoFriendlyNameDisabled = true;
        try
        { // generate friendly names
          await _core.FriendlyUrlManager.GenerateAutoFriendlyNamesAsync(products);
          LogMessage("generated missing friendly names for {0} products", products.Count);
          Quaretix.InShop.Modules.FriendlyURL.FriendlyUrlGenerate.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
          _core.FriendlyUrlManager.GenerateAutoFriendlyNames(_core, false);
        }
        catch (Exception ex)
        {
          LogMessage("ERROR generating friendly names: " + ex.Message);
          DebugMessage("..UsedQuery: " + products.UsedQuery);
          throw;
        }
        finally
        {
          _core.GenerateAutoFriendlyNameDisabled = false;
        }
      }
      else
        DebugMessage("Any products need generate friendly names");
    }

    /// <summary>
    /// Refreshes store state and availability in up to two passes that share one result object:
    /// non-draft products on every enabled call, and draft products only when ExistDraftProducts
    /// reports some. When options.Enabled is false, nothing runs and the result is returned as
    /// constructed.
    /// </summary>
    public AutoGroupingResult RefreshStoreStates(AllGroupingOptions options)
    {
      if (options == null) throw new ArgumentNullException("options");
      // Stored in the instance field because other members, for example generateTmpTableSuffix and
      // removeSingleItemGroups, read _options rather than taking it as an argument.
      _options = options;
      AutoGroupingResult result = new AutoGroupingResult();
      if (options.Enabled)
      {
        {
          // DraftMode is written on the shared options before each pass, so members that read
          // _options.DraftMode see the current pass's mode and not only the argument passed to the
          // update.
          options.DraftMode = EnumDraftMode.WITHOUTDRAFTS;
          updateMainStoreStateAndAvailability(EnumDraftMode.WITHOUTDRAFTS, result);
        }
        if (ExistDraftProducts())
        {
          options.DraftMode = EnumDraftMode.ONLYDRAFTS;
          updateMainStoreStateAndAvailability(EnumDraftMode.ONLYDRAFTS, result);
        }
      }
      return result;
    }

    /// <summary>
    /// Awaitable twin of RefreshStoreStates that also passes abortableAction to each pass. When
    /// options.Enabled is false, it sets result.Result to true.
    /// </summary>
    public async System.Threading.Tasks.Task<AutoGroupingResult>
      RefreshStoreStatesAsync(AllGroupingOptions options, BusinessLayer.IAbortableAction abortableAction)
    {
      if (options == null) throw new ArgumentNullException("options");
      _options = options;
      AutoGroupingResult result = new AutoGroupingResult();
      if (options.Enabled)
      {
        {
          options.DraftMode = EnumDraftMode.WITHOUTDRAFTS;
          await updateMainStoreStateAndAvailabilityAsync(EnumDraftMode.WITHOUTDRAFTS, result, abortableAction);
        }
        if (await ExistDraftProductsAsync())
        {
          options.DraftMode = EnumDraftMode.ONLYDRAFTS;
          await updateMainStoreStateAndAvailabilityAsync(EnumDraftMode.ONLYDRAFTS, result, abortableAction);
        }
      }
      else
      {
        result.Result = true;
      }
      return result;
    }
    /// <summary>
    /// Records the phase name in _lastPhase, then runs six create steps. Each step begins with its
    /// own existence check and drop, so calling this again starts from empty tables rather than
    /// failing on existing ones.
    /// </summary>
    private void createTempTables()
    {
      _lastPhase = "createTempTables";
      createTempMainProductsTable();
      createTempCoupledProductsTable();
      createTempProductPropertyRefinementTable();
      createTempMainProductPropertyRefinementTable();
      createTempProductGroupingTable();
      createTempProductGroupingMemberTable();
      DebugMessage("Temp tables created");
    }

    /// <summary>
    /// Awaitable twin with the same order of create steps and its own phase name.
    /// </summary>
    private async System.Threading.Tasks.Task createTempTablesAsync()
    {
      _lastPhase = "createTempTablesAsync";
      await createTempMainProductsTableAsync();
      await createTempCoupledProductsTableAsync();
      await createTempProductPropertyRefinementTableAsync();
      await createTempMainProductPropertyRefinementTableAsync();
      await createTempProductGroupingTableAsync();
      await createTempProductGroupingMemberTableAsync();
      DebugMessage("Temp tables created");
    }

    /// <summary>
    /// Returns _guid, which is embedded in the names of the primary-key constraints of the #
    /// tables. Constraint names are not scoped per session in tempdb, so fixed names would clash
    /// between concurrent runs, while different _guid values keep them apart.
    /// </summary>
    private String getGuid()
    {
      return _guid;
    }

    /// <summary>
    /// Resolves the grouping table name. A name starting with '#' is a session temp table and is
    /// used as is; any other name is a permanent dbo table with TmpTableSuffix appended, so a draft
    /// run writes to a separate table. Example: a base name X gives X in WITHOUTDRAFTS mode and
    /// X_Draft otherwise.
    /// </summary>
    private String TempProductGroupingTable
    {
      get
      {
        return _TempProductGroupingTable.StartsWith("#") ? _TempProductGroupingTable : _TempProductGroupingTable + TmpTableSuffix;
      }
    }

    private String TmpTableSuffix
    {
      get
      {
        // In WITHOUTDRAFTS mode the suffix is the empty string, which fails this check, so it is
        // recomputed on each read. Only the _Draft value stays cached, and a later switch back to
        // WITHOUTDRAFTS does not by itself clear it.
        if (String.IsNullOrEmpty(_tmpTableSuffix))
          _tmpTableSuffix = generateTmpTableSuffix();
        return _tmpTableSuffix;
      }
    }

    private String generateTmpTableSuffix()
    {
      String result = String.Empty;
      if (_options.DraftMode != EnumDraftMode.WITHOUTDRAFTS)
        result += "_Draft";
      return result;
    }

    /// <summary>
    /// Creates the grouping table so that its identity column continues ProductGrouping's
    /// numbering. The seed is one above the current maximum intIDProductGrouping, or 1 when
    /// ProductGrouping is empty. Example: a maximum of 57 gives the first inserted row 58, so IDs
    /// created here do not repeat IDs that ProductGrouping already held when the table was created.
    /// </summary>
    private void createTempProductGroupingTable()
    {
      String cmd = String.Empty;
      int getSeed = 1;
      getSeed = execCountQuery("IF exists(select * from ProductGrouping) SELECT max(intIDProductGrouping)+1 from ProductGrouping ELSE SELECT 1", 0, "createTempProductGrouping-getSeed");
      // Object_ID has to find a # table through tempdb.., while a permanent table is looked up and
      // created under dbo.; the column layout is the same in both branches.
      if (TempProductGroupingTable.StartsWith("#"))
        cmd = "if Object_ID('tempdb.." + TempProductGroupingTable + "') is not null " +
              "DROP TABLE " + TempProductGroupingTable + "; " +
              "create table " + TempProductGroupingTable + " ( " +
              "intIDProductGrouping int not null identity(" + getSeed + ",1) primary key, " +
              "intIDRule int not null, " +
              "intIDMainProduct int null, " +
              "strGroupingValue nvarchar(255) not null, " +
              "strPrevGroupingValue nvarchar(255) null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "datChangedOn datetime null, " +
              "bitIsDeleted bit not null default(0) " +
              ")";
      else
        cmd = "if Object_ID('dbo." + TempProductGroupingTable + "') is not null " +
              "DROP TABLE dbo." + TempProductGroupingTable + "; " +
              "create table dbo." + TempProductGroupingTable + " ( " +
              "intIDProductGrouping int not null identity(" + getSeed + ",1) primary key, " +
              "intIDRule int not null, " +
              "intIDMainProduct int null, " +
              "strGroupingValue nvarchar(255) not null, " +
              "strPrevGroupingValue nvarchar(255) null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "datChangedOn datetime null, " +
              "bitIsDeleted bit not null default(0) " +
              ")";
      execQuery(cmd, null, "createTempProductGroupingTable");
    }

    /// <summary>
    /// Awaitable twin; the seed is read the same way before the table is created.
    /// </summary>
    private async System.Threading.Tasks.Task createTempProductGroupingTableAsync()
    {
      String cmd = String.Empty;
      int getSeed = 1;
      getSeed = await execCountQueryAsync("IF exists(select * from ProductGrouping) SELECT max(intIDProductGrouping)+1 from ProductGrouping ELSE SELECT 1", 0, "createTempProductGrouping-getSeed");
      if (TempProductGroupingTable.StartsWith("#"))
        cmd = "if Object_ID('tempdb.." + TempProductGroupingTable + "') is not null " +
              "DROP TABLE " + TempProductGroupingTable + "; " +
              "create table " + TempProductGroupingTable + " ( " +
              "intIDProductGrouping int not null identity(" + getSeed + ",1) primary key, " +
              "intIDRule int not null, " +
              "intIDMainProduct int null, " +
              "strGroupingValue nvarchar(255) not null, " +
              "strPrevGroupingValue nvarchar(255) null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "datChangedOn datetime null, " +
              "bitIsDeleted bit not null default(0) " +
              ")";
      else
        cmd = "if Object_ID('dbo." + TempProductGroupingTable + "') is not null " +
              "DROP TABLE dbo." + TempProductGroupingTable + "; " +
              "create table dbo." + TempProductGroupingTable + " ( " +
              "intIDProductGrouping int not null identity(" + getSeed + ",1) primary key, " +
              "intIDRule int not null, " +
              "intIDMainProduct int null, " +
              "strGroupingValue nvarchar(255) not null, " +
              "strPrevGroupingValue nvarchar(255) null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "datChangedOn datetime null, " +
              "bitIsDeleted bit not null default(0) " +
              ")";
      await execQueryAsync(cmd, null, "createTempProductGroupingTable");
    }

    /// <summary>
    /// Same naming rule as TempProductGroupingTable: a '#' name is used as is, and otherwise the
    /// draft suffix is appended.
    /// </summary>
    private String TempProductGroupingMemberTable
    {
      get
      {
        return _TempProductGroupingMemberTable.StartsWith("#") ? _TempProductGroupingMemberTable : _TempProductGroupingMemberTable + TmpTableSuffix;
      }
    }

    /// <summary>
    /// Creates the grouping member table, with rows numbered by an identity starting at 1. It has
    /// no primary key, so the table itself does not stop the same product from being listed twice
    /// in one grouping, and intIDCoupledRow may be null.
    /// </summary>
    private void createTempProductGroupingMemberTable()
    {
      String cmd = String.Empty;
      if (TempProductGroupingMemberTable.StartsWith("#"))
        cmd = "if Object_ID('tempdb.." + TempProductGroupingMemberTable + "') is not null DROP TABLE " + TempProductGroupingMemberTable + "; " +
              "create table " + TempProductGroupingMemberTable + " ( " +
              "intIDRow int not null identity(1,1), " +
              "intIDProductGrouping int not null, " +
              "intIDProduct int not null, " +
              "intIDCoupledRow int null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "bitIsDeleted bit not null default(0))";
      else
        cmd = "if Object_ID('dbo." + TempProductGroupingMemberTable + "') is not null DROP TABLE dbo." + TempProductGroupingMemberTable + "; " +
              "create table dbo." + TempProductGroupingMemberTable + " ( " +
              "intIDRow int not null identity(1,1), " +
              "intIDProductGrouping int not null, " +
              "intIDProduct int not null, " +
              "intIDCoupledRow int null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "bitIsDeleted bit not null default(0))";
      execQuery(cmd, null, "createTempProductGroupingMemberTable");
    }

    /// <summary>
    /// Awaitable twin with the same '#' or dbo branching.
    /// </summary>
    private async System.Threading.Tasks.Task createTempProductGroupingMemberTableAsync()
    {
      String cmd = String.Empty;
      if (TempProductGroupingMemberTable.StartsWith("#"))
        cmd = "if Object_ID('tempdb.." + TempProductGroupingMemberTable + "') is not null DROP TABLE " + TempProductGroupingMemberTable + "; " +
              "create table " + TempProductGroupingMemberTable + " ( " +
              "intIDRow int not null identity(1,1), " +
              "intIDProductGrouping int not null, " +
              "intIDProduct int not null, " +
              "intIDCoupledRow int null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "bitIsDeleted bit not null default(0))";
      else
        cmd = "if Object_ID('dbo." + TempProductGroupingMemberTable + "') is not null DROP TABLE dbo." + TempProductGroupingMemberTable + "; " +
              "create table dbo." + TempProductGroupingMemberTable + " ( " +
              "intIDRow int not null identity(1,1), " +
              "intIDProductGrouping int not null, " +
              "intIDProduct int not null, " +
              "intIDCoupledRow int null, " +
              "datCreatedOn datetime not null default(GetDate()), " +
              "bitIsDeleted bit not null default(0))";
      await execQueryAsync(cmd, null, "createTempProductGroupingMemberTable");
    }

    /// <summary>
    /// Keyed by rule and product, so a product can be a main product once per rule, and inserting
    /// the same pair a second time fails.
    /// </summary>
    private void createTempMainProductsTable()
    {
      String cmd = String.Empty;
      cmd = "if Object_ID('tempdb..#AGMainProduct') is not null " +
            "DROP TABLE #AGMainProduct; " +
            "create table #AGMainProduct ( " +
            "IDGroupingRule int not null, " +
            "intIDProduct int not null, " +
            "CONSTRAINT [agMainProductPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct) " +
            ")";
      execQuery(cmd, null, "createTempMainProductsTable");
    }

    private async System.Threading.Tasks.Task createTempMainProductsTableAsync()
    {
      String cmd = String.Empty;
      cmd = "if Object_ID('tempdb..#AGMainProduct') is not null " +
            "DROP TABLE #AGMainProduct; " +
            "create table #AGMainProduct ( " +
            "IDGroupingRule int not null, " +
            "intIDProduct int not null, " +
            "CONSTRAINT [agMainProductPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct) " +
            ")";
      await execQueryAsync(cmd, null, "createTempMainProductsTableAsync");
    }

    /// <summary>
    /// The key includes intSignificance, so the same main and coupled pair under one rule may
    /// appear once for each significance value. The key is unnamed, so SQL Server generates its
    /// name and no _guid is needed.
    /// </summary>
    private void createTempCoupledProductsTable()
    {
      String cmd = String.Empty;
      cmd = "if Object_ID('tempdb..#AGCoupledProduct') is not null " +
            "DROP TABLE #AGCoupledProduct; " +
            "create table #AGCoupledProduct ( " +
            "IDGroupingRule int not null, " +
            "intIDProduct int not null, " +
            "intIDCoupledProduct int not null, " +
            "intSignificance smallint not null, " +
            "PRIMARY KEY (IDGroupingRule, intIDProduct, intIDCoupledProduct, intSignificance) " +
            ")";
      execQuery(cmd, null, "createTempCoupledProductsTable");
    }

    private async System.Threading.Tasks.Task createTempCoupledProductsTableAsync()
    {
      String cmd = String.Empty;
      cmd = "if Object_ID('tempdb..#AGCoupledProduct') is not null " +
            "DROP TABLE #AGCoupledProduct; " +
            "create table #AGCoupledProduct ( " +
            "IDGroupingRule int not null, " +
            "intIDProduct int not null, " +
            "intIDCoupledProduct int not null, " +
            "intSignificance smallint not null, " +
            "PRIMARY KEY (IDGroupingRule, intIDProduct, intIDCoupledProduct, intSignificance) " +
            ")";
      await execQueryAsync(cmd, null, "createTempCoupledProductsTable");
    }

    private void createTempProductPropertyRefinementTable()
    {
      //vytvori tempdb..#AGProductPropertyRefinement
      // v ní budou příznaky z vlastnoti, jejich hodnoty apod. pro každý produkt
      // obdoba ProductGroup
      String cmd = String.Empty;
      // Keyed by rule, product, property and property name, so one product can hold several names
      // for the same property ID. strPropertyValue is required, while the text value ID, ordering
      // and first flag may be null.
      cmd = "if Object_ID('tempdb..#AGProductPropertyRefinement') is not null " +
            "DROP TABLE #AGProductPropertyRefinement; " +
            "create table #AGProductPropertyRefinement( " +
            "IDGroupingRule int NOT NULL, " +
            "intIDProduct int NOT NULL, " +
            "intIDProperty int NOT NULL, " +
            "strPropertyName nvarchar(255) NOT NULL, " +
            "intIDPropertyTextValue int NULL, " +
            "strPropertyValue nvarchar(1000) NOT NULL, " +
            "intOrdering int NULL, " +
            "bitIsFirst bit NULL, " +
            "CONSTRAINT [agProductPropertyRefinementPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct, intIDProperty, strPropertyName))";
      execQuery(cmd, null, "createTempProductPropertyRefinementTable");
    }

    private async System.Threading.Tasks.Task createTempProductPropertyRefinementTableAsync()
    {
      String cmd = String.Empty;
      cmd = "if Object_ID('tempdb..#AGProductPropertyRefinement') is not null " +
            "DROP TABLE #AGProductPropertyRefinement; " +
            "create table #AGProductPropertyRefinement( " +
            "IDGroupingRule int NOT NULL, " +
            "intIDProduct int NOT NULL, " +
            "intIDProperty int NOT NULL, " +
            "strPropertyName nvarchar(255) NOT NULL, " +
            "intIDPropertyTextValue int NULL, " +
            "strPropertyValue nvarchar(1000) NOT NULL, " +
            "intOrdering int NULL, " +
            "bitIsFirst bit NULL, " +
            "CONSTRAINT [agProductPropertyRefinementPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct, intIDProperty, strPropertyName))";
      await execQueryAsync(cmd, null, "createTempProductPropertyRefinementTable");
    }

    private void createTempMainProductPropertyRefinementTable()
    {
      String cmd = String.Empty;
      // One row per rule, main product and property; the text value ID is optional here.
      cmd = "if Object_ID('tempdb..#AGMainProductPropertyRefinement') is not null " +
            "DROP TABLE #AGMainProductPropertyRefinement; " +
            "create table #AGMainProductPropertyRefinement( " +
            "IDGroupingRule int NOT NULL, " +
            "intIDProduct int NOT NULL, " +
            "intIDProperty int NOT NULL, " +
            "intIDPropertyTextValue int NULL, " +
            "intOrdering int NULL, " +
            "CONSTRAINT [agMainProductPropertyRefinementPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct, intIDProperty))";
      execQuery(cmd, null, "createTempMainProductPropertyRefinementTable");
      //for binding ProductGroup
      cmd = "if Object_ID('tempdb..#AGMainProductPropertyRefinementValues') is not null " +
            "DROP TABLE #AGMainProductPropertyRefinementValues; " +
            "create table #AGMainProductPropertyRefinementValues( " +
            "IDGroupingRule int NOT NULL, " +
            "intIDProduct int NOT NULL, " +
            "intIDProperty int NOT NULL, " +
            "intIDPropertyTextValue int NOT NULL, " +
            "CONSTRAINT [agMainProductPropertyRefinementValuesPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue))";
      // The values table also keys on the text value, so a main product can carry several values
      // of one property, and the value ID is required.
      execQuery(cmd, null, "createTempMainProductPropertyRefinementValues Table");
    }

    /// <summary>
    /// Awaitable twin that creates the same two tables in the same order.
    /// </summary>
    private async System.Threading.Tasks.Task createTempMainProductPropertyRefinementTableAsync()
    {
      String cmd = String.Empty;
      cmd = "if Object_ID('tempdb..#AGMainProductPropertyRefinement') is not null " +
            "DROP TABLE #AGMainProductPropertyRefinement; " +
            "create table #AGMainProductPropertyRefinement( " +
            "IDGroupingRule int NOT NULL, " +
            "intIDProduct int NOT NULL, " +
            "intIDProperty int NOT NULL, " +
            "intIDPropertyTextValue int NULL, " +
            "intOrdering int NULL, " +
            "CONSTRAINT [agMainProductPropertyRefinementPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct, intIDProperty))";
      await execQueryAsync(cmd, null, "createTempMainProductPropertyRefinementTable");
      //for binding ProductGroup
      cmd = "if Object_ID('tempdb..#AGMainProductPropertyRefinementValues') is not null " +
            "DROP TABLE #AGMainProductPropertyRefinementValues; " +
            "create table #AGMainProductPropertyRefinementValues( " +
            "IDGroupingRule int NOT NULL, " +
            "intIDProduct int NOT NULL, " +
            "intIDProperty int NOT NULL, " +
            "intIDPropertyTextValue int NOT NULL, " +
            "CONSTRAINT [agMainProductPropertyRefinementValuesPK_" + getGuid() + "] PRIMARY KEY (IDGroupingRule, intIDProduct, intIDProperty, intIDPropertyTextValue))";
      await execQueryAsync(cmd, null, "createTempMainProductPropertyRefinementValues Table");
    }

    //sada dotazu na smazeni vsech temp tabulek
    private List<Tuple<String, String>> getCommandsForDropTempTables()
    {
      // Each entry pairs a guarded DROP with a label that goes into the execQuery context text.
      // The existence check makes dropping a table that was never created a no-op. The two
      // grouping tables are labelled with their resolved names and dropped through tempdb or dbo
      // by the same '#' rule used at creation.
      var list = new List<Tuple<String, String>>();
      list.Add(new Tuple<String, String>("if Object_ID('tempdb..#AGMainProduct') is not null " +
               "  Drop table #AGMainProduct", "agMainProduct"));
      list.Add(new Tuple<String, String>("if Object_ID('tempdb..#AGCoupledProduct') is not null " +
               "   Drop table #AGCoupledProduct", "agCoupledProduct"));
      list.Add(new Tuple<String, String>("if Object_ID('tempdb..#AGProductPropertyRefinement') is not null " +
               "   Drop table #AGProductPropertyRefinement", "AGProductPropertyRefinement"));
      list.Add(new Tuple<String, String>("if Object_ID('tempdb..#AGMainProductPropertyRefinement') is not null " +
               "   Drop table #AGMainProductPropertyRefinement", "AGMainProductPropertyRefinement"));
      list.Add(new Tuple<String, String>("if Object_ID('tempdb..#AGMainProductPropertyRefinementValues') is not null " +
               "   Drop table #AGMainProductPropertyRefinementValues", "AGMainProductPropertyRefinementValues"));
      if (TempProductGroupingTable.StartsWith("#"))
        list.Add(new Tuple<String, String>("if Object_ID('tempdb.." + TempProductGroupingTable + "') is not null " +
                                           "   Drop table " + TempProductGroupingTable, TempProductGroupingTable));
      else
        list.Add(new Tuple<String, String>("if Object_ID('dbo." + TempProductGroupingTable + "') is not null " +
                                           "   Drop table dbo." + TempProductGroupingTable, TempProductGroupingTable));
      if (TempProductGroupingMemberTable.StartsWith("#"))
        list.Add(new Tuple<String, String>("if Object_ID('tempdb.." + TempProductGroupingMemberTable + "') is not null " +
                                           "   Drop table " + TempProductGroupingMemberTable, TempProductGroupingMemberTable));
      else
        list.Add(new Tuple<String, String>("if Object_ID('dbo." + TempProductGroupingMemberTable + "') is not null " +
                                           "   Drop table dbo." + TempProductGroupingMemberTable, TempProductGroupingMemberTable));
      return list;
    }

    /// <summary>
    /// Drops the working tables in list order, one execQuery call per table, with the label
    /// appended to the context text.
    /// </summary>
    private void dropTempTables()
    { //smaže všechny temp tabulky
      List<Tuple<String, String>> commands = getCommandsForDropTempTables();
      foreach (Tuple<String, String> cmdTable in commands)
      {
        String cmd = cmdTable.Item1;
        String tableName = cmdTable.Item2;
        // Any debug dump has to happen here, before the drop that follows, because the table's
        // contents are gone afterwards.
        if (_debugEnabled)
        { // to enable dump tables to log for debugging
          if (tableName == "TempProductGroupingTable" ||
              tableName == "TempProductGroupingMemberTable")
          {
            writeTableToLog(tableName);
          }
        }
        execQuery(cmd, null, "dropTempTables-" + cmdTable.Item2);
      }
      DebugMessage("Temp tables dropped");
    }

    /// <summary>
    /// Awaitable twin with the same order and the same debug dump before each drop.
    /// </summary>
    private async System.Threading.Tasks.Task dropTempTablesAsync()
    {
      List<Tuple<String, String>> commands = getCommandsForDropTempTables();
      foreach (Tuple<String, String> cmdTable in commands)
      {
        String cmd = cmdTable.Item1;
        String tableName = cmdTable.Item2;
        if (_debugEnabled)
        { // to enable dump tables to log for debugging
          if (tableName == "TempProductGroupingTable" ||
              tableName == "TempProductGroupingMemberTable")
          {
            await writeTableToLogAsync(tableName);
          }
        }
        await execQueryAsync(cmd, null, "dropTempTables-" + cmdTable.Item2);
      }
      DebugMessage("Temp tables dropped");
    }
    /// <summary>
    /// Removes the products selected by getCollectionForRemoveUnnecessaryCreatedMainProducts, and
    /// only when CreateMainEnabled is set. The count is stored in the result before the collection
    /// is cleared, then ClearItems and SaveCollection apply the change.
    /// </summary>
    private void removeUnnecessaryCreatedMainProducts(AutoGroupingResult result)
    {
      if (!_options.CreateMainEnabled) return;
      // phase names the step in progress: opening while the collection is loaded, and deleting
      // once it is cleared and saved. The logged exception therefore says which step failed before
      // it is rethrown.
      String phase = "opening";
      try
      {
        BusinessLayer.ProductCollection products = getCollectionForRemoveUnnecessaryCreatedMainProducts();
        result.AffectedCounts.DeletedMainProducts = products.Count;
        DebugMessage("Deleting unnecessary created main products, queryName=" + products.DynamicSql.SqlProcedure.QueryConfig.Name + ", query=" + products.UsedQuery);
        phase = "deleting";
        products.ClearItems();
        products.SaveCollection();
        DebugMessage("Deleting unnecessary created main products finished, deleted count: {0}", result.AffectedCounts.DeletedMainProducts);
      }
      catch (Exception ex)
      {
        LogException("removeUnnecessaryCreatedMainProducts-" + phase, ex);
        throw;
      }
    }
  }
  #endregion
}
