/*
 * Resolves the active skin and its template-set values, reads typed web.config settings, and wraps
 * the data caches, a Hashtable page cache and a session-held view state.
 * SetActiveSkinToBusinessCore picks a skin from session values or the profile default, hands it to
 * the business core, then copies its IDs, directory, variant and version into the Actual*
 * properties. Cart, login and layout-debug flags are read from appSettings once and memoized in
 * nullable fields. Cache helpers build a key from the uppercased runtime type name plus a hash
 * code. Product properties read the page cache first, and ActualSelectedProduct reloads by
 * ActualProductID when nothing is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.DataExports.BaseExchanger;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.StatLog;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, IBaseShopManager
    {
        #region Actual values operation

        /// <summary>
        /// Tries three skin sources in order: an integer "skinid" in session, then a "skinuid"
        /// value, then the default skin for businessCore.ActiveProfile. A source is tried only when
        /// the earlier lookup yielded null, so an id that GetSkin cannot resolve falls through to
        /// the next one. The Actual* template-set values are then synced from the chosen skin, and
        /// SaveImages additionally pushes schema images into the cache.
        /// </summary>
        public void SetActiveSkinToBusinessCore(bool SaveImages)
        {
            // Paired with TimeLogStop in the finally block, so the timer is closed even when a
            // lookup or log call throws.
            TimeLogStart("SetActiveSkinToBusinessCore");

            try
            {
                Skin actualSkin = null;
                // Records which source won; it is used only in the debug log messages. The profile
                // fallback never sets it, so PROFILEDEFAULT marks that case.
                EnumSkinSelection skinSelection = EnumSkinSelection.PROFILEDEFAULT;
                // Look for the new skin in session (it overrides the default skin)

                if (LoadDataFromSession("skinid") != null && LoadDataFromSession("skinid") is int)
                {
                    // The "is int" test above guards this unboxing cast; a skinid stored as any
                    // other type is ignored and the UID path is tried instead.
                    int skinID = (int)LoadDataFromSession("skinid");
                    actualSkin = layoutModule.GetSkin(skinID);

                    skinSelection = EnumSkinSelection.SKINIDFROMSESSION;
                }

                if ((actualSkin == null) && LoadDataFromSession("skinuid") != null)
                {
                    // ToString lets the UID be stored in session under any type.
                    string skinUID = LoadDataFromSession("skinuid").ToString();
                    actualSkin = layoutModule.GetSkin(skinUID);

                    skinSelection = EnumSkinSelection.SKINUIDFROMSESSION;
                }

                // If not exists the skin in session then is selected a default skin by profile

                if (actualSkin == null)
                {
                    // The lines below dereference actualSkin without a null check, so the profile
                    // lookup must return a skin.
                    actualSkin = layoutModule.GetSkin(businessCore.ActiveProfile);
                }

                // The business core gets the skin before the Actual* values are synced from it.
                businessCore.ActiveSkin = actualSkin;

                if (ActualSkinID != actualSkin.IDSkin)
                    ActualSkinID = actualSkin.IDSkin;

                // Logs only when the debug flag is on and the request host is one of the
                // "|"-separated names passed to isDomain. The skin must also differ from the
                // IDSkin 1 / IDTemplateSet 3 pair, meaning either value differs.
                if (DebugLayoutByDomain && isDomain("customer-shop.example|www.customer-shop.example") && (actualSkin.IDSkin != 1 || actualSkin.IDTemplateSet != 3 /* TS_RESP_IS5 */))  // IDSkin = 1 => default skin in a profile
                {
                    string domain = HttpContext.Current.Request.Url.Host;
                    {
                        // Stays 0 when no level is selected, so the log line then shows
                        // selectedLevelID 0.
                        int levelID = 0;
                        if (SelectedLevel != null)
                            levelID = SelectedLevel.IDLevel;

                        LogToDB("customer-shop.example: SKIN selected: " + actualSkin.UniqueID + ", IDSkin: " + actualSkin.IDSkin + ", templateset: " + actualSkin.TemplateSet.Name + ", selection: " + skinSelection.ToString() + ", domain: " + domain + ", selectedLevelID: " + levelID);
                    }
                }


                // OK, you found the new Skin, save the directory that contains CSS files

                if (ActualTemplateSetID != actualSkin.TemplateSet.IDTemplateSet)
                    ActualTemplateSetID = actualSkin.TemplateSet.IDTemplateSet;

                // The variant and version are recomputed only when the directory changes. When the
                // directory is unchanged, only the variant is refreshed, and the version keeps its
                // earlier value.
                if (ActualTemplateSetDirectory != actualSkin.TemplateSet.Directory)
                {
                    ActualTemplateSetDirectory = actualSkin.TemplateSet.Directory;
                    ActualTemplateSetVariant = actualSkin.TemplateSet.SelectedVariant;
                    
                    // Version precedence: the template set's SelectedVersion, then readSVRGarbage
                    // for the responsive IS5 set, then the custom-layout version, then the set's
                    // last version. For example, SelectedVersion "7" gives "7", while "0" gives an
                    // empty version.
                    if (!string.IsNullOrEmpty(actualSkin.TemplateSet.SelectedVersion))
                    {
                        // "0" is mapped to an empty version rather than used literally.
                        if(actualSkin.TemplateSet.SelectedVersion == "0")
                            ActualTemplateSetVersion = "";
                        else
                            ActualTemplateSetVersion = actualSkin.TemplateSet.SelectedVersion;
                    }
                    else
                    {
                        // Stays empty for every template set except RESPONSIVEIS5_TEMPLATESET, so
                        // other sets go straight to the custom-layout version.
                        string garbage = string.Empty;
                        if(actualSkin.TemplateSet.UniqueID == "RESPONSIVEIS5_TEMPLATESET")
                        {
                            // jeste zkusime z BusinessCore.readSVRGarbage("UsedResponsiveIS5Version")
                            garbage = businessCore.readSVRGarbage("UsedResponsiveIS5Version");
                        }

                        if(!string.IsNullOrEmpty(garbage))
                            ActualTemplateSetVersion = garbage;
                        else
                        {
                            // jeste si zkusime vypreferovanou custom verzi
                            string new_version = layoutModule.GetCurrentTemplateSetVersionByCustomLayout();
                            // "-" explicitly clears the version. Null or empty instead falls
                            // through to GetLastTemplateSetVersion.
                            if (new_version == "-")
                                ActualTemplateSetVersion = string.Empty;
                            else if(!string.IsNullOrEmpty(new_version))
                            {
                                ActualTemplateSetVersion = new_version;
                            }
                            else
                                ActualTemplateSetVersion = layoutModule.GetLastTemplateSetVersion(actualSkin.TemplateSet);
                        }
                    }
                }
                else if (ActualTemplateSetVariant != actualSkin.TemplateSet.SelectedVariant)
                    ActualTemplateSetVariant = actualSkin.TemplateSet.SelectedVariant;


                // Save CSS and images into Cache if it's needed
                if (SaveImages)
                    layoutModule.SaveImagesToCache(actualSkin.Schema, businessCore.ActiveLanguage);


                // A second debug check. For matching hosts, it logs when the resolved directory is
                // not exactly "customer-shop.example", and it adds the raw URL.
                if (DebugLayoutByDomain && isDomain("customer-shop.example|www.customer-shop.example") && ActualTemplateSetDirectory != "customer-shop.example")
                {
                    string domain = HttpContext.Current.Request.Url.Host;
                    {
                        int levelID = 0;
                        if (SelectedLevel != null)
                            levelID = SelectedLevel.IDLevel;

                        LogToDB("customer-shop.example: INVALID TemplateSetDirectory! " + ActualTemplateSetDirectory + ", IDSkin: " + actualSkin.IDSkin + ", templateset: " + actualSkin.TemplateSet.Name + ", selection: " + skinSelection.ToString() + ", domain: " + domain + ", selectedLevelID: " + levelID + ", url: " + HttpContext.Current.Request.RawUrl);
                    }
                }
            }
            finally
            {
                TimeLogStop("SetActiveSkinToBusinessCore");
            }
        }

        #endregion

        #region Cart/Login Sharing

        /// <summary>
        /// Reads "CartSharing.Enabled" on first access and keeps the result in _CartSharingEnabled
        /// for the life of this instance. Later config changes are not seen by this instance.
        /// </summary>
        public bool CartSharingEnabled
        {
            get
            {
                if (_CartSharingEnabled.HasValue)
                    return _CartSharingEnabled.Value;

                _CartSharingEnabled = getCartSharingEnabled();
                return _CartSharingEnabled.Value;
            }
        }
        /// <summary>
        /// A missing or empty setting gives false; any other text is interpreted by BoolFromString.
        /// </summary>
        private bool getCartSharingEnabled()
        {
            string strValue = System.Web.Configuration.WebConfigurationManager.AppSettings["CartSharing.Enabled"];
            if (string.IsNullOrEmpty(strValue))
                return false;

            return Quaretix.InShop.Misc.General.StaticFunctions.BoolFromString(strValue);
        }

        /// <summary>
        /// Same lazy pattern as CartSharingEnabled, backed by _LoginSharingEnabled.
        /// </summary>
        public bool LoginSharingEnabled
        {
            get
            {
                if (_LoginSharingEnabled.HasValue)
                    return _LoginSharingEnabled.Value;

                _LoginSharingEnabled = getLoginSharingEnabled();
                return _LoginSharingEnabled.Value;
            }
        }
        /// <summary>
        /// A missing or empty "LoginSharing.Enabled" gives false; other text goes through
        /// BoolFromString.
        /// </summary>
        private bool getLoginSharingEnabled()
        {
            string strValue = System.Web.Configuration.WebConfigurationManager.AppSettings["LoginSharing.Enabled"];
            if (string.IsNullOrEmpty(strValue))
                return false;

            return Quaretix.InShop.Misc.General.StaticFunctions.BoolFromString(strValue);
        }

        /// <summary>
        /// Logs an anonymous visitor in as the account registered for user_id. This happens only
        /// when a sharing table exists and login sharing is enabled. The IP address and then the
        /// account must both pass LoginProtector, and nothing happens when LoginProtector is null,
        /// even for a valid id. An id that maps to no account (GetValidIDAccount returns 0 or less)
        /// is written as a failed login under "shareduserid".
        /// </summary>
        private void LoginAccountBySharedUserId(string user_id)
        {
            if (_loginSharingTable != null && LoginSharingEnabled)
            {
                if (IsAnonymousUser)
                {
                    string ipAddress = HttpContext.Current.Request.UserHostAddress;

                    int IDAccount = _loginSharingTable.GetValidIDAccount(user_id);
                    if (IDAccount > 0)
                    {
                        if (LoginProtector != null)
                        {
                            bool canLogin = LoginProtector.CanLogin(ipAddress);
                            if (canLogin)
                            {
                                // The prototype is built from the id alone so LoginProtector can
                                // check the account before any login takes place.
                                Account accountPrototype = new Account(businessCore, IDAccount);
                                canLogin = LoginProtector.CanLogin(accountPrototype);
                                if (canLogin)
                                {
                                    // The anonymous session is closed before Login, so the
                                    // returned session replaces it.
                                    businessCore.LogOut();
                                    Session sessionPrototype = businessCore.Login(accountPrototype);
                                    // An IDCurrency of 0 or less means no stored currency. A
                                    // stored one is applied only if the active language enables
                                    // it; otherwise the current currency stays.
                                    if (sessionPrototype.UserAccount.IDCurrency > 0)
                                    {
                                        if (businessCore.ActiveLanguage.EnabledCurrencies.FindByCurrency(sessionPrototype.UserAccount.IDCurrency) != null)
                                        {
                                            ActualCurrencyID = sessionPrototype.UserAccount.IDCurrency;
                                            businessCore.PriceModule.ActiveCurrency = new Currency(businessCore, ActualCurrencyID);
                                        }
                                    }
                                    // Runs after the currency switch, so the session params are
                                    // taken from the newly logged-in session.
                                    UpdateSessionParams(sessionPrototype);
                                    sessionPrototype.UserNest = businessCore.GetNest("Server");
                                }
                            }
                        }
                        
                    }
                    else if (LoginProtector != null)
                        LoginProtector.WriteFailedLogin("shareduserid", user_id, ipAddress);
                }
            }
        }

        /// <summary>
        /// Creates a 32-character hex GUID ("N" format, no hyphens), registers it against
        /// account.IDAccount, and returns it. That id is what LoginAccountBySharedUserId later
        /// resolves. Without a sharing table it returns null; LoginSharingEnabled is not checked
        /// here.
        /// </summary>
        public string GetAccountLoginUserID(Account account)
        {
            if (_loginSharingTable != null)
            {
                // generuju novy GUID
                string user_id = Guid.NewGuid().ToString("N");

                // zaregistruju to
                _loginSharingTable.RegisterUserID(user_id, account.IDAccount);

                return user_id;
            }

            return null;
        }

        #endregion

        #region Layout by domain

        /// <summary>
        /// Reads "LayoutByDomain.Debug" on first access (default false) and memoizes it in
        /// _DebugLayoutByDomain.
        /// </summary>
        public bool DebugLayoutByDomain {
            get {
                if(!_DebugLayoutByDomain.HasValue)
                {
                    _DebugLayoutByDomain = GetWebConfigValue("LayoutByDomain.Debug", false);
                }

                return _DebugLayoutByDomain.Value;
            }
        }
        #endregion

        #region Databazove nastaveni

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static double getWebConfigValue(string name, double defValue)
        {
            // A missing key (null) and an empty string both return defValue. Other text goes to
            // ConvertToDouble, with defValue as its fallback.
            object o = System.Web.Configuration.WebConfigurationManager.AppSettings[name];

            if (o != null)
            {
                if (o is double)
                    return (double)o;
                if (o.ToString() == "")
                    return defValue;

                return StaticFunctions.ConvertToDouble(o.ToString(), defValue);
            }

            return defValue;
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static bool getWebConfigValue(string name, bool defValue)
        {
            // Accepts "1" or "true" and "0" or "false", with the words matched case-insensitively.
            // Any other text, such as "yes", returns defValue, as does a missing key.
            object o = System.Web.Configuration.WebConfigurationManager.AppSettings[name];

            if (o != null)
            {
                if (o.ToString() == "1" || o.ToString().ToLower() == "true")
                    return true;
                if (o.ToString() == "0" || o.ToString().ToLower() == "false")
                    return false;
            }

            return defValue;
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int getWebConfigValue(string name, int defValue)
        {
            // Any present value goes to ConvertToInt with defValue as the fallback; an empty
            // string is handled inside that call.
            object o = System.Web.Configuration.WebConfigurationManager.AppSettings[name];

            if (o != null)
            {
                return StaticFunctions.ConvertToInt(o, defValue);
            }

            return defValue;
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string getWebConfigValue(string name, string defValue)
        {
            // Only a missing key yields defValue. An empty setting returns "" as-is.
            object o = System.Web.Configuration.WebConfigurationManager.AppSettings[name];

            if (o != null)
                return o.ToString();

            return defValue;
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public bool GetWebConfigValue(string name, bool defValue)
        {
            // The instance wrappers forward to the static overloads. The overload is chosen by
            // defValue's type, so ("x", 0) reads an int and ("x", 0.0) reads a double.
            return getWebConfigValue(name, defValue);
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public int GetWebConfigValue(string name, int defValue)
        {
            return getWebConfigValue(name, defValue);
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public double GetWebConfigValue(string name, double defValue)
        {
            return getWebConfigValue(name, defValue);
        }

        /// <summary>
        /// Vraci hodnotu datovyho konfiguracniho prvku spravce obsahu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public string GetWebConfigValue(string name, string defValue)
        {
            return getWebConfigValue(name, defValue);
        }

        #endregion

        #region IS Electronic Goods

        /// <summary>
        /// Builds the electronic-goods flags from the "ElectronicGoods" config section. The two
        /// payment flags default to false; the Enabled flag has no default.
        /// </summary>
        public ElectronicGoodsSetting getElectronicGoodsSetting()
        {
            ElectronicGoodsSetting setting = new ElectronicGoodsSetting();
            // The direct cast requires GetConfigValue to return a boxed bool for "Enabled".
            setting.ElectronicGoodsEnabled = (bool)GetConfigValue("ElectronicGoods", "Enabled");
            setting.OnlyOnlinePaymentsForElectronicGoods = (bool)GetConfigValue("ElectronicGoods", "InAdvancePaymentsOnly", typeof(bool), false);
            setting.naSplatkyAllowed = (bool)GetConfigValue("ElectronicGoods", "InAdvancePaymentsWithHire", typeof(bool), false);

            return setting;
        }

        #endregion

        #region Robots

        /// <summary>
        /// Collects domains from robots\_domains.xml under the application root, keeping those used
        /// in the last 30 days, lowercased. If that file holds malformed XML, the "_domains.xml~"
        /// copy is read instead. The current request's domain is appended when it is not already
        /// listed.
        /// </summary>
        private List<string> getAllDomains()
        {
            string webRootPath = HttpRuntime.AppDomainAppPath;
            string destinationRobotsDir = Path.Combine(webRootPath, "robots\\");
            List<string> list = new List<string>();

            if (!string.IsNullOrEmpty(destinationRobotsDir))
            {
                string domainsFile = Path.Combine(destinationRobotsDir, "_domains.xml");
                if (File.Exists(domainsFile))
                {
                    //nactu obsah _domains.xml
                    try
                    {
                        loadDomainsList(list, domainsFile);
                    }
                    catch (XmlException ex1)
                    {
                        // Only XmlException triggers the fallback. A missing main file simply
                        // skips both files, and other exceptions propagate.
                        string tempDomainsFile = Path.Combine(destinationRobotsDir, "_domains.xml~");
                        if (File.Exists(tempDomainsFile))
                        {
                            try
                            {
                                loadDomainsList(list, tempDomainsFile);
                            }
                            catch
                            {
                                // Logs the original parse error, not the backup's, and returns
                                // whatever the list holds at that point.
                                LogError(ex1, 3, "ShopManager", "getAllDomains");
                            }
                        }
                    }


                }
            }

            // Added even when no domains file exists, so the result is never empty while the
            // request has a domain.
            string requestedDomain = getCurrentDomainFromRequest();

            if (!string.IsNullOrEmpty(requestedDomain) && list.IndexOf(requestedDomain.ToLower()) == -1)
            {
                list.Add(requestedDomain);
            }

            return list;
        }

        /// <summary>
        /// Each /domains/domain element's text is a domain name, kept if its LastUsed date is less
        /// than 30 days old. For example, LastUsed 10 days ago is kept (10 + 30 days is still in
        /// the future), while 31 days ago is dropped. A domain with no LastUsed attribute counts as
        /// used now.
        /// </summary>
        private static void loadDomainsList(List<string> list, string domainsFile)
        {
            XmlDocument doc = new XmlDocument();

            doc.Load(domainsFile);

            XmlNodeList nl = doc.SelectNodes("/domains/domain");
            foreach (XmlNode node in nl)
            {
                DateTime dLastUsed = DateTime.Now;
                string domainName = node.InnerText;
                string lastUsed = StaticFunctions.GetAttributeValue(node, "LastUsed");
                if (!string.IsNullOrEmpty(lastUsed))
                {
                    // On failure, TryParse writes DateTime.MinValue into dLastUsed. So an
                    // unparseable LastUsed drops the domain, while a missing one keeps it.
                    DateTime.TryParse(lastUsed, out dLastUsed);
                }

                if (dLastUsed.AddDays(30) > DateTime.Now)
                    list.Add(domainName.ToLower());
            }
        }

        /// <summary>
        /// Maps each known domain, lowercased, to its start-up condition using a fresh LayoutModule
        /// instance. Domains with no condition are left out.
        /// </summary>
        public Dictionary<string, InShopModuleParametersTable> GetStartupConditionsForAllDomains()
        {
            Dictionary<string, InShopModuleParametersTable> list = new Dictionary<string, InShopModuleParametersTable>();

            List<string> domains = getAllDomains();
            LayoutModule.LayoutModule lm = new LayoutModule.LayoutModule(LogObject, this);

            foreach (string domain in domains)
            {
                InShopModuleParametersTable sc = lm.GetStartupConditionByDomain(domain);
                if (sc != null)
                    list.Add(domain.ToLower(), sc);
            }

            return list;
        }
        #endregion

        #region Cache-operace				

        /// <summary>
        /// Uses this instance's CacheManager; the static overload accepts any manager and ignores a
        /// null one.
        /// </summary>
        public void RemoveFromCache(System.Type DataType, int HashCode)
        {
            RemoveFromCache(DataType, HashCode, this.CacheManager);
        }

        public static void RemoveFromCache(System.Type DataType, int HashCode, Quaretix.InShop.Misc.Cache.CacheManager cacheManager)
        {
            if (cacheManager == null)
                return;

            // The key prefix is the runtime type's full name, uppercased and wrapped. For example,
            // System.String becomes "$$__SYSTEM.STRING_&_", and the hash code's text is the second
            // key part. The load and save helpers build the same prefix, so entries match only
            // when the same type is used.
            string strType = DataType.ToString().ToUpper();

            strType = String.Format("$$__{0}_&_", strType);

            // User, language and the other slots are all passed as 0.
            cacheManager.Remove(
                strType,
                HashCode.ToString(),
                0,
                0,
                0,
                0,
                0
                );
        }

        /// <summary>
        /// Defaults IDUser to 0.
        /// </summary>
        public object LoadDataFromCache(System.Type DataType, int HashCode)
        {
            return this.LoadDataFromCache(DataType, HashCode, 0);
        }

        public object LoadDataFromCache(System.Type DataType, int HashCode, int IDUser)
        {
            return LoadDataFromCache(DataType, HashCode, IDUser, this.CacheManager);
        }

        /// <summary>
        /// Passes IDUser but language 0; the IDLanguage overload further down supplies a language.
        /// </summary>
        public static object LoadDataFromCache(System.Type DataType, int HashCode, int IDUser, Quaretix.InShop.Misc.Cache.CacheManager cacheManager)
        {
            string strType = DataType.ToString().ToUpper();

            strType = String.Format("$$__{0}_&_", strType);

            object Value = cacheManager.Get(
                strType,
                HashCode.ToString(),
                IDUser,
                0,
                0,
                0,
                0
                );

            return Value;
        }

        /// <summary>
        /// Same key as LoadDataFromCache, but read from the business core's AnotherCache.
        /// </summary>
        public object LoadDataFromAnotherCache(System.Type DataType, int HashCode)
        {
            return LoadDataFromAnotherCache(DataType, HashCode, 0);
        }

        /// <summary>
        /// Returns null when the business core has no AnotherCache.
        /// </summary>
        public object LoadDataFromAnotherCache(System.Type DataType, int HashCode, int IDUser)
        {
            if (this.BusinessCore.AnotherCache != null)
            {
                string strType = DataType.ToString().ToUpper();

                strType = String.Format("$$__{0}_&_", strType);

                object Value = this.businessCore.AnotherCache.Get(
                    strType,
                    HashCode.ToString(),
                    IDUser,
                    0,
                    0,
                    0,
                    0
                    );

                return Value;
            }
            return null;
        }


        /// <summary>
        /// Same key scheme as the other lookups, with IDLanguage added to the lookup.
        /// </summary>
        public object LoadDataFromCache(System.Type DataType, int HashCode, int IDUser, int IDLanguage)
        {
            string strType = DataType.ToString().ToUpper();

            strType = String.Format("$$__{0}_&_", strType);

            object Value = CacheManager.Get(
                strType,
                HashCode.ToString(),
                IDUser,
                IDLanguage,
                0,
                0,
                0
                );

            return Value;
        }

        /// <summary>
        /// The save chain defaults to IDUser 0, IDLanguage 0 and a 20-minute lifetime.
        /// </summary>
        public void SaveDataToCache(int HashCode, object Data)
        {
            this.SaveDataToCache(HashCode, Data, 0);
        }

        public void SaveDataToCache(int HashCode, object Data, int IDUser)
        {
            this.SaveDataToCache(HashCode, Data, IDUser, 0);
        }

        /// <summary>
        /// The key is derived from Data's runtime type, so Data must be non-null. Loads must pass
        /// that exact type; a List&lt;int&gt; is found under typeof(List&lt;int&gt;), not under a
        /// base type. Expiry is absolute: DateTime.Now + validTime, for example now + 20 minutes.
        /// </summary>
        public void SaveDataToCache(int HashCode, object Data, int IDUser, int IDLanguage, TimeSpan validTime)
        {
            string strType = Data.GetType().ToString().ToUpper();

            strType = String.Format("$$__{0}_&_", strType);

            CacheManager.Add(
                strType,
                HashCode.ToString(),
                Data,
                IDUser,
                IDLanguage,
                0,
                0,
                0,
                3,
                DateTime.Now + validTime
            );

        }

        /// <summary>
        /// Supplies the default 20-minute lifetime.
        /// </summary>
        public void SaveDataToCache(int HashCode, object Data, int IDUser, int IDlanguage)
        {
            this.SaveDataToCache(HashCode, Data, IDUser, IDlanguage, TimeSpan.FromMinutes(20));
        }

        /// <summary>
        /// Mirrors SaveDataToCache but targets AnotherCache.
        /// </summary>
        public void SaveDataToAnotherCache(int HashCode, object Data)
        {
            SaveDataToAnotherCache(HashCode, Data, 0);
        }


        public void SaveDataToAnotherCache(int HashCode, object Data, int IDUser)
        {
            SaveDataToAnotherCache(HashCode, Data, IDUser, 0);
        }

        /// <summary>
        /// Does nothing when the business core has no AnotherCache.
        /// </summary>
        public void SaveDataToAnotherCache(int HashCode, object Data, int IDUser, int IDLanguage, TimeSpan validTime)
        {
            if (this.businessCore.AnotherCache != null)
            {
                string strType = Data.GetType().ToString().ToUpper();

                strType = String.Format("$$__{0}_&_", strType);

                this.businessCore.AnotherCache.Add(
                    strType,
                    HashCode.ToString(),
                    Data,
                    IDUser,
                    IDLanguage,
                    0,
                    0,
                    0,
                    3,
                    DateTime.Now + validTime
                );
            }

        }

        /// <summary>
        /// Default 20-minute lifetime for AnotherCache entries.
        /// </summary>
        public void SaveDataToAnotherCache(int HashCode, object Data, int IDUser, int IDlanguage)
        {
            this.SaveDataToAnotherCache(HashCode, Data, IDUser, IDlanguage, TimeSpan.FromMinutes(20));
        }
        #endregion

        #region Page-cache
        /// <summary>
        /// Raw access to the Hashtable behind every page-cache helper; it may be null.
        /// </summary>
        public Hashtable PageCache
        {
            set
            {
                pageCache = value;
            }
            get
            {
                return pageCache;
            }
        }


        /// <summary>
        /// String keys are lowercased, so "Foo" and "foo" hit one entry, while other keys are used
        /// as given. Removing before Add turns the Add into a replace. Nothing happens while
        /// PageCache is null.
        /// </summary>
        public void UpdatePageCache(object key, object value)
        {
            if (this.PageCache != null)
            {
                if (key is string)
                    key = ((string)key).ToLower();

                if (this.PageCache.Contains(key))
                    this.PageCache.Remove(key);
                this.PageCache.Add(key, value);

            }
        }

        /// <summary>
        /// Lowercases string keys the same way as UpdatePageCache, so an entry added there can be
        /// removed with any casing.
        /// </summary>
        public void RemovePageCache(object key)
        {
            if (this.PageCache != null)
            {
                if (key is string)
                    key = ((string)key).ToLower();

                if (this.PageCache.Contains(key))
                    this.PageCache.Remove(key);
            }
        }

        /// <summary>
        /// Returns false when PageCache is null, not only when the key is missing.
        /// </summary>
        public bool IsPageCache(object key)
        {
            if (this.PageCache != null)
            {
                if (key is string)
                    key = ((string)key).ToLower();

                return this.PageCache.Contains(key);
            }

            return false;
        }

        /// <summary>
        /// Reads from the InShopModuleParametersTable stored under "parameters". The key is not
        /// lowercased here. A missing table or key gives null.
        /// </summary>
        public object LoadParamFromPageCache(string key)
        {
            object Value = null;

            if (key != null)
            {
                if ((pageCache != null) && (this.pageCache.Contains("parameters")) && (((InShopModuleParametersTable)pageCache["parameters"]).Contains((object)key)))
                    Value = ((InShopModuleParametersTable)pageCache["parameters"])[key];
            }

            return Value;
        }

        /// <summary>
        /// Matches keys case-insensitively by lowercasing both sides. It returns null, not an empty
        /// table, when nothing matches.
        /// </summary>
        public Hashtable LoadPrefixedParamFromPageCache(string prefix)
        {
            Hashtable Value = null;

            if ((this.pageCache != null) && (this.pageCache.Contains("parameters")))
            {
                InShopModuleParametersTable table = (InShopModuleParametersTable)this.pageCache["parameters"];

                //toto cyklus je mozna pomalej.
                foreach (DictionaryEntry i in table)
                {
                    if (i.Key.ToString().ToLower().StartsWith(prefix.ToLower()))
                    {
                        if (Value == null)
                            Value = new Hashtable();

                        Value.Add(i.Key, i.Value);
                    }
                }
            }
            return Value;
        }

        /// <summary>
        /// Collects the exact name plus every key starting with prefix, ignoring case. For example,
        /// name "color" with prefix "color_" returns both "Color" and "color_red".
        /// </summary>
        public Hashtable LoadPrefixedParamFromPageCache(string name, string prefix)
        {
            Hashtable Value = null;

            if ((this.pageCache != null) && (this.pageCache.Contains("parameters")))
            {
                InShopModuleParametersTable table = (InShopModuleParametersTable)this.pageCache["parameters"];

                //toto cyklus je mozna pomalej.
                foreach (DictionaryEntry i in table)
                    if (i.Key.ToString().Equals(name, StringComparison.OrdinalIgnoreCase) || i.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        if (Value == null)
                            Value = new Hashtable();

                        Value.Add(i.Key, i.Value);
                    }
            }
            return Value;
        }

        /// <summary>
        /// Does nothing unless both the parameters table and the key exist.
        /// </summary>
        public void RemoveParamFromPageCache(string key)
        {
            if ((this.pageCache != null) && (this.pageCache.Contains("parameters")) && (((InShopModuleParametersTable)this.pageCache["parameters"]).Contains(key)))
                ((InShopModuleParametersTable)this.pageCache["parameters"]).Remove(key);
        }

        /// <summary>
        /// Replaces an existing parameter or adds a new one; does nothing when the parameters table
        /// is missing.
        /// </summary>
        public void UpdateParamInPageCache(string key, object value)
        {
            if ((this.pageCache != null) && (this.pageCache.Contains("parameters")))
            {
                InShopModuleParametersTable table = (InShopModuleParametersTable)this.pageCache["parameters"];

                if (table.Contains(key))
                    table[key] = value;
                else
                    ((InShopModuleParametersTable)this.pageCache["parameters"]).Add(key, value);
            }
        }

        /// <summary>
        /// Removes both the key as given and its lowercased text, then stores under the lowercased
        /// text. For example, "ProductList" clears "ProductList" and "productlist" and then adds
        /// "productlist". A non-string key ends up stored under its lowercased ToString.
        /// </summary>
        public void SaveDataToPageCache(object key, object value)
        {
            if (this.pageCache != null)
            {
                if (this.pageCache.Contains(key))
                    this.pageCache.Remove(key);

                if (this.pageCache.Contains(key.ToString().ToLower()))
                    this.pageCache.Remove(key.ToString().ToLower());

                this.pageCache.Add(key.ToString().ToLower(), value);
            }
        }

        /// <summary>
        /// Lowercases the key to match how SaveDataToPageCache stores it.
        /// </summary>
        public object LoadDataFromPageCache(string key)
        {
            object Value = null;

            if ((this.pageCache != null) && (this.pageCache.Contains(key.ToLower())))
                Value = this.pageCache[key.ToLower()];

            return Value;
        }
        /// <summary>
        /// Returns false when the page cache is null.
        /// </summary>
        public bool IsDataInPageCache(string name)
        {
            bool result = false;

            if (this.pageCache != null)
                result = this.pageCache.Contains(name.ToLower());

            return result;
        }

        /// <summary>
        /// Only the prefix is lowercased. Keys stored by SaveDataToPageCache are already lowercase
        /// and match, but mixed-case keys such as "CurrentControl" do not. Returns null when
        /// nothing matches.
        /// </summary>
        public Hashtable LoadPrefixedDataFromPageCache(string prefix)
        {
            Hashtable Value = null;

            foreach (DictionaryEntry i in this.pageCache)
            {
                if (i.Key.ToString().StartsWith(prefix.ToLower()))
                {
                    if (Value == null)
                        Value = new Hashtable();

                    Value.Add(i.Key, i.Value);
                }
            }
            return Value;
        }

        #endregion

        #region Product-references


        /// <summary>
        /// The field is reused only while its IDProduct equals ActualProductID. Otherwise the
        /// "ActualSelectedProduct" page-cache entry is tried, and failing that the product is
        /// loaded by ActualProductID. A product that no longer exists (EdbItmNotExists) gives null.
        /// The result is stored back into the field.
        /// </summary>
        public SelectedProduct ActualSelectedProduct
        {
            get
            {
                //pokud uz mam produkt v promennych volanych pri vyvolani klicu propery to predpokladane id souhlasi, tak vratim actual product
                if (_actualSelectedProduct != null && _actualSelectedProduct.IDProduct == ActualProductID)
                    return _actualSelectedProduct;

                SelectedProduct result = null;

                //zkusim najit produkt v page cache. Pokud tam neni, tak ho musim znovu nacist a ulozit do pagecache (viz else)
                if (pageCache != null && pageCache.Contains("ActualSelectedProduct"))
                    result = (SelectedProduct)pageCache["ActualSelectedProduct"];

                //pokud je id produktu vyplnene, tak produkt je potreba znovu nacist z datove vrstvy, pokud neni v pageCache
                if (result == null && ActualProductID > 0)
                {
                    try
                    {
                        Product product = new Product(businessCore, ActualProductID);
                        if (product != null)
                        {
                            result = new SelectedProduct(businessCore, product);

                            //mozna by slo vyresit jinak, ale diky "ActualProductID > 0" se sem dostavam i kdyz pagecache (nebo cache) neobsahuje produkt se zadanym indexem
                            UpdatePageCache("ActualSelectedProduct", result);
                        }
                    }
                    catch (EdbItmNotExists)
                    {
                        result = null;
                    }
                }

                _actualSelectedProduct = result;
                return result;
            }
            // Sets the field and touches the page cache only when a null is involved or the
            // IDProduct changed. A non-null value is also pushed onto the session's
            // LastViewedProducts history and logged as a DoViewProductDetail action. Errors from
            // stat logging are swallowed, so viewing still succeeds.
            set
            {
                _actualSelectedProduct = value;

                if (this.PageCache != null)
                {
                    if (PageCache.Contains("ActualSelectedProduct"))
                    {
                        //updatovat pagecache pouze, kdyz je potreba
                        if (value == null || PageCache["ActualSelectedProduct"] == null)
                            PageCache["ActualSelectedProduct"] = value;
                        else if (((SelectedProduct)PageCache["ActualSelectedProduct"]).IDProduct != value.IDProduct)
                            PageCache["ActualSelectedProduct"] = value;
                    }
                    else
                        PageCache.Add("ActualSelectedProduct", value);
                }

                if (this.FrontEndSession != null && value != null)
                {
                    int productID = value.IDProduct;
                    History<int> history = null;
                    if (this.FrontEndSession["LastViewedProducts"] != null)
                        history = (History<int>)this.FrontEndSession["LastViewedProducts"];

                    if (history == null)
                    {
                        history = new History<int>();
                        this.FrontEndSession["LastViewedProducts"] = history;
                    }

                    // Removes every variant of the same grouping product first, so the history
                    // holds only the variant added next.
                    if (value.MainGroupingProduct != null)
                    {
                        RemoveProductVariantsFromHistory(value, history);
                    }

                    history.Add(productID);
                }
                try
                {
                    if (value != null)
                    {
                        LogActionInfo info = new LogActionInfo();
                        info.IDItem = value.IDProduct;
                        statLogger.LogAction("DoViewProductDetail", info);
                    }
                }
                catch
                {
                    // whatever
                }
            }
        }

        /// <summary>
        /// Removes both IDCoupledProduct and IDProduct for each grouped product, which clears every
        /// member of the group.
        /// </summary>
        private static void RemoveProductVariantsFromHistory(SelectedProduct selProduct, History<int> history)
        {
            for (int i = 0; i < selProduct.MainGroupingProduct.GroupedProducts.Count; i++)
            {
                CoupledProduct cp = selProduct.MainGroupingProduct.GroupedProducts[i];
                history.Remove(cp.IDCoupledProduct);
                history.Remove(cp.IDProduct);
            }
        }

        /// <summary>
        /// Returns the session history, or a new empty one when none is stored. When the first
        /// entry is the product shown by the current "doviewproductdetail" action (compared
        /// case-insensitively), TrimFirst leaves it out. An id of 0 is never trimmed.
        /// </summary>
        public List<int> LastViewedProducts
        {
            get
            {
                History<int> history = null;
                if (this.FrontEndSession["LastViewedProducts"] != null)
                    history = (History<int>)this.FrontEndSession["LastViewedProducts"];
                else
                    history = new History<int>();

                if (history.Count > 0 && ActualSelectedProduct != null && ActualSelectedProduct.IDProduct == history.FirstValue && history.FirstValue != 0 && CurrectAction.ToLower() == "doviewproductdetail")
                    return history.TrimFirst();
                else
                    return history;
            }
        }

        /// <summary>
        /// Once the field is set, it is returned without rereading the page cache. A null result is
        /// retried on the next access because the field stays null.
        /// </summary>
        public SelectedProduct CurrentProductItem
        {
            get
            {
                if (_currentSelectedProduct != null)
                    return _currentSelectedProduct;

                SelectedProduct result = null;

                if (pageCache != null && pageCache.Contains("CurrentProductItem"))
                    result = (SelectedProduct)pageCache["CurrentProductItem"];

                _currentSelectedProduct = result;
                return result;
            }
            set
            {
                _currentSelectedProduct = value;
                if (this.PageCache != null)
                {
                    if (PageCache.Contains("CurrentProductItem"))
                        PageCache["CurrentProductItem"] = value;
                    else
                        PageCache.Add("CurrentProductItem", value);
                }
            }
        }

        /// <summary>
        /// Kept only in the page cache, with no field. A missing entry is loaded via
        /// GetSelectedProduct when ActualProductID is non-zero. The getter returns null whenever
        /// the page cache is null.
        /// </summary>
        public SelectedProduct ActualDetailedProduct
        {
            get
            {
                if (pageCache != null)
                {
                    if (pageCache["ActualDetailedProduct"] != null)
                        return (SelectedProduct)pageCache["ActualDetailedProduct"];
                    else if (ActualProductID != 0)
                    {
                        // Indexer assignment adds or replaces, so no Contains check is needed.
                        pageCache["ActualDetailedProduct"] = businessCore.GetSelectedProduct(ActualProductID);
                        return (SelectedProduct)pageCache["ActualDetailedProduct"];
                    }
                }
                return null;
            }
            set
            {
                if (this.PageCache != null)
                {
                    if (PageCache.Contains("ActualDetailedProduct"))
                        PageCache["ActualDetailedProduct"] = value;
                    else
                        PageCache.Add("ActualDetailedProduct", value);
                }
            }
        }

        /// <summary>
        /// Same storage as the ActualSelectedProduct setter, but without the history update or the
        /// view logging.
        /// </summary>
        public void UpdateActualSelectedProduct(SelectedProduct selProduct)
        {
            _actualSelectedProduct = selProduct;
            if (pageCache != null)
            {
                if (pageCache.Contains("ActualSelectedProduct"))
                {
                    pageCache["ActualSelectedProduct"] = selProduct;
                }
                else
                    pageCache.Add("ActualSelectedProduct", selProduct);
            }
        }

        /// <summary>
        /// Stored only in the page cache; returns null when the page cache is null or the entry is
        /// missing.
        /// </summary>
        public System.Web.UI.Control CurrentControl
        {
            get
            {
                if (pageCache != null && pageCache["CurrentControl"] != null)
                    return (System.Web.UI.Control)pageCache["CurrentControl"];
                return null;
            }
            set
            {
                if (this.PageCache != null)
                {
                    if (PageCache.Contains("CurrentControl"))
                        PageCache["CurrentControl"] = value;
                    else
                        PageCache.Add("CurrentControl", value);
                }
            }
        }
        #endregion

        #region ViewState
        /// <summary>
        /// Reads from the StateBag kept in FrontEndSession["InshopViewState"] and converts with
        /// Convert.ChangeType. For example, a stored "12" with typeof(int) gives 12 and true. Any
        /// exception, such as converting "abc", yields false with value null.
        /// </summary>
        public bool TryLoadViewState(string key, Type valuetype, out object value)
        {
            bool result = false;
            value = null;

            try
            {
                if ((this.FrontEndSession != null) && (this.FrontEndSession["InshopViewState"] != null))
                {
                    System.Web.UI.StateBag sb = (System.Web.UI.StateBag)this.FrontEndSession["InshopViewState"];

                    if (sb[key] != null)
                    {
                        value = System.Convert.ChangeType(sb[key], valuetype);

                        result = true;
                    }
                }
            }

            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Like TryLoadViewState, but conversion exceptions propagate to the caller.
        /// </summary>
        public object LoadViewState(string key, Type valuetype)
        {
            object Value = null;

            if ((this.FrontEndSession != null) && (this.FrontEndSession["InshopViewState"] != null))
            {
                System.Web.UI.StateBag sb = (System.Web.UI.StateBag)this.FrontEndSession["InshopViewState"];
                if (sb[key] != null)

                    Value = System.Convert.ChangeType(sb[key], valuetype);
            }
            return Value;
        }

        public void SaveViewState(string key, object value)
        {
            if (this.FrontEndSession != null)
            {
                // StateBag(true) sets ignoreCase, so view-state keys match regardless of casing.
                if (this.FrontEndSession["InshopViewState"] == null)
                    this.FrontEndSession["InshopViewState"] = new System.Web.UI.StateBag(true);

                System.Web.UI.StateBag sb = (System.Web.UI.StateBag)this.FrontEndSession["InshopViewState"];

                sb[key] = value;
            }
        }

        /// <summary>
        /// Removes the exact key, then every key starting with prefix, case-insensitively. Passing
        /// null or empty for either one skips that part.
        /// </summary>
        public void RemoveFromViewState(string key, string prefix)
        {
            if ((this.FrontEndSession != null) && (this.FrontEndSession["InshopViewState"] != null))
            {
                System.Web.UI.StateBag sb = null;

                if (!string.IsNullOrEmpty(key))
                {
                    sb = (System.Web.UI.StateBag)this.FrontEndSession["InshopViewState"];
                    sb.Remove(key);
                }

                if (!string.IsNullOrEmpty(prefix))
                {
                    sb = (System.Web.UI.StateBag)this.FrontEndSession["InshopViewState"];
                    // The keys are copied first because removing entries while enumerating sb.Keys
                    // would break the enumeration.
                    ArrayList l = new ArrayList(sb.Keys);
                    foreach (object o in l)
                    {
                        if (o.ToString().ToLower().StartsWith(prefix.ToLower()))
                            sb.Remove(o.ToString());
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Metoda vraci true, pokud je objekt item v kolekci collection, funguje pouze pro objekty, ktere maji implementovanou operaci Equals. 
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool CollectionContains(IInShopCollection collection, IInShopItem item)
        {
            // Scans from the collection's current cursor, not from its start. The cursor is left
            // on the match, or at Eof when there is none.
            bool result = false;
            while (!collection.Eof())
            {
                if (collection.CurrentItem().Equals(item))
                {
                    result = true;
                    break;
                }

                collection.Next();
            }
            return result;
        }

        /// <summary>
        /// Forwards with true as the fourth argument.
        /// </summary>
        public void FillDataBoundControl(string name, System.Web.UI.WebControls.ListControl boundControl, InshopSelectTable table)
        {
            this.FillDataBoundControl(name, boundControl, table, true);
        }
    }
}
