/*
 * Loads shop languages, the category hierarchy, catalogue numbers, product placements, and
 * category and product names from SQL result sets, and builds a catalogue of unique friendly URL
 * names from them. Each call to ReadDataFromDatabase runs one query and passes the reader to
 * ReadDataFromRecordset. That method branches on ReadItemsType and fills tables the caller shares
 * across calls: LevelTypeTable and LevelsParentsInfo from hierarchy rows, ReverseCatNumbersTable
 * from catalogue numbers, and ProductInlevels from placements. The Level, ProductInLevels and
 * Product passes read those tables and the language catalogue, so the passes that fill them must
 * run first. ReadLevel and ReadProduct make each row's automatic and custom names unique, add them
 * to _FriendlyNamesCatalogue and record the ones that were renamed. A scheduler gates
 * initialization and retries it, and a one-time delayed reload check is started.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using System.Threading.Tasks;
using System.Threading;
using System.Text;
using System.Data;
using Quaretix.InShop.Modules.FriendlyURL.Collections;
using System.Data.SqlClient;
using System.Diagnostics;
using Quaretix.Logging;
using Quaretix.Logging.SimpleLog;
using InShopModuleInterface;
using System.Collections;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    public partial class FriendlyURLManager : IFriendlyURLManager, IDisposable
    {
        /// <summary>
        /// Strips every leading and trailing occurrence of the token and collapses each run of
        /// consecutive tokens into one. For example, "--a---b-" with "-" first becomes "a---b". At
        /// index 1 the dash is kept and prevIx is 1. The dash found at 2 is adjacent, so it is
        /// removed. The string is now "a--b", and the dash found again at 2 is removed too, giving
        /// "a-b". The token must not be empty: StartsWith("") is always true, so the first loop
        /// would never end. Callers check IsNullOrEmpty before calling.
        /// </summary>
        private string RemoveMultipleSubsequentCharacters(string OriginalString, string CharacterToRemoveMultiplicity)
        {
            string Result = OriginalString;
            string Character = CharacterToRemoveMultiplicity;
            int CharLength = Character.Length;
            while (Result.StartsWith(Character))
            {
                Result = Result.Remove(0, CharLength);
            }
            while (Result.EndsWith(Character))
            {
                Result = Result.Remove(Result.Length - CharLength, CharLength);
            }
            int ix = Result.IndexOf(Character);
            // int.MinValue ensures the first match is never treated as adjacent to a previous one,
            // and adding a positive token length to it cannot overflow.
            int prevIx = int.MinValue;
            while (ix >= 0)
            {
                // A match is redundant only if it starts exactly where the last kept token ended.
                // After a removal, ix stays where it is, so the next token that slides into place
                // is tested against the same prevIx.
                if (ix == prevIx + CharLength)
                {
                    Result = Result.Remove(ix, CharLength);
                }
                else
                {
                    prevIx = ix;
                    // The search advances by one character, not by the token length. With
                    // multi-character tokens, overlapping matches can therefore be found.
                    ix += 1;
                }
                // IndexOf throws if the start index is past the end of the string. The loop ends
                // instead when ix has run off the end after a removal or an advance.
                if (ix <= Result.Length - 1)
                    ix = Result.IndexOf(Character, ix);
                else ix = -1;
            }
            return Result;
        }

        /// <summary>
        /// Builds the suggested automatic name. It runs the item name through NormalizeName, then
        /// collapses runs of each replacement token so that no token repeats or appears at either
        /// end. For example, if normalization yields "-foo--bar-" with separator "-", the result is
        /// "foo-bar". Each later replacement token is collapsed only if it differs from the tokens
        /// already handled, because collapsing the same token twice changes nothing.
        /// </summary>
        public string SupposeAutoFriendlyName(string ItemName, FriendlyURLSettings Settings)
        {
            string Result = NormalizeName(ItemName, Settings);
            if (!string.IsNullOrEmpty(Settings.WordSeparator))
            {
                Result = RemoveMultipleSubsequentCharacters(Result, Settings.WordSeparator);
            }
            // The special-character replacement is collapsed only if special characters are
            // replaced by a character. If that character is the word separator, the previous step
            // has already handled it.
            if (!string.IsNullOrEmpty(Settings.SpecialCharactersReplacement)
                && Settings.SpecialCharactersReplacement != Settings.WordSeparator
                && Settings.SpecialCharacters == SpecialCharactersHandling.ReplaceByCharacter)
            {
                Result = RemoveMultipleSubsequentCharacters(Result, Settings.SpecialCharactersReplacement);
            }
            // The same rule applies to forbidden characters, which are also skipped if their
            // replacement equals the special-character replacement already collapsed.
            if (!string.IsNullOrEmpty(Settings.SpecialForbiddenCharactersReplacement)
                && Settings.SpecialForbiddenCharactersReplacement != Settings.WordSeparator
                && Settings.SpecialForbiddenCharactersReplacement != Settings.SpecialCharactersReplacement
                && Settings.SpecialForbiddenCharacters == SpecialCharactersHandling.ReplaceByCharacter)
            {
                Result = RemoveMultipleSubsequentCharacters(Result, Settings.SpecialForbiddenCharactersReplacement);
            }
            // Dots are always collapsed, unless the word separator is a dot, in which case the
            // first step has already done this.
            if (Settings.WordSeparator != ".")
            {
                Result = RemoveMultipleSubsequentCharacters(Result, ".");
            }
            // The result never ends with a dot.
            Result = Result.TrimEnd('.');
            // The original name and the suggested name are logged only when the debug threshold is
            // VERY_LOW or lower.
            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.VERY_LOW) DebugLog.Write("Pro název " + ItemName + " bylo navrženo pěkné jméno " + Result);
            return Result;
        }


        /// <summary>
        /// Records a level's type and parent in LevelsParentsInfo and always returns true. Any
        /// exception from Add reaches the per-row try/catch in the LevelsParents pass, which counts
        /// the row as a failure.
        /// </summary>
        private bool ReadLevelsParents(int LevelID, int ParentID, byte LevelType, LevelsParentsInfoCollection LevelsParentsInfo)
        {
            LevelsParentsInfo.Add(LevelID,
                new LevelParentsInfo(LevelType, ParentID, null, null)
                );

            return true;
        }

        /// <summary>
        /// Načte kategorii z databáze 
        /// a přidá jej do stromu.
        /// Nepřidá odkazovaný jazyk do kategorie.
        /// Neprovádí kontrolu, jestli je existuje dostatečný výrobek 
        /// s touto kategorií v relevantním jazyce.
        /// </summary>
        /// <param name="LevelID">ID kategorie</param>
        /// <param name="LanguageID">ID jazyka kategorie</param>
        /// <param name="AutoFriendlyName">Automaticky generovane pěkné kategorie</param>
        /// <param name="FriendlyName">Pěkný název kategorie</param>
        /// <param name="LevelsParentsInfo">Kolekce rodičů kategorií</param>
        /// <param name="OutTreeItemValue">
        /// Výstup:
        /// Uzel pěkných jmen ve kterém byl odkazovaný název vytvořen (není závislé na jazyku)
        /// </param>
        /// <returns>
        /// Podařilo se načíst a přidat alespoň jeden název kategorie.
        /// (Neznamená to, že je název ihned plně použitelný, jelikož není prověřeno, 
        /// jestli je alespoň jedna kategorie výrobku i s jazykem použitelná)
        /// </returns>
        private bool ReadLevel(int LevelID, int LanguageID, string AutoFriendlyName, string FriendlyName, LevelsParentsInfoCollection LevelsParentsInfo,
            NumberedItemsLookupTable UniquenessLookupTable, out int OKNamesCounter, out int KONamesCounter, out ItemsTreeValue OutTreeItemValue)
        {
            OutTreeItemValue = null;
            // Uniqueness and catalogue placement are scoped to one entry: the level's parent ID as
            // resolved by GetLevelsParentIDBySettings from the current settings.
            InLevelsList InLevels = new InLevelsList();
            InLevels.Add(
                LevelsParentsInfo.GetLevelsParentIDBySettings(LevelID, Settings)
                );
            // Result is never set to false. Success and failure are reported only through
            // OKNamesCounter and KONamesCounter.
            bool Result = true;
            OKNamesCounter = 0;
            KONamesCounter = 0;
            ItemsTreeValue AutoItemTreeItemValue = null;
            ItemsTreeValue CustomItemTreeItemValue = null;
            string SupposedAutoFriendlyName = null;
            string SupposedCustomFriendlyName = null;
            // This is set when GenerateUniqueFriendlyName had to alter the automatic name, so the
            // altered name can be recorded in _RenamedLevels.
            bool RemeberRenamed = false;

            // An empty or null automatic name counts as one failure. The custom name is still
            // processed below.
            if (!string.IsNullOrEmpty(AutoFriendlyName))
            {
                // A null return means no unique name could be produced, which is counted as a
                // failure. The false argument adds the name as not preferred.
                SupposedAutoFriendlyName = GenerateUniqueFriendlyName(AutoFriendlyName, LanguageID, InLevels, LevelID, false, ItemTypes.Level, UniquenessLookupTable);
                if (SupposedAutoFriendlyName != null)
                {
                    if (AutoFriendlyName != SupposedAutoFriendlyName)
                        RemeberRenamed = true;
                    // If AddItem returns false, neither counter changes for the automatic name.
                    // OutTreeItemValue remains null unless the custom name succeeds.
                    if (_FriendlyNamesCatalogue.AddItem(SupposedAutoFriendlyName, ItemTypes.Level, LevelID, false, LanguageID, InLevels, out AutoItemTreeItemValue))
                    {
                        OutTreeItemValue = AutoItemTreeItemValue;
                        if (RemeberRenamed)
                            _RenamedLevels.AddAutoFriendlyName(LevelID, LanguageID, SupposedAutoFriendlyName);
                        OKNamesCounter++;
                    }
                }
                else KONamesCounter++;
            }
            else KONamesCounter++;

            // An empty custom name adds nothing and changes neither counter.
            if (!string.IsNullOrEmpty(FriendlyName))
            {
                // This replaces URL-problem characters with the word separator and reports whether
                // anything changed.
                FriendlyName = PrepareFriendlyName(FriendlyName, Settings.WordSeparator, out bool FriendlyNameModifiedBySettings);
                // A custom name equal to the raw automatic name, compared before the uniqueness
                // adjustment, is not added a second time unless custom names are preferred. Only a
                // rename caused by PrepareFriendlyName is recorded, against the unique automatic
                // name, which can be null if that name failed.
                if (FriendlyName == AutoFriendlyName && !Settings.PreferCustomNames)
                {
                    if (FriendlyNameModifiedBySettings)
                        _RenamedLevels.AddFriendlyName(LevelID, LanguageID, SupposedAutoFriendlyName);
                }
                else
                {
                    // PreferCustomNames is passed as the preferred flag, so a preferred custom
                    // name competes for uniqueness as the primary name.
                    SupposedCustomFriendlyName = GenerateUniqueFriendlyName(FriendlyName, LanguageID,
                        InLevels, LevelID, Settings.PreferCustomNames, ItemTypes.Level, UniquenessLookupTable
                        );
                    if (SupposedCustomFriendlyName != null)
                    {
                        // A uniqueness adjustment also counts as a modification, so the final
                        // unique name gets recorded as renamed.
                        if (FriendlyName != SupposedCustomFriendlyName)
                            FriendlyNameModifiedBySettings = true;
                        if (_FriendlyNamesCatalogue.AddItem(SupposedCustomFriendlyName, ItemTypes.Level, LevelID, Settings.PreferCustomNames, LanguageID, InLevels, out CustomItemTreeItemValue))
                        {
                            // When both names are added, the custom name's node overrides the
                            // automatic one as the output node.
                            OutTreeItemValue = CustomItemTreeItemValue;
                            if (FriendlyNameModifiedBySettings)
                                _RenamedLevels.AddFriendlyName(LevelID, LanguageID, SupposedCustomFriendlyName);
                            OKNamesCounter++;
                        }
                        else KONamesCounter++;
                    }
                }
            }
            // When both names were added to distinct level nodes, the node of the name that is not
            // preferred is flagged. For example, if PreferCustomNames is true, the automatic node
            // is marked IsUnpreferredName.
            if (Settings.RedirectToPreferredName)
            {
                if (AutoItemTreeItemValue != null
                    && CustomItemTreeItemValue != null
                    && AutoItemTreeItemValue != CustomItemTreeItemValue
                    && AutoItemTreeItemValue.ItemType == ItemTypes.Level
                    && CustomItemTreeItemValue.ItemType == ItemTypes.Level)
                {
                    if (Settings.PreferCustomNames) AutoItemTreeItemValue.IsUnpreferredName = true;
                    else CustomItemTreeItemValue.IsUnpreferredName = true;
                }
            }

            return Result;
        }

        /// <summary>
        /// Generates names for a product in each language of Languages, reusing the same raw
        /// automatic and custom names for each. ReadProduct always returns true, so the counters
        /// from every language are summed. The tree node of each added name is discarded, and the
        /// method always returns true.
        /// </summary>
        private bool ReadProductForMultipleLanguages(int ProductID, InLevelsList InLevels, LanguageIDs Languages, string AutoFriendlyName,
            string FriendlyName, LevelsParentsInfoCollection LevelsParentsInfo,
            NumberedItemsLookupTable UniquenessLookupTable, Dictionary<int, string> ReverseCatNumbersTable, out int OKNamesCounter, out int KONamesCounter)
        {
            OKNamesCounter = 0;
            KONamesCounter = 0;
            // Here, GetEnumerator is a property of LanguageIDs rather than a method call.
            IEnumerator<int> LanguagesEnumerator = Languages.GetEnumerator;
            while (LanguagesEnumerator.MoveNext())
            {
                int LanguageID = LanguagesEnumerator.Current;
                if (ReadProduct(ProductID, InLevels, LanguageID, AutoFriendlyName, FriendlyName,
                        LevelsParentsInfo, UniquenessLookupTable, ReverseCatNumbersTable, out int NamesCounter, out int NCounter, out ItemsTreeValue ItemTreeItemValue))
                {
                    OKNamesCounter += NamesCounter;
                    KONamesCounter += NCounter;
                }
            }
            return true;
        }

        /// <summary>
        /// Načte výrobek z databáze 
        /// a vygeneruje pro něj jednoznačný FriendlyName, ku kterému ho přidá do stromu.
        /// Přidá přislušný jazyk výrobku do kolekce FriendlyNames.
        /// Neprovádí kontrolu, jestli je daný výrobek dostatečný - viz Genrate.
        /// </summary>
        /// <param name="ProductID">ID výrobku</param>
        /// <param name="LanguageID">ID jazyka výrobku</param>
        /// <param name="InLevels">ID kategorií, ve kterých se výrobek nachází</param>
        /// <param name="FriendlyName">Požadovaný pěkný název, který se upraví na jednoznačný a přidá se k němu</param>
        /// <param name="LevelsParentsInfo">Tabulka s relacemi ParentID-LevelID</param>
        /// <param name="ReverseCatNumbersTable">Tabulka s relacemi ProductID-CatalogueNumber</param>
        /// <returns>
        /// Podařilo se načíst a přidat alespoň jeden název výrobku.
        /// (Neznamená to, že je název ihned plně použitelný, jelikož není prověřeno, 
        /// jestli je alespoň jedna kategorie výrobku i s jazykem použitelná)
        /// </returns>
        private bool ReadProduct(int ProductID, InLevelsList InLevels, int LanguageID, string AutoFriendlyName,
            string FriendlyName, LevelsParentsInfoCollection LevelsParentsInfo,
            NumberedItemsLookupTable UniquenessLookupTable, Dictionary<int, string> ReverseCatNumbersTable, out int OKNamesCounter,
            out int KONamesCounter, out ItemsTreeValue OutTreeItemValue)
        {
            // Result is never set to false. Success and failure are reported only through the two
            // counters.
            OutTreeItemValue = null;
            bool Result = true;
            OKNamesCounter = 0;
            KONamesCounter = 0;
            ItemsTreeValue AutoItemTreeItemValue = null;
            ItemsTreeValue CustomItemTreeItemValue = null;
            string SupposedAutoFriendlyName = null;
            string SupposedCustomFriendlyName = null;
            bool RemeberRenamed = false;
            // These flags record whether a catalogue number was joined into the automatic name and
            // into the custom name. At the equality check below, two names count as the same only
            // if both received the same treatment.
            bool PrefixPartStatusChanged = false;
            bool PrefixCustomPartStatusChanged = false;

            if (!string.IsNullOrEmpty(AutoFriendlyName))
            {
                // ReverseCatNumbersTable is filled only under these two formats, and only for
                // products with a non-empty catalogue number. A product missing from it keeps the
                // name without the number part.
                if ((Settings.ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName
                    || Settings.ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName)
                    && ReverseCatNumbersTable.TryGetValue(ProductID, out string CatNumber))
                {
                    // The catalogue number is joined to the name using the separator, text
                    // identifier and brackets from the settings. ProductIDFormat decides whether
                    // it is prefixed or appended.
                    StringBuilder collector = new StringBuilder();
                    ProductFriendlyNameJoiner.JoinFriendlyName(collector, AutoFriendlyName, CatNumber,
                        Settings.WordSeparator, Settings.ProductIDFormat, Settings.ProductIDTextIdentifier, Settings.ProductIDBrackets, false);
                    AutoFriendlyName = collector.ToString();
                    PrefixPartStatusChanged = true;
                }
                // A language abbreviation is appended if the settings append languages to names
                // and either always include them or include them only for non-default languages.
                // For example, with default language ID 1 and NonDefaultOnly, a row with
                // LanguageID 2 gets the suffix and a row with LanguageID 1 does not.
                if (Settings.LanguageFormat == LanguageInUrlType.AppendToFriendlyName
                    && (Settings.LanguageInFriendlyUrl == UseLanguageInUrl.Always
                        || (Settings.LanguageInFriendlyUrl == UseLanguageInUrl.NonDefaultOnly
                        && LanguageID != _LanguagesCatalogue.GetDefaultLanguageItem().LanguageID)
                        )
                    )
                {
                    string LanguageAbbr = _LanguagesCatalogue.TryTranslateToLanguageAbbrev(LanguageID);
                    // If the language ID has no abbreviation, the name stays without a language
                    // part. The language part goes after the already joined catalogue number.
                    if (LanguageAbbr != null)
                    {
                        StringBuilder collector = new StringBuilder();
                        ProductFriendlyNameJoiner.Join(collector, AutoFriendlyName, LanguageAbbr,
                            Settings.Extension, Settings.WordSeparator, Settings.LanguageFormat, Settings.LanguageTextIdentifier, Settings.LanguageBrackets,
                            null, Settings.ExtensionForLevels, Settings.ExtensionForProducts, false);
                        AutoFriendlyName = collector.ToString();
                    }
                }
                // Uniqueness is checked on the fully composed name. The product's category IDs
                // serve as its context.
                SupposedAutoFriendlyName = GenerateUniqueFriendlyName(AutoFriendlyName, LanguageID, InLevels, ProductID, false, ItemTypes.Product, UniquenessLookupTable);
                if (SupposedAutoFriendlyName != null)
                {
                    if (AutoFriendlyName != SupposedAutoFriendlyName)
                        RemeberRenamed = true;
                    // Both the success and the failure of adding the name are logged at the HIGH
                    // threshold. A failed add changes neither counter for the automatic name.
                    if (_FriendlyNamesCatalogue.AddItem(SupposedAutoFriendlyName, ItemTypes.Product, ProductID, false, LanguageID, InLevels, out AutoItemTreeItemValue))
                    {
                        if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write($"Product friendly name: '{SupposedAutoFriendlyName}' added for LanguageID: {LanguageID}");
                        OutTreeItemValue = AutoItemTreeItemValue;
                        if (RemeberRenamed)
                            _RenamedProducts.AddAutoFriendlyName(ProductID, LanguageID, SupposedAutoFriendlyName);
                        OKNamesCounter++;
                    } else
                        if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write($"Product friendly name: '{SupposedAutoFriendlyName}' was not added for LanguageID: {LanguageID}");
                }
                else KONamesCounter++;
            }
            else KONamesCounter++;

            if (!string.IsNullOrEmpty(FriendlyName))
            {
                // EscapeCharacterReplaced becomes true if PrepareFriendlyName changed anything.
                // This includes trimming dots, not only replacing characters.
                FriendlyName = PrepareFriendlyName(FriendlyName, Settings.WordSeparator, out bool EscapeCharacterReplaced);
                // Custom names get a catalogue number only when
                // AppendCatalogueNumberToCustomFriendlyName is set, and they never get a language
                // suffix.
                if (Settings.AppendCatalogueNumberToCustomFriendlyName)
                {
                    if ((Settings.ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName
                        || Settings.ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName)
                        && ReverseCatNumbersTable.TryGetValue(ProductID, out string CustomCatNumber))
                    {
                        StringBuilder collector = new StringBuilder();
                        ProductFriendlyNameJoiner.JoinFriendlyName(collector, FriendlyName, CustomCatNumber,
                            Settings.WordSeparator, Settings.ProductIDFormat, Settings.ProductIDTextIdentifier, Settings.ProductIDBrackets, false);
                        FriendlyName = collector.ToString();
                        PrefixCustomPartStatusChanged = true;
                    }
                }
                // AutoFriendlyName may now contain the catalogue number and language part. For
                // example, if "chair" was joined with "A1" in both names, both flags are true and
                // the strings match, so the custom name is skipped. If only the automatic name was
                // joined, the flags differ and the custom name is added separately.
                if (FriendlyName == AutoFriendlyName && PrefixCustomPartStatusChanged == PrefixPartStatusChanged && !Settings.PreferCustomNames)
                {
                    if (EscapeCharacterReplaced)
                        _RenamedProducts.AddFriendlyName(ProductID, LanguageID, SupposedAutoFriendlyName);
                }
                else
                {
                    SupposedCustomFriendlyName = GenerateUniqueFriendlyName(FriendlyName, LanguageID,
                        InLevels, ProductID, Settings.PreferCustomNames, ItemTypes.Product, UniquenessLookupTable
                        );
                    if (SupposedCustomFriendlyName != null)
                    {
                        if (FriendlyName != SupposedCustomFriendlyName)
                            EscapeCharacterReplaced = true;
                        // A failed add of the custom name counts as a failure. For the automatic
                        // name, a failed add is not counted.
                        if (_FriendlyNamesCatalogue.AddItem(SupposedCustomFriendlyName, ItemTypes.Product, ProductID, Settings.PreferCustomNames, LanguageID, InLevels, out CustomItemTreeItemValue))
                        {
                            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write($"Product friendly name: '{SupposedCustomFriendlyName}' added for LanguageID: {LanguageID}");
                            OutTreeItemValue = CustomItemTreeItemValue;
                            if (EscapeCharacterReplaced)
                                _RenamedProducts.AddFriendlyName(ProductID, LanguageID, SupposedCustomFriendlyName);
                            OKNamesCounter++;
                        } else
                        {
                            KONamesCounter++;
                            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write($"Product friendly name: '{SupposedCustomFriendlyName}' was not added for LanguageID: {LanguageID}");
                        }
                    }
                }
            }
            // As in ReadLevel, the node of the name that is not preferred is flagged when both
            // names were added as separate nodes and the item type checks pass.
            if (Settings.RedirectToPreferredName)
            {
                if (AutoItemTreeItemValue != null
                    && CustomItemTreeItemValue != null
                    && AutoItemTreeItemValue != CustomItemTreeItemValue
                    && AutoItemTreeItemValue.ItemType == 0
                    && CustomItemTreeItemValue.ItemType == ItemTypes.Product)
                {
                    if (Settings.PreferCustomNames) AutoItemTreeItemValue.IsUnpreferredName = true;
                    else CustomItemTreeItemValue.IsUnpreferredName = true;
                }
            }

            return Result;
        }

        /// <summary>
        /// Načte jazyk z databáze a přidá jej do katalogu jazyků.
        /// </summary>
        /// <param name="LanguageID">ID jazyka</param>
        /// <param name="LanguageAbbr">Zkratka jazyka</param>
        /// <param name="isDefault">Je to výchozí jazyk?</param>
        /// <returns>
        /// Podařilo se načíst a přidat alespoň jeden jazyk.
        /// </returns>
        private bool ReadLanguage(int LanguageID, string LanguageAbbr, bool isDefault)
        {
            // There is no try block here. An exception from Add stops the whole Language pass and
            // reaches the catch in ReadDataFromDatabase, which returns false after the reader is
            // closed.
            _LanguagesCatalogue.Add(LanguageID, LanguageAbbr, isDefault);
            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.LOW) DebugLog.Write("Přidán jazyk \"" + LanguageAbbr + "\", ID=" + LanguageID.ToString());
            return true;
        }

        /// <summary>
        /// Inkrementuje bud OK nebo KO counter.
        /// </summary>
        /// <param name="Success">Operace byla úspěšská (jinak KO)</param>
        private void UpdateCounters(bool Success, ref int OKCounter, ref int KOCounter)
        {
            if (Success) OKCounter++;
            else KOCounter++;
        }

        private void UpdateProcessingFlags(string Current, bool Is)
        {
        }

        /// <summary>
        /// Upraví ly friendlyname,aby neobsahoval znaky problematické pro url address.<br />
        /// Všechny zakázané znaky awv "FriendlyName" řetězci jsou nahrazeny WordSeparator.<br />
        /// Zbytečné WordSeparatory na začátku a na konci jsou odstraněny.<br />
        /// FriendlyName nesmí být prázdný řetězec ani null!
        /// </summary>
        /// <param name="FriendlyName">
        /// FriendlyName, na kterém proběhne úprava, přičemž jeho výstupní hodnota funkce může být stejná.
        /// </param>
        /// <param name="Modified">Při funkci se pokousel odstranit nějaké neplatné znaky?</param>
        /// <returns>
        /// Upravený FriendlyName (modifikovaný pokus o odstranění neplatných znaků) 
        /// nebo zůstal v původním stavu - pokud neobsahuje znaky, 
        /// které mohou způsobit problémy v urladrese nebo se nedá úvodními a koncovými znaky 
        /// WordSeparator vyřešit ze zcela bezpečně.
        /// </returns>
        private string PrepareFriendlyName(string FriendlyName, string WordSeparator, out bool Modified)
        {
            // Null and empty names are returned unchanged, with Modified set to false.
            if (string.IsNullOrEmpty(FriendlyName))
            {
                Modified = false;
                return FriendlyName;
            }
            string before = FriendlyName;
            // Replaces each of the eight URL-problem characters with the separator and trims dots
            // from both ends. The resulting runs of separators are not collapsed. For example,
            // "a/b?c." with "-" becomes "a-b-c", and Modified is true.
            string after = FriendlyName.Replace("/", WordSeparator).Replace("\\", WordSeparator)
                .Replace("@", WordSeparator).Replace("?", WordSeparator)
                .Replace("&", WordSeparator).Replace("#", WordSeparator)
                .Replace("*", WordSeparator).Replace("\"", WordSeparator)
                .Trim('.');
            Modified = (after != before);
            return after;
        }

        /// <summary>
        /// Reads every row of one result set according to ItemsType, fills the shared tables and
        /// catalogues, and stores OK and KO counts in GlobalStats. It returns true if at least one
        /// item succeeded or nothing failed. An empty reader therefore gives true, and 0 successes
        /// with 3 failures gives false.
        /// </summary>
        private bool ReadDataFromRecordset(SqlDataReader Recordset, ReadItemsType ItemsType, 
            LevelsParentsInfoCollection LevelsParentsInfo, ProductsInlevelsList ProductInlevels,
            NumberedItemsLookupTable UniquenessLookupTable, Dictionary<int, string> ReverseCatNumbersTable, Dictionary<int, int> LevelTypeTable)
        {
            int OKCounter = 0, KOCounter = 0;
            int LevelID = -1;
            Boolean Result;
            int AutoOK, AutoKO;
            ItemsTreeValue CurrentTreeItemValue = null;
            int ProductIDInTable, LanguageID, TableLevelsID;
            // The default language is read once, before any rows are read. If no languages are
            // loaded yet, it is null and default-language fallback nodes are never captured.
            LanguageItem DefaultLanguage = _LanguagesCatalogue.GetDefaultLanguageItem();
            bool IsDefaultLanguage;

            switch (ItemsType)
            {
                // Columns: 0 LevelID, 1 ParentID, 2 level type as a byte. Each row has its own
                // try/catch, so a row that cannot be read is counted as a failure and the loop
                // continues.
                case ReadItemsType.LevelsParents:
                    // uložení hodnot ParentID
                    while (Recordset.Read())
                    {
                        try
                        {
                            if (!(Recordset.IsDBNull(0)
                                || Recordset.IsDBNull(1)
                                || Recordset.IsDBNull(2)
                                ))
                            {
                                LevelID = Recordset.GetInt32(0);
                                int ParentID = Recordset.GetInt32(1);
                                byte LevelType = Recordset.GetByte(2);
                                // The ProductInLevels pass later reads this table with the
                                // dictionary indexer, so every level used by a product placement
                                // must appear here first.
                                LevelTypeTable[LevelID] = LevelType;
                                Result = ReadLevelsParents(LevelID, ParentID, LevelType, LevelsParentsInfo);
                            }
                            else
                            {
                                Result = false;
                                DebugLog.Write("WARNING! Některá požadovaná data jsou NULL. LevelParent nebyl přidán.", LoggingPriority.HIGH);
                                GlobalStats._Stats.ErrorQueue.Add("WARNING! Některá požadovaná data jsou NULL. LevelParent nebyl přidán.");
                            }
                            UpdateCounters(Result, ref OKCounter, ref KOCounter);
                        }
                        catch (Exception e)
                        {
                            DebugLog.Write(e, LoggingPriority.HIGH);
                            GlobalStats._Stats.ErrorQueue.Add(e.Message + e.StackTrace);
                            UpdateCounters(false, ref OKCounter, ref KOCounter);
                        }
                    }
                    if (_DebugLogCurrentLoggingPriority <= LoggingPriority.MEDIUM) DebugLog.Write("Načteno " + OKCounter.ToString() + " LevelsParents, počet chyb: " + KOCounter.ToString());
                    GlobalStats._Stats.LevelsParentsOK.Value = OKCounter;
                    GlobalStats._Stats.LevelsParentsKO.Value = KOCounter;
                    break;
                // Columns: 0 LevelID, 1 LanguageID, 2 automatic name, 3 custom name. Rows must be
                // grouped by LevelID. For each level, the languages without their own row are
                // collected and then attached to the default-language node when the next level
                // starts. This pass has no per-row try/catch.
                case ReadItemsType.Level:
                    int CurrentLevelID = -1;
                    LanguageIDs CurrentLanguages = null;
                    ItemsTreeValue CurrentLevelTreeItemValue = null;
                    while (Recordset.Read())
                    {
                        if (!(Recordset.IsDBNull(0)
                            || Recordset.IsDBNull(1)
                            ))
                        {
                            LevelID = Recordset.GetInt32(0);
                            LanguageID = Recordset.GetInt32(1);
                            string AutoFriendlyName, FriendlyName;
                            if (Recordset.IsDBNull(2)) AutoFriendlyName = null; else AutoFriendlyName = Recordset.GetString(2);
                            if (Recordset.IsDBNull(3)) FriendlyName = null; else FriendlyName = Recordset.GetString(3);

                            Result = ReadLevel(LevelID, LanguageID, AutoFriendlyName, FriendlyName,
                                LevelsParentsInfo, UniquenessLookupTable,
                                out AutoOK, out AutoKO, out CurrentTreeItemValue);
                            if (Result)
                            {
                                // A new level ID flushes the previous level. For example, take
                                // languages {1,2,3} with default 1, and level 10 with rows for
                                // languages 1 and 2. The remaining {3} is attached to the node of
                                // language 1, so language 3 resolves through the default name.
                                if (CurrentLevelID != LevelID)
                                {
                                    if (CurrentLevelID != -1) // nebyl to první průchod cyklem
                                        if (!(CurrentLanguages.IsEmpty
                                            || CurrentLevelTreeItemValue == null))
                                        {
                                            _FriendlyNamesCatalogue.AddLanguaguesToItem(CurrentLevelTreeItemValue, CurrentLanguages);
                                        }
                                    // A copy is taken so that deleting IDs does not change the
                                    // language catalogue itself.
                                    CurrentLanguages = _LanguagesCatalogue.GetCopyLanguageIDs();
                                    CurrentLevelTreeItemValue = null;
                                    CurrentLevelID = LevelID;
                                }

                                // odebrání jazyka, kterýho budu plnit - jako že rozhodně nemůže selhat
                                CurrentLanguages.DeleteID(LanguageID);

                                // Only the default language's node becomes the fallback. If a
                                // level has no default-language row, or that name was not added,
                                // its leftover languages are not attached anywhere.
                                if (DefaultLanguage != null
                                    && LanguageID == DefaultLanguage.LanguageID)
                                {
                                    CurrentLevelTreeItemValue = CurrentTreeItemValue;
                                }
                            }

                            OKCounter += AutoOK;
                            KOCounter += AutoKO;
                        }
                        else
                        {
                            Result = false;
                            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write("WARNING! Některá požadovaná data jsou NULL. Název kategorie nebyl přidán.");
                            GlobalStats._Stats.ErrorQueue.Add("WARNING! Některá požadovaná data jsou NULL. Název kategorie nebyl přidán.");
                            KOCounter++;
                        }
                    }

                    // The last level never sees a following ID, so it is flushed here after the
                    // loop.
                    if (CurrentLevelID != -1) // nebyl to první průchod cyklem
                        if (!(CurrentLanguages.IsEmpty
                            || CurrentLevelTreeItemValue == null))
                        {
                            _FriendlyNamesCatalogue.AddLanguaguesToItem(CurrentLevelTreeItemValue, CurrentLanguages);
                        }

                    if (_DebugLogCurrentLoggingPriority <= LoggingPriority.MEDIUM) DebugLog.Write("Načteno " + OKCounter.ToString() + " kategorií, počet chyb: " + KOCounter.ToString());
                    GlobalStats._Stats.LevelsOK.Value = OKCounter;
                    GlobalStats._Stats.LevelsKO.Value = KOCounter;
                    break;
                // Columns: 0 ProductID, 1 catalogue number. The reverse table is filled only when
                // a product ID format puts the number into the name.
                case ReadItemsType.CatalogueNumbers:
                    bool CreateReverseCatNumbersTable = Settings.ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName
                        || Settings.ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName;
                    while (Recordset.Read())
                    {
                        if (!(Recordset.IsDBNull(0)
                            || Recordset.IsDBNull(1)
                            ))
                        {
                            ProductIDInTable = Recordset.GetInt32(0);
                            // Numbers are cleaned the same way as names. A number that ends up
                            // empty is counted as a failure and not stored.
                            string Tmp = PrepareCatalogueNumber(Recordset.GetString(1), Settings);
                            if (!string.IsNullOrEmpty(Tmp))
                            {
                                try
                                {
                                    // A number seen a second time makes Add throw
                                    // ArgumentException, which is caught below.
                                    _CatalogueNumbersCatalogue.Add(Tmp, ProductIDInTable);
                                }
                                catch (ArgumentException)
                                {
                                    _CatalogueNumbersCatalogue[Tmp] = -1; // zanik cat. čísláček pro produkty, se kterými je to nejednoznačný
                                }
                                // The reverse table keeps each product's own number even when the
                                // number is ambiguous. For example, if "A1" belongs to products 5
                                // and 7, the lookup maps "A1" to -1 while both products still get
                                // "A1" in their names.
                                if (CreateReverseCatNumbersTable)
                                    ReverseCatNumbersTable[ProductIDInTable] = Tmp;
                                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.LOW) DebugLog.Write("Výrobek ProductID=" + ProductIDInTable.ToString() + " byl zařazen pod katalogovým číslem " + Tmp + ".");
                                Result = true;
                            }
                            else
                            {
                                Result = false;
                                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write("WARNING! Prázdné katalogové číslo pro výrobek ProductID=" + ProductIDInTable.ToString() + " je prázdné. Katalogové číslo nebylo přidáno.");
                                GlobalStats._Stats.ErrorQueue.Add("WARNING! Prázdné katalogové číslo pro výrobek ProductID=" + ProductIDInTable.ToString() + " je prázdné. Katalogové číslo nebylo přidáno.");
                            }
                        }
                        else
                        {
                            Result = false;
                            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write("WARNING! Některá požadovaná data jsou NULL. Katalogové číslo nebylo přidáno.");
                            GlobalStats._Stats.ErrorQueue.Add("WARNING! Některá požadovaná data jsou NULL. Katalogové číslo nebylo přidáno.");
                        }

                        UpdateCounters(Result, ref OKCounter, ref KOCounter);
                    }
                    if (_DebugLogCurrentLoggingPriority <= LoggingPriority.MEDIUM) DebugLog.Write("Načteno " + OKCounter.ToString() + " katalogových čísel, počet chyb: " + KOCounter.ToString());
                    GlobalStats._Stats.CatalogueNumbersOK.Value = OKCounter;
                    GlobalStats._Stats.CatalogueNumbersKO.Value = KOCounter;
                    break;
                // Columns: 0 ProductID, 1 LevelID, 2 nullable main-category flag. A NULL flag
                // counts as false.
                case ReadItemsType.ProductInLevels:
                    while (Recordset.Read())
                    {
                        if (!(Recordset.IsDBNull(0)
                            || Recordset.IsDBNull(1)
                            ))
                        {
                            TableLevelsID = Recordset.GetInt32(0);
                            int LevelsID = Recordset.GetInt32(1);
                            bool IsMainCategory = 
                                !Recordset.IsDBNull(2) && Recordset.GetBoolean(2); // v disablovaných kategoriích je "Is" jako NULL
                            // The dictionary indexer throws KeyNotFoundException for a level
                            // absent from the LevelsParents pass. With no try block here, that
                            // ends the whole pass.
                            int LevelTypeValue = LevelTypeTable[LevelsID];
                            // The placement is marked only for a level of type First that is not
                            // the product's main category.
                            bool IsLevelTypeFirst = LevelTypeValue == (int)LevelType.First && !IsMainCategory;
                            // The stored category is the parent chosen by settings, not
                            // necessarily the raw LevelID.
                            LevelsID = LevelsParentsInfo.GetProductsParentIDBySettings(LevelsID, Settings);
                            ProductInlevels.AddProductInlevel(TableLevelsID, LevelsID, IsLevelTypeFirst);
                            if (_DebugLogCurrentLoggingPriority <= LoggingPriority.LOW) DebugLog.Write("Výrobek ProductID=" + TableLevelsID.ToString() + " byl zařazen do kategorie LevelID=" + LevelsID.ToString() + ".");
                            Result = true;
                        }
                        else
                        {
                            Result = false;
                            DebugLog.Write("WARNING! Některá požadovaná data jsou NULL. Katalogové číslo nebylo přidáno.", LoggingPriority.HIGH);
                            GlobalStats._Stats.ErrorQueue.Add("WARNING! Některá požadovaná data jsou NULL. Katalogové číslo nebylo přidáno.");
                        }

                        UpdateCounters(Result, ref OKCounter, ref KOCounter);
                    }
                    if (_DebugLogCurrentLoggingPriority <= LoggingPriority.MEDIUM) DebugLog.Write("Načteno " + OKCounter.ToString() + " zařazení výrobku do kategorií, počet chyb: " + KOCounter.ToString());
                    GlobalStats._Stats.InlevelsOK.Value = OKCounter;
                    GlobalStats._Stats.InlevelsKO.Value = KOCounter;
                    break;
                // Columns match the Level pass and rows must be grouped by ProductID. The raw
                // names of the default language are also kept, because the languages still missing
                // can get names built from them.
                case ReadItemsType.Product:
                    int CurrentProductID = -1;
                    LanguageIDs CurrentLanguagesForProduct = null;
                    ItemsTreeValue CurrentProductTreeItemValue = null;
                    string AutoFriendlyNameForCurrentLanguage = null, FriendlyNameForCurrentLanguage = null;
                    while (Recordset.Read())
                    {
                        if (!(Recordset.IsDBNull(0)
                            || Recordset.IsDBNull(1)
                            ))
                        {
                            ProductIDInTable = Recordset.GetInt32(0);
                            LanguageID = Recordset.GetInt32(1);
                            string AutoFriendlyName, FriendlyName;
                            if (Recordset.IsDBNull(2)) AutoFriendlyName = null; else AutoFriendlyName = Recordset.GetString(2);
                            if (Recordset.IsDBNull(3)) FriendlyName = null; else FriendlyName = Recordset.GetString(3);

                            // For query-string IDs, each product ID is registered once.
                            // ContainsKey prevents a duplicate Add when a product has several
                            // language rows.
                            if (Settings.ProductIDFormat == ItemIDInUrlType.ItemIDInQueryString)
                                if (!_ProductIDCatalogue.ContainsKey(ProductIDInTable))
                                    _ProductIDCatalogue.Add(ProductIDInTable, 0);
                            // A product without any category placement cannot be given a name, so
                            // it is counted as one failure.
                            InLevelsList InLevelsTmp = ProductInlevels.GetProductInlevels(ProductIDInTable);
                            if (InLevelsTmp != null)
                            {
                                Result = ReadProduct(ProductIDInTable, InLevelsTmp, LanguageID,
                                    AutoFriendlyName, FriendlyName,
                                    LevelsParentsInfo, UniquenessLookupTable, ReverseCatNumbersTable,
                                    out AutoOK, out AutoKO, out CurrentTreeItemValue);
                                if (Result)
                                {
                                    if (CurrentProductID != ProductIDInTable)
                                    {
                                        if (CurrentProductID != -1) // nebyl to první průchod cyklem
                                            if (!(CurrentLanguagesForProduct.IsEmpty
                                                || CurrentProductTreeItemValue == null))
                                            {
                                                // When language abbreviations are appended to names,
                                                // each missing language needs its own suffixed name
                                                // rather than sharing the default node. For example,
                                                // a product with only a default-language row gets a
                                                // separately generated name for each other language.
                                                if (Settings.LanguageFormat == LanguageInUrlType.AppendToFriendlyName)
                                                {
                                                    int multipleLanguageProductsOK = 0, multipleLanguageProductsKO = 0;
                                                    ReadProductForMultipleLanguages(CurrentProductID, ProductInlevels.GetProductInlevels(CurrentProductID), CurrentLanguagesForProduct,
                                                        AutoFriendlyNameForCurrentLanguage, FriendlyNameForCurrentLanguage, LevelsParentsInfo,
                                                        UniquenessLookupTable, ReverseCatNumbersTable, out multipleLanguageProductsOK, out multipleLanguageProductsKO);
                                                    OKCounter += multipleLanguageProductsOK;
                                                    KOCounter += multipleLanguageProductsKO;
                                                } else
                                                {
                                                    _FriendlyNamesCatalogue.AddLanguaguesToItem(CurrentProductTreeItemValue, CurrentLanguagesForProduct);
                                                }
                                            }
                                        // Everything tracked for the previous product is reset
                                        // before the new product's first row is handled.
                                        CurrentLanguagesForProduct = _LanguagesCatalogue.GetCopyLanguageIDs();
                                        CurrentProductTreeItemValue = null;
                                        AutoFriendlyNameForCurrentLanguage = null;
                                        FriendlyNameForCurrentLanguage = null;
                                        CurrentProductID = ProductIDInTable;
                                    }

                                    // odebrání jazyka, kterýho budu plnit - jako že rozhodně nemůže selhat
                                    CurrentLanguagesForProduct.DeleteID(LanguageID);

                                    if (DefaultLanguage != null
                                        && LanguageID == DefaultLanguage.LanguageID)
                                    {
                                        CurrentProductTreeItemValue = CurrentTreeItemValue;
                                        // These are the raw database values. The changes
                                        // ReadProduct made to its own parameters do not affect
                                        // them.
                                        AutoFriendlyNameForCurrentLanguage = AutoFriendlyName;
                                        FriendlyNameForCurrentLanguage = FriendlyName;
                                    }
                                }

                                OKCounter += AutoOK;
                                KOCounter += AutoKO;
                            }
                            else
                            {
                                Result = false;
                                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH) DebugLog.Write("WARNING! Výrobku " + ProductIDInTable.ToString() + " nelze vygenerovat pěkný název, protože Inlevels je prázdný.");
                                GlobalStats._Stats.ErrorQueue.Add("WARNING! Výrobku " + ProductIDInTable.ToString() + " nelze vygenerovat pěkný název, protože Inlevels je prázdný.");
                                KOCounter++;
                            }
                        }
                        else
                        {
                            Result = false;
                            DebugLog.Write("WARNING! Některá požadovaná data jsou NULL. Název výrobku nebyl přidán.", LoggingPriority.HIGH);
                            GlobalStats._Stats.ErrorQueue.Add("WARNING! Některá požadovaná data jsou NULL. Název výrobku nebyl přidán.");
                            KOCounter++;
                        }
                    }

                    // The last product is flushed after the loop in the same way.
                    if (CurrentProductID != -1) // nebyl to první průchod cyklem
                        if (!(CurrentLanguagesForProduct.IsEmpty
                            || CurrentProductTreeItemValue == null))
                        {
                            if (Settings.LanguageFormat == LanguageInUrlType.AppendToFriendlyName)
                            {
                                int multipleLanguageProductsOK = 0, multipleLanguageProductsKO = 0;
                                ReadProductForMultipleLanguages(CurrentProductID, ProductInlevels.GetProductInlevels(CurrentProductID), CurrentLanguagesForProduct,
                                    AutoFriendlyNameForCurrentLanguage, FriendlyNameForCurrentLanguage, LevelsParentsInfo,
                                    UniquenessLookupTable, ReverseCatNumbersTable, out multipleLanguageProductsOK, out multipleLanguageProductsKO);
                                OKCounter += multipleLanguageProductsOK;
                                KOCounter += multipleLanguageProductsKO;
                            } else
                            {
                                _FriendlyNamesCatalogue.AddLanguaguesToItem(CurrentProductTreeItemValue, CurrentLanguagesForProduct);
                            }
                        }

                    if (_DebugLogCurrentLoggingPriority <= LoggingPriority.MEDIUM) DebugLog.Write("Načteno " + OKCounter.ToString() + " výrobků, počet chyb: " + KOCounter.ToString());
                    GlobalStats._Stats.ProductsOK.Value = OKCounter;
                    GlobalStats._Stats.ProductsKO.Value = KOCounter;
                    break;
                // Columns: 0 LanguageID, 1 abbreviation, 2 default flag. Column 2 is not checked
                // for NULL, and GetBoolean throws on a NULL value, so it must always be set.
                case ReadItemsType.Language:
                    while (Recordset.Read())
                    {
                        if (!(Recordset.IsDBNull(0)
                            || Recordset.IsDBNull(1)
                            ))
                        {
                            TableLevelsID = Recordset.GetInt32(0);
                            string LanguageAbbr = Recordset.GetString(1);
                            // Abbreviations are normalized the same way as item names, so they
                            // match the language parts built into product names.
                            LanguageAbbr = NormalizeName(LanguageAbbr, Settings);
                            IsDefaultLanguage = Recordset.GetBoolean(2);
                            Result = ReadLanguage(TableLevelsID, LanguageAbbr, IsDefaultLanguage);
                        }
                        else
                        {
                            Result = false;
                            DebugLog.Write("WARNING! Některá požadovaná data jsou NULL. Jazyk nebyl přidán.", LoggingPriority.HIGH);
                            GlobalStats._Stats.ErrorQueue.Add("WARNING! Některá požadovaná data jsou NULL. Jazyk nebyl přidán.");
                        }
                        UpdateCounters(Result, ref OKCounter, ref KOCounter);
                    }
                    if (_DebugLogCurrentLoggingPriority <= LoggingPriority.MEDIUM) DebugLog.Write("Načteno " + OKCounter.ToString() + " jazyků, počet chyb: " + KOCounter.ToString());
                    GlobalStats._Stats.LanguagesOK.Value = OKCounter;
                    GlobalStats._Stats.LanguagesKO.Value = KOCounter;
                    break;
                // An unknown type only logs a warning. With both counters at zero, the method
                // still returns true.
                default:
                    DebugLog.Write("WARNING: Neznámý typ dat k načtení.", LoggingPriority.ERROR);
                    GlobalStats._Stats.ErrorQueue.Add("WARNING: Neznámý typ dat k načtení.");
                    Result = false;
                    break;
            }


            return (OKCounter > 0 || KOCounter == 0);
        }

        /// <summary>
        /// Cleans a catalogue number the same way PrepareFriendlyName cleans a name, and also
        /// replaces "+". For example, "AB/12+3" with "-" becomes "AB-12-3". The number must not be
        /// null, so the caller checks for NULL before calling.
        /// </summary>
        private string PrepareCatalogueNumber(string CatalogueNumber, FriendlyURLSettings Settings)
        {
            string WordSeparator = Settings.WordSeparator;
            return CatalogueNumber.Replace("/", WordSeparator).Replace("\\", WordSeparator)
                .Replace("@", WordSeparator).Replace("?", WordSeparator)
                .Replace("&", WordSeparator).Replace("#", WordSeparator)
                .Replace("*", WordSeparator).Replace("\"", WordSeparator).Replace("+", WordSeparator)
                .Trim('.');
        }

        /// <summary>
        /// Načte data z databáze.
        /// </summary>
        /// <param name="Database">
        /// Databáze, ze které má vytáhnout data.
        /// </param>
        /// <param name="Query">
        /// Dotaz, kterým se data načtou.
        /// </param>
        /// <returns>
        /// Funkce vrací false, pokud při načítání nastala výjimka, jinak true.
        /// </returns>
        private bool ReadDataFromDatabase(DBEngine Database, string Query, ReadItemsType ItemsType, LevelsParentsInfoCollection LevelsParentsInfo, ProductsInlevelsList ProductsInlevels,
            NumberedItemsLookupTable UniquenessLookupTable,
            Dictionary<int, string> ReverseCatNumbersTable, Dictionary<int, int> LevelTypeTable)
        {
            // Any exception is logged together with its inner exception, and the method returns
            // false. The result of ReadDataFromRecordset does not affect the return value.
            try
            {
                SqlDataReader Recordset;

                // The query time and the time spent reading the rows are measured and logged
                // separately.
                var Timer = Stopwatch.StartNew();
                Recordset = Database.ExecuteReader(CommandType.Text, Query);
                Timer.Stop();
                DebugLog.Write($"DB query execution time ({ItemsType}): {Timer.ElapsedMilliseconds} ms", LoggingPriority.NORMAL);
                // If the reader is null, nothing is read and the method still returns true.
                if (Recordset != null)
                {
                    try
                    {
                        if (Recordset != null)
                        {
                            Timer.Reset();
                            Timer.Start();
                            ReadDataFromRecordset(Recordset, ItemsType, LevelsParentsInfo, ProductsInlevels, UniquenessLookupTable, ReverseCatNumbersTable, LevelTypeTable);
                            Timer.Stop();
                            DebugLog.Write($"DB query result loading time ({ItemsType}): {Timer.ElapsedMilliseconds} ms", LoggingPriority.NORMAL);
                        }
                    }
                    finally
                    {
                        // The reader is closed even when reading the rows throws. The exception
                        // then reaches the outer catch.
                        Recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                string Message = "WARNING: Při načínání pěkných názvů nastala výjimka:" + e.Message + ", " + e.StackTrace;
                DebugLog.Write(Message, LoggingPriority.ERROR);
                if (e.InnerException != null)
                {
                    Message = "Vnitřní výjimka:" + e.InnerException.Message + ", " + e.InnerException.StackTrace;
                    DebugLog.Write(Message, LoggingPriority.ERROR);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initializes when it is not initialized yet and the scheduler allows the initialization now.
        /// </summary>
        public void CheckIsInitialized()
        {
            
            // The fast path skips the lock once initialization has succeeded. The scheduler
            // decides whether an attempt is allowed right now.
            if (IsInitialized)
                return;
            lock (SyncObjectForInitialization)
            {
                if (InitializationScheduler.ActionAllowed)
                {
                    DebugLog.Write("Planovac povolil inicializaci peknych URL.", LoggingPriority.HIGH);
                    Initialize();
                }
            }

        }

        /// <summary>
        /// Loads settings if needed, then the names tree. Initialization counts as successful only
        /// if IsLoaded is true afterwards, and success disables the scheduler and records the load
        /// time.
        /// </summary>
        private void Initialize()
        {
            
            
            try
            {
                if (!Settings.IsLoaded) LoadSettings();
                if (Settings.IsLoaded)
                {
                    LoadFriendlyNamesTree();
                    if (IsLoaded)
                    {
                        InitializationScheduler.DisableSchedule();
                        _IsInitialized = true;
                        _LastLoadedTime = DateTime.Now;
                    }
                }
            }
            finally
            {
                // On any failure, including an exception that continues past this finally, the
                // next attempt is scheduled 5 × 60 × 1000 = 300000 ms later.
                if (!_IsInitialized)
                {
                    InitializationScheduler.RescheduleAction(5*60*1000); // 5 minut
                }
                // The reload check is started only once, and only if a positive interval is
                // configured. The flag is set before scheduling so that later calls cannot start a
                // second chain.
                if (!_RegularCheckIsActivated && MaxMinutesToReload > 0)
                {
                    _RegularCheckIsActivated = true;
                    int MilisecondsToReload = MaxMinutesToReload * 60 * 1000;
                    // The continuation is not awaited. After the delay, it runs on the thread pool
                    // with the current connection string. For the default of 15 minutes, the delay
                    // is 900000 ms.
                    Task.Delay(MilisecondsToReload).ContinueWith(async _ => await CheckReloadNeededAndRepeatAsync(ConnectionString));
                }
            }
        }

        /// <summary>
        /// The value is read from configuration on first use and cached in a static field, so all
        /// instances share it. A value of zero or less disables the reload check.
        /// </summary>
        private static int MaxMinutesToReload
        {
            get
            {
                if (!_MaxMinutesToReload.HasValue) _MaxMinutesToReload = getMaxMinutesToReload();
                return (int)_MaxMinutesToReload;
            }
        }

        private static int getMaxMinutesToReload()
        {
            // 15 is passed as the fallback when the configuration key gives no value.
            int Result = ShopManager.ShopManager.getWebConfigValue("FriendlyUrl.MaxMinutesToReload", 15);
            return Result;
        }

    }

}
