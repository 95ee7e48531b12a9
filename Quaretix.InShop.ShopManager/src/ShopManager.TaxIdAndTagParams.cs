/*
 * Collects several services of the shop manager. It reports whether a module is activated, with
 * the answer cached. It holds the listing and ordering query-string state and builds the target of
 * the ordering form from it. It checks the browser's If-Modified-Since header against cache and
 * cart invalidation times, and passes restriction queries through. It stores a tax ID verification
 * result in the session and later applies it to a firm and an invoice address, or asks the
 * CheckTaxID action for a fresh check. It answers with a 503 page while the service starts, and
 * gathers a tag object's property values into a parameter table, evaluating "shop:" expressions on
 * the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.Caching;
using System.Web.Configuration;
using System.Collections.Concurrent;
using System.Reflection;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Global;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Shared;
using Quaretix.InShop.Misc.General;
using Quaretix.Diagnostics.CounterGeneration;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, IBaseShopManager
    {
        /// <summary>
        /// Lowercases the name and looks for a row in SMA_InshopModule. If none is found and the
        /// name lacks the "module" suffix, it tries once more with the suffix, so "search" is tried
        /// as "search" and then as "searchmodule". The module counts as activated when
        /// ExecuteScalar returns any value. The result is cached under the name as last queried, so
        /// after a retry the cache key carries the suffix.
        /// </summary>
        public bool ModuleIsActivated(string moduleName)
        {
            //pokud ma shopmanager k dispozici cache, odpovez z ni
            moduleName = moduleName.ToLower();
            if (cacheManager != null)
            {
                object o = cacheManager.Get("IsModuleActivated", moduleName, 0, 0, 0, 0, 0);
                // Only a boxed bool in the cache is trusted. Any other cached object falls through
                // to the database query.
                if (o != null && o is bool) return (bool)o;
            }
            // The name is bound with LIKE, so any wildcard characters in moduleName act as a
            // pattern and not as literal text.
            string sql = "select intModuleID from SMA_InshopModule WHERE strModuleName like @moduleName";
            object o2 = BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@moduleName", moduleName));
            if (o2 == null && !moduleName.EndsWith("module"))
            {
                moduleName = moduleName + "module";
                sql = "select intModuleID from SMA_InshopModule WHERE strModuleName like @moduleName";
                o2 = BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@moduleName", moduleName));
            }
            bool b = o2 != null;
            // Both true and false results are cached, so a missing module is also answered from
            // the cache on later calls.
            if (cacheManager != null) cacheManager.Add("IsModuleActivated", moduleName, b, 0, 0, 0, 0, 0, 5, 6);
            return b;
        }

        public bool ResponseExpirySet { get { return _ResponseExpirySet; } set { _ResponseExpirySet = value; } }

        /// <summary>
        /// Returns a new Hashtable copy on every access, so callers can change it without touching
        /// the stored dictionary. When nothing is stored, the copy is empty.
        /// </summary>
        public Hashtable BasicSearchQueryForListing
        {
            get
            {
                Hashtable ht = new Hashtable();
                if (basicSearchQueryForListing != null)
                {
                    foreach (string key in basicSearchQueryForListing.Keys)
                    {
                        ht[key] = basicSearchQueryForListing[key];
                    }
                }
                return ht;
            }
        }
        public Hashtable OrderingQueryString
        {
            get => _OrderingQueryString;
            set => _OrderingQueryString = value;
        }
        public bool IsTextSearch
        {
            // True only when search filters exist, have constraints, and at least one
            // SelectCondition anywhere in their tree names a product text constraint.
            get => SearchFilters != null && SearchFilters.HasConstraints && hasTextConstraints(SearchFilters.Constraints);
        }
        /// <summary>
        /// Walks the top-level nodes and stops at the first subtree that holds a text constraint.
        /// </summary>
        private bool hasTextConstraints(InshopTreeContainer constraints)
        {
            foreach (InshopTreeNode n in constraints.Nodes)
            {
                if (hasTextConstraints(n)) return true;
            }
            return false;
        }
        /// <summary>
        /// Depth-first check of one node and its descendants. A SelectConditionNode never matches
        /// by itself; only its child nodes can.
        /// </summary>
        private bool hasTextConstraints(InshopTreeNode node)
        {
            if (node.Data is SelectCondition)
            {
                SelectCondition sc = node.Data as SelectCondition;
                // Array.IndexOf compares exactly against the lowercased constraint name, so only
                // lowercase entries in ProductTextConstraints can ever match.
                int i = Array.IndexOf<string>(ProductTextConstraints, sc.Constraint.ToLower());
                if (i != -1) return true;
            }
            else if (node.Data is SelectConditionNode)
            {
                SelectConditionNode scn = node.Data as SelectConditionNode;
            }
            foreach (InshopTreeNode n in node.Nodes)
            {
                if (hasTextConstraints(n)) return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the URL and the hidden parameters for the ordering form. For a non-text search,
        /// or when the current action is dochangelevel, it asks the GetProductListProperty tag for
        /// the URL of page 1 of the listing. If that URL is empty, it falls back to shop.aspx with
        /// dochangelevel and the selected level. For a text search it posts dosearch to shop.aspx.
        /// The stored search and ordering-type keys are added only when no listing URL was used.
        /// </summary>
        public string GetOrderingFormData(bool encodeUrl, out Dictionary<string, string> parameters)
        {
            // Case-insensitive keys, so "level" and "LEVEL" end up as one parameter when the
            // dictionaries are merged below.
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string action = string.Empty;
            string pglUrl = string.Empty;
            bool isPglUrl = false;

            bool isEmptySearch = (!IsTextSearch || CurrectAction.ToLower() == "dochangelevel");
            if (isEmptySearch)
            {
                InShopModuleParametersTable p = new InShopModuleParametersTable();
                p.Add(@"Property", @"pageurl");
                p.Add(@"pageindex", 1);
                p.Add(@"encoded", encodeUrl);
                p.Add(@"queryrequired", false);

                // Asked for page 1, without a query part required, so that a new ordering always
                // restarts the listing at its first page.
                action = ProcessTag("GetProductListProperty", p) as string;
                if (string.IsNullOrEmpty(action))
                {
                    action = "~/scripts/shop.aspx";
                    parameters[URL_ACTION_PARAM_NAME] = "dochangelevel";
                    parameters["level"] = SelectedLevel.IDLevel.ToString();
                }
                else
                {
                    isPglUrl = true;
                    // The listing URL already carries the listing state in its own query. Ordering
                    // and ordertype are dropped from it because the form supplies those values
                    // itself.
                    Dictionary<string, string> q = UrlPath.GetQueryParameters(action);
                    if (q != null && q.Count > 0)
                    {
                        if (q.ContainsKey("ordering")) q.Remove("ordering");
                        if (q.ContainsKey("ordertype")) q.Remove("ordertype");
                        // Replaces the dictionary created above with the parsed query dictionary,
                        // so from here on the key comparer is the one UrlPath gave it.
                        parameters = q;

                        string pglAction = UrlPath.RemoveParameters(action);
                        // The URL is rebuilt only from the remaining keys. A query holding
                        // ordering=price and page=2 comes back with page=2 alone. If ordering and
                        // ordertype were the only keys, the bare path is used.
                        if (q.Count > 0)
                        {
                            string qsP = UrlPath.CreateQSFromDictionary(q);
                            if (!string.IsNullOrEmpty(qsP) && !qsP.StartsWith("?")) qsP = "?" + qsP;
                            action = pglAction + qsP;
                        }
                        else action = pglAction;
                    }
                }
            }
            else
            {
                action = "~/scripts/shop.aspx";
                parameters[URL_ACTION_PARAM_NAME] = "dosearch";
            }
            // Without a listing URL, the form must carry the search state itself. Ordering-type
            // keys are written after the basic search keys, so on a shared key the ordering-type
            // value wins.
            if (!isPglUrl)
            {
                //pokud neni nastavena pglUrl - poslat klice BasicSearchQueryForListing a OrderingTypeQueryString
                if (BasicSearchQueryForListing != null)
                {
                    foreach (string k in BasicSearchQueryForListing.Keys)
                    {
                        parameters[k] = BasicSearchQueryForListing[k].ToString();
                    }
                }
                if (OrderingTypeQueryString != null)
                {
                    foreach (string k in OrderingTypeQueryString.Keys)
                    {
                        parameters[k] = OrderingTypeQueryString[k].ToString();
                    }
                }
            }
            return action;
        }
        public Hashtable OrderingTypeQueryString
        {
            get =>_OrderingTypeQueryString;
            set =>_OrderingTypeQueryString = value;
        }

        /// <summary>
        /// Joins every pair as "&amp;key=value" with both parts URL-encoded, so the string starts
        /// with "&amp;" and can be appended to an existing query. For example, {ordering: price}
        /// gives "&amp;ordering=price". It is empty when no table is set.
        /// </summary>
        public string OrderingTypeQueryStringAsString
        {
            get
            {
                string s = string.Empty;
                if (_OrderingTypeQueryString != null)
                {
                    foreach (string key in _OrderingTypeQueryString.Keys)
                    {
                        s += string.Format("&{0}={1}", UrlPath.UrlEncode(key), UrlPath.UrlEncode(_OrderingTypeQueryString[key].ToString()));
                    }
                }
                return s;
            }
        }
        /// <summary>
        /// Same format as OrderingTypeQueryStringAsString, built from the ordering table instead.
        /// </summary>
        public string OrderingQueryStringAsString
        {
            get
            {
                string s = string.Empty;
                if (_OrderingQueryString != null)
                {
                    foreach (string key in _OrderingQueryString.Keys)
                    {
                        s += string.Format("&{0}={1}", UrlPath.UrlEncode(key), UrlPath.UrlEncode(_OrderingQueryString[key].ToString()));
                    }
                }
                return s;
            }
        }

        /// <summary>
        /// Same "&amp;key=value" format, built from the stored basic search dictionary. The values
        /// are already strings here, so no ToString is needed.
        /// </summary>
        public string BasicSearchQueryForListingAsString
        {
            get
            {
                string s = string.Empty;
                if (basicSearchQueryForListing != null)
                {
                    foreach (string key in basicSearchQueryForListing.Keys)
                    {
                        s += string.Format("&{0}={1}", UrlPath.UrlEncode(key), UrlPath.UrlEncode(basicSearchQueryForListing[key]));
                    }
                }
                return s;
            }
        }

        /// <summary>
        /// Variant for output into markup. When ignoreViewType is set, it skips a key named
        /// viewtype in any letter case. When encode is set, it uses "&amp;amp;" as the separator so
        /// the result can go into an HTML attribute. Keys and values are URL-encoded in both cases.
        /// </summary>
        public string GetBasicSearchQueryForListingAsString(bool ignoreViewType, bool encode)
        {
            string s = string.Empty;
            if (basicSearchQueryForListing != null)
            {
                string and = "&";
                if (encode) and = "&amp;";
                foreach (string key in basicSearchQueryForListing.Keys)
                {
                    if (key.ToLower() == "viewtype" && ignoreViewType) continue;

                    s += string.Format(and+"{0}={1}", UrlPath.UrlEncode(key), UrlPath.UrlEncode(basicSearchQueryForListing[key]));
                }
            }
            return s;
        }

        /// <summary>
        /// Keeps the dictionary in the field for this request and in the front-end session, so
        /// LoadBasicSearchQueryForListingFromSession can restore it on a later request.
        /// </summary>
        public void AssignBasicSearchQueryForListing(Dictionary<string, string> list)
        {
            basicSearchQueryForListing = list;
            FrontEndSession[SESSION_BASICSEARCHQUERYFORLISTING] = list;
        }

        /// <summary>
        /// Converts keys and values with ToString and drops entries whose value is null. If two
        /// different keys give the same string, for example the number 1 and "1", Dictionary.Add
        /// throws ArgumentException.
        /// </summary>
        public void AssignBasicSearchQueryForListing(Hashtable list)
        {
            Dictionary<string, string> list2 = new Dictionary<string, string>();
            foreach (object k in list.Keys)
            {
                string k2 = k.ToString();
                if (list[k] != null)
                {
                    string v2 = list[k].ToString();
                    list2.Add(k2, v2);
                }
            }
            AssignBasicSearchQueryForListing(list2);
        }

        /// <summary>
        /// If the session holds nothing, or holds an object of another type, the field becomes
        /// null. A stored SEARCHPHRASE entry, matched with the dictionary's own comparer, also
        /// restores SearchPhrase.
        /// </summary>
        public void LoadBasicSearchQueryForListingFromSession()
        {
            basicSearchQueryForListing = FrontEndSession[SESSION_BASICSEARCHQUERYFORLISTING] as Dictionary<string, string>;
            if (basicSearchQueryForListing != null && basicSearchQueryForListing.ContainsKey("SEARCHPHRASE"))
            {
                SearchPhrase = basicSearchQueryForListing["SEARCHPHRASE"];
            }
        }

        public bool AbsoluteUrlsRequired{ get; set;}

        /// <summary>
        /// Decides whether the browser's cached copy can still be used. First the If-Modified-Since
        /// time must lie within the caching interval. Then that client time must not be older than
        /// the cache creation time, the application-wide invalidation time, this session's
        /// invalidation time or the last cart change. A missing timestamp converts to the cache
        /// creation time, which the first check has already passed.
        /// </summary>
        public bool IsClientCacheValid()
        {
            if (Page == null || Page.Request == null) return false;
            DateTime clientTime;
            bool cachingIsValidByIfModifiedSince = isClientCacheValid(Page.Request, out clientTime);
            if (cachingIsValidByIfModifiedSince)
            {
                //ověř platnost klientského cache, setrveme-li u tohoto rozhodnutí

                //jestli nebyl cache invalidován po verzi klienta
                //jestli nebyl cache invalidován od verze stránky (trochu redundantní kontrola vzhledem k minulé)
                //jestli nebyl koš změněn od posledního request klienta

                //jestli nebyl cache invalidován po verzi klienta
                DateTime cacheCreatedOn = CacheManager.CacheStateAndStatistics.CacheCreatedOn;
                // Example: the cache was rebuilt at 10:05 and the client copy dates from 10:00.
                // The copy predates the rebuild, so it is stale.
                if (clientTime < cacheCreatedOn) return false;
                //jestli nebyl cache invalidován od verze stránky (aplikace)
                DateTime r2 = StaticFunctions.ConvertToDateTime(Page.Application["CacheInvalidatedTime"], cacheCreatedOn);
                if (clientTime < r2) return false;
                //jestli nebyl cache invalidován od verze stránky (session)
                r2 = StaticFunctions.ConvertToDateTime(FrontEndSession["CacheInvalidatedTime"], cacheCreatedOn);
                if (clientTime < r2) return false;
                //jestli nebyl koš změněn od posledního request klienta
                r2 = StaticFunctions.ConvertToDateTime(FrontEndSession["CartModificationTime"], cacheCreatedOn);
                // Any cart change after the client's copy forces a fresh page, because the page
                // may show the cart contents.
                if (clientTime < r2) return false;
                //ok, verze klienta je eště pořád ok
                return true;
            }
            return false;
        }

        /// <summary>
        /// With forAll, the timestamp goes into application state and every session's client copies
        /// become stale. Without it, only the current session's copies do. IsClientCacheValid reads
        /// these timestamps.
        /// </summary>
        public void InvalidateClientCache(bool forAll)
        {
            if (Page == null) return;
            if (forAll)
                Page.Application["CacheInvalidatedTime"] = DateTime.Now;
            else
                FrontEndSession["CacheInvalidatedTime"] = DateTime.Now;
        }
        /// <summary>
        /// Returns true only when the header is present, parses in the RFC 1123 format ("r"), and
        /// is no older than CatalogueClientCachingInterval minutes. Example: with an interval of 3
        /// and the time now 12:00, a header of 11:58 is valid and one of 11:56 is not. clientTime
        /// stays at the current time when the header is missing or unparsable.
        /// </summary>
        private bool isClientCacheValid(HttpRequest request, out DateTime clientTime)
        {
            clientTime = DateTime.Now;
            if (request != null)
            {
                string ifModifiedSince = request.Headers[@"If-Modified-Since"];
                if (ifModifiedSince != null)
                {
                    if (DateTime.TryParseExact(ifModifiedSince, @"r", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                    {
                        clientTime = dt;
                        // The interval is applied with AddMinutes, so the default setting of 3
                        // means three minutes here.
                        return DateTime.Now.AddMinutes(-this.CatalogueClientCachingInterval) <= dt;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Read from configuration once per instance and then kept in the nullable field.
        /// </summary>
        private int CatalogueClientCachingInterval
        {
            get
            {
                if (_catalogueClientCachingInterval.HasValue) return _catalogueClientCachingInterval.Value;
                _catalogueClientCachingInterval = getClientCachingIntervalSetting(@"Catalogue");
                return _catalogueClientCachingInterval.Value;
            }
        }
        /// <summary>
        /// Reads the appSettings key "ClientCaching.&lt;name&gt;.Interval". It returns 3 when the
        /// key is missing or its value cannot convert to int. An empty name is treated as
        /// Catalogue.
        /// </summary>
        private int getClientCachingIntervalSetting(string configName)
        {
            int defaultHours = 3;
            if (string.IsNullOrEmpty(configName))
                configName = "Catalogue";
            object configValue = WebConfigurationManager.AppSettings["ClientCaching." + configName + ".Interval"];
            if (configValue != null)
            {
                try
                {
                    return (int)StaticFunctions.ConvertToSystemType(configValue, typeof(int));
                }
                catch { return defaultHours; }
            }
            return defaultHours;
        }

        public bool IsDemo()
        {
            return RestrictionManager.Instance.IsDemo;
        }
        public string GetLicence()
        {
            return RestrictionManager.Instance.Licence;
        }
        /// <summary>
        /// Checks every restriction against the current business core and database on each call.
        /// all selects between the full list and only the restrictions found invalid.
        /// </summary>
        public List<RestrictionValidityInfoProxy> GetServerRestrictions(bool all)
        {
            RestrictionsInfo restrictions = RestrictionManager.Instance.CheckRestrictions(BusinessCore, DBEngine);
            List<RestrictionValidityInfoProxy> list = null;
            if (all)
                list = RestrictionManager.Instance.ExportForWS(restrictions.AllRestrictions);
            else
                list = RestrictionManager.Instance.ExportForWS(restrictions.InvalidRestrictions);
            return list;
        }

        public bool CheckRestriction(string restrictionName)
        {
            bool result = RestrictionManager.Instance.IsEnabled(restrictionName, true);
            return result;
        }
        public object GetRestriction(string restrictionName)
        {
            object result = RestrictionManager.Instance.GetRestriction(restrictionName);
            return result;
        }

        public bool JSONResult
        {
            get =>_jsonResult;
            set =>_jsonResult = value;
        }

        /// <summary>
        /// Saves the outcome of a tax ID check as five session entries, stamped with the current
        /// time. IsTaxIDVerified, IsTaxIDDeclined and CheckAndSetTaxIDValidation read them back.
        /// The tax ID is later compared exactly against an ID stripped of its country prefix, so it
        /// should be stored without that prefix.
        /// </summary>
        public void SetTaxPayerVerification(string taxID, string countryCode, EnumTaxPayerVerificationLevel verifiedOnLevel, EnumTaxIDVerificationState state)
        {
            SaveDataToSession("TaxIDVerification_TaxID", taxID);
            SaveDataToSession("TaxIDVerification_CountryCode", countryCode);
            SaveDataToSession("TaxIDVerification_Level", verifiedOnLevel);
            SaveDataToSession("TaxIDVerification_State", state);
            SaveDataToSession("TaxIDVerification_Date", DateTime.Now);
        }

        /// <summary>
        /// Strips a leading country code from the ID, so "CZ12345678" with "CZ" becomes "12345678".
        /// It returns false when no level is stored or the stored ID or country differ, leaving
        /// verificationState at zero. Otherwise it returns the stored state and reports the ID as
        /// verified when the stored level's numeric value is at least the level required by
        /// PriceModule.
        /// </summary>
        public bool IsTaxIDVerified(string taxID, string countryCode, out EnumTaxIDVerificationState verificationState)
        {
            verificationState = 0;

            string setTaxID = LoadDataFromSession("TaxIDVerification_TaxID") as string;
            string setCountryCode = LoadDataFromSession("TaxIDVerification_CountryCode") as string;
            object o = LoadDataFromSession("TaxIDVerification_Level");
            EnumTaxPayerVerificationLevel level = 0;
            if (o != null && o is EnumTaxPayerVerificationLevel) level = (EnumTaxPayerVerificationLevel)o;
            // The StartsWith check is case-sensitive, so a lowercase prefix such as "cz1234" is
            // not stripped and will not match the stored ID.
            if (taxID.StartsWith(countryCode)) taxID = taxID.Substring(countryCode.Length).Trim();
            if (level == 0 || string.IsNullOrEmpty(setTaxID) || setTaxID != taxID || setCountryCode != countryCode)
                return false;
             o = LoadDataFromSession("TaxIDVerification_State");
            if (o != null && o is EnumTaxIDVerificationState)
            {
                verificationState = (EnumTaxIDVerificationState)o;
            }
            EnumTaxPayerVerificationLevel taxPayerVerificationLevelFromSettings = businessCore.PriceModule.TaxPayerVerificationLevel;
            bool verified = (int)level >= (int)taxPayerVerificationLevelFromSettings;
            return verified;
        }
        /// <summary>
        /// Uses the same ID and country matching as IsTaxIDVerified but does not require a stored
        /// level. A stored Verified state is never declined. Otherwise the ID counts as declined
        /// when the stored level is below the required one. For example, a record with level 0 and
        /// state Rejected is declined whenever the required level is above zero.
        /// </summary>
        public bool IsTaxIDDeclined(string taxID, string countryCode)
        {
            string setTaxID = LoadDataFromSession("TaxIDVerification_TaxID") as string;
            string setCountryCode = LoadDataFromSession("TaxIDVerification_CountryCode") as string;
            object o = LoadDataFromSession("TaxIDVerification_Level");
            EnumTaxPayerVerificationLevel level = 0;
            if (o != null && o is EnumTaxPayerVerificationLevel) level = (EnumTaxPayerVerificationLevel)o;
            if (taxID.StartsWith(countryCode)) taxID = taxID.Substring(countryCode.Length).Trim();
            if (string.IsNullOrEmpty(setTaxID) || setTaxID != taxID || setCountryCode != countryCode)
                return false;
            o = LoadDataFromSession("TaxIDVerification_State");
            EnumTaxIDVerificationState state = 0;
            if (o != null && o is EnumTaxIDVerificationState) state = (EnumTaxIDVerificationState)o;
            if (state == EnumTaxIDVerificationState.Verified) return false;
            EnumTaxPayerVerificationLevel taxPayerVerificationLevelFromSettings = businessCore.PriceModule.TaxPayerVerificationLevel;
            bool declined = (int)level < (int)taxPayerVerificationLevelFromSettings;
            return declined;
        }
        /// <summary>
        /// Applies tax ID verification to the objects passed in and changes only those objects. The
        /// tax ID comes from the invoice address when given, else from the firm. If that ID differs
        /// from the last verified ID, the verification fields are cleared unless they were set
        /// manually. Next: a matching verified session record is copied onto the objects; a
        /// declined one marks them Rejected; otherwise, when allowed, the CheckTaxID action runs
        /// and its answer is applied.
        /// </summary>
        public void CheckAndSetTaxIDValidation(Firm firm, Address invoiceAddress, string defCountryCode, bool startCheckTaxIDEnabled)
        {
            string taxID = string.Empty;
            // The default country code remains only when there is no invoice address and the firm
            // has no address.
            string countryCode = defCountryCode;
            if (invoiceAddress != null)
            {
                taxID = invoiceAddress.TaxID;
                countryCode = invoiceAddress.CountryTextCode;
                // A manually set verification level is protected: a changed ID does not reset it.
                if (invoiceAddress.VerifiedTaxID != taxID
                    &&
                    invoiceAddress.TaxPayerVerification != (short)EnumTaxPayerVerificationLevel.Manuel)
                {
                    invoiceAddress.TaxPayerVerification = 0;
                    invoiceAddress.TaxPayerVerifiedOn = DBEngine.DATETIME_NULL_VALUE;
                    invoiceAddress.TaxIDVerificationState = EnumTaxIDVerificationState.None;
                    invoiceAddress.VerifiedTaxID = taxID;
                }
            }
            else if (firm != null)
            {
                taxID = firm.TaxID;
                if (firm.VerifiedTaxID != taxID
                    &&
                    firm.TaxPayerVerification != (short)EnumTaxPayerVerificationLevel.Manuel)
                {
                    firm.TaxPayerVerification = 0;
                    firm.TaxPayerVerifiedOn = DBEngine.DATETIME_NULL_VALUE;
                    firm.TaxIDVerificationState = EnumTaxIDVerificationState.None;
                    firm.VerifiedTaxID= taxID;
                }

                if (firm.FirmAddress != null)
                    countryCode = firm.FirmAddress.CountryTextCode;
            }

            EnumTaxIDVerificationState state = EnumTaxIDVerificationState.None;
            // state is read from the session only when a level is stored there. Otherwise it keeps
            // the zero value that IsTaxIDVerified set, and the declined branch below tests that
            // value.
            if (IsTaxIDVerified(taxID, countryCode, out state))
            {
                object o = LoadDataFromSession("TaxIDVerification_Level");
                if (o != null && o is EnumTaxPayerVerificationLevel)
                {
                    if (invoiceAddress != null)
                    {
                        // Manual levels are kept, but the verification date below is copied onto
                        // both objects even when their level is manual.
                        if (invoiceAddress.TaxPayerVerification != (short) EnumTaxPayerVerificationLevel.Manuel)
                            invoiceAddress.TaxPayerVerification = Convert.ToInt16((EnumTaxPayerVerificationLevel)o);
                    }
                    if (firm != null)
                    {
                        if (firm.TaxPayerVerification != (short) EnumTaxPayerVerificationLevel.Manuel)
                            firm.TaxPayerVerification = Convert.ToInt16((EnumTaxPayerVerificationLevel)o);
                    }

                    o = LoadDataFromSession("TaxIDVerification_Date");
                    if (o != null && o is DateTime)
                    {
                        if (invoiceAddress != null) invoiceAddress.TaxPayerVerifiedOn = (DateTime)o;
                        if (firm != null) firm.TaxPayerVerifiedOn = (DateTime)o;
                    }
                }
            }
            else
            {
                // The objects are marked Rejected only when the stored session state is Rejected.
                // This overwrites a manual level, because there is no Manuel check here.
                if (IsTaxIDDeclined(taxID, countryCode))
                {
                    if (state == EnumTaxIDVerificationState.Rejected)
                    {
                        if (firm != null)
                        {
                            firm.TaxPayerVerification = (short)EnumTaxPayerVerificationLevel.Rejected;
                            firm.TaxPayerVerifiedOn = DateTime.Now;
                        }
                        if (invoiceAddress != null)
                        {
                            invoiceAddress.TaxPayerVerification = (short)EnumTaxPayerVerificationLevel.Rejected;
                            invoiceAddress.TaxPayerVerifiedOn = DateTime.Now;
                        }
                    }
                }
                else
                {
                    // With online checking disabled, the objects keep whatever the reset step
                    // above left on them.
                    if (!startCheckTaxIDEnabled)
                    {
                        return;
                    }
                    string firmName = string.Empty;
                    string street = string.Empty;
                    string streetNo = string.Empty;
                    string streetNo2 = string.Empty;
                    string zipCode = string.Empty;
                    string city = string.Empty;
                    string countryName = string.Empty;

                    // Address parts come from the firm's address first and are then replaced as a
                    // whole by the invoice address when one is given. The firm name comes from the
                    // invoice address, else from the firm's company name.
                    if (firm != null && firm.FirmAddress != null)
                    {
                        street = firm.FirmAddress.Street;
                        streetNo = firm.FirmAddress.StreetNo;
                        streetNo2 = firm.FirmAddress.StreetNo2;
                        zipCode = firm.FirmAddress.ZipCode;
                        city = firm.FirmAddress.City;
                        countryName = firm.FirmAddress.Country.Name;
                    }

                    if (invoiceAddress != null)
                    {
                        firmName = invoiceAddress.FirmName;
                        street = invoiceAddress.Street;
                        streetNo = invoiceAddress.StreetNo;
                        streetNo2 = invoiceAddress.StreetNo2;
                        zipCode = invoiceAddress.ZipCode;
                        city = invoiceAddress.City;
                        countryName = invoiceAddress.Country.Name;
                    }

                    if (string.IsNullOrEmpty(firmName) && firm != null)
                        firmName = firm.CompanyName;

                    InShopModuleParametersTable p = new InShopModuleParametersTable();
                    p.Add("TaxID", taxID);
                    p.Add("CountryCode", countryCode);
                    p.Add("FirmName",firmName);
                    p.Add("Street", street);
                    p.Add("StreetNo", streetNo);
                    p.Add("StreetNo2", streetNo2);
                    p.Add("City", city);
                    p.Add("ZipCode", zipCode);
                    p.Add("CountryName", countryName);

                    p.Add("Repeat", true);
                    p.Add("Timeout", 500);

                    // The action returns a success flag and a ResultData table. STATUS,
                    // VERIFICATION_LEVEL, VERIFIED_ON and VERIFICATION_STATE are the keys read
                    // below.
                    InShopModuleActionProcessorResult res = this.ProcessAction("CheckTaxID", p);
                    if (res.Result)
                    {
                        if (res.ResultData["STATUS"] != null)
                        {
                            string status = "NONE";
                            EnumTaxPayerVerificationLevel level = 0;
                            DateTime verifiedOn = DateTime.Now;
                            status = res.ResultData["STATUS"].ToString();
                            if (status == "VERIFIED")
                            {
                                string vl = Convert.ToString(res.ResultData["VERIFICATION_LEVEL"]);
                                // If the level text does not parse, Enum.TryParse leaves level at
                                // zero, and that zero is then written to every object whose level
                                // is not manual. Numeric text also parses.
                                Enum.TryParse<EnumTaxPayerVerificationLevel>(vl, out level);
                                if (invoiceAddress != null)
                                {
                                    if (invoiceAddress.TaxPayerVerification != (short)EnumTaxPayerVerificationLevel.Manuel)
                                        invoiceAddress.TaxPayerVerification = (short)level;
                                }
                                if (firm != null)
                                {
                                    if (firm.TaxPayerVerification != (short)EnumTaxPayerVerificationLevel.Manuel)
                                        firm.TaxPayerVerification = (short)level;
                                }
                                if (res.ResultData["VERIFIED_ON"] != null)
                                {
                                    object obj = res.ResultData["VERIFIED_ON"];
                                    // The verification time comes from the result when present;
                                    // otherwise it is the time captured before the status was
                                    // read.
                                    verifiedOn = Convert.ToDateTime(obj);
                                }
                                if (invoiceAddress != null) invoiceAddress.TaxPayerVerifiedOn = verifiedOn;
                                if (firm != null) firm.TaxPayerVerifiedOn = verifiedOn;
                            }
                            else if (status == "REJECTED")
                            {
                                if (invoiceAddress != null)
                                {
                                    // A REJECTED answer overwrites a manual level too, as in the
                                    // session-declined branch.
                                    invoiceAddress.TaxPayerVerification = (short)EnumTaxPayerVerificationLevel.Rejected;
                                    invoiceAddress.TaxPayerVerifiedOn = DateTime.Now;
                                }
                                if (firm != null)
                                {
                                    firm.TaxPayerVerification = (short)EnumTaxPayerVerificationLevel.Rejected;
                                    firm.TaxPayerVerifiedOn = DateTime.Now; 
                                }
                            }
                        }
                    }
                    // The verification state is applied even when the action reported failure. A
                    // state text that fails to parse resets state to the zero value, and that
                    // value is written to both objects.
                    if (res.ResultData["VERIFICATION_STATE"] != null)
                    {
                        string s = Convert.ToString(res.ResultData["VERIFICATION_STATE"]);
                        if (!string.IsNullOrEmpty(s))
                            Enum.TryParse<EnumTaxIDVerificationState>(s, out state);
                    }
                    if (invoiceAddress != null)
                    {
                        invoiceAddress.TaxIDVerificationState = state;
                    }
                    if (firm != null)
                    {
                        firm.TaxIDVerificationState = state;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a 503 answer with substatus 55 and a fixed status description, and counts it in
        /// the 10-minute, 1-hour and 24-hour counters. The method writes into the current response
        /// without ending it or throwing.
        /// </summary>
        public void ThrowStartingHttpError()
        {
            StartingWaitPages10MinsCounter.IncCounter();
            StartingWaitPages1HourCounter.IncCounter();
            StartingWaitPages24HoursCounter.IncCounter();

            HttpContext.Current.Response.StatusCode = 503; //503 http service unavailable
            HttpContext.Current.Response.SubStatusCode = 55;
            HttpContext.Current.Response.StatusDescription = "Chvíli strpení, prosím, služba se spouští a je proto dočasně nedostupná, zkuste to za chvíli.";

            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;

            // The site's /inshop/503.htm is preferred, and ~503.htm is the second choice. Only
            // when neither exists does it write an inline page that refreshes itself every 15
            // seconds and has a retry button.
            string p1 = Server.MapPath("/inshop/503.htm");
            if (!System.IO.File.Exists(p1)) p1 = Server.MapPath("/inshop/~503.htm");
            if (System.IO.File.Exists(p1))
                HttpContext.Current.Response.WriteFile(p1);
            else
            {
                string p = "<html><head><meta http-equiv=\"refresh\" content=\"15\" /></head><body>Chvíli strpení, prosím, služba se spouští a je proto dočasně nedostupná, zkuste to za chvíli. <button onclick=\"window.location.reload();\">Zkusit znovu</button></body></html>";
                HttpContext.Current.Response.Write(p);
            }

        }

        /// <summary>
        /// Turns a tag object into a parameter table. Each readable property is read, replaced by
        /// the layout's default for this tag when its value is a default, and evaluated by Parser
        /// when it is a string that holds an expression. Evaluated strings are written back into
        /// the tag's property. The value is then converted to its declared type and added under the
        /// property name. The tag object itself is added last under "tagobject".
        /// </summary>
        public InShopModuleParametersTable GetTagParams(object tagObject)
        {
            string objName = null; //for logging
            System.Type type = null;
            InShopModuleParametersTable result = null;

            if (type == null) type = tagObject.GetType();
            // The RPN expression table lives in the page cache, so every parser on the same page
            // shares the expressions it has compiled. A new table is saved at once, and entries
            // added to it later are seen through the same instance.
            if (_RPNTable == null)
            {
                _RPNTable = LoadDataFromPageCache("ShopManager.Parser.RPNTable") as Dictionary<int, RPNExpression>;
                if (_RPNTable == null)
                {
                    _RPNTable =new Dictionary<int,RPNExpression>();
                    //this isn't necessary (regardless of page cache approach), but is consistent with the other direction (save after new values are then set into the table object in Parse.. )
                    SaveDataToPageCache("ShopManager.Parser.RPNTable", _RPNTable);
                }
            }
            
            // Set before any property is parsed, and left set after the method returns.
            CurrentControl = tagObject as System.Web.UI.Control;

            object propValue;
            Type propType;
            Quaretix.InShop.LayoutModule.Tag tag = null;
            Quaretix.InShop.LayoutModule.TagPropertiesCollection tagProperties = null;
            
            //defaulty tohoto tagu pokud existuji, jinak se berou default defaulty
            if (tagObject is IInShopAdvancedTag && ((IInShopAdvancedTag)tagObject).GetAdvancedTagInfo() != null)
            {
                try
                {
                    tag = layoutModule.GetTag(type.Name);
                    tagProperties = tag.TagProperties;
                }
                catch (Exception ex)
                {
                    SetLastError(ex);
                    //je to source parseru a je to kvuli tomu code insightu, nedelej u toho exceptions
                }
            }
            PropertyInfo[] propArray = null;
            bool noCheckNonStringClasses = true;
            // An IPropertyListProvider chooses its own properties, and class-typed ones are kept.
            // For any other object, every public property is read, but reference-type properties
            // other than string are skipped.
            if (tagObject is IPropertyListProvider)
            {
                propArray = ((IPropertyListProvider)tagObject).getProperties();
                noCheckNonStringClasses = false;
            }
            else
                propArray = type.GetProperties();

            foreach (PropertyInfo pi in propArray)
            {
                //skip complex classes if not known otherwise
                if (noCheckNonStringClasses && pi.PropertyType.IsClass && pi.PropertyType != typeof(string))
                {
                    continue;
                }

                try
                {
                    propValue = pi.GetValue(tagObject, null);
                    propType = pi.PropertyType;
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    // A getter that throws skips its property, and no entry is added for it.
                    continue; //TargetInvocationException - null return, not we need
                }
                // Layout defaults apply only when the current value counts as a default. The first
                // layout property whose name matches exactly (ordinal comparison) wins, and its
                // declared type replaces the property's type. A conversion error is logged and the
                // remaining layout properties are still tried.
                if (tagProperties != null && HasDefaultValue(propType, propValue))
                {
                    int ti = 0, tl = tagProperties.Count;
                    while (ti < tl)
                    {
                        try
                        {
                            Quaretix.InShop.LayoutModule.TagProperties tp = tagProperties[ti];
                            if (pi.Name.Equals(tp.Name, StringComparison.Ordinal))
                            {
                                // The active profile is set lazily before the default value is
                                // converted, and only when a name has matched.
                                if (businessCore.ActiveProfile == null) this.SetActiveProfileToBusinessCore(HttpContext.Current.Request);


                                propType = tp.Type;
                                propValue = Convert.ChangeType(tp.TagValue.Value, propType);
                                break;
                            }
                        }
                        catch(Exception ex) 
                        {
                            SetLastError(ex); 
                        }
                        ti++;
                    }
                }

                // A null value adds no entry at all. An empty string goes through conversion but
                // is marked invalid, so it is not added either.
                if (propValue != null)
                {
                    bool propIsValid = true;
                    bool propIsString = false;
                    if (propValue is System.String)
                    {
                        propIsString = true;
                        string s = (string)propValue;
                        
                        propIsValid = !String.IsNullOrEmpty(s);
                        if (propIsValid)
                        {
                            // The parse type is looked up once per tag type and property and then
                            // reused from the cache.
                            ParseType? pt = getParseType(tagObject, type, pi);
                            bool cntns = false;
                            bool parseAll = false;
                            if (pt.HasValue && pt.Value == ParseType.All) parseAll = true;
                            else if (s.Length > 5) cntns = s.IndexOf("shop:", StringComparison.OrdinalIgnoreCase)>-1;
                            if (cntns || parseAll)
                            {
                                object parsedValue = propValue;
                                try
                                {
                                    Parser p = new Parser(this, _RPNTable);
                                    if (pt.HasValue)
                                    {
                                        parsedValue = p.Parse(propValue, pt.Value);
                                    }
                                    else
                                    {
                                        parsedValue = p.Parse(propValue);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (objName == null) objName = tagObject.GetType().Name;
                                    // Wraps the parser error in a message naming the tag, the
                                    // attribute and its raw value, and keeps the original
                                    // exception as the inner one.
                                    throw new Exception(string.Format("shop:{2} :: Error parsing attribute \"{0}\"=\"{1}\". Message: " + ex.Message, 
                                        pi.Name,  propValue, objName), ex);
                                }
                                // A changed or null result is written back into the tag's own
                                // property, so the tag object holds the evaluated value from then
                                // on.
                                if (parsedValue == null || !parsedValue.Equals(propValue))
                                {
                                    //pokud byla prazdna hodnota nebo nejake promenna se zmenila, zapis to do property
                                    propValue = parsedValue;
                                    SetPropertyValue(tagObject, pi, propValue);
                                }
                            }
                        }
                    }
                    if (result == null) result = new InShopModuleParametersTable();
                    object value = propValue;
                    // Conversion runs when the value is null or DBNull, when a string value sits
                    // on a property whose type is not string, or when a non-string value's runtime
                    // type differs from the property type. For example, an int? property holding 5
                    // boxes as int, so it is converted to int?.
                    if (!(value != null && value != System.DBNull.Value && !(propType != typeof(System.String) & propIsString))
                        || (!propIsString && propType != value.GetType()))
                        value = ConvertToSystemType(propValue, propType);
                    if (propIsValid)
                    {
                        result.Add(pi.Name, value);
                    }
                }
            }
            // Handlers can reach the source tag through the "tagobject" entry.
            result.Add("tagobject", tagObject);
            return result;
        }

        /// <summary>
        /// Looks up the parse type for a tag property by the key "TypeName.PropertyName". A
        /// ParsingTypeAttribute on the property wins. Otherwise a property named "text" on a type
        /// named "head" (any letter case) gets Preformatted, and all other properties get null.
        /// Null results are cached too, so the reflection runs once per key. Types with the same
        /// name in different namespaces share one entry.
        /// </summary>
        private ParseType? getParseType(object tagObject, Type tagType, PropertyInfo pi)
        {
            Type type = tagType;
            string s = type.Name + '.' + pi.Name;
            ParseType? o = null;
            if (_parseTypeForTagProperties.TryGetValue(s, out o)) return o;
            ParsingTypeAttribute pt = null;
            pt = (ParsingTypeAttribute)System.Attribute.GetCustomAttribute(pi, typeof(ParsingTypeAttribute));
            if (pt != null) { }
            else if (String.Compare(pi.Name, @"text", true) == 0)
            {
                string tn = tagType.Name;
                if (String.Compare(tn, @"head", true) == 0) o = ParseType.Preformatted;
            }
            if (pt != null) o = pt.ParseType;
            // TryAdd keeps an entry that was already added for the key, so whichever value was
            // stored first is kept.
            _parseTypeForTagProperties.TryAdd(s,o);
            return o;
        }


    }

}
