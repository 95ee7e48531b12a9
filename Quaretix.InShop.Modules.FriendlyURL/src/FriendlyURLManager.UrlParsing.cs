/*
 * Resolves an incoming friendly URL into URL data: what it refers to (homepage, level, product or
 * action), with an ID, a language and error flags. It also turns that data back into a native shop
 * script URL. FriendlyURLToURLData drives the lookup: it tries URL actions, then walks the path
 * segments through FindItemInTree, which looks up each segment in the friendly-names catalogue and
 * optionally in the continuity database, and finally falls back to a product ID or catalogue
 * number carried in the query string or path. All steps record in one shared UrlErrors object how
 * the URL differs from its canonical form (malformed, bad letter case, unpreferred name, partial
 * path). ReloadFriendlyUrlManager replaces the current manager with a freshly initialised instance
 * under locks and notifies subscribers of the switch.
 */
#pragma warning disable 1591

#region Imports

using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using DBValueNotFoundException = Quaretix.InShop.BusinessLayer.DBValueNotFoundException;
using System.Diagnostics;
using System.Data;
using Quaretix.InShop.Misc.General;
using System.Web;
using Quaretix.InShop.UrlRewrite;
using System.IO;
using Quaretix.InShop.Misc.Misc;
using Quaretix.InShop.Modules.FriendlyURL.ContinuityURL;
using Quaretix.InShop.Misc.WebUtils;
using Quaretix.InShop.Misc.DevExpress.Pagers;

#endregion



namespace Quaretix.InShop.Modules.FriendlyURL
{
    public partial class FriendlyURLManager : Quaretix.InShop.ShopManager.IFriendlyURLManager, IDisposable
    {
        /// <summary>
        /// Returns true only when Data ends up with an ID. A bare root path, or a path ending on an
        /// application-dir or language node, sets RefersTo to Homepage but still returns false.
        /// FindAction runs twice, with its last argument true before the tree walk and false after
        /// it, so the first set of action rules takes precedence over friendly names and the second
        /// only applies when no name matched.
        /// </summary>
        private bool FriendlyURLToURLData(URLParser FriendlyURL, FriendlyURLSettings Settings, bool UseContinuityURL, bool UseURLActions, out URLData_Ex Data)
        {
            // Data is assigned before the null check, so the out value is always a usable object,
            // even when the URL is null and the result is false.
            Data = new URLData_Ex();
            if (FriendlyURL == null) return false;

            bool FoundAsLevelOrProduct = false;

            if (UseURLActions) FoundAsLevelOrProduct = _friendlyURLActions.FindAction(FriendlyURL, Settings, Data, true);

            if (!FoundAsLevelOrProduct)
        	{
        		FoundAsLevelOrProduct = FindItemByTreeWalking(FriendlyURL, UseContinuityURL, Data);
            }

            if (!FoundAsLevelOrProduct & UseURLActions) FoundAsLevelOrProduct = _friendlyURLActions.FindAction(FriendlyURL, Settings, Data, false);

			// The tree walk stopped at a product while more segments followed. The rest of the
			// path is offered to FindProductAction. If nothing claims it, the whole match is
			// discarded (RefersTo and ID cleared), and only the ID fallbacks further down can
			// still resolve the URL.
			if(FoundAsLevelOrProduct && Data.UrlErrors.OnlyPartialPathProductFound)
			{
				bool FoundAsProduct = false;
				if(UseURLActions)
				{
					FoundAsProduct = _friendlyURLActions.FindProductAction(Data.UrlErrors.RemainingPath, Data);
				}
				// Cleared in both outcomes so no later step, and no caller, sees the
				// partial-product state.
				Data.UrlErrors.OnlyPartialPathProductFound = false;
				if(!FoundAsProduct)
				{
					FoundAsLevelOrProduct = false;
					Data.RefersTo = null;
					Data.ID = null;
				}
			}

            // A fully matched product is checked against the ID in the query string. Example: the
            // name resolves to 15 and the query carries 17, so MalformedUrl is set and ID becomes
            // 17 unless PreferProductIdFromFriendlyNamesTree. A missing or unknown query ID gives
            // null, which also counts as a mismatch but keeps 15.
            if (FoundAsLevelOrProduct && !Data.UrlErrors.OnlyPartialPathFound && Data.RefersTo == ReferenceType.Product && Settings.ProductIDFormat == ItemIDInUrlType.ItemIDInQueryString && Settings.RedirectMalformedFriendlyURL)
            {
                int? QSProductID = FindProductIdInFriendlyUrl(FriendlyURL, Settings);
                if (Data.ID != QSProductID) { Data.UrlErrors.MalformedUrl = true; if (!Settings.PreferProductIdFromFriendlyNamesTree && QSProductID != null) Data.ID = QSProductID; }
            }

            // Vyrobky muzou byt identifikovany take pomoci ID v URL nebo kat. cisla. Je tedy treba overit, jestli se jednalo o dotaz na vyrobek nebo nikoliv.
            if ((FoundAsLevelOrProduct && Data.UrlErrors.OnlyPartialPathFound) || (!FoundAsLevelOrProduct && Settings.ProductIDFormat!=ItemIDInUrlType.DoNotUse))   // Najdi vyrobek, pokud se hledani druh nezdarilo nebo pokud sice uspelo, ale je nalezena jen cast retezce
            {
                // Reached when nothing matched, or when only a leading level matched. A product ID
                // found here replaces whatever level was found, so a level followed by an unknown
                // segment carrying the product marker still resolves to the product.
                int? QSProductID = FindProductIdInFriendlyUrl(FriendlyURL, Settings);
                if (QSProductID != null)
                {
                    Data.ID = QSProductID;
                    Data.RefersTo = ReferenceType.Product;
                    // In continuity mode the error flags are left as they are, so
                    // OnlyPartialPathFound can stay true next to a product reference.
                    if (!UseContinuityURL)
                    {
                        Data.UrlErrors.MalformedUrl = true;   // Pokud se jedna o vyrobek a byl identifikovan pomoci cisla specifikovaneho pomoci QueryString, je to malformed URL.
                        Data.UrlErrors.OnlyPartialPathFound = false;
                    }
                }
            }

            // Pokud je cilova URL absolutni, je treba pridat QueryString
            if (Data.ID != null && FriendlyURL.IsRelative == false)
            {
                // For absolute URLs the original query string is merged with the parameters
                // produced by resolution, and resolved values win on a key clash. Example: an
                // original ?a=1&b=2 with resolved {b:3} gives a=1, b=3.
                QueryStringHashtable NewQSItems = new QueryStringHashtable(FriendlyURL.QueryString);

                foreach (string Key in Data.QueryStringParams.Keys)
                {
                    if (NewQSItems.ContainsKey(Key))
                        NewQSItems[Key] = Data.QueryStringParams[Key];
                    else NewQSItems.Add(Key, Data.QueryStringParams[Key]);
                }

                Data.QueryStringParams = NewQSItems;
            }

            // Parameter name under which the resolved language is passed on to the native URL.
            string QSLanguageID = "langid";

            // Only positive language IDs are written. Remove before Add keeps a single langid
            // entry even when the query string already had one.
            if (Data.LanguageID != null && Data.LanguageID.Value > 0)
            {
                Data.QueryStringParams.Remove(QSLanguageID);
                Data.QueryStringParams.Add(QSLanguageID, Data.LanguageID.Value.ToString());
            }

            // Plnene relativni adresy se uz vsude pouzivaji hlavne kvuli kompatibilite s InShop6 a s temi moduly, co byly navrzeny kolem nich.

            if (Data.ID != null)
            {
                // Relative results only carry a flag. Absolute ones copy protocol, host and port,
                // and drop the product ID and language parameters already read from the friendly
                // URL, because every entry left in QueryStringParams is appended to the native
                // URL.
                if (FriendlyURL.IsRelative)
                    Data.RelativeAddress = true;
                else
                {
                    Data.Protocol = FriendlyURL.Protocol;
                    Data.Host = FriendlyURL.Host;
                    Data.Port = FriendlyURL.Port;
                    if (Settings.ProductIDFormat == ItemIDInUrlType.ItemIDInQueryString && !String.IsNullOrEmpty(Settings.ProductIDInQueryStringParamName)) Data.QueryStringParams.Remove(Settings.ProductIDInQueryStringParamName);
                    // The language parameter is removed only when the language is expected in the
                    // path (Always or NonDefaultOnly) and its name differs from langid, so the
                    // langid value set above survives.
                    if ((Settings.LanguageInFriendlyUrl == UseLanguageInUrl.Always || Settings.LanguageInFriendlyUrl == UseLanguageInUrl.NonDefaultOnly) && (!String.IsNullOrEmpty(Settings.LanguageInQueryStringParamName) && Settings.LanguageInQueryStringParamName != QSLanguageID))  Data.QueryStringParams.Remove(Settings.LanguageInQueryStringParamName);
                    Data.RelativeAddress = false;
                }
                return true;
            }

            return false;
        }


        /// <summary>
        /// Translates the node found by the recursive segment walk into Data. Returns false for a
        /// bare root (marked as homepage), for no match, and when the language taken from the URL
        /// is not one the node has. Returns true otherwise, including application-dir and language
        /// nodes, which mark the homepage without setting an ID.
        /// </summary>
        private bool FindItemByTreeWalking(URLParser FriendlyURL, bool TryFindItemInContinuityURL, URLData_Ex Data)
        {
            using (IForwardBackwardEnumerator<string> Enumerator = FriendlyURL.PathItems.GetEnumerator())
            {
                // Reset places the enumerator before the first segment, so the first MoveNext in
                // FindItemInTree lands on it.
                Enumerator.Reset();
                bool ForcedDebugLog = FriendlyURL.ForcedDebugLog;

                if (!Enumerator.ExistsNext()) // Bylo zadano jen "/", nebo teda neco podobneho
                {
					DebugLog.Write("Jedná se o homepage.", LoggingPriority.LOW, ForcedDebugLog);
					Data.RefersTo = ReferenceType.Homepage;
					return false;
                }

                // Rekurzivni hledani v jednotlivych URL casti
                int LanguageIDInUrl;
                // LanguageIDInUrl comes back non-zero when some segment at any depth was resolved
                // as a language.
                ItemsTreeValue ItemTreeValue = FindItemInTree(Enumerator, _UltimateRootParentID, true, TryFindItemInContinuityURL, Data.UrlErrors, out LanguageIDInUrl, ForcedDebugLog);
                if (ItemTreeValue == null)
                    return false;

                // Kontrola a prirazeni jazyka
                if (LanguageIDInUrl > 0)
                {
                    // The matched name must exist in the language named by the URL. Otherwise the
                    // whole walk fails rather than falling back to another language.
                    if (ItemTreeValue.ContainsLanguage(LanguageIDInUrl) == false) {
                        return false;  // Neexistuje pozadovana lokalizace pro dany nazev
                    }
                    else
                    {
                        Data.LanguageID = LanguageIDInUrl;
                    }
                }

                switch (ItemTreeValue.ItemType)
                {
                    case ItemTypes.Product:
						Data.RefersTo = ReferenceType.Product;
						Data.ID = ItemTreeValue.ID;
                        break;

                    case ItemTypes.Level:
						Data.RefersTo = ReferenceType.Level;
                        Data.ID = ItemTreeValue.ID;
                        break;

                    case ItemTypes.ApplicationDir:
                    case ItemTypes.Language:
						Data.RefersTo = ReferenceType.Homepage;
                        break;

                    default:
						// Any item type not handled here throws.
						throw new Exception("Unknown item type: " + ItemTreeValue.ItemType);
                }
                // Only the returned node's own unpreferred flag is checked here. Unpreferred level
                // names met higher up the path are flagged inside FindItemInTree.
                if (ItemTreeValue.IsUnpreferredName) Data.UrlErrors.UnpreferredName = true;
                return true;
            }
        }


        /// <summary>
        /// Consumes one path segment per call, looks it up under ParentID and, if more segments
        /// follow, recurses with the found node as the new parent. It returns the deepest match, a
        /// partially matched level or product with RemainingPath recorded, or null. The language
        /// reported by a deeper call overrides the one found at this level.
        /// </summary>
        private ItemsTreeValue FindItemInTree(IForwardBackwardEnumerator<string> PathEnumerator, int ParentID, bool ParentIsAllStore, bool TryFindItemInContinuityURL, UrlErrors Errors, out int LanguageIDInURl, bool ForcedDebugLog)
        {
            LanguageIDInURl = 0;   // specifikuje, ktery jazyk byl specifikovan z prvnich dvou segmentu, viz tez FriendlyUrlLanguages.md
            // Hit when the path has no segments. Recursive calls are made only after ExistsNext,
            // so there a segment is always present.
            if (!PathEnumerator.MoveNext()) return null;
            // Pokud uzel s ParentID existuje, ale nema potomku, metoda to nepozna a bude se snazit hledat dal.

            ItemsTreeValue CurrentTreeNode;
            FileName CurrentSegment = new FileName();
            CurrentSegment.WholeFileName = PathEnumerator.Current;

            bool Found;
            bool CurrentLetterCaseMatches = false;
			bool CurrentItemHasExtension = false;

            int ParsedLanguageIDInUrl = 0;
            Found = TryGetFriendlyNamesValue(CurrentSegment, ParentID, Errors, TryFindItemInContinuityURL, out ParsedLanguageIDInUrl, out CurrentTreeNode, out CurrentLetterCaseMatches, out CurrentItemHasExtension, ForcedDebugLog);
            if (ParsedLanguageIDInUrl != 0)
            {
                LanguageIDInURl = ParsedLanguageIDInUrl;
            };

            // A segment that is not a friendly name may still be a language code when languages
            // are allowed in the URL or continuity lookup is on. It then becomes a synthetic
            // Language node whose ID is the language ID.
            if (Found==false && ((Settings.LanguageInFriendlyUrl!=UseLanguageInUrl.No) || TryFindItemInContinuityURL))
            {                
                    int? Found1;
                    Found1 = _LanguagesCatalogue.TryTranslateToLanguageID(CurrentSegment.WholeFileName);
                    if (Found1 != null)
                    {
                        LanguageIDInURl = Found1.Value;
                        CurrentTreeNode = new ItemsTreeValue(Found1.Value, ItemTypes.Language, -1);
                        Found = true;
                    }
            }

            if (Found)
            {
                // Test na existenci dalsi casti URL - typicky podstrom, nebo nejake dalsi URL prvky
                if (PathEnumerator.ExistsNext())
                {
                    bool ParmentIsAllStore;
                    int ParentIDForNextProcessing;
                    ItemsTreeValue ReturnValueFromDeeperTree;

                    // Tells the child call whether its parent is the all-store level, so a product
                    // reached directly through it can be flagged as UnpreferredInLevel.
                    ParmentIsAllStore=CurrentTreeNode.ItemType == ItemTypes.Level && AllStoreID != null && CurrentTreeNode.ID == AllStoreID.Value;

                    // V pripade pouziti jazykoveho rozliseni pomoci korenoveho adresare, parentID je korenovy vsech jazyku
                    ParentIDForNextProcessing=CurrentTreeNode.ID;
                    // Children of a language node are normally looked up under the language ID.
                    // For root-level languages in NonDefaultOnly mode, or leaf-level languages
                    // with a flat or absent level structure, the next segment is looked up again
                    // from the ultimate root.
                    if((CurrentTreeNode.ItemType==ItemTypes.Language) && (ParentID==_UltimateRootParentID))
                    {
                        if((Settings.LanguageInFriendlyUrl==UseLanguageInUrl.NonDefaultOnly && Settings.LanguageFormat==LanguageInUrlType.LanguageAsRootLevel) ||

                                ((Settings.LanguageInFriendlyUrl!=UseLanguageInUrl.No)
                                 && (Settings.LanguageFormat==LanguageInUrlType.LanguageAsLeafLevel)
                                 && (
                                      (Settings.LevelsStructure==LevelsStructureType.LevelsStructuredProductsFlat)
                                      || (Settings.LevelsStructure==LevelsStructureType.DoNotUse)
                                     )
                                )
                        )
                        ParentIDForNextProcessing=_UltimateRootParentID;
                    }


                    ReturnValueFromDeeperTree = FindItemInTree(PathEnumerator, ParentIDForNextProcessing, ParmentIsAllStore, TryFindItemInContinuityURL, Errors, out ParsedLanguageIDInUrl, ForcedDebugLog);

                    if (ParsedLanguageIDInUrl != 0)
                    {
                        LanguageIDInURl = ParsedLanguageIDInUrl;
                    };

                    // The deeper segment was a language but this one was not, so the language
                    // trails the item, for example a level name followed by a language code.
                    // Outside continuity mode this is malformed unless languages are configured as
                    // leaf level, or when the item lacked a required extension.
                    if (ReturnValueFromDeeperTree != null && ReturnValueFromDeeperTree.ItemType == ItemTypes.Language && CurrentTreeNode.ItemType != ItemTypes.Language)
                    {
                        if (Settings.LanguageFormat != LanguageInUrlType.LanguageAsLeafLevel && !TryFindItemInContinuityURL) 
                            Errors.MalformedUrl = true;

                        if (CurrentItemHasExtension == false && ExtensionRequiredBySettings(CurrentTreeNode) && !TryFindItemInContinuityURL) 
                            Errors.MalformedUrl = true;

						if(ParentIsAllStore && CurrentTreeNode.ItemType==ItemTypes.Product && (Settings.LevelsStructure==LevelsStructureType.FullStructure || Settings.LevelsStructure==LevelsStructureType.LastLevelOnly) && CurrentTreeNode.RedirectFromAllStoreAllowed && Settings.RedirectToPreferredInLevel) 
                            Errors.UnpreferredInLevel = true;

                        // The result keeps this item's ID and type. The language ID travels out
                        // through LanguageIDInURl.
                        return new ItemsTreeValue(CurrentTreeNode.ID, CurrentTreeNode.ItemType, ReturnValueFromDeeperTree.ID);
                    }
                    // The level matched but the rest of the path did not. With category redirect
                    // or catalogue filtering on, the walk stops here as a partial match. The flag
                    // check keeps the first remaining path recorded from being overwritten by
                    // outer levels.
                    if (ReturnValueFromDeeperTree == null && !Errors.OnlyPartialPathFound && CurrentTreeNode.ItemType == ItemTypes.Level && (Settings.RedirectToLastFoundCategory || Settings.CatalogueFilteringEnabled))
                    {
                        Errors.OnlyPartialPathFound = true;
                        // Reads from the enumerator's current position, the segment that failed to
                        // match, to the end of the path.
                        Errors.RemainingPath = GetRemainingPath(PathEnumerator);
                        return CurrentTreeNode;
                    }
                    // Product followed by more segments. No setting is checked here;
                    // FriendlyURLToURLData offers the remaining path to product actions.
                    if (ReturnValueFromDeeperTree == null && !Errors.OnlyPartialPathFound && CurrentTreeNode.ItemType == ItemTypes.Product)
                    {
                        Errors.OnlyPartialPathProductFound = true;
                        Errors.RemainingPath = GetRemainingPath(PathEnumerator);
                        return CurrentTreeNode;
                    }
                    // Pokud je udelany redirect na prednastavene jmeno nodu, zmenim pomocny flag, ktery se kontroluje v GenerateFriendlyURLHandler
                    if(ReturnValueFromDeeperTree!=null && CurrentTreeNode.ItemType == ItemTypes.Level && CurrentTreeNode.IsUnpreferredName && Settings.RedirectToPreferredName)
						Errors.UnpreferredName = true;
                    // Otherwise the deeper result passes up unchanged. A null here makes the whole
                    // lookup fail when partial-path handling is disabled.
                    return ReturnValueFromDeeperTree;
                }
                else
                {
                    if (CurrentItemHasExtension == false && ExtensionRequiredBySettings(CurrentTreeNode) && !TryFindItemInContinuityURL)     // V pripade pouziti continuity URL PathEnumerator nenalezne URL ve Friendly Names
						Errors.MalformedUrl = true;

					// A product reached directly under the all-store level is flagged only when
					// redirects to the preferred level are enabled and the product allows it.
					if(ParentIsAllStore && CurrentTreeNode.ItemType==ItemTypes.Product && (Settings.LevelsStructure==LevelsStructureType.FullStructure || Settings.LevelsStructure==LevelsStructureType.LastLevelOnly) && CurrentTreeNode.RedirectFromAllStoreAllowed && Settings.RedirectToPreferredInLevel) 
						Errors.UnpreferredInLevel = true;
                    return CurrentTreeNode;
                }
            }
            else return null;
        }

        // Vrati zbytek neprocitane cesty.
        private string GetRemainingPath(IForwardBackwardEnumerator<string> pathEnumerator)
        {
            // Joins the segments from the current one onward with "/". If the original path ended
            // with a slash, one is appended. Example: current "red", then "boot", trailing slash
            // present, giving "red/boot/".
            string ret=String.Empty;
            while (pathEnumerator.Current!=null)
            {
                if (!String.IsNullOrEmpty(ret)) ret += "/";
                ret += pathEnumerator.Current;
                if (!pathEnumerator.MoveNext()) break;
            }
            if (!String.IsNullOrEmpty(ret) && pathEnumerator.PathEndsWithSlash && !ret.EndsWith("/")) ret += "/";
            return ret;
        }

        // Pokusi se v _FriendlyNamesCatalogue najit hodnotu pro dany retezec. Tam, kde je odchylka v tom, jestli se retezec Key nachazi s priponou nebo bez, se hledani
        // zopakuje ve druhe variante. Pokud je v nastaveni parametr BadLetterCase posouzen, zohledni to take.
        // Pokud hodnota Key odpovida retezci bez pripony, je vystupni promenna ItemHasExtension nastavena na true.
        private bool TryGetFriendlyNamesValue(FileName CurrentSegment, int ParentID, UrlErrors Errors, bool TryFindInContinuityURL, out int LanguageIDInURl, out ItemsTreeValue CurrentItem, out bool LetterCaseMatches, out bool ItemHasExtension,bool ForcedDebugLog)
        {
            // First looks up the whole segment, then, if it carries an extension, the name without
            // it. The extension is validated only in the second case. The continuity database is
            // consulted only after both catalogue lookups fail.
            bool Found = false;

            LanguageIDInURl = 0;
            ItemHasExtension = false;

            if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("Testuji existenci " + CurrentSegment.WholeFileName + ", " + ParentID.ToString(), ForcedDebugLog);
            Found = _FriendlyNamesCatalogue.TryGetValue(new ItemsTreeKey(CurrentSegment.WholeFileName, ParentID, Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

            // The second lookup, with the name kind flipped, only runs when custom names are
            // preferred. With PreferCustomNames off, each form is looked up once.
            if (!Found && Settings.PreferCustomNames)
                Found = _FriendlyNamesCatalogue.TryGetValue(new ItemsTreeKey(CurrentSegment.WholeFileName, ParentID, !Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

            // A case-insensitive hit counts as BadLetterCase only when letter-case redirects are
            // enabled and the match is not a continuity lookup.
            if (Found && !LetterCaseMatches && Settings.RedirectInvalidLetterCase && !TryFindInContinuityURL) Errors.BadLetterCase = true;

            if (Found == false && !String.IsNullOrEmpty(CurrentSegment.Extension))
            {
                if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("Testuji existenci " + CurrentSegment.Name + ", " + ParentID.ToString(), ForcedDebugLog);
                Found = _FriendlyNamesCatalogue.TryGetValue(new ItemsTreeKey(CurrentSegment.Name, ParentID, Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

                if (!Found && Settings.PreferCustomNames)
                    Found = _FriendlyNamesCatalogue.TryGetValue(new ItemsTreeKey(CurrentSegment.Name, ParentID, !Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

                if (Found && !LetterCaseMatches && Settings.RedirectInvalidLetterCase && !TryFindInContinuityURL) Errors.BadLetterCase = true;

                if (Found)
                {
                    ItemHasExtension = true;
                    if(!TryFindInContinuityURL)
                    {
                        bool BadLetterCase;
                        // A wrong extension that differs only in case is reported as
                        // BadLetterCase; any other mismatch as MalformedUrl.
                        if (ExtensionIsMalformed(CurrentItem, CurrentSegment.Extension, out BadLetterCase))
                        {
                            if (BadLetterCase) Errors.BadLetterCase = true;
                            else Errors.MalformedUrl = true;
                        }
                    }
                }
            }
            if (!Found & TryFindInContinuityURL)
            {
                // A continuity hit overwrites every out value, including the language and
                // extension flags.
                Found = TryGetFriendlyNamesValueFromContinuityDB(CurrentSegment, ParentID, Errors, out LanguageIDInURl, out CurrentItem, out LetterCaseMatches, out ItemHasExtension, ForcedDebugLog);
            }

            // A language node from the catalogue gives its language only when it lists exactly
            // one. With several, the language stays 0.
            if (Found && CurrentItem != null && CurrentItem.ItemType == ItemTypes.Language && LanguageIDInURl==0)
            {
            	List<int> lngList = CurrentItem.ListLanguagesID();
            	if(lngList.Count==1) LanguageIDInURl = lngList[0];
            }

            return Found;
        }

        /// <summary>
        /// Follows the same lookup order as the catalogue search, but against the continuity
        /// database and without letter-case or extension checks. Any hit sets IsContinuityURL.
        /// Returns false at once when no continuity source exists. The connection is disposed in
        /// finally, whether the lookups succeed or throw.
        /// </summary>
        private bool TryGetFriendlyNamesValueFromContinuityDB(FileName CurrentSegment, int ParentID, UrlErrors Errors, out int LanguageIDInURl, out ItemsTreeValue CurrentItem, out bool LetterCaseMatches, out bool ItemHasExtension, bool ForcedDebugLog)
        {
            bool Found;
            LanguageIDInURl = 0;
            ItemHasExtension = false;
            CurrentItem = null;
            LetterCaseMatches = false;

            if (_continuityURL == null) return false;

            DBEngine db=_continuityURL.CreateDBEngine("FriendlyUrlManager.TryGetFriendlyNamesValueFromContinuityDB");
            
            try
            {

            if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("Testuji existenci " + CurrentSegment.WholeFileName + ", " + ParentID.ToString(), ForcedDebugLog);
            Found = _continuityURL.TryGetValueFromDB(db, new ItemsTreeKey(CurrentSegment.WholeFileName, ParentID, Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

            if (!Found && Settings.PreferCustomNames)
                Found = _continuityURL.TryGetValueFromDB(db, new ItemsTreeKey(CurrentSegment.WholeFileName, ParentID, !Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

            if (Found == false && !String.IsNullOrEmpty(CurrentSegment.Extension))
            {
                if (10 >= (int)_DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("Testuji existenci " + CurrentSegment.Name + ", " + ParentID.ToString(), ForcedDebugLog);
                Found = _continuityURL.TryGetValueFromDB(db, new ItemsTreeKey(CurrentSegment.Name, ParentID, Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

                if (!Found && Settings.PreferCustomNames)
                    Found = _continuityURL.TryGetValueFromDB(db, new ItemsTreeKey(CurrentSegment.Name, ParentID, !Settings.PreferCustomNames), out CurrentItem, out LetterCaseMatches);

                if (Found)
                {
                    ItemHasExtension = true;
                }
            }

            if (Found)
            {
                Errors.IsContinuityURL = true;
            }


            } finally
            {
                if (db!=null)db.DisposeConnection();
            }

            return Found;
        }

        /// <summary>
        /// Only products and levels are checked; other item types are never malformed. Example: an
        /// extension differing from the configured one only in case sets BadLetterCase, but it
        /// counts as malformed only when RedirectInvalidLetterCase is on. When the item kind takes
        /// no extension, any extension is malformed.
        /// </summary>
        private bool ExtensionIsMalformed(ItemsTreeValue CurrentItem, string Extension, out bool BadLetterCase)
        {
            BadLetterCase = false;

            if (CurrentItem.ItemType == ItemTypes.Product && Settings.ExtensionForProducts ||
                CurrentItem.ItemType == ItemTypes.Level && Settings.ExtensionForLevels)
            {
                if (Extension != Settings.Extension)
                {
                    // The != test treats null and empty as different. This line keeps that pairing
                    // from counting as a mismatch.
                    if (String.IsNullOrEmpty(Extension) && String.IsNullOrEmpty(Settings.Extension)) return false;
                    if (String.Compare(Extension, Settings.Extension, true) == 0)
                    {
                        BadLetterCase = true;
                        if (Settings.RedirectInvalidLetterCase) return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else if (CurrentItem.ItemType == ItemTypes.Product && !Settings.ExtensionForProducts ||
                CurrentItem.ItemType == ItemTypes.Level && !Settings.ExtensionForLevels)
            {
                if (!String.IsNullOrEmpty(Extension)) return true;
            }
            return false;
        }

        /// <summary>
        /// An extension is required only when one is configured and the matching item-kind flag is
        /// on.
        /// </summary>
        private bool ExtensionRequiredBySettings(ItemsTreeValue CurrentItem)
        {
            if (!String.IsNullOrEmpty(Settings.Extension))
            {
                if (Settings.ExtensionForProducts && CurrentItem.ItemType == ItemTypes.Product ||
                    Settings.ExtensionForLevels && CurrentItem.ItemType == ItemTypes.Level)
                {
                    return true;
                }
            }
            return false;
        }

        #region FindProductIdInFriendlyUrl

        /// <summary>
        /// Query-string mode accepts an integer ID only if it is a known product ID. Path mode
        /// scans the escaped path for each occurrence of the opening bracket plus text identifier.
        /// It extends the candidate from its segment start to a slash after which the closing
        /// bracket has been seen, unescapes it and resolves it through GetIDFromURLPath. The first
        /// occurrence that resolves wins.
        /// </summary>
        private int? FindProductIdInFriendlyUrl(URLParser FriendlyURL, FriendlyURLSettings Settings)
        {
            int? ID = null;
            if (Settings.ProductIDFormat == ItemIDInUrlType.ItemIDInQueryString)
            {
                if (GetIDFromQueryString(FriendlyURL.QueryStringItems, Settings, out ID))
                {
                    if (ID!=null && _ProductIDCatalogue.ContainsKey(ID.Value))
                        return ID;
                    else
                        return null;
                }
                else
                    return null;
            }
            else
            {
                if (Settings.ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName || Settings.ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName)
                {
                    int CurrentItemStart = 0;

                    string LookedForText = System.Uri.EscapeUriString(FriendlyURL.Path);
                    string LookedForSequence = System.Uri.EscapeUriString(StringUtils.GetStartingBracket(Settings.ProductIDBrackets) + Settings.ProductIDTextIdentifier);

                    do
                    {
                        CurrentItemStart = LookedForText.IndexOf(LookedForSequence, CurrentItemStart);
                        if (CurrentItemStart >= 0)
                        {
                            // Segment start is the character after the nearest slash before the
                            // match.
                            int CurrentPathSegmentStart = LookedForText.LastIndexOf("/", CurrentItemStart - 1) + 1;
                            if (CurrentPathSegmentStart < 0) CurrentPathSegmentStart = 0;
                            int CurrentPathSegmentEnd = CurrentItemStart;
                            CurrentPathSegmentEnd = LookedForText.IndexOf("/", CurrentPathSegmentEnd + 1);
                            while (CurrentPathSegmentEnd >= 0)
                            {
                                if (StringUtils.CopySubstring(LookedForText, CurrentPathSegmentStart, CurrentPathSegmentEnd).Contains(System.Uri.EscapeUriString(StringUtils.GetEndingBracket(Settings.ProductIDBrackets).ToString())))
                                    break;
                                CurrentPathSegmentEnd = LookedForText.IndexOf("/", CurrentPathSegmentEnd + 1);
                            }
                            // No closing bracket was found before any later slash, so the
                            // candidate runs to the end of the path.
                            if (CurrentPathSegmentEnd < 0) CurrentPathSegmentEnd = LookedForText.Length - 1;

                            if (CurrentPathSegmentEnd >= CurrentPathSegmentStart)
                            {
                                string CurrentItem = StringUtils.CopySubstring(LookedForText, CurrentPathSegmentStart, CurrentPathSegmentEnd);

                                string PathSegmentNumber = null;

                                if (GetIDFromURLPath(System.Uri.UnescapeDataString(CurrentItem), Settings, out ID, out PathSegmentNumber)) 
                                    return ID;
                            }

                            // Moves past this occurrence so the next IndexOf finds the following
                            // one.
                            CurrentItemStart++;
                        }
                    } while (CurrentItemStart >= 0 && ID==null);
                    return null;
                }
                else return null;
            }
        }
        #endregion

        #region NormalizeName (Prevod diakritiky)

        /// <summary>
        /// Normalizuje retezec na co nejdelsi ASCII (a jine nez ASCII) retezec za pomoci vestavenych funkci
        /// </summary>
        public string NormalizeName(string Name, FriendlyURLSettings Settings)
        {
            return StringUtils.Normalize(Name, Settings.NormalizationSettings);

        }

        #endregion

        #region GetIDFromURLPath

        /// <summary>
        /// Splits the segment into bracketed parts and takes those using the configured bracket
        /// type whose text starts with the identifier, or all of them if no identifier is set. The
        /// text after the identifier is looked up as a catalogue number. The first hit sets ID and
        /// CatalogueNumber.
        /// </summary>
        private bool GetIDFromURLPath(string PathSegment, FriendlyURLSettings Setting, out int? ID, out string CatalogueNumber)
        {
            ID = null;
            List<StringInBrackets> Items = StringUtils.DivideByBrackets(PathSegment);
            int i = 0;
            while (i<Items.Count)
            {
                StringInBrackets currentItem = Items[i];
                if (currentItem.Brackets == Setting.ProductIDBrackets)
                {
                    if (!String.IsNullOrEmpty(currentItem.Str) && 
                        (String.IsNullOrEmpty(Setting.ProductIDTextIdentifier) || currentItem.Str.StartsWith(Setting.ProductIDTextIdentifier)))
                    {
                        string pid = StringUtils.IsNull(currentItem.Str, Setting.ProductIDTextIdentifier).Substring(Setting.ProductIDTextIdentifier.Length);
                        int Result;
                        if (_CatalogueNumbersCatalogue.TryGetValue(pid, out Result))
                        {
                            CatalogueNumber = pid;
                            ID = Result;
                            if (20 >= (int)_DebugLogCurrentLoggingPriority) DebugLog.Write("Podle kat. cisla " + CatalogueNumber + " nalezen vyrobek ID=" + ID.ToString());
                            // A hit that maps to -1 returns false with ID still set to -1. The
                            // loop in FindProductIdInFriendlyUrl stops because ID is no longer
                            // null, and that method then returns null.
                            if (Result == -1) return false;
                            return true;
                        }
                        else if (0 >= (int)_DebugLogCurrentLoggingPriority) DebugLog.Write("Test kat. cisla " + pid + " nenalezl zadny vyrobek.");

                    }
                }
                i++;
            }
            ID = null;
            CatalogueNumber = null;
            return false;
        }

        #endregion

        #region URLDataToNativeURL

        /// <summary>
        /// Builds the shop script path under the virtual application path. Levels and products
        /// become their actions with the ID as a parameter and fail without an ID. Homepage adds
        /// nothing. Actions apply their rule, and a throwing rule makes the result false. Host data
        /// is copied when present, then all resolved parameters are appended. RelativeAddress
        /// defaults to relative when unset.
        /// </summary>
        private bool URLDataToNativeURL(URLData_Ex Data, FriendlyURLSettings Settings, out URLParser NativeURL)
        {
            NativeURL = new URLParser();
            if (Data == null) return false;
            if (Settings == null) return false;
            if (!Data.RefersTo.HasValue) return false;

            NativeURL.Path = VirtualPathBuilder.CombineVirtualPaths(VirtualAppPath, @"/scripts/shop.aspx");
            NativeURL.IsRelative = Data.RelativeAddress ?? true;

            switch (Data.RefersTo.Value)
            {
                case ReferenceType.Level:
                    NativeURL.QueryStringItems.Add("action", "DoChangeLevel");
                    NativeURL.QueryStringItems.Add("ClearSearch", "1");
                    if (Data.ID != null)
                    {
                        NativeURL.QueryStringItems.Add("level", Data.ID.Value.ToString());
                    }
                    else
                    {
                        return false;
                    }
                    break;

                case ReferenceType.Product:
                    NativeURL.QueryStringItems.Add("action", "DoViewProductDetail");
                    if (Data.ID != null)
                    {
                        NativeURL.QueryStringItems.Add("productid", Data.ID.Value.ToString());
                    }
                    else
                    {
                        return false;
                    }
                    break;

                case ReferenceType.Homepage:
                    break;

                case ReferenceType.Action:
                    if (Data.UrlRule != null)
                    {
                        try
                        {
                            Data.UrlRule.ActionRule.ApplyRuleToNativeURL(NativeURL.QueryStringItems, Data.QueryStringParams, Data.UrlRule.ParamExMapping);
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    break;
                case ReferenceType.Script:
                    if (Data.UrlRule != null)
                    {
                        try
                        {
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    break;
            }

            if (Data.Host != null && !String.IsNullOrEmpty(Data.Host))
            {
                NativeURL.Host = Data.Host;
                NativeURL.Protocol = Data.Protocol;
                NativeURL.Port = Data.Port;
            }

            if (Data.QueryStringParams.Count > 0)
            {
                foreach (string Key in Data.QueryStringParams.Keys)
                {
                    NativeURL.QueryStringItems.Add(Key, Data.QueryStringParams[Key].ToString());
                }
            }

            return true;
        }

        #endregion

        #region GetIDFromQueryString

        /// <summary>
        /// Succeeds only when a parameter name is configured, the value is present and non-empty,
        /// and it parses as an int. Catalogue membership is checked by the caller.
        /// </summary>
        private bool GetIDFromQueryString(QueryStringParser_Lazy QS, FriendlyURLSettings Setting, out int? ID)
        {
            ID = null;
            if (!String.IsNullOrEmpty(Settings.ProductIDInQueryStringParamName))
            {
                string ProductCode = QS[Settings.ProductIDInQueryStringParamName];
                if (!String.IsNullOrEmpty(ProductCode))
                {
                    int Number;
                    if (int.TryParse(ProductCode, out Number))
                    {
                        ID = Number;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion



        #region ReloadDataFromDatabase

        [Obsolete]
        public bool ReloadDataFromDatabase()
        {
            return ReloadDataFromDatabase(null);
        }

        /// <summary>
        /// LogFileName is not used; both overloads just reload the manager.
        /// </summary>
        [Obsolete]
        public bool ReloadDataFromDatabase(string LogFileName) {
            return ReloadFriendlyUrlManager();
        }

        /// <summary>
        /// Reloads friendly url manager and raises FriendlyURLManager.SwitchFriendlyURLManagerInstances event to notify
        /// all FriendlyURLHTTPModule, which stay on the old instance, they should use the newly created one.
        /// </summary>
        public static bool ReloadFriendlyUrlManager()
        {
            try
            {
                lock (FriendlyURLGlobalSyncObject)
                {
                    FriendlyURLManager OldInstance = FriendlyURLManager._Current;

                    lock (OldInstance.SyncObjectForInitialization)
                    {
                        FileLog FriendlyURLManagerLog = FriendlyURLLog.Log;
                        // Closing the previous log.
                        FriendlyURLManagerLog.LoggingPriorityChanged -= OldInstance._WeakLoggingPriorityChangedDelegator;
                        FriendlyURLManagerLog.Write("FriendlyURLManager " + OldInstance.InstanceID + " si odregistroval udalost zmeny priority logovani.", LoggingPriority.NORMAL);  // Warning: this line must not throw any exceptions.

                        FriendlyURLManagerLog.Write("ReloadFriendlyUrlManager(...)", LoggingPriority.NORMAL);
                        FriendlyURLManagerLog.Write("", LoggingPriority.NORMAL);
                        FriendlyURLManagerLog.Write("*****************************************", LoggingPriority.NORMAL);
                        FriendlyURLManagerLog.Write("Instance (" + OldInstance.InstanceID.ToString() + ") FriendlyURLManageru bude nahrazena novou.", LoggingPriority.NORMAL);

                        #region Debug log - jak delegaty vypadaji

                        if (OldInstance._SwitchFriendlyURLManagerInstances != null)
                            if (FriendlyURLManagerLog.PriorityEnabledTest(LoggingPriority.NORMAL))
                            {
                                FriendlyURLManagerLog.Write("InvocationList udalosti SwitchFriendlyURLManagerInstances:");
                                foreach (Delegate d in OldInstance._SwitchFriendlyURLManagerInstances.GetInvocationList())
                                {
                                    FriendlyURLManagerLog.Write(" - " + d.Method.Name);
                                    FriendlyURLHTTPModule Module = d.Target as FriendlyURLHTTPModule;
                                    if (Module != null)
                                        FriendlyURLManagerLog.Write("HTTPModuleID=" + Module.InstanceID.ToString());

                                }
                            }

                        #endregion

                        FriendlyURLManager NewFriendlyURLManager = new FriendlyURLManager();
                        // The new instance is initialised before it is assigned to _Current.
                        NewFriendlyURLManager.CheckIsInitialized();
                        _Current = NewFriendlyURLManager;
                        GlobalStats._Stats.FriendlyURLManager_SwitchInstances.Inc();

                        if (OldInstance._SwitchFriendlyURLManagerInstances != null)
                        {
                            FriendlyURLManagerLog.Write("Spoustim udalost SwitchFriendlyURLManagerInstances(OldID=" + OldInstance.InstanceID + ", NewID=" + NewFriendlyURLManager.InstanceID + ")", LoggingPriority.DEBUG);

                            // Handlers run while both locks are still held.
                            OldInstance._SwitchFriendlyURLManagerInstances(OldInstance, NewFriendlyURLManager);
                        }
                    }
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion


        /// <summary>
        /// Pro potreby CRM slouzi k zalozeni nove URL a zadost k prenacteni teto URL
        /// </summary>
        public static void FriendlyUrlManagerReloadingRequired(Quaretix.InShop.DatabaseLayer.DBEngine DB)
        {
            // Delegates to the generator's reload request, passing the caller's DB engine.
            FriendlyUrlGenerate.FriendlyUrlManagerReloadingRequired(DB);
        }


        #region GenerateAutoFriendlyNames()

        public void GenerateAutoFriendlyNames(BusinessCore Core, bool Force, out bool ClearCacheNeccessary)
        {
            GenerateAutoFriendlyNamesInternal(Core, Force, out ClearCacheNeccessary);
        }

        public void GenerateAutoFriendlyNames(BusinessCore Core, bool Force)
        {
            // Overload for callers that do not need to know whether the cache must be cleared; the
            // flag is discarded.
            bool hlp = false;
            GenerateAutoFriendlyNamesInternal(Core, Force, out hlp);
        }
        #endregion
    }
}
