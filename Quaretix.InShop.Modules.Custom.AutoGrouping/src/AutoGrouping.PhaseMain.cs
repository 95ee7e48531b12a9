/*
 * Refreshes grouping ("main") products made by earlier auto-grouping runs so that each one mirrors
 * a chosen template ("banded") product. For each main product, the code picks the template, clones
 * the template's data onto the main product except for a list of protected fields, sets the name,
 * saves the product and regenerates friendly URLs. One variant reads a raw DataSet and picks the
 * template itself. The other two, one synchronous and one asynchronous, walk a
 * MainGroupingProductCollection whose join already supplies the chosen template per row. Every
 * variant keeps its error context in the shared _lastPhase field and switches _core.ActiveLanguage
 * to the rule's language. Each then refreshes the inlevels table and asks for a friendly-URL
 * reload when needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.XPath;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
  internal partial class AutoGrouping
  {
    /// <summary>
    /// Expects rows laid out as column 0 main product ID, 1 grouping value, 2 template ID of the
    /// current band, 3 marked item ID, 4 minimum price and 6 the ID picked by catalogue number. The
    /// template is picked from these columns according to NewMainSetting.Source, and the main
    /// product is then recloned from it.
    /// </summary>
    void updateCreatedMainProducts_OLD(GroupingRule rule, bool changes, DateTime fromDate, AutoGroupingResult result)
    { //OBSOLETE
      //this method is not actual anymore and it is not maintained
      _lastPhase = "updateCreatedMainProducts"; //this is for error handling later
      IFriendlyURLManager friendlyUrlManager = FriendlyURLManagerAccessor.Current;
      bool friendlyUrlCreated = false;

      List<SqlParameter> parameters = new List<SqlParameter>();
      EnumDraftMode draftMode = EnumDraftMode.WITHOUTDRAFTS;
      // With both flags false and drafts excluded, the query is expected to return the column
      // layout read below; the helper also fills the parameters list used to execute it.
      string query = getQueryForCreatedMainProductsUpdate(rule, parameters, false, false, draftMode);

      if (_logEachQuery)
        logQuery(query, "updateCreatedMainProducts");

      // The language is changed on the shared _core only when the rule names a different,
      // non-empty language, and the method does not switch it back.
      if (_core.ActiveLanguage.Code != rule.LanguageCode && !String.IsNullOrEmpty(rule.LanguageCode))
        _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);

      int updatedCount = 0;
      int unchangedCount = 0;

      // This list is the third argument of CloneItemTo. AGIDTemplateProduct and Type are set
      // explicitly after the clone, and SaleForbidden and AGHidden join the list only when the
      // rule enables them.
      List<string> disabledMainProductFields = new List<string>();
      disabledMainProductFields.Add("AGIDTemplateProduct");
      disabledMainProductFields.Add("Type");
      if (rule.MainSetting.SetSaleForbidden)
        disabledMainProductFields.Add("SaleForbidden");
      if (rule.HideCoupled)
        disabledMainProductFields.Add("AGHidden");

      // Every field reported by _options.GetAllAggregableFields is appended to the same list, so
      // the clone does not copy them from the single template.
      List<string> constraintNames = _options.GetAllAggregableFields();
      disabledMainProductFields.AddRange(constraintNames);
      string phase = "opening"; //for error handling later
      try
      {
        // The DataSet is disposed when the block ends; the phase changes to "listing" only after
        // the query has run.
        using (DataSet dsMain = _core.DBEngineMod.ExecuteDataset(CommandType.Text, query, parameters.ToArray()))
        {
          phase = "listing"; //for error handling later
          DebugMessage(String.Format("Checking {0} early created main products", dsMain.Tables[0].Rows.Count));
          DebugMessage("..NewMain source=" + rule.MainSetting.NewMainSetting.Source.ToString());
          for (int iRow = 0; iRow < dsMain.Tables[0].Rows.Count; iRow++)
          {
            DataRow dr = dsMain.Tables[0].Rows[iRow];
            // These are direct casts, so a DBNull in columns 0 to 2 throws InvalidCastException,
            // which the catch below logs and rethrows.
            int IDMainProduct = (int)dr[0];
            string strGroupingValue = (string)dr[1];
            //BAND_FIELD beru to co je v aktualne nastaveném pásmu
            int IDBanded = (int)dr[2];

            int IDSelectedBanded = IDBanded;

            // A marked ID of 0 means the group has no marked item. With
            // CreateNewOnlyWhenMarkedExists the whole row is skipped and the main product is left
            // untouched; otherwise the band template is used. Example: a row with column 2 = 15
            // and column 3 = 0 falls back to 15 when the flag is off.
            if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.markedbysignitem)
            {
              //beru to co je v aktualne nastaveném pásmu, pokud neni nastaveno označení
              IDSelectedBanded = (int)dr[3];
              if (IDSelectedBanded == 0)
              {
                //neni nastaveno označení: buď vynecháme vytváření nového hlavního 
                //produktu nebo nastavíme jako vzorový ID z aktualního pásma
                if (rule.MainSetting.CreateNewOnlyWhenMarkedExists)
                {
                  DebugMessage("..skipping new main item creation for value: {0}, no marked item found", strGroupingValue);
                  continue;
                }
                else
                  IDSelectedBanded = IDBanded;
              }
            }
            else if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.firstcataloguenumber)
            {
              // A value of 0 in column 6 means nothing was found by catalogue number, so the band
              // template from column 2 is used.
              IDSelectedBanded = (int)dr[6];
              if (IDSelectedBanded == 0)
                IDSelectedBanded = IDBanded;
            }
            else if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.minpriceitem)
            {
              //hledám produkt s nejnižší cenou protože je nastaveno zdrojem nového hlavního produktu
              //novým hlavním produktem bude produkt s nejnižší cenou
              if (!dr.IsNull(4))
              {
                // Column 4 holds a double; getBandedProductByPrice looks up the group member with
                // that price, while a NULL price keeps the band template.
                double decPrice = (double)dr[4];
                // přidáno vyhledání pomocí SQL (IFilter se zkouší právě přes SQl a u Interfacu není nejspíše možno udělat WHERE compareOperator BETWEEN a takový případy nejspíše nemůže nikdy fungovat)
                IDSelectedBanded=getBandedProductByPrice(rule, strGroupingValue, decPrice);
                // end přidáno vyhledání pomocí SQL
              }
              else
                IDSelectedBanded = IDBanded;
            }
            
            _lastPhase = "updating Main product for " + strGroupingValue + "  by banded IDProduct: " + IDSelectedBanded.ToString();
            // The template and the main product are loaded fresh for every row; the template's
            // catalogue number and change date go into _lastPhase for the log.
            Product selectedBandedProduct = new Product(_core, IDSelectedBanded);
            _lastPhase += ", catnum: " + selectedBandedProduct.CatalogueNumber + ", banded changed on: " + selectedBandedProduct.ChangedOn.ToString();
            DebugMessage(_lastPhase);

            Product mainProduct = new Product(_core, IDMainProduct);


            // A row is skipped only on an incremental run, and only when the main product already
            // points to this template and the template has not changed since fromDate. Example:
            // with fromDate at 10:00, a template changed at 09:00 is skipped and one changed at
            // 11:00 is recloned. When changes is false, every row is recloned.
            if (changes && mainProduct.AGIDTemplateProduct == IDSelectedBanded && selectedBandedProduct.ChangedOn <= fromDate)
            {
              //hlavní produkt je OK s odpovídajícím vzorovým produktem
              DebugMessage(_lastPhase + "  IS NOT NECESSARY, skipping");
              continue;
            }
            DebugMessage(_lastPhase);

            string prevCatNumber = mainProduct.CatalogueNumber;
            // WithCatalogueNumber is turned off so the main product keeps its own catalogue number
            // instead of taking the template's.
            Product.CloneProductOptions cloneOptions = new Product.CloneProductOptions(true);
            cloneOptions.WithCatalogueNumber = false;
            selectedBandedProduct.CloneItemTo(mainProduct, cloneOptions, disabledMainProductFields.ToArray());
            // Both values are in the protected list, so the clone leaves them alone and they are
            // written here instead.
            mainProduct.AGIDTemplateProduct = selectedBandedProduct.IDProduct;
            mainProduct.Type = (short)Quaretix.InShop.BusinessLayer.Product.EnumProductType.grouping;

            //options
            if (rule.MainSetting.NewMainSetting.RemoveSuffixFromName)
            {
              removeSuffixFromName(mainProduct, selectedBandedProduct, rule.MainSetting.NewMainSetting);
            }

            string state = String.Empty;
            // The save state is read before Save, so a row counts as updated if it has any pending
            // change; unchanged rows are still saved.
            if (mainProduct.GetTotalSaveState() != EnumSaveState.unchanged)
            {
              updatedCount += 1;        //a novy pridavame ... jak rozlisit novy upraveny - asi neni potreba
              state = "UPDATED";
            }
            else
            {
              unchangedCount += 1;
              state = "UNCHANGED";
            }
            mainProduct.Save();

            DebugMessage("..saved " + state + " main product with IDProduct={0}, cataloguenumber=\"{1}\"", mainProduct.IDProduct, mainProduct.CatalogueNumber);

            // Friendly names are generated only when a manager exists, is enabled and is
            // initialized; the flag makes sure the reload request runs once, after the loop.
            if (friendlyUrlManager != null && friendlyUrlManager.Enabled && friendlyUrlManager.IsInitialized)
            {
              DebugMessage("..calling GenerateAutoFriendlyNames for product");
              friendlyUrlManager.GenerateAutoFriendlyNames(mainProduct);
              DebugMessage("..GenerateAutoFriendlyNames for product finished");
              friendlyUrlCreated = true;
            }
          }
        }
        // On a full run the inlevels table is always rebuilt; on an incremental run it is rebuilt
        // only when at least one product had changes.
        if (!changes || updatedCount > 0)
        {
          //update inlevels for main products
          updateInlevelsTable();
        }
      }
      catch (Exception exc)
      {
        // The phase stays "opening" only if the failure came before the DataSet was returned,
        // which is the only case where the query text is logged. The exception is then rethrown,
        // so the summary below is not logged.
        if (phase == "opening")
          logQuery(query, "updateCreatedMainProducts");
        LogException(_lastPhase, exc);
        throw;
      }
      LogMessage("Updated {0} early created main products, {1} unchanged.", updatedCount, unchangedCount);
      // The reload is requested through a static call with the database engine, once per method
      // call at most.
      if (friendlyUrlCreated)
        Quaretix.InShop.Modules.FriendlyURL.FriendlyURLManager.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
    }

    /// <summary>
    /// Main products come from a paged collection instead of a DataSet. The template for each row
    /// is read from the collection's selected fields rather than chosen here, and draftMode is
    /// passed on to the query builder.
    /// </summary>
    void updateCreatedMainProducts(GroupingRule rule, bool changes, 
      DateTime fromDate, EnumDraftMode draftMode, AutoGroupingResult result)
    {
      _lastPhase = "updateCreatedMainProducts"; //this is for error handling later
      IFriendlyURLManager friendlyUrlManager = FriendlyURLManagerAccessor.Current;
      bool friendlyUrlCreated = false;

      if (_core.ActiveLanguage.Code != rule.LanguageCode && !String.IsNullOrEmpty(rule.LanguageCode))
        _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);


      int updatedCount = 0;
      int unchangedCount = 0;
      DateTime start = DateTime.Now;

      // The shared field list includes Name and AutoFriendlyName when the rule sets the name
      // itself; it is turned into the array form that CloneItemTo takes.
      List<string> ldisabledMainProductFields = getMainDisabledFields(rule);
      string[] disabledMainProductFields = null;
      if (ldisabledMainProductFields != null)
        disabledMainProductFields = ldisabledMainProductFields.ToArray();

      // The rule's grouping parameters become IgnoredParameters in the clone options, so the
      // template's values for them are not copied.
      int[] groupingParameters = rule.GetGroupingParameters(_core);

      string usedQuery = String.Empty;

      string phase = "opening"; //for error handling later
      MainGroupingProductCollection mainProducts = null;
      try
      {
        // The collection and its join query are built before object caching is turned on.
        mainProducts = getMainProductsCollection(rule, draftMode, !changes);

        // Currency, PriceList and Level objects are cached while the loop runs; the cache is
        // turned off and the container cleared after the loop.
        _core.ISObjectCachingEnabled = true;
        _core.CacheableISObjects = new Type[] { typeof(Currency), typeof(PriceList), typeof(Level) };

        phase = "listing"; //for error handling later
        DebugMessage(String.Format("Checking {0} early created main products", mainProducts.Count));
        DebugMessage("..NewMain source=" + rule.MainSetting.NewMainSetting.Source.ToString());

        usedQuery = mainProducts.UsedQuery;
        for (int iRow = 0; iRow < mainProducts.Count; iRow++)
        {
          Product mainProduct = mainProducts[iRow];
          int IDMainProduct = mainProduct.IDProduct;

          // These constraint values come from the extra selected fields added in
          // getMainProductsCollection; the int casts throw if a value is null.
          string strGroupingValue = mainProduct.GetConstraintValue("GroupingValue") as string;
          //BAND_FIELD beru to co je v aktualne nastaveném pásmu
          int IDBanded = (int)mainProduct.GetConstraintValue("SelectedBandedProductID");
          int nextIDBanded = (int)mainProduct.GetConstraintValue("OtherBandedProductID");

          _lastPhase = string.Format("update of Main product {0} for '{1}'  by banded IDProduct: {2}", IDMainProduct, strGroupingValue, IDBanded);
          Product bandedProduct = mainProducts.GetSelectedBandedProduct(iRow);
          // Both checks make sure the collection's template object matches the selected ID. If
          // either fails, the throw aborts the whole rule through the catch, which logs the used
          // query.
          if (bandedProduct == null)
          {
            throw new Exception("Neni vybrany zadny vzorovy vyrobek");
          }
          if (bandedProduct.IDProduct != IDBanded)
          {
            throw new Exception(String.Format("Selected banded product {0} is not the same as SelectedBandedProductID {1}",
              bandedProduct.IDProduct, IDBanded));
          }
          _lastPhase += ", catnum: " + bandedProduct.CatalogueNumber + ", banded changed on: " + bandedProduct.ChangedOn.ToString();
          
          // MainProduct is the same object as mainProduct, so changes made through either name
          // affect one product.
          Product MainProduct = mainProduct;

          // This is the same skip rule as the DataSet variant: incremental run, same template, and
          // a template not changed after fromDate.
          if (changes && MainProduct.AGIDTemplateProduct == IDBanded && bandedProduct.ChangedOn <= fromDate)
          {
            //hlavní produkt je OK s odpovídajícím vzorovým produktem
            DebugMessage(_lastPhase + "  IS NOT NECESSARY, skipping");
            continue;
          }
          DetailDebugMessage("..executing " + _lastPhase);

          //cachování objektu - kvůli standardním produktům - příchozím parametrům  
          mainProducts.PrepareMainProduct(iRow);
          // Preparing the main product and the template happens only for rows that pass the skip
          // check.
          mainProducts.PrepareBandedProduct(iRow);

          string prevCatNumber = MainProduct.CatalogueNumber;

          Product.CloneProductOptions cloneOptions = new Product.CloneProductOptions(true);
          cloneOptions.WithCatalogueNumber = false;
          // Besides the grouping parameters, component groups and auto-grouped products are left
          // out of the clone, and the catalogue number stays the main product's own.
          cloneOptions.IgnoredParameters = groupingParameters;
          cloneOptions.WithComponentGroups = false;
          cloneOptions.WithAutoGroupedProducts = false;

          bandedProduct.CloneItemTo(MainProduct, cloneOptions, disabledMainProductFields);
          MainProduct.AGIDTemplateProduct = bandedProduct.IDProduct;
          MainProduct.Type = (short)Product.EnumProductType.grouping;

          // RemoveSuffixFromName takes precedence over UseCommonPartOfName. Either option puts
          // Name and AutoFriendlyName in the protected list, so the name is set only here.
          if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null && rule.MainSetting.NewMainSetting.RemoveSuffixFromName)
          {
            // The name is derived from the template's name according to NewMainSetting and written
            // to the main product.
            removeSuffixFromName(mainProduct, bandedProduct, rule.MainSetting.NewMainSetting);
          }
          else if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null && rule.MainSetting.NewMainSetting.UseCommonPartOfName)
          {
            //nastavení názvu podle společné části názvu dvou produktů
            int otherIDBanded = nextIDBanded;
            // When the other template ID equals the selected one, no second product is loaded and
            // the main product keeps the name it had, since the clone skipped Name.
            if (otherIDBanded != IDBanded)
            {
              Product otherBandedProduct = new Product(_core, otherIDBanded);
              useCommonPartOfName(MainProduct, bandedProduct, otherBandedProduct, rule.MainSetting.NewMainSetting);
            }
          }


          string productState = String.Empty;
          // The save state is taken before the discount objects and the main product are saved.
          if (MainProduct.GetTotalSaveState() != EnumSaveState.unchanged)
          {
            updatedCount += 1;        //a novy pridavame ... jak rozlisit novy upraveny - asi neni potreba
            productState = "UPDATED";
          }
          else
          {
            unchangedCount += 1;
            productState = "UNCHANGED";
          }

          // Each of the four price-adjustment objects is saved on its own, before the main
          // product, only when it is present, with SaveOnlyDiscount set to true before its Save.
          if (MainProduct.ActionDiscount != null)
          {
            MainProduct.ActionDiscount.SaveOnlyDiscount = true;
            MainProduct.ActionDiscount.Save();
            MainProduct.ActionDiscount.SaveOnlyDiscount = true;
          }
          if (MainProduct.MarginToBuyingPrice != null)
          {
            MainProduct.MarginToBuyingPrice.SaveOnlyDiscount = true;
            MainProduct.MarginToBuyingPrice.Save();
            MainProduct.MarginToBuyingPrice.SaveOnlyDiscount = true;
          }
          if (MainProduct.DiscountToRecommendedPrice != null)
          {
            MainProduct.DiscountToRecommendedPrice.SaveOnlyDiscount = true;
            MainProduct.DiscountToRecommendedPrice.Save();
            MainProduct.DiscountToRecommendedPrice.SaveOnlyDiscount = true;
          }
          if (MainProduct.MinimalMarginToBuyingPrice != null)
          {
            MainProduct.MinimalMarginToBuyingPrice.SaveOnlyDiscount = true;
            MainProduct.MinimalMarginToBuyingPrice.Save();
            MainProduct.MinimalMarginToBuyingPrice.SaveOnlyDiscount = true;
          }

          // The number in the message is one-based, so the first row logs "1. main product".
          DebugMessage("....saving " + (iRow + 1).ToString() + ". main product");
          MainProduct.Save();

          DebugMessage("..saved " + productState + " main product with IDProduct={0}, cataloguenumber=\"{1}\" by selected item IDProduct={2}, cataloguenumber=\"{3}\"", 
            MainProduct.IDProduct, MainProduct.CatalogueNumber, bandedProduct.IDProduct, bandedProduct.CatalogueNumber);

          if (friendlyUrlManager != null && friendlyUrlManager.Enabled && friendlyUrlManager.IsInitialized)
          {
            DetailDebugMessage("..calling GenerateAutoFriendlyNames for product");
            friendlyUrlManager.GenerateAutoFriendlyNames(MainProduct);
            DetailDebugMessage("..GenerateAutoFriendlyNames for product finished");
            friendlyUrlCreated = true;
          }
        }

        // The customer role is loaded and saved once after all main products, not once per
        // product.
        Role customerRole = _core.GetRole(EnumRole.user);
        customerRole.Save();

        _core.ISObjectCachingEnabled = false;
        _core.ClearContainer();

        if (!changes || updatedCount > 0)
        {
          //update inlevels for main products
          updateInlevelsTable();
        }
      }
      catch (Exception exc)
      {
        // Once the collection exists, its used query is logged for any failure before the
        // exception is logged with _lastPhase and rethrown.
        if (mainProducts != null)
          logQuery(mainProducts.UsedQuery, "updateCreatedMainProducts");
        LogException(_lastPhase, exc);
        throw;
      }
      // The duration counts from before the collection was built up to the inlevels update, and is
      // logged only on success.
      TimeSpan duration = DateTime.Now - start;
      LogMessage("Updated {0} early created main products, {1} unchanged. Duration: {2} s", updatedCount, unchangedCount, duration.TotalSeconds);

      if (friendlyUrlCreated)
        Quaretix.InShop.Modules.FriendlyURL.FriendlyURLManager.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
    }

    //asynchronní verze
    async Task updateCreatedMainProductsAsync(GroupingRule rule, bool changes,
      DateTime fromDate, EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction)
    {
      // Works like the synchronous collection variant but awaits the data access and saves,
      // reports progress to abortableAction, and writes the updated count into result.
      _lastPhase = "updateCreatedMainProductsAsync"; //this is for error handling later

      // The sub-phase is opened before any work, so progress reports below belong to it.
      abortableAction.StartSubPhase("updateCreatedMainProductsAsync");

      IFriendlyURLManager friendlyUrlManager = FriendlyURLManagerAccessor.Current;
      bool friendlyUrlCreated = false;

      if (_core.ActiveLanguage.Code != rule.LanguageCode && !String.IsNullOrEmpty(rule.LanguageCode))
        _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);


      int updatedCount = 0;
      int unchangedCount = 0;
      DateTime start = DateTime.Now;

      List<string> ldisabledMainProductFields = getMainDisabledFields(rule);
      string[] disabledMainProductFields = null;
      if (ldisabledMainProductFields != null)
        disabledMainProductFields = ldisabledMainProductFields.ToArray();

      int[] groupingParameters = rule.GetGroupingParameters(_core);

      string usedQuery = String.Empty;
      string phase = "opening"; //for error handling later
      MainGroupingProductCollection mainProducts = null;
      try
      {
        mainProducts = getMainProductsCollection(rule, draftMode, !changes);

        _core.ISObjectCachingEnabled = true;
        _core.CacheableISObjects = new Type[] { typeof(Currency), typeof(PriceList), typeof(Level) };

        phase = "listing"; //for error handling later
        // The count is read once and fixes the loop bound for the whole run.
        int mainProductsCount = await mainProducts.GetCountAsync();
        DebugMessage(String.Format("Checking {0} early created main products", mainProductsCount));
        DebugMessage("..NewMain source=" + rule.MainSetting.NewMainSetting.Source.ToString());

        usedQuery = mainProducts.UsedQuery;
        for (int iRow = 0; iRow < mainProductsCount; iRow++)
        {
          // Each main product is fetched from the paged collection by its index.
          Product mainProduct = await mainProducts.GetProductAsync(iRow);
          int IDMainProduct = mainProduct.IDProduct;

          string strGroupingValue = mainProduct.GetConstraintValue("GroupingValue") as string;
          //BAND_FIELD beru to co je v aktualne nastaveném pásmu
          int IDBanded = (int)mainProduct.GetConstraintValue("SelectedBandedProductID");
          int nextIDBanded = (int)mainProduct.GetConstraintValue("OtherBandedProductID");

          _lastPhase = string.Format("update of Main product {0} for '{1}'  by banded IDProduct: {2}", IDMainProduct, strGroupingValue, IDBanded);
          Product bandedProduct = await mainProducts.GetSelectedBandedProductAsync(iRow);
          if (bandedProduct == null)
          {
            throw new Exception("Neni vybrany zadny vzorovy vyrobek");
          }
          if (bandedProduct.IDProduct != IDBanded)
          {
            throw new Exception(String.Format("Selected banded product {0} is not the same as SelectedBandedProductID {1}",
              bandedProduct.IDProduct, IDBanded));
          }
          _lastPhase += ", catnum: " + bandedProduct.CatalogueNumber + ", banded changed on: " + bandedProduct.ChangedOn.ToString();

          Product MainProduct = mainProduct;

          if (changes && MainProduct.AGIDTemplateProduct == IDBanded && bandedProduct.ChangedOn <= fromDate)
          {
            //hlavní produkt je OK s odpovídajícím vzorovým produktem
            DebugMessage(_lastPhase + "  IS NOT NECESSARY, skipping");
            // Progress is reported for skipped rows too, so the reported position reaches
            // mainProductsCount even when most rows are skipped.
            abortableAction.Progress(iRow + 1, mainProductsCount);
            continue;
          }
          DetailDebugMessage("..executing " + _lastPhase);

          //cachování objektu - kvůli standardním produktům - příchozím parametrům  
          await mainProducts.PrepareMainProductAsync(iRow);
          await mainProducts.PrepareBandedProductAsync(iRow);

          string prevCatNumber = MainProduct.CatalogueNumber;
          Product.CloneProductOptions cloneOptions = new Product.CloneProductOptions(true);
          cloneOptions.WithCatalogueNumber = false;
          cloneOptions.IgnoredParameters = groupingParameters;
          cloneOptions.WithComponentGroups = false;
          cloneOptions.WithAutoGroupedProducts = false;

          await bandedProduct.CloneItemToAsync(MainProduct, cloneOptions, disabledMainProductFields);
          MainProduct.AGIDTemplateProduct = bandedProduct.IDProduct;
          MainProduct.Type = (short)Product.EnumProductType.grouping;

          if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null && rule.MainSetting.NewMainSetting.RemoveSuffixFromName)
          {
            removeSuffixFromName(mainProduct, bandedProduct, rule.MainSetting.NewMainSetting);
          }
          else if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null && rule.MainSetting.NewMainSetting.UseCommonPartOfName)
          {
            //nastavení názvu podle společné části názvu dvou produktů
            int otherIDBanded = nextIDBanded;
            if (otherIDBanded != IDBanded)
            {
              Product otherBandedProduct = new Product(_core, otherIDBanded);
              useCommonPartOfName(MainProduct, bandedProduct, otherBandedProduct, rule.MainSetting.NewMainSetting);
            }
          }

          

          string productState = String.Empty;
          if (MainProduct.GetTotalSaveState() != EnumSaveState.unchanged)
          {
            updatedCount += 1;        //a novy pridavame ... jak rozlisit novy upraveny - asi neni potreba
            productState = "UPDATED";
          }
          else
          {
            unchangedCount += 1;
            productState = "UNCHANGED";
          }

          if (MainProduct.ActionDiscount != null)
          {
            MainProduct.ActionDiscount.SaveOnlyDiscount = true;
            await MainProduct.ActionDiscount.SaveAsync();
            MainProduct.ActionDiscount.SaveOnlyDiscount = true;
          }
          if (MainProduct.MarginToBuyingPrice != null)
          {
            MainProduct.MarginToBuyingPrice.SaveOnlyDiscount = true;
            await MainProduct.MarginToBuyingPrice.SaveAsync();
            MainProduct.MarginToBuyingPrice.SaveOnlyDiscount = true;
          }
          if (MainProduct.DiscountToRecommendedPrice != null)
          {
            MainProduct.DiscountToRecommendedPrice.SaveOnlyDiscount = true;
            await MainProduct.DiscountToRecommendedPrice.SaveAsync();
            MainProduct.DiscountToRecommendedPrice.SaveOnlyDiscount = true;
          }
          if (MainProduct.MinimalMarginToBuyingPrice != null)
          {
            MainProduct.MinimalMarginToBuyingPrice.SaveOnlyDiscount = true;
            await MainProduct.MinimalMarginToBuyingPrice.SaveAsync();
            MainProduct.MinimalMarginToBuyingPrice.SaveOnlyDiscount = true;
          }

          DebugMessage("....saving " + (iRow + 1).ToString() + ". main product");
          // The inner catch adds the IDs and catalogue numbers of the failing pair to the debug
          // log, then rethrows to the outer catch.
          try
          {
            await MainProduct.SaveAsync();
            DebugMessage("..saved " + productState + " main product with IDProduct={0}, cataloguenumber=\"{1}\" by selected item IDProduct={2}, cataloguenumber=\"{3}\"",
            MainProduct.IDProduct, MainProduct.CatalogueNumber, bandedProduct.IDProduct, bandedProduct.CatalogueNumber);
          }
          catch(Exception exc)
          {
            DebugMessage("..ERROR saving main product with IDProduct={0}, cataloguenumber=\"{1}\" by selected item IDProduct={2}, cataloguenumber=\"{3}\"",
            MainProduct.IDProduct, MainProduct.CatalogueNumber, bandedProduct.IDProduct, bandedProduct.CatalogueNumber);
            throw;
          }

          if (friendlyUrlManager != null && friendlyUrlManager.Enabled && friendlyUrlManager.IsInitialized)
          {
            DetailDebugMessage("..calling GenerateAutoFriendlyNames for product");
            friendlyUrlManager.GenerateAutoFriendlyNames(MainProduct);
            DetailDebugMessage("..GenerateAutoFriendlyNames for product finished");
            friendlyUrlCreated = true;
          }

          // Progress is reported after the friendly names for the row are generated, as a
          // one-based position out of the total.
          abortableAction.Progress(iRow + 1, mainProductsCount);
        }

        Role customerRole = _core.GetRole(EnumRole.user);
        await customerRole.SaveAsync();



        _core.ISObjectCachingEnabled = false;
        _core.ClearContainer();

        if (!changes || updatedCount > 0)
        {
          //update inlevels for main products
          await updateInlevelsTableAsync();
        }
      }
      catch (Exception exc)
      {
        if (mainProducts != null)
          logQuery(mainProducts.UsedQuery, "updateCreatedMainProductsAsync");
        LogException(_lastPhase, exc);
        throw;
      }
      // The updated count goes into the result only after the whole loop and the inlevels update
      // have succeeded.
      result.AffectedCounts.UpdatedMainProducts = updatedCount;
      TimeSpan duration = DateTime.Now - start;
      LogMessage("Updated {0} early created main products, {1} unchanged. Duration: {2} s", updatedCount, unchangedCount, duration.TotalSeconds);

      if (friendlyUrlCreated)
        Quaretix.InShop.Modules.FriendlyURL.FriendlyURLManager.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
    }

    /// <summary>
    /// Builds the list of main-product fields that the clone must not copy from the template.
    /// Example: with SetSaleForbidden on, HideCoupled off and no name option, the list is
    /// AGIDTemplateProduct, Type, SaleForbidden, followed by every aggregable field.
    /// </summary>
    List<string> getMainDisabledFields(GroupingRule rule)
    {
      List<string> disabledMainProductFields = new List<string>();
      disabledMainProductFields.Add("AGIDTemplateProduct");
      disabledMainProductFields.Add("Type");
      if (rule.MainSetting.SetSaleForbidden)
        disabledMainProductFields.Add("SaleForbidden");
      if (rule.HideCoupled)
        disabledMainProductFields.Add("AGHidden");

      List<string> constraintNames = _options.GetAllAggregableFields();
      disabledMainProductFields.AddRange(constraintNames);
      if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null &&
        (rule.MainSetting.NewMainSetting.RemoveSuffixFromName || rule.MainSetting.NewMainSetting.UseCommonPartOfName))
      {
        //pokud nastaveno odebrani sufixu z nazvu, tak meni kolekce nazev - nepatřudnostz
        disabledMainProductFields.Add("Name");
        // AutoFriendlyName is protected together with Name whenever the name is set by one of the
        // two name options.
        disabledMainProductFields.Add("AutoFriendlyName");
      }
      return disabledMainProductFields;
    }

    /// <summary>
    /// Builds the collection of existing main products that the update loops read. The query from
    /// getQueryForCreatedMainProductsUpdate is attached as a join, and the extra constraint fields
    /// are added to the select so each row carries its grouping value and template IDs.
    /// </summary>
    MainGroupingProductCollection getMainProductsCollection(GroupingRule rule, EnumDraftMode draftMode, bool all)
    {
      MainGroupingProductCollection mainProducts = new MainGroupingProductCollection(_core,@"MainProductsCollection");

      List<SqlParameter> parameters = new List<SqlParameter>();
      string query = getQueryForCreatedMainProductsUpdate(rule, parameters, true, true, draftMode);

      // A DateCreated not-equal filter leaves out main products whose creation date equals exactly
      // _dateGroupingStarted.
      WhereFilterValue whereValue = mainProducts.DynamicSql.FilterRoot.AddFilterValue(this._core.Config.GetConstraint("DateCreated"));
      whereValue.CompareOperator = EnumCompareOperator.NE;
      whereValue.Value = this._dateGroupingStarted;

      // The update loops read these fields back with GetConstraintValue under the same names.
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("GroupingValue"));
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("IDBandedDef"));
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("SelectedBandedProductID"));
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("SelectedBandedProductBaseID"));
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("SelectedBandedISObjectID"));
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("MinBandedPrice"));
      mainProducts.DynamicSql.SelectedFields.Add(_core.Config.GetConstraint("OtherBandedProductID"));
      mainProducts.DynamicSql.IncludeJoin = query;
      // The collection is paged with PageSize 100.
      mainProducts.PageSize = 100;

      // Unlike the DataSet variant, the join query is logged every time, not only when
      // _logEachQuery is set.
      logQuery(query, "join for " + _lastPhase);

      return mainProducts;
    }

    /// <summary>
    /// Drops tmpLevelParents if it exists and then runs sp_update_all_inlevels, in that order.
    /// </summary>
    void updateInlevelsTable()
    {
      _core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "if object_id('tmpLevelParents') is not null DROP TABLE tmpLevelParents", null);
      DebugMessage("  tmpLevelParents dropped.");

      _core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_all_inlevels", null);
      DebugMessage("  sp_update_all_inlevels finished.");
    }

    //asynchronní verze
    async Task updateInlevelsTableAsync()
    {
     // Same steps as updateInlevelsTable, with each database call awaited in turn so the drop
     // completes before the procedure starts.
     await _core.DBEngineMod.ExecuteNonQueryAsync(CommandType.Text, "if object_id('tmpLevelParents') is not null DROP TABLE tmpLevelParents", null);
      DebugMessage("  tmpLevelParents dropped.");

      await _core.DBEngineMod.ExecuteNonQueryAsync(CommandType.StoredProcedure, "sp_update_all_inlevels", null);
      DebugMessage("  sp_update_all_inlevels finished.");
    }

  }

}
