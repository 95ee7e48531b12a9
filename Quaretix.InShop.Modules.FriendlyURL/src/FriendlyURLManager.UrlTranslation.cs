/*
 * Translates between the shop's URL data objects and friendly, continuity, old and native URLs. To
 * build a friendly URL, URLDataToFriendlyURL fills the language abbreviation, level path, product
 * name and action or script parts into the URLData_Ex object, then CombineFriendlyPathParts joins
 * them into a path and the query string is copied across. To read one, the FriendlyURLToNativeURL
 * overloads parse it with FriendlyURLToURLData, and UrlCorrectionRequired decides whether to
 * redirect to the corrected friendly URL, after RemoveUndesirableQuerystringParameters, or to
 * rewrite it to a native URL through URLDataToNativeURL. All translation depends on the shared
 * Settings and IsPreparedForTranslating; the continuity path also needs _continuityURL to be
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules.FriendlyURL.ActionCache;
using Quaretix.InShop.Modules.FriendlyURL.Micromodules;
using Quaretix.InShop.Modules.FriendlyURL.Micromodules.Actions;
using Quaretix.InShop.Modules.FriendlyURL.OldURLs;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using System.Linq;
using System.IO;
using System.Web.SessionState;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    public partial class FriendlyURLManager :  IFriendlyURLManager, IDisposable
    {
        #region Pretvorby mezi data strukturou a adresami

        /// <summary>
        /// Builds the path in a fixed order: VirtualServerPath, application dir, root-level
        /// language, level path, leaf-level language, level trailing slash, product text and
        /// product-sublevel language. With an empty VirtualServerPath, app dir "/shop", root-level
        /// language "en", level path "tools/saws" and a Level with LevelsAsDirectories, the result
        /// is "/shop/en/tools/saws/". The language abbreviation is always escaped. The application
        /// dir is escaped only when URLEncode is set. LevelFriendlyPath and ProductFriendlyText are
        /// appended exactly as they stand.
        /// </summary>
        private string CombineFriendlyPathParts(URLData_Ex Data, FriendlyURLSettings Settings, bool URLEncode)
        {
            if (Data == null || Settings == null) return string.Empty;

            StringBuilder sb = new StringBuilder("");

            //virtuální adresář
            sb.Append(VirtualServerPath);

            //aplikační adresář
            if (URLEncode)
            {
                // Everything after the first character is escaped, so an inner slash is escaped
                // too: "/a/b" becomes "/a%2Fb".
                var appDir = Settings.FriendlyApplicationDir;
                // A leading slash is kept unescaped so that it still separates the segments. A
                // null directory is left as it is.
                if (!(appDir is null) && appDir.StartsWith("/")) appDir = "/" + Uri.EscapeDataString(appDir.Substring(1)); else if (!(appDir is null)) appDir = Uri.EscapeDataString(appDir);
                sb.Append(appDir);
            }
            else
                sb.Append(Settings.FriendlyApplicationDir);

            //Pokud je stranka je jen systemovou homepage - tj. nema ani svoje jmeno
            if (Data.RefersTo == ReferenceType.Homepage)
            {
                // A homepage gets no language, level or product segments in the path. Its language
                // can only appear in the query string, which URLDataToFriendlyURL adds later.
                if (Settings.LevelsAsDirectories) sb.Append("/");
                return sb.ToString();
            }

            //Jazyk
            if (Settings.LanguageInFriendlyUrl != UseLanguageInUrl.Never)
                if (Settings.LanguageFormat == LanguageInUrlType.LanguageAsRootLevel)
                    if (!string.IsNullOrEmpty(Data.LanguageAbbrev))
                    {
                        // With the root-level format, the language comes before the level path,
                        // giving for example "/en/tools".
                        sb.Append("/");
                        sb.Append(Uri.EscapeDataString(Data.LanguageAbbrev));
                    }


            //cesta, bez ukoncovaciho lomitka
            if (!string.IsNullOrEmpty(Data.LevelFriendlyPath))
            {
                // A separator is added only when the path lacks one, so "tools" and "/tools" both
                // produce "/tools".
                if (!Data.LevelFriendlyPath.StartsWith("/")) sb.Append("/");
                sb.Append(Data.LevelFriendlyPath);
            }
            if (Settings.LanguageInFriendlyUrl != UseLanguageInUrl.Never)
                if (Settings.LanguageFormat == LanguageInUrlType.LanguageAsLeafLevel)
                    if (!string.IsNullOrEmpty(Data.LanguageAbbrev))
                    {
                        // With the leaf-level format, the language follows the level path, giving
                        // for example "/tools/en".
                        sb.Append("/");
                        sb.Append(Uri.EscapeDataString(Data.LanguageAbbrev));
                    }


            //Pokud jde o kategorii, a meli bychom zobrazovat, tak pridame i onu koncovou lomitko
            if (Data.RefersTo == ReferenceType.Level)
            {
                if (Settings.LevelsAsDirectories) sb.Append("/");
            }

            //Nazev produktu
            if (!string.IsNullOrEmpty(Data.ProductFriendlyText))
            {
                sb.Append("/");
                sb.Append(Data.ProductFriendlyText);
            }


            if (Settings.LanguageInFriendlyUrl != UseLanguageInUrl.Never)
                if (Settings.LanguageFormat == LanguageInUrlType.LanguageAsProductSublevel)
                    if (!string.IsNullOrEmpty(Data.LanguageAbbrev))
                    {
                        // With the product-sublevel format, a trailing slash stays at the end.
                        // "/tools/" becomes "/tools/en/", while "/tools/saw" becomes
                        // "/tools/saw/en".
                        bool EndsSlash = sb[sb.Length - 1] == '/';
                        if (!EndsSlash) sb.Append("/");
                        sb.Append(Uri.EscapeDataString(Data.LanguageAbbrev));
                        if (EndsSlash) sb.Append("/");
                    }

            return sb.ToString();
        }

        /// <summary>
        /// Returns an empty string unless the data refers to a product. URLDataToFriendlyURL
        /// briefly sets an action's RefersTo to Product so that product actions are formatted here
        /// as well. The name is produced by ProductFriendlyNameJoiner.Join writing into the
        /// builder, using the extension, separator and language settings.
        /// </summary>
        private string CombineFriendlyProductNameParts(URLData_Ex Data, FriendlyURLSettings Settings, bool URLEncode)
        {
            if (Data == null || Settings == null) return string.Empty;
            if (Data.RefersTo != ReferenceType.Product) return string.Empty;
            StringBuilder sb = new StringBuilder();

            //Nazev
            ProductFriendlyNameJoiner.Join(
                sb,
                Data.ProductFriendlyName, Data.LanguageAbbrev,
                Settings.Extension,
                Settings.WordSeparator,
                Settings.LanguageFormat, Settings.LanguageTextIdentifier, Settings.LanguageBrackets,
                Data.RefersTo,
                Settings.ExtensionForLevels, Settings.ExtensionForProducts,
                URLEncode);

            return sb.ToString();
        }

        /// <summary>
        /// Fills Data step by step and then builds URL from it: language, then level path or
        /// product name and parent path, then the action or script rule, then the path, host and
        /// query string. The method writes to Data's LanguageID, LanguageAbbrev, LevelFriendlyPath,
        /// product fields and QueryStringParams. On any failed step it logs and returns false, and
        /// Data may be left partly filled.
        /// </summary>
        private bool URLDataToFriendlyURL(URLData_Ex Data, InShopModuleInfrastructure Infrastructure, bool URLEncode, FriendlyURLSettings Settings, out URLParser URL, bool ForcedDebugLog)
        {
            // URL is assigned before the first return, so callers always receive a parser object,
            // even when the result is false.
            URL = new URLParser();
            if (Data == null || Settings == null)
            {
                return false;
            }

            // IsWorking is never set to false. A true result simply means no step returned early.
            bool IsWorking = true;

            // A missing language is taken from the active language, or else the default one. It
            // stays null when there is no infrastructure, no business core or no language.
            if (!Data.LanguageID.HasValue)
                if (Infrastructure is not null && Infrastructure.BusinessCore is not null)
                {
                    Language lg = Infrastructure.BusinessCore.ActiveLanguage ?? Infrastructure.BusinessCore.GetDefaultLanguage();
                    if (lg is not null) Data.LanguageID = lg.IDLanguage;
                }

            //jazyk do pole kvuli slozeni vsech dat
            if (Data.RefersTo == ReferenceType.Homepage || Data.RefersTo == ReferenceType.Product || (Data.RefersTo == ReferenceType.Action && Data.UrlRule.ActionRule.ActionObjectType == URLActionDataRule.ActionObjectTypeEnum.Product))
            {

                //Acess jazyka do adresy pro kategorie /produkty
                if (Settings.LanguageInFriendlyUrl != UseLanguageInUrl.Never)
                    if (Settings.LanguageInFriendlyUrl == UseLanguageInUrl.Always || ((Settings.LanguageInFriendlyUrl == UseLanguageInUrl.NonDefaultOnly && Infrastructure.BusinessCore.GetDefaultLanguage().IDLanguage != Data.LanguageID)))
                    {
                        // An abbreviation is computed only for a homepage, a product or a
                        // product-type action; levels get none here. With NonDefaultOnly, no
                        // abbreviation is added when the data's language equals the default
                        // language.
                        if (Data.LanguageID.HasValue) Data.LanguageAbbrev = NormalizeName(_LanguagesCatalogue.TryTranslateToLanguageAbbrev(Data.LanguageID.Value), Settings);
                    }

            }

            //Cesta
            string Path;
            if (Data.RefersTo == ReferenceType.Level)
            {
                // The level's ID falls back to -1 when Data.ID is null. The path is stored only if
                // CreateFriendlyURLPath succeeds.
                if (CreateFriendlyURLPath(Data.Object as Level, Data.ID ?? -1, Data.LanguageID, ReferenceType.Level, URLEncode, Settings, Infrastructure, out Path, ForcedDebugLog))
                {
                    //Hackymacky uprava misto kategoriePath/kategorie-nazev na kategoriePath/kategorie-nazev.aspx
                    //Doufam, ze nikde nepouzijeme pro ruzne kategorie shodnou cestu a jen ruzne koncovky
                    if (Settings.ExtensionForLevels && !string.IsNullOrEmpty(Settings.Extension))
                    {
                        if (Path is not null)
                        {
                            // Adds the extension to the level path, adding a dot only when one is
                            // missing. With Extension "aspx", "tools/saws" becomes
                            // "tools/saws.aspx". A null path is left as it is.
                            if (!Path.EndsWith(".")) Path += ".";
                            Path += Settings.Extension;
                        }
                    }
                    Data.LevelFriendlyPath = Path;
                }
                else
                {
                    if (LoggingPriority.NORMAL >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Nepodarilo se vytvorit cestu ke kategorii: " + (Data.ID ?? -1).ToString(), ForcedDebugLog);
                    return false;
                }
            }
            else
                Path = "";

            // -1 means "not a product action". IsProductObjectType may replace it, and that value
            // is then passed as the product ID when building the product name.
            int ProductParentLevelID = -1;
            if (Data.RefersTo == ReferenceType.Action)
            {
                // Data.LanguageID.Value requires a language here, so the defaulting above must
                // have found one for action URLs.
                if (Data.UrlRule.ActionRule.IsProductObjectType(Data.LanguageID.Value, Data.QueryStringParams, out ProductParentLevelID))
                {
                    //vse se bude resit normalne, jako bychom menu odkazovalo na produkt
                }
            }


            //Zjistime pokud jde o produkt (bud odkazuje na produkt nebo je to akce nad produktem)
            if (Data.RefersTo == ReferenceType.Product || ProductParentLevelID != -1)
            {
                //Nazev produktu
                string ProductFriendlyName;
                int ProductParentLevelID2;
                Level ProductParentLevel;
                string NameFromDb;
                Product product = null;
                // A product action has no Product object, so null is passed along with the ID from
                // the action rule. A real product passes Data.Object and Data.ID, which falls back
                // to -1.
                int productID = ProductParentLevelID;
                if (Data.RefersTo == ReferenceType.Product)
                {
                    product = (Product)Data.Object;
                    productID = Data.ID ?? -1;
                }
                // A null IsCanonical counts as false. Along with the name, the call returns the
                // product's parent level and that level's ID, which the path step below uses.
                if (CreateFriendlyURLProductName(product, productID, Data.LanguageID, URLEncode, Data.IsCanonical ?? false, Settings, Infrastructure, out ProductFriendlyName, out ProductParentLevelID2, out ProductParentLevel, out NameFromDb, ForcedDebugLog))
                {
                    Data.ProductFriendlyName = ProductFriendlyName;
                    Data.ProductParentLevelID = ProductParentLevelID2;
                    Data.ProductParentLevel = ProductParentLevel;
                }
                else
                {
                    if (LoggingPriority.NORMAL >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Nepodarilo se vytvorit pekne jmeno vyrobku: " + (Data.ID ?? -1).ToString(), ForcedDebugLog);
                    return false;
                }

                //Sestavime cestu k produktu
                if (CreateFriendlyURLPath(Data.ProductParentLevel, Data.ProductParentLevelID, Data.LanguageID, ReferenceType.Product, URLEncode, Settings, Infrastructure, out ProductFriendlyName, ForcedDebugLog))
                {
                    Data.LevelFriendlyPath = ProductFriendlyName;
                }
                else
                {
                    if (LoggingPriority.NORMAL >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Nepodarilo se vytvorit peknou cestu k vyrobku: " + (Data.ID ?? -1).ToString(), ForcedDebugLog);
                    return false;
                }

                // RefersTo is switched to Product only for the formatting call. The finally block
                // switches it back to Action even if formatting throws, so the action-rule branch
                // below still runs.
                if (ProductParentLevelID != -1)
                {
                    Data.RefersTo = ReferenceType.Product; //vyuzije se kod formatovaci skupiny
                }
                try
                {
                    Data.ProductFriendlyText = CombineFriendlyProductNameParts(Data, Settings, URLEncode);
                }
                finally
                {
                    if (ProductParentLevelID != -1)
                    {
                        Data.RefersTo = ReferenceType.Action; //vraceni zpet na action
                    }
                }

                //Pridani ID produktu do QueryStringu
                if (Settings.ProductIDFormat == ItemIDInUrlType.ItemIDInQueryString)
                {
                    if (!Data.ID.HasValue)
                    {
                        DebugLog.Write("HINT! ID výrobku je null - nelze ", LoggingPriority.HIGH, ForcedDebugLog);
                    }
                    else
                    {
                        if (!Data.QueryStringParams.ContainsKey(Settings.ProductIDInQueryStringParamName))
                        {
                            if (LoggingPriority.LONG_SIMPLE >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                                DebugLog.Write("Přidávám do QS ID výrobku " + Data.ID.Value.ToString(), ForcedDebugLog);
                            Data.QueryStringParams.Add(Settings.ProductIDInQueryStringParamName, Data.ID.Value.ToString());
                        }
                    }
                }
            }

            //Friendly adresy Akcí/Skriptù
            if (Data.RefersTo == ReferenceType.Action)
            {
                // For a product-type action, the rule's output is appended after the product text
                // ("saw" plus "reviews" gives "saw/reviews"). For any other action, it replaces
                // LevelFriendlyPath completely.
                if (Data.UrlRule.ActionRule.ApplyRuleToFriendlyURL(Data.LanguageID.Value, Data.QueryStringParams, out string changedURL))
                {
                    if (Data.UrlRule.ActionRule.ActionObjectType == URLActionDataRule.ActionObjectTypeEnum.Product)
                    {
                        if (!string.IsNullOrEmpty(Data.ProductFriendlyText)) Data.ProductFriendlyText = Data.ProductFriendlyText + "/" + changedURL; else Data.ProductFriendlyText = changedURL;
                    }
                    else
                    {
                        Data.LevelFriendlyPath = changedURL;
                    }
                }
                else
                {
                    if (LoggingPriority.NORMAL >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("Nepodarilo se vytvorit peknou cestu k akci: " + Data.UrlRule.ActionRule.ToString(), ForcedDebugLog);
                    return false;
                }
            }
            if (Data.RefersTo == ReferenceType.Script)
            {
                // A script rule's output always replaces the level path. Any failure aborts the
                // whole translation.
                if (Data.UrlRule.ScriptRule.ApplyRuleToFriendlyURL(Data.LanguageID.Value, Data.QueryStringParams, out string changedURL))
                {
                    Data.LevelFriendlyPath = changedURL;
                }
                else
                {
                    if (LoggingPriority.NORMAL >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("Nepodarilo se vytvorit peknou cestu pro script: " + Data.UrlRule.ScriptRule.ToString(), ForcedDebugLog);
                    return false;
                }
            }

            //Data
            URL.Path = CombineFriendlyPathParts(Data, Settings, URLEncode);

            //# Pokud jsou v datech vyplnene protokol a host, pak i vygenerovana adresa bude absolutni
            if (!string.IsNullOrEmpty(Data.Host) && !string.IsNullOrEmpty(Data.Protocol))
            {
                if (LoggingPriority.LONG_SIMPLE >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("Data obsahuji pole host, proto prekladam na absolutni adresu.", ForcedDebugLog);
                // The address becomes absolute only when both Host and Protocol are filled in. A
                // null RelativeAddress counts as false.
                URL.IsRelative = Data.RelativeAddress ?? false;
                URL.Protocol = Data.Protocol;
                URL.Host = Data.Host;
                URL.Port = Data.Port;
            }

            //QueryString
            if (Data.QueryStringParams is not null)
            {
                string wrkS;
                object wrkV;
                string wrkK;
                // A null value becomes an empty string. Keys and values are escaped only when
                // URLEncode is set.
                foreach (string Item in Data.QueryStringParams.Keys)
                {
                    wrkK = Item;
                    wrkV = Data.QueryStringParams[wrkK];
                    if (wrkV is not null) wrkS = wrkV.ToString(); else wrkS = string.Empty;
                    if (URLEncode)
                    {
                        wrkK = Uri.EscapeDataString(wrkK);
                        wrkS = Uri.EscapeDataString(wrkS);
                    }
                    URL.QueryStringItems.Add(wrkK, wrkS);
                }
            }

            //Homepage nebo produkt
            if (Data.RefersTo == ReferenceType.Homepage || Data.RefersTo == ReferenceType.Product)
            {
                //jazyk do QS
                if (Settings.LanguageInFriendlyUrl != UseLanguageInUrl.Never)
                    if (Settings.LanguageFormat == LanguageInUrlType.LanguageAsQueryString)
                        if (!string.IsNullOrEmpty(Data.LanguageAbbrev))
                        {
                            if (LoggingPriority.LONG_SIMPLE >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                                DebugLog.Write("Přidávám QS parametr jazyka: " + Settings.LanguageInQueryStringParamName + "=" + Data.LanguageAbbrev, ForcedDebugLog);
                            // The language parameter goes after all other parameters and is always
                            // escaped. A product action does not get it, because its RefersTo has
                            // been switched back to Action by this point.
                            URL.QueryStringItems.Add(Settings.LanguageInQueryStringParamName, Uri.EscapeDataString(Data.LanguageAbbrev));
                        }
            }

            return IsWorking;
        }
        #endregion

        #region Otareni smerovani

        /// <summary>
        /// Returns false when continuity URLs are disabled or translation is not ready. Otherwise
        /// it parses the URL and returns true only when the parse succeeds and the result is marked
        /// as a continuity URL. When a correction is needed, it only strips parameters and logs;
        /// the caller chooses the redirect. Data can be non-null even when the result is false.
        /// </summary>
        public bool ContinuityURLToDataURL(URLParser ContinuityURL, out URLData_Ex Data)
        {
            Data = null;
            if (_continuityURL is null || !_continuityURL.Enabled)
                return false;

            if (!this.IsPreparedForTranslating)
            {
                return false;
            }

            if (FriendlyURLToURLData(ContinuityURL, Settings, true, false, out Data))
            {
                if (Data.UrlErrors.IsContinuityURL)
                {
                    if (ContinuityUrlCorrectionRequired(Data))
                    {
                        bool ForcedDebugLog = ContinuityURL.ForcedDebugLog;

                        RemoveUndesirableQuerystringParameters(Data);
                        if (LoggingPriority.TEMPORARY >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        {
                            // Lists the error flags that were set, so the log shows every reason
                            // for the correction.
                            List<string> Reasons = new List<string>(6);
                            if (Data.UrlErrors.MalformedUrl) Reasons.Add("MalformedUrl");
                            if (Data.UrlErrors.BadLetterCase) Reasons.Add("BadLetterCase");
                            if (Data.UrlErrors.OnlyPartialPathFound) Reasons.Add("OnlyPartialPathFound");
                            if (Data.UrlErrors.UnpreferredInLevel) Reasons.Add("UnpreferredInLevel");
                            if (Data.UrlErrors.UnpreferredName) Reasons.Add("UnpreferredName");
                            string txtReasons = string.Join(", ", Reasons.ToArray());
                            DebugLog.Write("Presmerovani Continuity URL " + ContinuityURL.ToString() + " obsahuje nedostatky " + txtReasons + ". Cilovy objekt " + Data.RefersTo.ToString() + ", ID=" + Data.ID.ToString(), ForcedDebugLog);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>Prevezme adresu z friendly url a prevede ji na systemovou URL adresu. Pokud neni prirazeny config pro FriendlyURL, pak se kopiruje FriendlyURL</summary>
        /// <param name="FriendlyURL">Friendly URL, která bude pøevedana</param>
        /// <param name="NativeURL">Výsledek pøevodu. Popøípadì vypadky</param>
        /// <returns>True - pøevod probìhl v poøádku</returns>
        [Obsolete]
        public bool FriendlyURLToNativeURL(string FriendlyURL, out string NativeURL)
        {
            // When a correction is needed, the redirect target is returned as NativeURL with true,
            // so a true result alone doesn't tell a redirect from a rewrite. Data.ID.Value needs
            // the parsed ID to be present.
            CheckIsInitialized();
            NativeURL = null;
            if (this.IsPreparedForTranslating)
            {
                URLData_Ex Data;
                if (FriendlyURLToURLData(new URLParser(FriendlyURL), Settings, false, true, out Data))
                {
                    if (UrlCorrectionRequired(Data))
                    {
                        RemoveUndesirableQuerystringParameters(Data);
                        // The redirect URL is returned in NativeURL.
                        URLParser RedirUrl = GetUrlForRedirectionToFriendlyUrlPrivate(Data.ID.Value.ToString(), ConvertItemTypeForRedirectionToFriendlyUrl(Data.RefersTo.Value), Data.QueryStringParamsAsDictionary, out RedirectionType RedirType);
                        NativeURL = RedirUrl?.ToString();
                        return true;
                    }
                    else
                    {

                        URLParser URL;
                        if (URLDataToNativeURL(Data, Settings, out URL))
                        {
                            NativeURL = URL.ToString();
                            return true;
                        }
                        else return false;
                    }
                }
                else return false;

            }
            else
            {
                // When translation is not ready, the input is echoed back unchanged and the result
                // is false.
                NativeURL = FriendlyURL;
                return false;
            }
        }

        /// <summary>Převezme adresu protokolu ContinuityURL a převede ji na plnohodnotnou FriendlyURL. Pokud není přidružen config pro FriendlyURL, pak se kopíruje FriendlyURL</summary>
        /// <param name="FriendlyURL">Friendly URL, která bude pøevedana</param>
        /// <param name="NewFriendlyURL">Výsledek pøevodu. Popøípadì vypadky</param>
        /// <returns>True - pøevod probìhl v poøádku</returns>
        public bool ContinuityURLToFriendlyURL(string FriendlyURL, object infrastructure, out string NewFriendlyURL)
        {
            // Parsing goes through ContinuityURLToDataURL, so its enabled and prepared checks
            // apply. A URL that needs correcting becomes a redirect URL. Otherwise the friendly
            // URL is rebuilt from the parsed data without URL encoding.
            CheckIsInitialized();
            URLParser URL;

            if (this.IsPreparedForTranslating)
            {
                NewFriendlyURL = string.Empty;
                URLData_Ex Data;

                URLParser URL2 = new URLParser(FriendlyURL);
                if (ContinuityURLToDataURL(URL2, out Data))
                {
                    if (ContinuityUrlCorrectionRequired(Data))
                    {
                        RemoveUndesirableQuerystringParameters(Data);
                        URLParser RedirUrl = GetUrlForRedirectionToFriendlyUrlPrivate(Data.ID.Value.ToString(), ConvertItemTypeForRedirectionToFriendlyUrl(Data.RefersTo.Value), Data.QueryStringParamsAsDictionary, out RedirectionType RedirType);
                        NewFriendlyURL = RedirUrl?.Url;
                        return true;
                    }
                    else
                    {
                        // The infrastructure is cast with "as", so an object of another type
                        // arrives as null and no language defaulting takes place.
                        if (URLDataToFriendlyURL(Data, infrastructure as InShopModuleInfrastructure, false, Settings, out URL, URL2.ForcedDebugLog))
                        {
                            NewFriendlyURL = URL.Url;
                            return true;
                        }
                        else return false;
                    }
                }
                else return false;

            }
            else
            {
                NewFriendlyURL = FriendlyURL;
                return false;
            }
        }

        /// <summary>
        /// Looks up the old address with OldURLTranslator, using ConnectionString. A language or ID
        /// that doesn't parse is left unset rather than set to 0. The item type comparison is
        /// exact, so any value other than "Product" or "Level" leaves RefersTo unset. This method
        /// doesn't check IsPreparedForTranslating.
        /// </summary>
        public bool OldURLToFriendlyURL(string FriendlyURLPathAndQuery, object Infrastructure, out string NewFriendlyURL)
        {
            NewFriendlyURL = string.Empty;
            if (OldURLTranslator.GetOldURLTranslatorObjectID(FriendlyURLPathAndQuery, ConnectionString, out string ItemType, out string ItemID, out string LangID))
            {
                URLData_Ex ED = new URLData_Ex();
                int langID = 0;
                if (int.TryParse(LangID, out langID))
                {
                    ED.LanguageID = langID;
                }
                int objID = 0;
                if (int.TryParse(ItemID, out objID))
                {
                    ED.ID = objID;
                }
                if (ItemType == "Product")
                {
                    ED.RefersTo = ReferenceType.Product;
                }
                else if (ItemType == "Level")
                {
                    ED.RefersTo = ReferenceType.Level;
                }
                if (URLDataToFriendlyURL(ED, Infrastructure as InShopModuleInfrastructure, false, Settings, out URLParser URL, false))
                {
                    NewFriendlyURL = URL.Url;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Nove metody pro preklad pres UrlRewrite

        /// <summary>Preklada FriendlyURL do systemu v2 na systemovou URL. Pokud nema byt adresa prekladana, da se na vystup predane FriendlyURL</summary>
        /// <param name="FriendlyURL">Friendly URL k prekladu</param>
        /// <param name="NativeURL">Prelozena URL ve standardni soustave</param>
        /// <returns>True - probehlo v poradku</returns>
        public bool FriendlyURLToNativeURL(URLParser FriendlyURL, out RedirectionType RedirType, out URLParser NativeURL)
        {
            // Returns true both for a redirect and for a rewrite; RedirType says which. When a
            // correction is needed, filtered catalogue levels take priority, then a retry using
            // the continuity part, then a redirect to the corrected friendly URL. Without a
            // correction, the URL is rewritten through URLDataToNativeURL. The finally block runs
            // on every return path, and on success it can rewrite NativeURL in place into a script
            // URL before the caller sees it.
            bool IsWorking = false;
            NativeURL = null;
            URLData_Ex Data = null;
            if (this.IsPreparedForTranslating)
            {
                // NoRedirect is the default; only the redirect helpers or the rewrite branch
                // change it.
                RedirType = RedirectionType.NoRedirect;

                bool ForcedDebugLog = FriendlyURL.ForcedDebugLog;
                try
                {
                    if (LoggingPriority.TEMPORARY >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("FriendlyURLToNativeURL(" + FriendlyURL.ToString() + ") ...", ForcedDebugLog);
                    if (FriendlyURLToURLData(FriendlyURL, Settings, false, true, out Data))
                    {
                        if (UrlCorrectionRequired(Data))
                        {
                            IsWorking = true;
                            RemoveUndesirableQuerystringParameters(Data);
                            if (LoggingPriority.TEMPORARY >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog)
                            {
                                List<string> Reasons = new List<string>(6);
                                if (Data.UrlErrors.MalformedUrl) Reasons.Add("MalformedUrl");
                                if (Data.UrlErrors.BadLetterCase) Reasons.Add("BadLetterCase");
                                if (Data.UrlErrors.OnlyPartialPathFound) Reasons.Add("OnlyPartialPathFound");
                                if (Data.UrlErrors.UnpreferredInLevel) Reasons.Add("UnpreferredInLevel");
                                if (Data.UrlErrors.UnpreferredName) Reasons.Add("UnpreferredName");
                                string txtReasons = string.Join(", ", Reasons.ToArray());
                                DebugLog.Write("Presmerovani pekne URL " + FriendlyURL.ToString() + " na jinou z duvodu " + txtReasons + ". Cilovy objekt " + Data.RefersTo.ToString() + ", ID=" + Data.ID.ToString(), ForcedDebugLog);
                            }
                            // With catalogue filtering, the unmatched remainder of a level URL is
                            // passed to the catalogue URL builder instead of being dropped by a
                            // redirect.
                            if (Data.UrlErrors.OnlyPartialPathFound && Settings.CatalogueFilteringEnabled && Data.RefersTo == ReferenceType.Level)
                            {
                                NativeURL = GetUrlForCataloguePrivate(Data.ID.Value.ToString(), Data.UrlErrors.RemainingPath, Data.QueryStringParamsAsDictionary, out RedirType);
                                return IsWorking;
                            }
                            //# Kdyz jsme nenasli dostatecne prirazene objekty podle aktualni FriendlyURL, ale mame k dispozici informaci o dloohe ContinuityURL, pak zkusime hledat podle pouze ContinuityCasti
                            if (Data.UrlErrors.OnlyPartialPathFound && Settings.UseContinuityURL)
                            {
                                URLData_Ex ContinuityURLData = null;
                                // The continuity result is used only if it resolves the full path.
                                // Otherwise the method falls through to the redirect built from
                                // the original data.
                                if (this.ContinuityURLToDataURL(FriendlyURL, out ContinuityURLData))
                                {
                                    //# Pokud uspesne, ziskali hledane objekty a ty uz jsou pak dostatecne presne/kompletni, pak mame co treba a strankovac muze byt porade
                                    if (!ContinuityURLData.UrlErrors.OnlyPartialPathFound)
                                    {
                                        // Unlike the other redirects, this one uses the public
                                        // helper and passes the lower-cased RefersTo name as the
                                        // item type.
                                        NativeURL = new URLParser(GetUrlForRedirectionToFriendlyUrl(ContinuityURLData.ID.ToString(), ContinuityURLData.RefersTo.ToString().ToLower(), ContinuityURLData.QueryStringParamsAsDictionary, out RedirType));
                                        return IsWorking;
                                    }
                                }
                            }

                            NativeURL = GetUrlForRedirectionToFriendlyUrlPrivate(Data.ID.Value.ToString(), ConvertItemTypeForRedirectionToFriendlyUrl(Data.RefersTo.Value), Data.QueryStringParamsAsDictionary, out RedirType);

                            return IsWorking;
                        }
                        else
                        {
                            if (URLDataToNativeURL(Data, Settings, out NativeURL))
                            {
                                // A conversion that reports success but produces an empty URL
                                // counts as a failure. NativeURL stays set and RedirType stays
                                // NoRedirect.
                                if (string.IsNullOrEmpty(StringUtils.SafeToString(NativeURL)))
                                {
                                    //chyba - adresa je neprevoditelna
                                    return IsWorking;
                                }

                                RedirType = RedirectionType.Rewrite;
                                IsWorking = true;
                                return IsWorking;
                            }
                            else
                            {
                                return IsWorking;
                            }
                        }
                    }
                    else
                    {
                        return IsWorking;
                    }
                }
                finally
                {
                    // Any exception from logging or script conversion is swallowed, so it can't
                    // replace the outcome. An exception from the main block still propagates.
                    try
                    {
                        if (NativeURL is not null)
                        {
                            var msg = "... " + FriendlyURL.ToString() + " => " + NativeURL.ToString();
                            //zkusime
                            try
                            {
                                if (IsWorking && Data is not null && Data.UrlRule is not null)
                                {
                                    // Only a successful translation whose data carries a URL rule
                                    // is tried as a script URL. If the conversion applies, the log
                                    // shows both steps.
                                    if (ActionURLToScriptURL(NativeURL))
                                    {
                                        msg += " => " + NativeURL.ToString();
                                    }
                                }
                            }
                            catch
                            {
                            }
                            if (LoggingPriority.TEMPORARY >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write(msg, ForcedDebugLog);
                        }
                        else
                        {
                            if (LoggingPriority.TEMPORARY >= this._DebugLogCurrentLoggingPriority || ForcedDebugLog) DebugLog.Write("... " + FriendlyURL.ToString() + " => NULL", ForcedDebugLog);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // When translation is not ready, a copy of the input is returned with NoRedirect
                // and false.
                NativeURL = new URLParser(FriendlyURL.ToString(), FriendlyURL.IsRelative);

                RedirType = RedirectionType.NoRedirect;
                return IsWorking;
            }
        }

        /// <summary>Pokud je akce adresú akcí provždy nastavenou k chování jako skript, pak klièové KOD 5.0 pøedá do skripta a pøebere jeho adresu jako její</summary>
        /// <param name="NativeURL">Pùvodní adresa</param>
        /// <returns>True pokud bylo uskuteènìno pøevzetí adresy skriptu</returns>
        /// <remarks>QS záznam skriptURL musí být nastaven v hodnotì "skriptURL"</remarks>
        public bool ActionURLToScriptURL(URLParser NativeURL)
        {
            // Does nothing unless actions are enabled and set to map to native scripts. A script
            // rule is looked up from NativeURL's query string, and true is returned only when the
            // rule reports that it was applied.
            if (!_friendlyURLActions.IsEnabled || !_friendlyURLActions.ActionsURLToNativeScripts) return false;
            URLActionScriptRule.ScriptDataRule ScriptRule;
            if (_friendlyURLActions.FindScript(NativeURL.QueryStringItems, out ScriptRule))
            {
                if (ScriptRule.ApplyRuleToNativeURL(NativeURL)) return true;
            }
            return false;
        }

        #endregion

        #region MISC

        /// <summary>
        /// Accepts a bool, the ints 1 and 0, or the strings "1", "0", "true" and "false" in any
        /// letter case. For example 2, "yes" or a double all return defValue, and so does null.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null) return defValue;
            if (value is bool) return (bool)value;
            if (value is int)
            {
                int intValue = (int)value;
                if (intValue == 1) return true;
                else if (intValue == 0) return false;
                else
                    return defValue;
            }
            if (value is string)
            {
                string txtValue = value.ToString().ToUpper();
                if (txtValue == "1" || txtValue == "TRUE") return true;
                if (txtValue == "0" || txtValue == "FALSE") return false;
            }
            return defValue;
        }

        /// <summary>
        /// A missing app setting leaves catalogue filtering off. An unrecognised value also falls
        /// back to false.
        /// </summary>
        private bool getFriendlyCatalogFilterEnabled()
        {
            bool Value = false;
            object SettingValue = WebConfigurationManager.AppSettings["FriendlyUrl.CatalogueFilter.Enabled"];
            if (SettingValue != null)
            {
                Value = asBool(SettingValue, Value);
            }
            return Value;
        }

        #endregion

        #region Regexpy na miru

        /// <summary>
        /// Each setting acts only together with its matching error flag. Catalogue filtering alone
        /// triggers a correction for a partial path, even when RedirectToLastFoundCategory is off.
        /// </summary>
        private bool UrlCorrectionRequired(URLData_Ex Data)
        {
            if (Data != null)
            {
                return
                (Settings.RedirectMalformedFriendlyURL && Data.UrlErrors.MalformedUrl) ||
                (Settings.RedirectToPreferredInLevel && Data.UrlErrors.UnpreferredInLevel) ||
                (Settings.RedirectToPreferredName && Data.UrlErrors.UnpreferredName) ||
                (Settings.RedirectToLastFoundCategory && Data.UrlErrors.OnlyPartialPathFound) ||
                (Settings.CatalogueFilteringEnabled && Data.UrlErrors.OnlyPartialPathFound) ||
                (Settings.RedirectInvalidLetterCase && Data.UrlErrors.BadLetterCase);
            }
            return false;
        }

        /// <summary>
        /// The only difference from UrlCorrectionRequired is that the catalogue term also needs
        /// IsContinuityURL. Inside ContinuityURLToDataURL that flag is already set, so the two
        /// tests agree there.
        /// </summary>
        private bool ContinuityUrlCorrectionRequired(URLData_Ex Data)
        {
            if (Data != null)
            {
                return
                (Settings.RedirectMalformedFriendlyURL && Data.UrlErrors.MalformedUrl) ||
                (Settings.RedirectToPreferredInLevel && Data.UrlErrors.UnpreferredInLevel) ||
                (Settings.RedirectToPreferredName && Data.UrlErrors.UnpreferredName) ||
                (Settings.RedirectToLastFoundCategory && Data.UrlErrors.OnlyPartialPathFound) ||
                (Settings.CatalogueFilteringEnabled && Data.UrlErrors.OnlyPartialPathFound && Data.UrlErrors.IsContinuityURL) ||
                (Settings.RedirectInvalidLetterCase && Data.UrlErrors.BadLetterCase);
            }
            return false;
        }

        private void RemoveUndesirableQuerystringParameters(URLData_Ex Data)
        {
            // Evaluated as (partial path and last-category redirect) or (unpreferred level and
            // preferred-level redirect). In either case "itemidx" is dropped, so the corrected URL
            // doesn't carry it over.
            if (Data.UrlErrors.OnlyPartialPathFound && Settings.RedirectToLastFoundCategory || (Data.UrlErrors.UnpreferredInLevel && Settings.RedirectToPreferredInLevel))
            {
                Data.QueryStringParams.Remove("itemidx");
            }

            // The product ID parameter is removed only for a partial-path redirect when IDs are
            // carried in the query string under a non-empty name. This way a redirect to the last
            // found category doesn't keep the product ID.
            if (Data.UrlErrors.OnlyPartialPathFound && Settings.RedirectToLastFoundCategory && Settings.ProductIDFormat == ItemIDInUrlType.ItemIDInQueryString && !string.IsNullOrEmpty(Settings.ProductIDInQueryStringParamName))
            {
                Data.QueryStringParams.Remove(Settings.ProductIDInQueryStringParamName);
            }
        }

        #endregion

    }

}
