/*
 * Creates missing main products for a grouping rule. A SQL query finds grouping values that at
 * least two non-deleted banded products share and that have no matching main product yet. For each
 * such value, one banded product is chosen as a template, cloned, turned into an autocreated main
 * product and saved. getQueryForMissingMainProducts builds that query twice: once as a COUNT that
 * gives the progress total, and once returning candidate IDs and names. Both calls share one
 * parameter list, which the builder clears each time. Name helpers derive a shared name from two
 * product names, and a separate pair of methods sets the sale-forbidden flag on main products
 * listed in the #AGMainProduct temp table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Data;
using Quaretix.InShop.Database;
using Quaretix.InShop.Framework.Core.Logging;
using Quaretix.InShop.Framework.Core.Utils;
using DatabaseCommon = Quaretix.InShop.Database.Common;
using Quaretix.InShop.Modules.FriendlyURL;
using System.Threading.Tasks;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    internal partial class AutoGrouping
    {
        /// <summary>
        /// Progress is reported against the count query's total, but createdCount rises only for
        /// saved products, so skipped groups leave it below missingCount. The rule's language is
        /// made active on _core and is left active when the method returns. The number of created
        /// products is stored in result.AffectedCounts.
        /// </summary>
        private async Task createMissingMainProductsAsync(GroupingRule rule, bool changes, DateTime dateFrom, int rulesCount, EnumDraftMode draftMode, AutoGroupingResult result, IAbortableAction abortableAction)
        {
            // Read once; the same manager serves every product in the loop and decides whether a
            // reload is requested at the end.
            IFriendlyURLManager friendlyUrlManager = FriendlyURLManagerAccessor.Current;
            // Set when at least one product received friendly names, so the reload after the loop
            // is requested once and not per product.
            bool friendlyUrlCreated = false;

            List<SqlParameter> parameters = new List<SqlParameter>();
            //1. zrejme jeste neexistuji pro banded produkty hlavni produkty
            abortableAction.StartSubPhase("createMissingMainProductsAsync");
            // The count query uses the same grouping, draft and change filters as the data query
            // below, so missingCount serves as the progress total.
            string cmd = getQueryForMissingMainProducts(rule, changes, dateFrom, rulesCount, draftMode, parameters, true);
            int missingCount = await execCountQueryAsync(cmd, parameters, "createMissingMainProductsAsync-getMissingCounts");
            // The builder clears the parameter list on every call, so IDGroupingRule must be added
            // after this second call or it would be lost.
            cmd = getQueryForMissingMainProducts(rule, changes, dateFrom, rulesCount, draftMode, parameters, false);
            parameters.Add(new SqlParameter("IDGroupingRule", rule.IDGroupingRule));
            logQuery(cmd, "createMissingMainProductsAsync");

            // Switches only when the rule names a language other than the active one; an empty
            // LanguageCode keeps the current language. The name lookups below use the active
            // language.
            if (_core.ActiveLanguage.Code != rule.LanguageCode && !string.IsNullOrEmpty(rule.LanguageCode))
                _core.ActiveLanguage = _core.GetLanguage(rule.LanguageCode);

            int createdCount = 0;
            // Columns by index: 0 grouping value, 1 lowest banded ID, 2 marked banded ID or 0, 3
            // lowest ordering price, 4 source-specific selected ID, 5 highest banded ID. FirstName
            // and LastName are read by name.
            using (SqlDataReader reader = await _core.DBEngineMod.ExecuteReaderAsync(System.Data.CommandType.Text, cmd, parameters.ToArray()))
            {
                while (await reader.ReadAsync())
                {
                    string strGroupingValue = await reader.GetFieldValueAsync<string>(0);
                    int IDBandedDef = await reader.GetFieldValueAsync<int>(1);
                    // Starts as the lowest product ID in the group; the source-specific branches
                    // below may replace it.
                    int IDBanded = IDBandedDef;
                    // Highest product ID in the group; used later as the second product when a
                    // common name is derived.
                    int nextIDBanded = await reader.GetFieldValueAsync<int>(5);

                    if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.markedbysignitem)
                    {
                        // MarkedBandedProductID is the highest ID among group items whose sign
                        // flag is 1, and 0 when none is marked.
                        IDBanded = await reader.GetFieldValueAsync<int>(2);
                        if (IDBanded == 0)
                        {
                            // Without a marked item, the group either falls back to its lowest ID
                            // or, when the rule requires a marked item, gets no main product in
                            // this run.
                            if (!rule.MainSetting.CreateNewOnlyWhenMarkedExists)
                                IDBanded = IDBandedDef;
                            else
                            {
                                DebugMessage("..skipping new main item creation for value: {0}, no marked item found", strGroupingValue);
                                continue;
                            }
                        }
                    }
                    else if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.firstcataloguenumber)
                    {
                        // For firstcataloguenumber, column 4 is filled by the join built in the
                        // query; a value of 0 falls back to the lowest ID.
                        IDBanded = await reader.GetFieldValueAsync<int>(4);
                        if (IDBanded == 0)
                            IDBanded = IDBandedDef;
                    }
                    else if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.minpriceitem)
                    {
                        // int.MinValue stands for a NULL minimum price when the value is passed to
                        // getBandedProductByPriceAsync.
                        double qPrice = int.MinValue;
                        if (!await reader.IsDBNullAsync(3))
                            qPrice = await reader.GetFieldValueAsync<double>(3);

                        int minPriceIDProduct = 0;
                        // For minpriceitem, column 4 is the correlated subquery, which yields NULL
                        // when no group item has a positive ordering price.
                        if (!await reader.IsDBNullAsync(4))
                            minPriceIDProduct = await reader.GetFieldValueAsync<int>(4);

                        if (minPriceIDProduct <= 0)
                        {
                            // Secondary lookup by grouping value and price, used only when the
                            // subquery found no item.
                            IDBanded = await getBandedProductByPriceAsync(rule, strGroupingValue, qPrice);  //vraci max 1x
                            if (IDBanded <= 0)
                            {
                                try
                                {
                                    // The last fallback is column 1, the lowest ID in the group;
                                    // only a result of 0 or less after this makes the group
                                    // skipped.
                                    IDBanded = await reader.GetFieldValueAsync<int>(1);      //nejnizsi IDProduct v dane skupine
                                }
                                catch (Exception ex) { }
                                if (IDBanded <= 0)
                                {
                                    DebugMessage("..skipping new main item creation for value: {0}, no item with min price found. minPrice: {1}, minPriceIDProduct: {2}", strGroupingValue, qPrice, minPriceIDProduct);
                                    continue;
                                }
                            }
                        }
                        else
                            IDBanded = minPriceIDProduct;
                    }

                    // _lastPhase first records the grouping value and the template ID, then gains
                    // the catalogue number once the product is loaded.
                    _lastPhase = "creating Main product for " + strGroupingValue + "  by banded IDProduct: " + IDBanded.ToString();
                    Product bandedProduct = await Product.GetByPrimaryKeyAsync(_core, IDBanded);
                    _lastPhase = _lastPhase + ", catnum: " + bandedProduct.CatalogueNumber;
                    DebugMessage(_lastPhase);
                    // The steps below overwrite only selected fields of the clone; every other
                    // value stays as CloneItemAsync set it.
                    Product newMainProduct = await bandedProduct.CloneItemAsync();
                    newMainProduct.ISObject.IsAutocreated = true;

                    // Only ONLYDRAFTS marks the new main product as a draft; other modes leave
                    // IsDraft as the clone has it.
                    if (draftMode == EnumDraftMode.ONLYDRAFTS)
                    {
                        newMainProduct.ISObject.IsDraft = true;
                    }

                    // Writes the group's value into the field the rule groups by.
                    newMainProduct.SetValue(rule.MainSetting.GroupingValueField.ValueField, strGroupingValue);

                    //kvuli RemoveExistingPrefix se musi nastavovat tady:
                    if (!rule.MainSetting.GroupingValueField.IsCatalogueNumber)
                    {
                        // When the grouping field is not the catalogue number, the catalogue
                        // number is derived from the grouping value through the rule's main
                        // setting.
                        newMainProduct.CatalogueNumber = rule.MainSetting.GetNewCatalogueNumber(strGroupingValue);
                    }
                    else
                    {
                        // When grouping is by catalogue number, the clone's number is kept,
                        // optionally with the configured prefix put in front.
                        if (rule.MainSetting.NewMainSetting.UseCatalogueNumberPrefix)
                            newMainProduct.CatalogueNumber = rule.MainSetting.NewMainSetting.CatalogueNumberPrefix + newMainProduct.CatalogueNumber;
                    }

                    newMainProduct.Type = (short)ProductType.MAIN;

                    // RemoveSuffixFromName takes precedence; UseCommonPartOfName applies only when
                    // suffix removal is off.
                    if (rule.MainSetting.NewMainSetting.RemoveSuffixFromName)
                    {
                        removeSuffixFromName(newMainProduct, bandedProduct, rule.MainSetting.NewMainSetting);
                    }
                    else if (rule.MainSetting.NewMainSetting.UseCommonPartOfName)
                    {
                        // FirstName and LastName are the alphabetically lowest and highest names
                        // in the group, taken in the rule language with a fallback to the default
                        // language.
                        string firstName = reader["FirstName"] as string;   //v stringu by 'First i Last name' mely byt jen ty ve skupine, ktere prosly dalsimi filtry
                        string lastName = reader["LastName"] as string;
                        int laCount = await newMainProduct.LanguageAttrs.GetCountAsync();
                        // With more than one language entry, or without both names, each
                        // language's name is derived by comparing the clone with a second group
                        // member.
                        if (newMainProduct.LanguageAttrs.Count > 1 || string.IsNullOrEmpty(firstName) ||
                            string.IsNullOrEmpty(lastName))
                        {   //pokus o zjisteni mensiho stringu:
                            // Prefers the highest ID and uses the lowest when the highest is the
                            // template itself. Example: a group with IDs 10 to 14 and template 14
                            // compares with 10.
                            int otherIDBanded = nextIDBanded;
                            if (otherIDBanded == IDBanded)
                            {
                                otherIDBanded = IDBandedDef;
                            }

                            if (otherIDBanded != IDBanded)
                            {
                                Product otherBandedProduct = await Product.GetByPrimaryKeyAsync(_core, otherIDBanded);
                                useCommonPartOfName(newMainProduct, otherBandedProduct, rule.MainSetting.NewMainSetting);
                            }
                        }

                        // When both names exist, the active language's name is then replaced by
                        // the common part of FirstName and LastName, overriding the per-language
                        // result for that language. Example with the simple method: "Drill 500W
                        // blue" and "Drill 500W red" give "Drill 500W".
                        if (!string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName))
                        {
                            string commonName = getCommonNamePart(firstName, lastName,
                                rule.MainSetting.NewMainSetting.CommonPartOfNameMethod, newMainProduct.CatalogueNumber);
                            if (!string.IsNullOrEmpty(commonName))
                            {
                                ProductBaseLangAttrs langAttrs =
                                    newMainProduct.LanguageAttrs.FindValueByLanguage(_core.ActiveLanguage.IDLanguage);
                                if (langAttrs != null)
                                    langAttrs.Name = commonName;
                            }
                        }
                    }

                    //vytvorit pratelske URL:

                    if (friendlyUrlManager != null && friendlyUrlManager.Enabled && friendlyUrlManager.IsInitialized)
                    {
                        // Friendly names are generated before SaveAsync, after the name and
                        // catalogue number have reached their final values.
                        DebugMessage("..calling GenerateAutoFriendlyNames for product");
                        friendlyUrlManager.GenerateAutoFriendlyNames(newMainProduct);
                        DebugMessage("..GenerateAutoFriendlyNames for product finished");
                        friendlyUrlCreated = true;
                    }


                    //doresit ulozeni vsech zavislosti:
                    if (newMainProduct.ActionDiscount != null)
                        newMainProduct.ActionDiscount.Save();
                    if (newMainProduct.MarginToBuyingPrice != null)
                        newMainProduct.MarginToBuyingPrice.Save();
                    if (newMainProduct.DiscountToRecommendedPrice != null)
                        newMainProduct.DiscountToRecommendedPrice.Save();
                    if (newMainProduct.MinimalMarginToBuyingPrice != null)
                        newMainProduct.MinimalMarginToBuyingPrice.Save();

                    // The product is saved after its discount and margin objects.
                    await newMainProduct.SaveAsync();
                    DebugMessage("..saving new main product with IDProduct={0}, cataloguenumber=\"{1}\", IsDraft={2}", newMainProduct.IDProduct, newMainProduct.CatalogueNumber, newMainProduct.ISObject.IsDraft.ToString());
                    createdCount++;
                    // Progress uses the pre-computed count as total.
                    abortableAction.Progress(createdCount, missingCount);
                    DebugMessage("..saved new main product with IDProduct={0}, cataloguenumber=\"{1}\", IsDraft={2}", newMainProduct.IDProduct, newMainProduct.CatalogueNumber, newMainProduct.ISObject.IsDraft.ToString());
                }
            }
            result.AffectedCounts.NewMainProducts = createdCount;

            LogMessage("Created {0} new main products.", createdCount);
            // A single reload request covers every product that received friendly names in this
            // run.
            if (friendlyUrlCreated)
                Quaretix.InShop.Modules.FriendlyURL.FriendlyURLManager.FriendlyUrlManagerReloadingRequired(_core.DBEngineMod);
        }


        /// <summary>
        /// Uses the main product itself as the first side of each name comparison.
        /// </summary>
        private void useCommonPartOfName(Product mainProduct, Product banded2, NewMainSetting newMainSetting)
        {
            useCommonPartOfName(mainProduct, mainProduct, banded2, newMainSetting);
        }

        /// <summary>
        /// For each language of the main product, derives a common name from banded1's and
        /// banded2's names in that language and writes it into the main product. A language that
        /// banded2 lacks, or an empty common name, leaves the existing name unchanged.
        /// </summary>
        private void useCommonPartOfName(Product mainProduct, Product banded1, Product banded2, NewMainSetting newMainSetting)
        {
            for (int p = 0; p < mainProduct.ProductLangAttrs.Count; p++)
            {
                ProductBaseLangAttrs mainLang = mainProduct.ProductLangAttrs[p];
                ProductBaseLangAttrs lang1 = null;
                // Reference check: when banded1 is the main product, its own entry is used without
                // a lookup.
                if (mainProduct == banded1)
                    lang1 = mainLang;
                else
                    lang1 = banded1.ProductLangAttrs.FindValueByLanguage(mainLang.IDLanguage);
                ProductBaseLangAttrs lang2 = banded2.ProductLangAttrs.FindValueByLanguage(mainLang.IDLanguage);
                if (lang2 != null)
                {
                    string name1 = lang1.Name;
                    string name2 = lang2.Name;
                    string commonName = getCommonNamePart(name1, name2, newMainSetting.CommonPartOfNameMethod, mainProduct.CatalogueNumber);
                    if (!string.IsNullOrEmpty(commonName))
                    {
                        if (newMainSetting.RemoveBalastWords)
                        {
                            // Only ballast words at the end of the common name are removed here.
                            bool fromEndOnly = true;
                            commonName = removeBalastWords(commonName, newMainSetting.BalastWords, fromEndOnly);
                        }

                        // The appendix is added only when the common name differs from the first
                        // name.
                        if (commonName != name1 && newMainSetting.UseCommonPartOrNameAppendix)
                            commonName = commonName + " " + getCommonNameAppendix(mainLang.IDLanguage);
                        mainLang.Name = commonName;
                    }
                }
            }
        }

        /// <summary>
        /// Removes listed ballast words from a name, either only from its end or anywhere as whole
        /// space-separated words, and then strips one trailing comma, period or hyphen.
        /// </summary>
        private string removeBalastWords(string name, string[] words, bool fromEndOnly)
        {
            string s = name;
            if (fromEndOnly)
            {
                // Each listed word is tested once, in list order, so several trailing words all go
                // only if the list names them from the end inwards. Example: "A x y" with [y, x]
                // becomes "A x" and then "A"; with [x, y] it only becomes "A x".
                foreach (string balastWord in words)
                {
                    // Matches case-sensitively after a space or a comma, cuts the word and its
                    // separator, trims, and drops one trailing comma, period or hyphen. Example:
                    // "Drill set, pcs" with "pcs" gives "Drill set," and then "Drill set".
                    if (s.EndsWith(" " + balastWord) || s.EndsWith("," + balastWord))
                    {
                        s = s.Substring(0, s.Length - balastWord.Length - 1).Trim();
                        if (s.EndsWith(",") || s.EndsWith(".") || s.EndsWith("-"))
                            s = s.Substring(0, s.Length - 1).Trim();
                    }
                }
            }
            else
            {
                char[] sep = new char[] { ' ' };
                string[] words2 = name.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                s = string.Empty;
                foreach (string w in words2)
                {
                    // Each word is lower-cased before the lookup, so a list entry matches only
                    // when it is written in lower case.
                    int pos = Array.IndexOf(words, w.ToLower());
                    bool isBalast = pos != -1;
                    if (!isBalast)
                    {
                        // Rebuilds the name with single spaces, which collapses runs of spaces
                        // from the original.
                        if (!string.IsNullOrEmpty(s))
                            s += " ";
                        s += w;
                    }
                }
            }
            // Final pass removes one more trailing comma, period or hyphen left by either branch.
            if (s.EndsWith(",") || s.EndsWith(".") || s.EndsWith("-"))
                s = s.Substring(0, s.Length - 1).Trim();
            return s;
        }

        /// <summary>
        /// Returns an empty string for every language ID.
        /// </summary>
        private string getCommonNameAppendix(int IDLanguage)
        {
            return string.Empty;
        }

        /// <summary>
        /// The method name is compared case-insensitively. Empty, simple or any unknown value
        /// selects the prefix method; only omitdifwords selects word matching.
        /// </summary>
        private string getCommonNamePart(string name, string otherName, string method, string mainCatNum)
        {
            string s = name;
            switch (method.ToLower())
            {
                case "":
                case "simple":
                default:
                    s = getCommonNamePart_Simple(name, otherName);
                    break;
                case "omitdifwords":
                    s = getCommonNamePart_OmitDifferentWords(name, otherName, mainCatNum);
                    break;
            }
            return s;
        }

        /// <summary>
        /// Returns the longest prefix of name that ends just before a separator and equals the
        /// same-length prefix of otherName, comparing case-sensitively.
        /// </summary>
        private string getCommonNamePart_Simple(string name, string otherName)
        {
            // Identical names are returned whole; otherwise the result never includes a trailing
            // separator.
            if (name == otherName)
                return name;
            char[] separators = new char[] { ' ', ',', '/', '(', ')', '.', '-', '|' };
            int startPos = -1;
            string s = string.Empty;
            while (true)
            {
                // Steps from one separator in name to the next; if name has no separator, the
                // result is empty.
                int pos = name.IndexOfAny(separators, startPos + 1);
                if (pos == -1)
                    break;
                string s1 = name.Substring(0, pos);
                string s2 = otherName;
                // If otherName is shorter, the whole otherName is compared, so "Drill set" against
                // "Drill" yields "Drill".
                if (pos < otherName.Length)
                    s2 = otherName.Substring(0, pos);

                // Stops at the first mismatch. Example: "Drill 500W blue" against "Drill 500W red"
                // matches at positions 5 and 10, then finds no more separators, so the result is
                // "Drill 500W".
                if (s1 != s2)
                    break;
                s = s1;
                startPos = pos;
            }
            return s;
        }

        /// <summary>
        /// Builds a common name from space-separated words. It walks both word lists in step,
        /// appends case-insensitive matches, and looks ahead one word to re-align after a single
        /// inserted word. It also handles a first word that starts with the main catalogue number
        /// and adds matching trailing words when the lists differ in length.
        /// </summary>
        private string getCommonNamePart_OmitDifferentWords(string name, string otherName, string mainCatNum)
        {
            if (name == otherName)
                return name;

            char[] sep = new char[] { ' ' };
            string[] words1 = name.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] words2 = otherName.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string s = string.Empty;
            int skipped = -1;
            int firstWordIndex = -1;
            int commonCount = 0;
            // The loop runs at most minLen times; skip1 and skip2 shift the index into words1 and
            // words2 once an inserted word has been stepped over.
            int minLen = Math.Min(words1.Length, words2.Length);
            int skip1 = 0;
            int skip2 = 0;
            for (int i = 0; i < minLen; i++)
            {
                if (i + skip1 >= words1.Length) break;
                if (i + skip2 >= words2.Length) break;
                string w1 = words1[i + skip1];
                string w2 = words2[i + skip2];

                // Case-insensitive match; the word is taken in its spelling from name.
                if (w1.ToLower() == w2.ToLower())
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        // skipped becomes at least 1 after the first iteration, so after that a
                        // space separates every appended word.
                        if (skipped > 0)
                            s += " ";
                    }
                    s += w1;
                    firstWordIndex = i;
                    commonCount++;
                }
                else
                {   //pokus o nalezeni shodnosti prvnich dvou retezce z 'castecneho' pocatecniho stejneho retezce (vyuziti v delkach kodu):
                    // wordIsNotEqual stays true unless the first-word catalogue number handling
                    // below finds a shared part.
                    bool wordIsNotEqual = true;
                    if (i == 0)
                    {   
                        
                        //pokus o vypln mainCatNum:
                        if (w1.StartsWith(mainCatNum) && w2.StartsWith(mainCatNum))
                        {
                            s += mainCatNum;
                            firstWordIndex = i;
                            wordIsNotEqual = false;
                        }
                        else if (w1.Replace(".", "").StartsWith(mainCatNum) && w2.Replace(".", "").StartsWith(mainCatNum))
                        {
                            string s2 = getCommonCodePart(w1, w2, mainCatNum, '.');
                            s += s2;
                            firstWordIndex = i;
                            wordIsNotEqual = false;
                        }

                        // After a catalogue number match, checks whether the second word of one
                        // list equals the third word of the other and shifts that list by one word
                        // so later positions line up.
                        if (!wordIsNotEqual && minLen > 2)
                        {   //zjisti, jestli druhe slovo v nektere posouvane pozici je shodne jako prvni slovo z druheho key (v nejakem jeho jednom patternu), tak uz pak nechat takovy posun vic jak o jedno slovo, pokud se nejedna o shodna slova
                            if (words1[1] != words2[1])
                            {
                                if (words1[2] == words2[1])
                                {
                                    skip1 = 1;
                                }
                                else if (words2[2] == words1[1])
                                    skip2 = 1;
                            }
                        }
                        if (!wordIsNotEqual)
                            commonCount++;
                    }

                    // Looks one word ahead in words1 first, then in words2. When w2 equals the
                    // next word of words1, skip1 grows by one, and the next iteration compares the
                    // words after that pair. Example: "Drill XL red 500W" against "Drill red 500W
                    // blue" yields "Drill 500W".
                    if (wordIsNotEqual) //mozna se jedna o jeden ze stejnych klicu, kde lze preskocit
                    {
                        bool somethingSkipped = false;
                        if (i + skip1 + 1 < words1.Length)
                        {
                            if (words1[i + skip1 + 1] == w2)
                            {
                                skip1++;
                                somethingSkipped = true;
                            }
                        }
                        if (!somethingSkipped && i + skip2 + 1 < words2.Length)
                        {
                            if (words2[i + skip2 + 1] == w1)
                            {
                                skip2++;
                                somethingSkipped = true;
                            }
                        }
                    }
                }
                // Counts the characters consumed from name; only its sign matters above.
                skipped += w1.Length + 1;
            }

            // When the word counts differ, compares up to diff words from both ends and collects
            // the case-sensitive matches that lie after the last matched index, keeping their
            // order.
            if (words1.Length != words2.Length)
            {   //zkusime jestli nemaji nejakou vicenasobnou casticku nakonec:
                int diff = Math.Abs(words1.Length - words2.Length);
                string endStr = string.Empty;
                for (int i = 0; i < diff; i++)
                {
                    int pos1 = words1.Length - 1 - i;
                    int pos2 = words2.Length - 1 - i;
                    if (pos1 > firstWordIndex && pos2 > firstWordIndex)
                    {
                        string fromEnd1 = words1[pos1];
                        string fromEnd2 = words2[pos2];
                        if (fromEnd1 == fromEnd2)
                        {
                            if (!string.IsNullOrEmpty(endStr))
                                endStr = " " + endStr;
                            endStr = fromEnd1 + endStr;
                            commonCount++;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(endStr))
                {
                    if (!string.IsNullOrEmpty(s))
                        endStr = " " + endStr;
                    s += endStr;
                }
            }

            // A result with at most one common word and fewer than five characters, for a name of
            // more than two words, is replaced by the full name.
            if (commonCount <= 1 && words1.Length > 2)
            {
                if (s.Length < 5)
                    s = name;
            }

            return s;
        }

        /// <summary>
        /// Compares w1 and w2 case-insensitively character by character. Each character not in
        /// ignoredChars must also match the next character of mainCatNum, where "?" matches any
        /// character. It returns w1's prefix up to the last character of mainCatNum or up to the
        /// first mismatch. Example: "12.34.5A" and "12.34.5B" with "12345" give "12.34.5".
        /// </summary>
        private string getCommonCodePart(string w1, string w2, string mainCatNum, params char[] ignoredChars)
        {
            if (w1 == w2)
                return w1;
            int catNumPos = 0;
            for (int i = 0; i < w1.Length; i++)
            {
                char c1 = w1.ToLower()[i];
                char c2 = w2.ToLower()[i];
                bool ignored = false;
                if (c1 != c2)
                {
                    return w1.Substring(0, i);
                }
                // Ignored characters, such as the periods passed by the caller, are kept in the
                // result but do not use up a position in mainCatNum.
                if (ignoredChars != null)
                {
                    ignored = Array.IndexOf(ignoredChars, c1) != -1 ? true : false;
                }
                if (!ignored)
                {
                    char catNumChar = mainCatNum.ToLower()[catNumPos];
                    catNumPos++;
                    if (catNumChar != '?')
                    {
                        if (c1 != catNumChar)
                        {
                            return w1.Substring(0, i);
                        }
                    }
                    // Once every character of mainCatNum is matched, the prefix ends after the
                    // current character.
                    if (catNumPos >= mainCatNum.Length)
                        return w1.Substring(0, i + 1);
                }
            }
            return w1;
        }


        /// <summary>
        /// Convenience overload that always builds the full data query, not the count.
        /// </summary>
        private string getQueryForMissingMainProducts(GroupingRule rule, bool changes, DateTime dateFrom, int rulesCount, EnumDraftMode draftMode, List<SqlParameter> parameters)
        {
            return getQueryForMissingMainProducts(rule, changes, dateFrom, rulesCount, draftMode, parameters, false);
        }

        private string getQueryForMissingMainProducts(GroupingRule rule, bool changes, DateTime dateFrom, int rulesCount, EnumDraftMode draftMode, List<SqlParameter> parameters, bool onlyCount)
        {
            parameters.Clear();
            if (changes && dateFrom > DateTime.MinValue)
            {
                parameters.Add(new SqlParameter("@datChangedOn", dateFrom));
            }

            string cmd = string.Empty;
            // Alias sets passed to the rule so its SQL expressions refer to the grouped banded
            // rows and to the joined main product rows.
            ProductTables mainTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedPDLA", "BandedISO");
            ProductTables mainTables2 = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainPDLA", "MainISO");
            string groupingField = rule.getSqlGroupingValueField(mainTables);
            string singField = rule.MainSetting.NewMainSetting.SigningField;
            // The signing field is concatenated into a column name after "bit", so only letters
            // and digits are accepted; anything else, or an empty value, falls back to "Sign1".
            if (string.IsNullOrEmpty(singField) || !singField.All(char.IsLetterOrDigit))
                singField = "Sign1";

            // The data query always has a fifth column; the constant 0 is replaced by the
            // min-price subquery or by the catalogue number join depending on the source.
            string selectProductID = "0 as SelectedProductID";
            string selectMinPriceID = string.Empty;

            string draftISOConditionBandedISO2 = getDraftISOCondition("BandedISO2", draftMode);
            string draftISOConditionBandedISO = getDraftISOCondition("BandedISO", draftMode);
            string draftISOConditionMainISO = getDraftISOCondition("MainISO", draftMode);

            if (rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.minpriceitem)
            {
                // Correlated per grouping value: it prefers items that are not forbidden and not
                // hidden, then the lowest positive ordering price, then the lowest catalogue
                // number. It yields NULL when no item qualifies.
                selectMinPriceID = @"( --min price item is first ordered by price for each grouping value 
   Select TOP 1 BandedProduct2.intIDProduct  
   FROM Product as BandedProduct2  
         INNER JOIN ISObject as BandedISO2 ON BandedISO2.intIDISObject = BandedProduct2.intIDISObject and BandedISO2.bitIsDeleted=0 AND {WITHDRAFT_BANDEDISO2}   
         INNER JOIN ProductBase as BandedPB2 ON BandedPB2.intIDProductBase = BandedProduct2.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA2 ON BandedPLA2.intIDProductBase = BandedProduct2.intIDProductBase and BandedPLA2.intIDLanguage = {CURRENTLANGUAGEID} 
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA2 ON BandedPDLA2.intIDProductBase = BandedProduct2.intIDProductBase and BandedPDLA2.intIDLanguage = {DEFAULTLANGUAGEID} 
   WHERE BandedISO2.bitIsDeleted=0   
         AND {GroupingValueField2} = GroupedItems.GroupingValue  
         {ANDWHERE2}  
         AND BandedProduct2.numOrderingQByPrice > 0 
   ORDER BY IsNull(BandedProduct2.bitForbidden,0), IsNull(BandedProduct2.bitHidden,0), BandedProduct2.numOrderingQByPrice, BandedPB2.strCatalogueNumber  
) as MinPriceBandedProductID 
";

                // A separate alias set keeps the subquery's tables apart from those of the outer
                // grouping query.
                ProductTables mainTables3 = new ProductTables("BandedProduct2", "BandedPB2", "BandedPLA2", "BandedPDLA2", "BandedISO2");

                string groupingField2 = rule.getSqlGroupingValueField(mainTables3);
                string whereCond2 = rule.getSqlGroupingWhereCondition(mainTables3);
                string andWhereCond2 = string.Empty;
                if (!string.IsNullOrEmpty(whereCond2))
                {
                    andWhereCond2 = " AND " + whereCond2;
                    whereCond2 = "WHERE " + whereCond2;
                }

                // The subquery's own grouping and filter placeholders are filled now; its language
                // and draft placeholders are filled later, after it is inserted into cmd.
                selectMinPriceID = selectMinPriceID.Replace("{GroupingValueField2}", groupingField2);
                selectMinPriceID = selectMinPriceID.Replace("{ANDWHERE2}", andWhereCond2);
                selectMinPriceID = selectMinPriceID.Replace("{DRAFT_BANDEDISO2}", draftISOConditionBandedISO2);
                selectProductID = selectMinPriceID;
            }



            // The count variant has no select list of its own, so only the FROM part below is
            // shared between the two queries.
            if (onlyCount)
                cmd = @"SELECT COUNT(*) ";
            else
                cmd = @"SELECT GroupedItems.GroupingValue, GroupedItems.MinBandedProductID, GroupedItems.MarkedBandedProductID, GroupedItems.MinQPrice, {SELECTEDPRODUCTID}, GroupedItems.MaxBandedProductID, GroupedItems.FirstName, GroupedItems.LastName 
";

            // Groups banded products by grouping value and collects the lowest and highest IDs,
            // the marked ID, the lowest price, the latest change time and the lowest and highest
            // names.
            cmd += @"From   
    ( 
     SELECT {GroupingValueField} as GroupingValue, 
            Min(BandedProduct.intIDProduct) as MinBandedProductID, 
            Max(BandedProduct.intIDProduct) as MaxBandedProductID, 
            Max(case when BandedProduct.bit" + singField + @"=1 then BandedProduct.intIDProduct else 0 end) as MarkedBandedProductID, 
            Min(BandedProduct.numOrderingQByPrice) as MinQPrice,  
            Max( IsNull(BandedISO.datChangedOn, BandedISO.datCreatedOn)) as datLastChangedOn,  
            Min( BandedPB.strCatalogueNumber) as FirstCatalogueNumber,  
            Min( IsNull(BandedPLA.strName, BandedPDLA.strName)) as FirstName,  
            Max( IsNull(BandedPLA.strName, BandedPDLA.strName)) as LastName  
     From Product as BandedProduct 
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {WITHDRAFT_BANDEDISO} 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID} 
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} 
     WHERE BandedISO.bitIsDeleted=0   
        {ANDWHERE} 
     GROUP BY {GroupingValueField}  
";
            // Only values shared by at least two products form a group.
            cmd += @"     HAVING Count(BandedProduct.intIDProduct)>1 
";
            cmd += @"   ) as GroupedItems   
";
            // ONLYDRAFTS keeps only grouping values that have at least one non-deleted draft
            // banded product.
            if (draftMode == EnumDraftMode.ONLYDRAFTS)
            {
                cmd += @" INNER JOIN (Select {GroupingValueField} as GroupingValue 
     From Product as BandedProduct 
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and BandedISO.bitIsDraft=1 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID} 
         LEFT JOIN ProductBaseLangAttrs as BandedPDLA ON BandedPDLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPDLA.intIDLanguage = {DEFAULTLANGUAGEID} 
     WHERE BandedISO.bitIsDeleted=0   
        {ANDWHERE} 
     GROUP BY {GroupingValueField} 
    ) as TDrafts ON TDrafts.GroupingValue = GroupedItems.GroupingValue 
";
            }
            // Left join to existing main products combined with "IS NULL" keeps only groups that
            // have no main product yet.
            cmd += @"   LEFT JOIN (Product as MainProduct 
         INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject  and MainISO.bitIsDeleted=0 and {DRAFT_MAINISO} 
         INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase 
         LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase and MainPLA.intIDLanguage = {CURRENTLANGUAGEID} 
         LEFT JOIN ProductBaseLangAttrs as MainPDLA ON MainPDLA.intIDProductBase = MainProduct.intIDProductBase and MainPDLA.intIDLanguage = {DEFAULTLANGUAGEID} 
      ) ON {MainGroupingFieldPrefix}GroupedItems.GroupingValue = {MainGroupingField}  
  {JOINTOSELECTEDITEM} WHERE MainProduct.intIDProduct IS NULL  --jeste neexistuje takovy hlavni vyrobek 
      {ANDCHANGECONDITION}
";

            // The rule condition is used as an AND suffix inside both grouped subqueries.
            string andWhereCond = rule.getSqlGroupingWhereCondition(mainTables);
            string fullWhereCond = string.Empty;
            if (!string.IsNullOrEmpty(andWhereCond))
            {
                fullWhereCond = " AND " + andWhereCond;
                andWhereCond = "WHERE " + andWhereCond;
            }

            string expr = string.Empty;
            string fullExpr = string.Empty;
            // The change filter applies only with a real start date; the parameter is added under
            // the same condition.
            if (changes && dateFrom > DateTime.MinValue)
            {
                expr = "GroupedItems.datLastChangedOn >= @datChangedOn";
                fullExpr = " AND " + expr + "  -- zahrnout jen seskupene hodnoty, kde doslo ke zmene  \n";
            }

            // {SELECTEDPRODUCTID} is replaced after these, but before the language and WITHDRAFT
            // placeholders, so the inserted subquery's remaining placeholders are still filled
            // below.
            cmd = cmd.Replace("{GroupingValueField}", groupingField);
            cmd = cmd.Replace("{WHERE}", andWhereCond);
            cmd = cmd.Replace("{ANDWHERE}", fullWhereCond);
            cmd = cmd.Replace("{ANDCHANGECONDITION}", fullExpr);
            cmd = cmd.Replace("{DRAFT_MAINISO}", draftISOConditionMainISO);
            cmd = cmd.Replace("{DRAFT_BANDEDISO}", draftISOConditionBandedISO);
            cmd = cmd.Replace("{DRAFT_BANDEDISO2}", draftISOConditionBandedISO2);


            // The catalogue number join is added only to the data query and may rewrite
            // selectProductID through the ref argument.
            string joinToSelectedItem = string.Empty;
            if (!onlyCount && rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.firstcataloguenumber)
            {
                joinToSelectedItem = getJoinToSelectedItemByCatalogueNumber(rule, ref selectProductID, string.Empty, draftMode);
            }
            cmd = cmd.Replace("{SELECTEDPRODUCTID}", selectProductID);

            string mainGroupingField = rule.getSqlMainGroupingField(mainTables2, false);
            string mainGroupingFieldPrefix = rule.getSqlMainGroupingFieldPrefix();
            cmd = cmd.Replace("{MainGroupingField}", mainGroupingField);
            cmd = cmd.Replace("{MainGroupingFieldPrefix}", mainGroupingFieldPrefix);
            cmd = cmd.Replace("{JOINTOSELECTEDITEM}", joinToSelectedItem);

            // In WITHOUTDRAFTS mode banded candidates use that mode's draft condition; in other
            // modes they use the WITHDRAFTS condition. The main product join always uses
            // draftMode.
            if (draftMode == EnumDraftMode.WITHOUTDRAFTS)
            {
                cmd = cmd.Replace("{WITHDRAFT_BANDEDISO}", draftISOConditionBandedISO);
                cmd = cmd.Replace("{WITHDRAFT_BANDEDISO2}", draftISOConditionBandedISO2);
            }
            else
            {
                cmd = cmd.Replace("{WITHDRAFT_BANDEDISO}", getDraftISOCondition("BandedISO", EnumDraftMode.WITHDRAFTS));
                cmd = cmd.Replace("{WITHDRAFT_BANDEDISO2}", getDraftISOCondition("BandedISO2", EnumDraftMode.WITHDRAFTS));
            }

            // The current-language joins use the rule's language.
            Language defLang = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", defLang.IDLanguage.ToString());
            int defaultIDLang = -1;
            // The fallback joins use the default language ID only when the rule allows it;
            // otherwise -1 is inserted.
            if (rule.UseDefLanguage)
            {
                defaultIDLang = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defaultIDLang.ToString());
            return cmd;
        }

        private string getCommandForSetAttributesOfMainProducts(GroupingRule rule)
        {
            string cmd = string.Empty;
            string set1 = string.Empty;
            string where1 = string.Empty;
            if (rule.MainSetting.SetSaleForbidden)
            {
                set1 = append(set1, "bitSaleForbidden=1", ", ");
                where1 = append(where1, "bitSaleForbidden <> 1", " or ");
            }
            if (!string.IsNullOrEmpty(set1))
            {
                if (!string.IsNullOrEmpty(where1))
                    where1 = "WHERE (" + where1 + ")";
                // In test mode the same filter is run as a SELECT that lists product ID and
                // catalogue number and changes nothing.
                if (!_testMode)
                    cmd = @"UPDATE Product  
   SET " + set1 + @"  
FROM Product as MainProduct  
  INNER JOIN #AGMainProduct  ON #AGMainProduct.intIDProduct = MainProduct.intIDProduct and #AGMainProduct.IDGroupingRule=@IDGroupingRule 
  INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  
  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and MainISO.bitIsDeleted=0  
" + where1 + @" 
  and exists(Select * from CoupledProduct where CoupledProduct.intIDProduct = MainProduct.intIDProduct) ";
                else
                    cmd = @"Select MainProduct.intIDProduct, MainPB.strCatalogueNumber  
FROM Product as MainProduct  
  INNER JOIN #AGMainProduct  ON #AGMainProduct.intIDProduct = MainProduct.intIDProduct and #AGMainProduct.IDGroupingRule=@IDGroupingRule 
  INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  
  INNER JOIN ISObject as MainISO ON MainISO.intIDISObject = MainProduct.intIDISObject and MainISO.bitIsDeleted=0  
" + where1 + @" 
  and exists(Select * from CoupledProduct where CoupledProduct.intIDProduct = MainProduct.intIDProduct) ";
                return cmd;
            }
            else
                return string.Empty;
        }

        private void setAttributesOfMainProducts(GroupingRule rule, AutoGroupingResult result)
        {
            DebugMessage("setAttributesOfMainProducts, SetSaleForbidden=" + rule.MainSetting.SetSaleForbidden.ToString());
            string cmd = getCommandForSetAttributesOfMainProducts(rule);
            if (!string.IsNullOrEmpty(cmd))
            {
                int cnt = execQuery(cmd, rule.IDGroupingRule, "setAttributesOfMainProducts");
                DebugMessage("Flag SaleForbidden set to {0} main products.", cnt);
            }
            else
                DebugMessage("setAttributesOfMainProducts: No changes required");
        }

    }
}
