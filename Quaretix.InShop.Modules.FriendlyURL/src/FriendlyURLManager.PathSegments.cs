/*
 * Builds the pieces of friendly URLs for shop levels and products in one language.
 * TryCreateFriendlyURLPathForLanguage turns a level and its parents into a slash-separated path
 * and caches the parent part for each parent level and language.
 * TryCreateFriendlyURLProductNameForLanguage builds a product's name segment and picks which of
 * the product's Inlevels gives the parent level that the caller can then pass to the path builder.
 * Both get each name through GetNameAccordingPreferenceAndRename, which weighs rename records,
 * custom and automatic names, and can recurse into the language the attributes came from. Settings
 * decide which level types appear and whether products get level segments at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.ModuleInterface;
using Quaretix.InShop.Logging;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  public partial class FriendlyURLManager : IFriendlyURLManager, IDisposable
  {
    #region TryCreateFriendlyURLPathForLanguage

    /// <summary>
    /// Returns true with Path holding segments like "/a/b/c". It returns false with Path null when
    /// attributes or a name are missing, or after EdbItmNotExists. Parent segments come from the
    /// cache or from a walk over level.ParentLevels, and the target level's own segment is appended
    /// last. Example: FullStructure, a level URL, two type-1 parents at index 1 ("a") and index 0
    /// ("b"), and a target named "c" give "/a/b/c", because the loop runs from the last index to
    /// the first.
    /// </summary>
    private bool TryCreateFriendlyURLPathForLanguage(Level LevelObject, int LevelID, int LanguageID, ReferenceType RefersTo, bool URLEncode, FriendlyURLSettings Settings, InShopModuleInfrastructure Infrastructure, out string Path, bool ForcedDebugLog)
    {
      // Debug lines are written only when the current logging priority is at or below the given
      // threshold (20 here), or when ForcedDebugLog is set. The same pattern with other thresholds
      // recurs throughout.
      if (20 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
        DebugLog.Write("Vytvarim cestu pro LevelID=" + LevelID.ToString() + ", LanguageID=" + LanguageID.ToString(), ForcedDebugLog);

      Boolean Success = true;

      // Path is set before anything else so it stays null on every early false return. The only
      // exception is the product early exit below, which returns an empty string instead.
      Path = null;
      StringBuilder FriendlyPath;
      try
      {
        BusinessCore businessCore = Infrastructure.BusinessCore;

        Level level;
        // A caller that already holds the Level object skips the lookup by ID.
        if (null == LevelObject)
          level = businessCore.GetLevel(LevelID, false); // Disabled - bug: nesedi pocet parent levelu pri zamestnanci
        else
          level = LevelObject;

        FriendlyPath = new StringBuilder();

        // Under LevelsStructuredProductsFlat without the department and subdivision option, or
        // under DoNotUse, products get no level segments. This counts as success with an empty
        // path, not as failure.
        if (RefersTo == ReferenceType.Product &&
            ((Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat && !Settings.ProductsFlatOptionUseDepartmentAndSubdivision)
              || (Settings.LevelsStructure == LevelsStructureType.DoNotUse)))
        {
          Path = String.Empty;
          return true;
        }

        // The parent walk runs only when some parent could contribute a segment. Otherwise only
        // the target level's own segment, below, can reach the path.
        if (Settings.DepartmentInURL || Settings.SubdivisionInURL || (Settings.LevelsStructure == LevelsStructureType.FullStructure) || ((Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat) && (RefersTo == ReferenceType.Level)))
        {
          // ParentLevels below
          // 1) FullStructure: Chci zbytek
          // 2) Department/Subdivision: Chci zbytek
          // 3) LastLevelOnly: Nechci zbytek
          // 4) DoNotUse: Nepouzije se
          // 5) LevelsStructuredProductsFlat: Type u results se nepouzije, ale nepouziti Parent. Chceme Parent pouze pro Level, ne pro Produkt.

          LevelsCacheKey levelsCacheKey = new LevelsCacheKey(level.IDParentLevel, LanguageID);

          string[] friendlyurl_arr;
          // The cache key is the parent level ID plus the language, with Settings and RefersTo
          // passed alongside. All children of one parent therefore reuse one computation of the
          // parent segments.
          if (!GetFriendlyPathFromCache(Settings, RefersTo, levelsCacheKey, out friendlyurl_arr))
          {
            // Nebylo cachovano

            LevelParentCollection parentlevels = level.ParentLevels;
            if (null != parentlevels)
            {
              if (20 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                DebugLog.Write("Počet rodičovských kategorií " + (parentlevels as InShopCollection).Count.ToString(), ForcedDebugLog);
            }

            // parentlevels (order by Level DESC) je seradeno od shora do dola (kategorie vyssi uroven pred kategorii nizsi urovni)
            // jednotlive parentlevels[i].Level.Name se slozi dohromady
            // POZOR: Pri iteraci je treba presne iterovat parentlevels od konce do zacatku, protoze take pridavam AllStore, apod.

            Level childlevel;
            // Collects the unencoded parent names in iteration order. They are stored in the cache
            // this way, so one cache entry serves callers both with and without URLEncode.
            List<String> friendlyNames = new List<string>();
            bool IsLast = (parentlevels as InShopCollection).Last();
            // Walks from the last index to index 0, as the note above requires. Reversing the
            // direction would reverse the order of the segments.
            for (int i = (parentlevels as InShopCollection).Count - 1; i >= 0; i--)
            {
              childlevel = (parentlevels as LevelCollection)[i];
              if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                DebugLog.Write("zpracovávám kategorii IDLevel=" + childlevel.IDLevel.ToString() + ", Name=" + childlevel.Name, ForcedDebugLog);

              short childlevel_type = childlevel.Type;
              // Type 3 parents (with DepartmentInURL) and type 2 parents (with SubdivisionInURL)
              // are included for products. For level URLs they are included only when they are not
              // the target level itself, because the target gets its own segment after the loop.
              // Type 1 parents are included under FullStructure, or under
              // LevelsStructuredProductsFlat for level URLs only.
              if ((childlevel_type == 3 && Settings.DepartmentInURL && (RefersTo == ReferenceType.Product || (RefersTo == ReferenceType.Level && level.IDLevel != childlevel.IDLevel)))
                || (childlevel_type == 2 && Settings.SubdivisionInURL && (RefersTo == ReferenceType.Product || (RefersTo == ReferenceType.Level && level.IDLevel != childlevel.IDLevel)))
                || ((childlevel_type == 1) && Settings.LevelsStructure == LevelsStructureType.FullStructure)
                || (childlevel_type == 1 && Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat && RefersTo == ReferenceType.Level))
              {
                LevelLangAttrs attrs;
                // Jmena kategorii
                if (LanguageID == Infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
                {
                  attrs = childlevel.SelectedLevelLangAttrs;
                }
                else
                {
                  attrs = childlevel.LevelLangAttrs.FindValueByLanguage(LanguageID);
                }
                // If the requested language has no attributes, the default attributes are used. If
                // there are no defaults either, the method fails here, before anything is cached,
                // so the next call tries again.
                if (null == attrs)
                {
                  attrs = childlevel.DefaultLevelLangAttrs;
                  if (null == attrs)
                  {
                    DebugLog.Write("Prazdne jazykove atributy kategorie. Koncim.", LoggingPriority.LOW, ForcedDebugLog);
                    return false;
                  }
                }
                // Level names never carry a catalogue number: IncludeCatNumber is false and the
                // catalogue number is null. Renames come from _RenamedLevels.
                string name = GetNameAccordingPreferenceAndRename(Settings.PreferCustomNames, childlevel.IDLevel, LanguageID, _RenamedLevels, attrs.IDLanguage, attrs.AutoFriendlyName, attrs.FriendlyName, false, null, ForcedDebugLog);

                if (!String.IsNullOrEmpty(name))
                {
                  friendlyNames.Add(name);
                }
                else
                {
                  // An empty parent name makes the whole path fail for this language. Because this
                  // return happens before SetFriendlyPathToCache, the failure is not cached and is
                  // recomputed on each call.
                  if (50 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("HINT: Prazdne jmeno kategorie. ID=" + childlevel.IDLevel.ToString() + ", LanguageID=" + LanguageID.ToString(), ForcedDebugLog);
                  // Kategorie nedostupna v tomto jazyku (ProductsFlat)
                  return false;
                }
              }
              else
                DebugLog.Write("Nebude v adrese obsaženo.", LoggingPriority.DETAILED_DEBUG, ForcedDebugLog);
            }

            // When no parent contributed a name, a null array is cached rather than an empty one.
            // The append step below skips null arrays.
            if (friendlyNames.Count == 0)
              friendlyurl_arr = null;
            else
              friendlyurl_arr = friendlyNames.ToArray();

            SetFriendlyPathToCache(Settings, RefersTo, levelsCacheKey, friendlyurl_arr);
          }

          // Z cache nebo z vypocitaneho navratove hodnoty
          if (null != friendlyurl_arr)
          {
            // Each segment gets its own leading slash, and encoding happens only here, after the
            // cache. For example, a cached "a b" becomes "/a%20b" with URLEncode and "/a b"
            // without it.
            for (int i = 0; i < friendlyurl_arr.Length; i++)
            {
              FriendlyPath.Append("/");
              if (URLEncode)
                FriendlyPath.Append(Uri.EscapeDataString(friendlyurl_arr[i]));
              else
                FriendlyPath.Append(friendlyurl_arr[i]);
            }
          }
        }

        // posledni kategorie
        if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
          DebugLog.Write("zpracovávám cílovou kategorii IDLevel=" + level.IDLevel.ToString() + ", Name=" + level.Name, ForcedDebugLog);

        short level_type = level.Type;
        // A level URL always ends with the target level's own segment. A product's parent level is
        // appended only when its type matches the settings: type 1 under FullStructure or
        // LastLevelOnly, type 3 with DepartmentInURL, type 2 with SubdivisionInURL.
        if ((RefersTo == ReferenceType.Level) || (level_type == 1 && (Settings.LevelsStructure == LevelsStructureType.FullStructure || Settings.LevelsStructure == LevelsStructureType.LastLevelOnly)) || (level_type == 3 && Settings.DepartmentInURL) || (level_type == 2 && Settings.SubdivisionInURL))
        {
          // The slash is appended before the name is checked. A later false return leaves Path
          // null, so the half-built text is dropped.
          FriendlyPath.Append("/");

          LevelLangAttrs attrs;
          // Jmena kategorii
          if (LanguageID == Infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
          {
            attrs = level.SelectedLevelLangAttrs;
          }
          else
          {
            attrs = level.LevelLangAttrs.FindValueByLanguage(LanguageID);
          }
          if (null == attrs)
          {
            attrs = level.DefaultLevelLangAttrs;
            if (null == attrs)
            {
              DebugLog.Write("Prazdne jazykove atributy kategorie. Koncim.", LoggingPriority.LOW, ForcedDebugLog);
              return false;
            }
          }
          string name = GetNameAccordingPreferenceAndRename(Settings.PreferCustomNames, level.IDLevel, LanguageID, _RenamedLevels, attrs.IDLanguage, attrs.AutoFriendlyName, attrs.FriendlyName, false, null, ForcedDebugLog);

          if (!String.IsNullOrEmpty(name))
          {
            if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
              DebugLog.Write("Pridavam do cesty " + name, ForcedDebugLog);
            // The target segment is escaped here because it never passes through the cached array.
            if (URLEncode)
              name = Uri.EscapeDataString(name);
            FriendlyPath.Append(name);
          }
          else
          {
            if (50 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
              DebugLog.Write("HINT: Prazdne jmeno kategorie. ID=" + level.IDLevel.ToString() + ", LanguageID=" + LanguageID.ToString(), ForcedDebugLog);
            // Kategorie nedostupna v tomto jazyku (ProductsFlat)
            return false;
          }
        }
        else
          DebugLog.Write("Nebude v adrese obsaženo.", LoggingPriority.DETAILED_DEBUG, ForcedDebugLog);
      }
      catch (EdbItmNotExists)
      {
        // Only EdbItmNotExists is caught here, and the builder is reset. Any other exception
        // leaves the method to the caller.
        DebugLog.Write("WARNING: Výjimka EdbItmNotExists", LoggingPriority.ERROR, ForcedDebugLog);
        FriendlyPath = new StringBuilder();
        Success = false;
      }
      // Success is cleared only by the catch block. Every other failure has already returned false
      // directly.
      if (Success)
      {
        Path = FriendlyPath.ToString();
        DebugLog.Write("Vypocitana cesta " + Path, LoggingPriority.DETAILED_DEBUG, ForcedDebugLog);
        return true;
      }
      else
      {
        DebugLog.Write("WARNING! Cestu se nepodařilo vypočítat.", LoggingPriority.DEBUG, ForcedDebugLog);
        return false;
      }
    }
    #endregion

    #region CreateFriendlyURLProductName

    /// <summary>
    /// Same as the overload below, with URLCanonical false.
    /// </summary>
    private bool CreateFriendlyURLProductName(Product ProductObject, int ProductID, int? LanguageID, bool URLEncode, FriendlyURLSettings Settings, InShopModuleInfrastructure Infrastructure, out string ProductName, out int ParentLevelID, out Level ParentLevelObject, out string CatalogueNumber, bool ForcedDebugLog)
    {
      return CreateFriendlyURLProductName(ProductObject, ProductID, LanguageID, URLEncode, false, Settings, Infrastructure, out ProductName, out ParentLevelID, out ParentLevelObject, out CatalogueNumber, ForcedDebugLog);
    }

    /// <summary>
    /// Defaults the out values first: a null name, ParentLevelID -1, a null ParentLevelObject and
    /// an empty catalogue number. With a null LanguageID nothing else runs and the result is false.
    /// </summary>
    private bool CreateFriendlyURLProductName(Product ProductObject, int ProductID, int? LanguageID, bool URLEncode, bool URLCanonical, FriendlyURLSettings Settings, InShopModuleInfrastructure Infrastructure, out string ProductName, out int ParentLevelID, out Level ParentLevelObject, out string CatalogueNumber, bool ForcedDebugLog)
    {
      bool Success = false;

      ProductName = null;
      ParentLevelID = -1;
      ParentLevelObject = null;
      CatalogueNumber = string.Empty;

      BusinessCore businessCore = Infrastructure.BusinessCore;

      if (LanguageID != null)
        Success = TryCreateFriendlyURLProductNameForLanguage(ProductObject, ProductID, (int)LanguageID, URLEncode, URLCanonical, Settings, Infrastructure, out ProductName, out ParentLevelID, out ParentLevelObject, out CatalogueNumber, ForcedDebugLog);

      return Success;
    }

    /// <summary>
    /// Picks the name for one item. With PreferCustomNames it tries the custom name first: the
    /// renamed custom name, else FriendlyName prepared with the word separator. After that it tries
    /// the automatic name: the renamed automatic name, else a recursive call in FriendlyLanguageID
    /// when that differs from LanguageID, else AutoFriendlyName. Without PreferCustomNames the two
    /// groups swap order. The word separator and catalogue options come from the class's Settings
    /// member, not from the callers' Settings argument. The result can be null or empty, and
    /// callers treat that as failure.
    /// </summary>
    private string GetNameAccordingPreferenceAndRename(bool PreferCustomNames, int ItemID, int LanguageID, RenamedItems RenamedItems, int FriendlyLanguageID, string AutoFriendlyName, string FriendlyName, bool IncludeCatNumber, string CatalogueNumber, bool ForcedDebugLog)
    {
      if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
        DebugLog.Write("GetNameAccordingPreferenceAndRename(PreferCustomNames=" + PreferCustomNames.ToString() + ", ItemID=" + ItemID.ToString() + ", LanguageD=" + LanguageID.ToString() + ", ..., AutoFriendlyName=" + AutoFriendlyName + ", FriendlyName=" + FriendlyName + ").", ForcedDebugLog);

      string name = null;

      RenamedItemValue renamedItem;
      // Rename records are keyed by item ID and the requested language, not by the language the
      // attributes came from.
      bool renamedItemExists = RenamedItems.TryGetValue(new RenamedItemKey(ItemID, LanguageID), out renamedItem);

      if (renamedItemExists)
      {
        if (20 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
          DebugLog.Write("RenamedAutoFriendlyName=" + (renamedItem.RenamedAutoFriendlyName ?? "NULL") + ", RenamedFriendlyName=" + (renamedItem.RenamedFriendlyName ?? "NULL"), ForcedDebugLog);
      }
      else
      {
        if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
          DebugLog.Write("Zadny zaznam o prejmenovani.", ForcedDebugLog);
      }

      // When this flag ends false and IncludeCatNumber is set, the catalogue number is joined to
      // the name at the end. Any renamed name sets it true, so renamed names never get a catalogue
      // number.
      bool appendNumberToFriendlyURL = false;
      if (PreferCustomNames)
      {
        if (renamedItemExists)
        {
          if (renamedItem.RenamedFriendlyName != null)
          {
            name = renamedItem.RenamedFriendlyName;
            appendNumberToFriendlyURL = true;
          }
          else
          {
            Boolean onlyASCII;
            name = PrepareFriendlyName(FriendlyName, Settings.WordSeparator, out onlyASCII);
            // A prepared custom name gets the catalogue number only when
            // AppendCatalogueNumberToCustomFriendlyName is set, because the flag is the negation
            // of that setting.
            appendNumberToFriendlyURL = !Settings.AppendCatalogueNumberToCustomFriendlyName;
          }
        }
        else
        {
          Boolean onlyASCII;
          name = PrepareFriendlyName(FriendlyName, Settings.WordSeparator, out onlyASCII);
          appendNumberToFriendlyURL = !Settings.AppendCatalogueNumberToCustomFriendlyName;
        }

        // The fallback runs only when the custom name came out null or empty.
        if (String.IsNullOrEmpty(name))
        {
          if (renamedItemExists)
          {
            if (renamedItem.RenamedAutoFriendlyName != null)
            {
              name = renamedItem.RenamedAutoFriendlyName;
              appendNumberToFriendlyURL = true;
            }
            else
            {
              if (LanguageID != FriendlyLanguageID)
              {
                // The recursion passes FriendlyLanguageID as both languages, so the inner call
                // takes the equal-language branches and cannot recurse again. The inner call
                // already handles the catalogue number, which is why the flag here is true.
                // Example: LanguageID 2 with attributes from language 1 and no rename records
                // recurses into language 1. There it returns AutoFriendlyName with the number
                // joined, and the outer call does not join it a second time.
                name = GetNameAccordingPreferenceAndRename(PreferCustomNames, ItemID, FriendlyLanguageID, RenamedItems, FriendlyLanguageID, AutoFriendlyName, FriendlyName, IncludeCatNumber, CatalogueNumber, ForcedDebugLog);
                appendNumberToFriendlyURL = true;
              }
              else
              {
                name = AutoFriendlyName;
                appendNumberToFriendlyURL = false;
              }
            }
          }
          else
          {
            if (LanguageID != FriendlyLanguageID)
            {
              name = GetNameAccordingPreferenceAndRename(PreferCustomNames, ItemID, FriendlyLanguageID, RenamedItems, FriendlyLanguageID, AutoFriendlyName, FriendlyName, IncludeCatNumber, CatalogueNumber, ForcedDebugLog);
              appendNumberToFriendlyURL = true;
            }
            else
            {
              name = AutoFriendlyName;
              appendNumberToFriendlyURL = false;
            }
          }
        }
      }
      else
      {
        // Without PreferCustomNames the automatic name is tried first, by the same rules as the
        // automatic fallback above.
        if (renamedItemExists)
        {
          if (renamedItem.RenamedAutoFriendlyName != null)
          {
            name = renamedItem.RenamedAutoFriendlyName;
            appendNumberToFriendlyURL = true;
          }
          else
          {
            if (LanguageID != FriendlyLanguageID)
            {
              name = GetNameAccordingPreferenceAndRename(PreferCustomNames, ItemID, FriendlyLanguageID, RenamedItems, FriendlyLanguageID, AutoFriendlyName, FriendlyName, IncludeCatNumber, CatalogueNumber, ForcedDebugLog);
              appendNumberToFriendlyURL = true;
            }
            else
            {
              name = AutoFriendlyName;
              appendNumberToFriendlyURL = false;
            }
          }
        }
        else
        {
          if (LanguageID != FriendlyLanguageID)
          {
            name = GetNameAccordingPreferenceAndRename(PreferCustomNames, ItemID, FriendlyLanguageID, RenamedItems, FriendlyLanguageID, AutoFriendlyName, FriendlyName, IncludeCatNumber, CatalogueNumber, ForcedDebugLog);
            appendNumberToFriendlyURL = true;
          }
          else
          {
            name = AutoFriendlyName;
            appendNumberToFriendlyURL = false;
          }
        }

        // If the automatic side yielded nothing, the custom name is the last resort, with the same
        // catalogue-number rule as the custom branch above.
        if (String.IsNullOrEmpty(name))
        {
          if (renamedItemExists)
          {
            if (renamedItem.RenamedFriendlyName != null)
            {
              name = renamedItem.RenamedFriendlyName;
              appendNumberToFriendlyURL = true;
            }
            else
            {
              Boolean onlyASCII;
              name = PrepareFriendlyName(FriendlyName, Settings.WordSeparator, out onlyASCII);
              appendNumberToFriendlyURL = !Settings.AppendCatalogueNumberToCustomFriendlyName;
            }
          }
          else
          {
            Boolean onlyASCII;
            name = PrepareFriendlyName(FriendlyName, Settings.WordSeparator, out onlyASCII);
            appendNumberToFriendlyURL = !Settings.AppendCatalogueNumberToCustomFriendlyName;
          }
        }
      }

      // With DoNotAddToFriendlyName set, the number is never joined. Otherwise
      // ProductFriendlyNameJoiner places it according to the format, text identifier and bracket
      // settings.
      if (IncludeCatNumber && !appendNumberToFriendlyURL && Settings.ProductIDFormat != ItemIDInUrlType.DoNotAddToFriendlyName)
      {
        StringBuilder friendlyUrl = new StringBuilder();
        FriendlyURL.ProductFriendlyNameJoiner.JoinFriendlyName(friendlyUrl, name, CatalogueNumber, Settings.WordSeparator, Settings.ProductIDFormat, Settings.ProductIDTextIdentifier, Settings.ProductIDBrackets, false);
        name = friendlyUrl.ToString();
      }

      return name;
    }
    #endregion

    #region TryCreateFriendlyURLProductNameForLanguage

    /// <summary>
    /// Same as the overload below, with URLCanonical false.
    /// </summary>
    private bool TryCreateFriendlyURLProductNameForLanguage(Product ProductObject, int ProductID, int LanguageID, bool URLEncode, FriendlyURLSettings Settings, InShopModuleInfrastructure Infrastructure, out string ProductName, out int ParentLevelID, out Level ParentLevelObject, out string CatalogueNumber, bool ForcedDebugLog)
    {
      return TryCreateFriendlyURLProductNameForLanguage(ProductObject, ProductID, LanguageID, URLEncode, false, Settings, Infrastructure, out ProductName, out ParentLevelID, out ParentLevelObject, out CatalogueNumber, ForcedDebugLog);
    }

    /// <summary>
    /// Builds a product's name segment and chooses the Inlevels entry whose level becomes the
    /// product's parent in the URL. Parents are tried in passes: the currently selected level and
    /// then its visible sublevels (with ActualInLevelsInURL); next the preferred or nonpreferred
    /// level lists; then any visible Inlevels entry; finally a hidden type-4 entry or the first
    /// entry. Every exception is caught and gives false.
    /// </summary>
    private bool TryCreateFriendlyURLProductNameForLanguage(Product ProductObject, int ProductID, int LanguageID, bool URLEncode, bool URLCanonical, FriendlyURLSettings Settings, InShopModuleInfrastructure Infrastructure, out string ProductName, out int ParentLevelID, out Level ParentLevelObject, out string CatalogueNumber, bool ForcedDebugLog)
    {
      bool Success = true;

      ProductName = null;
      ParentLevelID = -1;
      ParentLevelObject = null;
      CatalogueNumber = string.Empty;

      try
      {
        BusinessCore businessCore = Infrastructure.BusinessCore;

        Product product;
        if (null == ProductObject)
          product = businessCore.GetProduct(ProductID, false); // Disabled - bug: nesedi pocet parent levelu pri zamestnanci
        else
          product = ProductObject;

        if (20 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
          DebugLog.Write("Zjišťuji pěkný název pro výrobek ProductID=" + product.IDProduct.ToString(), ForcedDebugLog);

        // The catalogue number is prepared before the name because the name step may join it. It
        // also stays in the out value when a later step fails.
        CatalogueNumber = PrepareCatalogueNumber(product.CatalogueNumber, Settings);

        // Jmena vyrobku
        ProductBaseLangAttrs productLangAttrs;
        // Attributes are chosen as for levels: the active language uses the preselected set,
        // others use the lookup, and both fall back to the defaults. Without defaults the method
        // returns false with no name.
        if (LanguageID == Infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
        {
          productLangAttrs = product.ProductBase.SelectedProductLangAttrs;
        }
        else
        {
          productLangAttrs = product.ProductLangAttrs.FindValueByLanguage(LanguageID);
        }
        if (null == productLangAttrs)
        {
          productLangAttrs = product.ProductBase.DefaultProductLangAttrs;
          if (null == productLangAttrs)
          {
            DebugLog.Write("Prazdne jazykove atributy kategorie. Koncim.", LoggingPriority.LOW, ForcedDebugLog);
            return false;
          }
        }

        // The rename lookup uses ProductID, not product.IDProduct, together with _RenamedProducts.
        // IncludeCatNumber is true, so the catalogue number can be joined.
        ProductName = GetNameAccordingPreferenceAndRename(Settings.PreferCustomNames, ProductID, LanguageID, _RenamedProducts, productLangAttrs.IDLanguage, productLangAttrs.AutoFriendlyName, productLangAttrs.FriendlyName, true, CatalogueNumber, ForcedDebugLog);

        // An empty name marks failure but does not return. Parent selection below still runs and
        // may fill ParentLevelID.
        if (String.IsNullOrEmpty(ProductName))
        {
          if (50 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
            DebugLog.Write("HINT: Prazdne jmeno vyrobku. ID=" + ProductID.ToString() + ", LanguageID=" + LanguageID.ToString(), ForcedDebugLog);
          Success = false;
        }
        else
        {
          if (URLEncode)
          {
            // EscapeDataString turns "=" into "%3D", which LeaveEqualUnescaped turns back. When
            // closing round brackets surround an appended or prefixed ID, any literal bracket left
            // after escaping is escaped explicitly, so none remains in the result.
            ProductName = Uri.EscapeDataString(ProductName);
            if (true == Settings.LeaveEqualUnescaped)
              ProductName = ProductName.Replace("%3D", "=");
            if (Settings.ProductIDBrackets == Quaretix.InShop.Misc.General.BracketsType.RoundClosingBrackets && (Settings.ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName || Settings.ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName))
            {
              ProductName = ProductName.Replace("(", "%28").Replace(")", "%29");
            }
          }
          if (20 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
            DebugLog.Write("Přečten pěkný název " + ProductName, ForcedDebugLog);
        }

        // In these layouts the product's path has no level segments, so no parent is picked and
        // ParentLevelID stays -1.
        if ((Settings.LevelsStructure == LevelsStructureType.DoNotUse) || (Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat && !Settings.ProductsFlatOptionUseDepartmentAndSubdivision))
        {
          // Neni treba resit parenty
          if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
            DebugLog.Write("Výběr parent-kategorie zařazení výrobku není vyžadován.", ForcedDebugLog);
        }
        else
        {
          // These two flags carry over through every pass below. Once a pass picks a parent, later
          // passes are skipped. includeInheritedAllstore limits which later candidates may replace
          // an earlier pick.
          bool ParentLevelIDSelected = false;
          bool includeInheritedAllstore = false;
          if (false == ParentLevelIDSelected && Settings.ActualInLevelsInURL)
          {
            if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
              DebugLog.Write("Výběr parent-kategorie zařazení výrobku podle aktuální kategorie", ForcedDebugLog);

            Level selectedLevel = Infrastructure.BaseShopManager.SelectedLevel;


            // A hidden or missing selected level skips the whole current-level pass.
            if (selectedLevel != null && !selectedLevel.Hidden)
            {
              if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                DebugLog.Write("Test existence aktuální kategorie v inlevels.", ForcedDebugLog);

              int selectedLevelID = selectedLevel.IDLevel;
              // Direct membership in the selected level wins first. The loop stops at the first
              // match.
              foreach (Inlevels ilvl in product.Inlevels as InlevelsCollection)
              {
                if (ilvl.IDLevel == selectedLevelID)
                {
                  ParentLevelID = ilvl.IDLevel;
                  ParentLevelObject = ilvl.Level;
                  ParentLevelIDSelected = true;

                  if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("Výrobek je zařazen přímo do aktuální kategorie (" + ilvl.Level.Name + ", ID=" + ilvl.IDLevel.ToString() + "). Beru toto zarazeni.", ForcedDebugLog);
                  break;
                }
              }

              if (!ParentLevelIDSelected)
              {
                if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                  DebugLog.Write("Test existence nekteré z podkategorií aktuální kategorie v inlevels.", ForcedDebugLog);

                // Nacteni z PageCache pokud exituje, jinak nacteni z DB bez cache
                SubLevelsTable subLevelsTable;
                // The sublevel table is stored in the page cache under the current level ID. Other
                // products rendered on the same page reuse it instead of querying again.
                string cacheKey = "ActualLevel_SubLevels_" + Infrastructure.BaseShopManager.ActualLevelID.ToString();
                subLevelsTable = (SubLevelsTable)Infrastructure.BaseShopManager.PageCache[cacheKey];
                if (null == subLevelsTable)
                {
                  if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("SubLevels není v PageCache, načítám data z DB.", ForcedDebugLog);

                  LevelCollection subLevelCollection = selectedLevel.ChildLevels;

                  // Restricts the child query to levels whose Hidden value is not 1, then builds
                  // the table from the tree that GetTree(100) returns.
                  FilterBindOperator eligibilityRootFilter = subLevelCollection.ViewFilter.FilterRoot as FilterBindOperator;

                  WhereFilterValue sqlFilterHidden = eligibilityRootFilter.AddFilterValue(businessCore.Config.GetConstraint("Hidden"));
                  sqlFilterHidden.Value = 1;
                  sqlFilterHidden.CompareOperator = EnumCompareOperator.IsNotEqualTo;

                  Tree tree = subLevelCollection.GetTree(100);
                  subLevelsTable = new SubLevelsTable(tree.Collection as LevelCollection);
                  Infrastructure.BaseShopManager.PageCache[cacheKey] = subLevelsTable;
                }

                // Takes the first Inlevels entry that lies anywhere in the selected level's
                // subtree.
                foreach (Inlevels ilvl in product.Inlevels as InlevelsCollection)
                {
                  if (subLevelsTable.ContainSubLevel(ilvl.IDLevel))
                  {
                    ParentLevelID = ilvl.IDLevel;
                    ParentLevelObject = ilvl.Level;
                    ParentLevelIDSelected = true;
                    break;
                  }
                }
                if (!ParentLevelIDSelected)
                {
                  if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("Zařazení výrobku v aktuální kategorii neexistuje.", ForcedDebugLog);
                }
              }
            }
          }

          // Canonical URLs and normal URLs each have their own preference mode.
          PreferLevels preferLevelChoice = PreferLevels.DoNotUse;
          if (URLCanonical)
            preferLevelChoice = Settings.PreferLevelsIdForProductInCanonicalURL;
          else
            preferLevelChoice = Settings.PreferLevelsIdForProductInURL;

          // This pass runs only when nothing is chosen yet and the active mode has its level list
          // configured.
          if (!ParentLevelIDSelected && ((preferLevelChoice == PreferLevels.PreferLevels && Settings.PreferredLevelIdForProductInURL != null) || (preferLevelChoice == PreferLevels.NonpreferLevels && Settings.NonpreferredLevelIdForProductInURL != null)))
          {
            if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
              DebugLog.Write("Výběr libovolné parent-kategorie zařazení výrobku", ForcedDebugLog);

            Inlevels chosenInlevels = null;

            int countOfInlevels = product.Inlevels.Count;
            for (int ilvlIndex = 0; ilvlIndex < countOfInlevels; ilvlIndex++)
            {
              Inlevels ilvl = product.Inlevels[ilvlIndex];

              if (!ilvl.Hidden)
              {
                if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                  DebugLog.Write("Testuji jako možného parenta zařazení " + ilvl.Level.Name + " (ID=" + ilvl.Level.IDLevel + ")", ForcedDebugLog);

                // A candidate is taken when nothing is chosen yet, when it is not inherited and no
                // non-inherited non-type-1 pick has set the flag, or when it is a non-inherited
                // type 1. Example with preferred entries [A inherited type 1, B non-inherited type
                // 3, C non-inherited type 1]: A is taken first; B replaces it and sets the flag; C
                // replaces B and stops the loop. The result is C.
                if (!ParentLevelIDSelected || !(ilvl.Inherited || includeInheritedAllstore) || (ilvl.Level.Type == 1 && !ilvl.Inherited))
                {
                  // In PreferLevels mode only preferred levels are candidates. In NonpreferLevels
                  // mode any level not marked nonpreferred is a candidate.
                  if (preferLevelChoice == PreferLevels.PreferLevels && _LevelsParentsInfo.IsLevelPreferred(ilvl.IDLevel, Settings.PreferredLevelIdForProductInURL))
                  {
                    // Prvni prioritni kategorie (a ne prioritni kategorii k ni nadrazene) pouzit jako cil
                    if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                      DebugLog.Write("Prozatím beru tuto kategorii.", ForcedDebugLog);
                    chosenInlevels = ilvl;
                    ParentLevelIDSelected = true;

                    // A non-inherited type 1 candidate ends the search. A non-inherited candidate
                    // of another type is kept, but after it only non-inherited type 1 entries can
                    // replace it.
                    if (!ilvl.Inherited)
                    {
                      if (ilvl.Level.Type == 1)
                      {
                        if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                          DebugLog.Write("Jedna se o Non-inherited kategorii typu normal, pouzivam tuto kategorii.", ForcedDebugLog);
                        break;
                      }
                      else
                      {
                        // Je-li prioritni nadkategorie oddeleni, cleneni, allstore
                        includeInheritedAllstore = true;
                        if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                          DebugLog.Write("Jedna se o Non-inherited oddeleni, cleneni nebo allstore.", ForcedDebugLog);
                      }
                    }
                  }
                  else if (preferLevelChoice == PreferLevels.NonpreferLevels && !_LevelsParentsInfo.IsLevelNonpreferred(ilvl.IDLevel, Settings.NonpreferredLevelIdForProductInURL))
                  {
                    if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                      DebugLog.Write("Prozatím beru tuto kategorii.", ForcedDebugLog);
                    chosenInlevels = ilvl;
                    ParentLevelIDSelected = true;

                    if (!ilvl.Inherited)
                    {
                      if (ilvl.Level.Type == 1)
                      {
                        if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                          DebugLog.Write("Jedna se o Non-inherited kategorii typu normal, pouzivam tuto kategorii.", ForcedDebugLog);
                        break;
                      }
                      else
                      {
                        // Je-li prioritni nadkategorie oddeleni, cleneni, allstore
                        includeInheritedAllstore = true;
                        if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                          DebugLog.Write("Jedna se o Non-inherited oddeleni, cleneni nebo allstore.", ForcedDebugLog);
                      }
                    }
                  }
                }
              }
            }

            // The out values are written only once the loop ends, so the last accepted candidate
            // wins.
            if (chosenInlevels != null)
            {
              ParentLevelID = chosenInlevels.IDLevel;
              ParentLevelObject = chosenInlevels.Level;
            }
          }
          // This pass uses the same replacement rules without any preference filter. With nothing
          // chosen yet, the first visible entry is always accepted.
          if (!ParentLevelIDSelected)
          {
            if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
              DebugLog.Write("Výběr libovolné parent-kategorie zařazení výrobku", ForcedDebugLog);

            Inlevels chosenInlevels = null;

            int countOfInlevels = product.Inlevels.Count;
            for (int ilvlIndex = 0; ilvlIndex < countOfInlevels; ilvlIndex++)
            {
              Inlevels ilvl = product.Inlevels[ilvlIndex];

              if (!ilvl.Hidden)
              {
                if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                  DebugLog.Write("Testuji jako možného parenta zařazení " + ilvl.Level.Name + " (ID=" + ilvl.Level.IDLevel + ")", ForcedDebugLog);

                if (!ParentLevelIDSelected || !(ilvl.Inherited || includeInheritedAllstore) || (ilvl.Level.Type == 1 && !ilvl.Inherited))
                {
                  if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("Prozatím beru tuto kategorii.", ForcedDebugLog);
                  chosenInlevels = ilvl;
                  ParentLevelIDSelected = true;

                  if (!ilvl.Inherited)
                  {
                    if (ilvl.Level.Type == 1)
                    {
                      if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Jedna se o Non-inherited kategorii typu normal, pouzivam tuto kategorii.", ForcedDebugLog);
                      break;
                    }
                    else
                    {
                      // Je-li prioritni nadkategorie oddeleni, cleneni, allstore
                      includeInheritedAllstore = true;
                      if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Jedna se o Non-inherited oddeleni, cleneni nebo allstore.", ForcedDebugLog);
                    }
                  }
                }
              }
            }

            if (chosenInlevels != null)
            {
              ParentLevelID = chosenInlevels.IDLevel;
              ParentLevelObject = chosenInlevels.Level;
            }
          }
          // This pass is reached only when no visible entry was accepted. It takes the first
          // hidden type-4 entry. Failing that, it takes the first entry of any kind, and with no
          // entries at all the method fails.
          if (!ParentLevelIDSelected)
          {
            bool yieldedDeliveredHidden = false;
            for (int i = 0; i < product.Inlevels.Count; i++)
            {
              Inlevels ilvl = product.Inlevels[i];

              if (ilvl.Hidden)
              {
                if (!yieldedDeliveredHidden && ilvl.Level.Type == 4)
                {
                  ParentLevelID = ilvl.IDLevel;
                  ParentLevelObject = ilvl.Level;
                  yieldedDeliveredHidden = true;
                }
              }
              else
              {
                ParentLevelID = ilvl.IDLevel;
                ParentLevelObject = ilvl.Level;
                if (150 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                  DebugLog.Write("WARNING! Chyba pri vyberu parenta výrobku ID=" + product.IDProduct, ForcedDebugLog);
                yieldedDeliveredHidden = true;
                break;
              }
            }
            if (!yieldedDeliveredHidden)
            {
              // A product without Inlevels cannot get a parent. ProductName may still hold a valid
              // name even though the result is false.
              if (product.Inlevels.Count == 0)
              {
                if (150 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                  DebugLog.Write("ERROR! Nelze vytvorit peknou URL - vyrobek nema zadne inlevels! ID=" + product.IDProduct, ForcedDebugLog);
                Success = false;
              }
              else
              {
                ParentLevelID = product.Inlevels[0].IDLevel;
                ParentLevelObject = product.Inlevels[0].Level;
                if (150 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
                  DebugLog.Write("WARNING! Chyba pri vyberu parenta výrobku ID=" + product.IDProduct + ". Pouzivam prvni zarazeni.", ForcedDebugLog);
              }
            }

          }
          if (Success)
            if (20 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog)
              DebugLog.Write("Pro vytvoření pěkné URL používám zařazení výrobku do kategorie IDLevel=" + ParentLevelID.ToString(), ForcedDebugLog);
        }
      }
      catch (Exception e)
      {
        // Any exception, such as a failed product lookup, is logged and turns into false. The out
        // values keep whatever was assigned before it was thrown.
        DebugLog.Write("ERROR! Při vytváření názvu výrobku nastala výjimka: " + e.Message, LoggingPriority.ERROR, ForcedDebugLog);
        Success = false;
      }
      return Success;
    }
    #endregion

  }
}
