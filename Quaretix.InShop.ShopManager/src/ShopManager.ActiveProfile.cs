/*
 * Part of the shop manager that keeps the business core in line with the request's profile,
 * language, currency, skin, level and target country. The ids it stores, such as ActualProfileID,
 * ActualLanguageID and ActualCurrencyID, persist between requests, while the business core's live
 * objects are set from them by EnsureProfileChanges. A changed profile is fully re-initialised;
 * otherwise only the missing pieces are filled in. The file also holds background maintenance:
 * applying save rules to all products, refreshing precomputed product tables via stored
 * procedures, and a self-rescheduling check that the scheduler keeps calling in, with its
 * in-memory system-error registry.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.ShopManager {
    public partial class ShopManager : IDisposable, Quaretix.InShop.Modules.IBaseShopManager {

        /// <summary>
        /// Applies saveRules to every product in order and saves only the products that the rules
        /// actually changed; it returns the total count, the number updated and whether the run was
        /// aborted.
        /// </summary>
        private async static Task<ApplySaveRulesResult> applySaveRulesOnAllProductsSequentiallyAsync(BusinessCore businessCore, SaveRulesList saveRules, Misc.Logging.ILogger logger, IAbortableAction actionRegistration) {
            ApplySaveRulesResult result = new ApplySaveRulesResult();
            // The collection is paged at 10000 rows and read by index, so a stable IDProduct
            // ordering keeps products from being skipped or repeated when saves reload pages.
            ProductCollection products = new BusinessLayer.ProductCollection(businessCore, "AllProducts");
            //na zacatku seradime dle klice, protoze pri updatu muze docist do DB radky s ruznym radeni
            products.addOrdering("IDProduct", false);
            products.PageSize = 10000;
            result.TotalCount = await products.GetCountAsync();
            logger.Write(string.Format("..starting applySaveRulesOnAllProductsAsync, ProductsCount: {0}", result.TotalCount));
            //aktivni jazyk taky pouzijeme na reload-produktu (budeme tak isti, ze nam nespadne kvuli nectenym atributum)
            if (saveRules.DependsOnLangAttrs)
                products.DynamicSql.ForCurrentLang = true;

            // Inlevels and parameter refinements are loaded only when some rule depends on them,
            // which saves two extra loads per product otherwise.
            bool inlevelsNeeded = saveRules.DependsOnInlevels;
            bool paramsNeeded = saveRules.DependsOnParams;
            int cnt = 0;
            for (int i = 0; i < result.TotalCount; i++) {
                Product product = (Product)await products.GetObjectAsync(i);
                if (product.CatalogueNumber == "260") { }
                if (inlevelsNeeded)
                    await product.LoadInlevelsAsync();
                if (paramsNeeded)
                    await product.LoadProductPropertyRefinementsAsync();
                saveRules.ApplyOn(product);
                // Only a product whose save state is DirtyCustom after applying the rules is
                // saved, with SaveRulesDisabled set beforehand; untouched products cost no write.
                if (product.GetTotalSaveState() == EnumSaveState.DirtyCustom) {
                    product.SaveRulesDisabled = true;
                    await product.SaveAsync();
                    result.UpdatedCount++;
                }
                cnt++;
                // Log, abort and progress checks all use the 1-based position. The log runs every
                // 1000 products, the abort check every 50 and progress every 10, so an abort
                // requested at product 37 takes effect after product 50.
                if ((i + 1) % 1000 == 0) logger.Write(string.Format("..applying rules in progress, {0}/{1}", i + 1, result.TotalCount));
                // abort procesu
                if ((i + 1) % 50 == 0) if (actionRegistration != null && actionRegistration.IsAbortRequested()) {
                        result.IsAbort = true;
                        break;
                    }
                // update progress
                if ((i + 1) % 10 == 0 && actionRegistration != null) actionRegistration.Progress(cnt, result.TotalCount);
            }
            // A final progress report, because the loop reports only on multiples of 10; for
            // example, 1234 products end at 1230 without it.
            if (actionRegistration != null) actionRegistration.Progress(cnt, result.TotalCount);

            //oznacime vsechna pravidla jako pouzita
            foreach (SaveRule rule in saveRules) {
                rule.MarkAsUsed();
            }
            return result;
        }

        /// <summary>
        /// Metoda pro aktualizaci precalculated tabulek sign productu (akce, tipy, slevy, novinky, added-on)
        /// </summary>
        public async static Task UpdatePrefilledSignTablesAsync(BusinessCore businessCore, Misc.Logging.ILogger logger) {
            // A null logger is replaced by the async-actions logger, so callers may pass null.
            if (logger == null) logger = getAsyncActionsLogger();
            // Runs the five refresh procedures one after another, each awaited and logged before
            // the next starts; if one throws, the rest do not run.
            await businessCore.DBEngineMod.ExecuteSPAsync("sp_UpdateActionProduct");
            logger.Write("  sp_UpdateActionProduct finished.");
            await businessCore.DBEngineMod.ExecuteSPAsync("sp_UpdateTipProduct");
            logger.Write("  sp_UpdateTipProduct finished.");
            await businessCore.DBEngineMod.ExecuteSPAsync("sp_UpdateSaleProduct");
            logger.Write("  sp_UpdateSaleProduct finished.");
            await businessCore.DBEngineMod.ExecuteSPAsync("sp_UpdateNewBieProduct");
            logger.Write("  sp_UpdateNewBieProduct finished.");
            await businessCore.DBEngineMod.ExecuteSPAsync("sp_UpdateAddedOnProduct");
            logger.Write("  sp_UpdateAddedOnProduct finished.");
        }

        /// <summary>
        /// Metoda pro aktualizaci tabulek ProductCountInLevelEx pokud existuji
        /// Spoustet jen podle potreby.
        /// </summary>
        private async static Task callUpdateProductCountInLevelExAsync(BusinessCore businessCore, Misc.Logging.ILogger logger) {
            if (logger == null) logger = getAsyncActionsLogger();
            // The existence check runs inside the SQL batch, so a database without this procedure
            // completes without error; the log line is written in both cases.
            await businessCore.DBEngineMod.ExecuteNonQueryAsync(CommandType.Text, "if OBJECT_ID('dbo.sp_UpdateProductCountInLevelEx') IS NOT NULL exec dbo.sp_UpdateProductCountInLevelEx");
            logger.Write("  sp_UpdateProductCountInLevelEx finished.");
        }

        public async static Task CheckScheduledTasksCallingAsync() {
            // The engine is owned here and disposed in the finally block; the delayed follow-up
            // call does not use it.
            var dbEngine = createDBEngine("CheckScheduledTasksCallingAsync");
            try {
                var errType = KnownSystemError.SCHEDULEDTASKSCALLING;
                // MinValue means the scheduler has never recorded a call, and then no error is
                // raised or cleared.
                var lastCall = await BusinessCore.readSVRGarbageDateAsync(dbEngine, "SCHEDULER.RUNTASKS.LASTCALL", DateTime.MinValue);
                if (lastCall > DateTime.MinValue) {
                    var elapsed = DateTime.Now - lastCall;
                    // More than 90 minutes without a scheduler call registers a system error; for
                    // example, a last call 100 minutes ago raises one, and one 30 minutes ago
                    // clears any error still in progress.
                    if (elapsed.TotalMinutes > 90) {
                        string strElapsed = Misc.General.StaticFunctions.FormatDuration(elapsed);
                        string msg = String.Format("Scheduled tasks was not called {0}", strElapsed);
                        await RegisterSystemErrorAsync(dbEngine, errType, msg);
                    } else {
                        //muze se stat, ze jsme mimo rezijní hodiny: 3-4 rano. Proto musime ukoncit eventyalni SYSERROR
                        if (await IsSystemErrorInProgressAsync(dbEngine, errType)) {
                            await RegisterEndOfSystemErrorAsync(dbEngine, errType);
                        }
                    }
                }
                int minsDelay = 15;
                // 15 minutes gives 15 * 60 * 1000 = 900000 ms.
                int delay = minsDelay * 60 * 1000;   //pocet milisekund
                Quaretix.Debug.Output("ShopManager.CheckScheduledTasksCalling", new { minsDelay, delayMs = delay });
                // The delayed call is not awaited, so this method returns right after scheduling,
                // and each run schedules the next, repeating every 15 minutes.
                Task.Delay(delay).ContinueWith(task => {
                    CheckScheduledTasksCalling();
                });
            } finally {
                dbEngine.Dispose();
            }
        }

        public async static Task RegisterSystemErrorAsync(DBEngine dbEngine, KnownSystemError errorType, string msg) {
            SystemErrorRegistration registration;
            // The first report of a type creates a registration with InProgress true and keeps
            // msg; later reports reopen the existing one by setting InProgress true, clearing
            // EndTime and refreshing LastCheck, but keep the first message.
            if (!_sysErrors.TryGetValue(errorType, out registration)) {
                registration = new SystemErrorRegistration();
                registration.StartTime = new LockDateTime();
                registration.InProgress = new LockBool(true);
                registration.LastCheck = new LockDateTime();
                registration.Message = msg;
                _sysErrors.TryAdd(errorType, registration);
            } else {
                registration.InProgress.Change(true);
                registration.EndTime = null;
                registration.LastCheck.DateTime = DateTime.Now;
            }
        }

        public async static Task<bool> IsSystemErrorInProgressAsync(DBEngine dbEngine, KnownSystemError errorType) {
            SystemErrorRegistration registration;
            // An error type that was never registered reads as not in progress.
            if (_sysErrors.TryGetValue(errorType, out registration)) {
                return registration.InProgress.Bool;
            }
            return false;
        }

        public async static Task RegisterEndOfSystemErrorAsync(DBEngine dbEngine, KnownSystemError errorType) {
            SystemErrorRegistration registration;
            // Ending an error type that was never registered does nothing. EndTime is set only
            // once, so repeated end calls do not move it.
            if (_sysErrors.TryGetValue(errorType, out registration)) {
                registration.InProgress.Change(false);
                if (registration.EndTime == null) registration.EndTime = new LockDateTime();
            }
        }

        /// <summary>
        /// The request-based overload also copies IsPreviewMode into the business core; the
        /// id-based overload leaves PreviewMode unchanged.
        /// </summary>
        public void SetActiveProfileToBusinessCore(HttpRequest request) {
            Profile profile = (Profile)layoutModule.GetProfile(request);
            EnsureProfileChanges(profile);

            businessCore.PreviewMode = IsPreviewMode;
        }
        public void SetActiveProfileToBusinessCore(int IDProfile) {
            Profile profile = (Profile)layoutModule.GetProfile(IDProfile);

            EnsureProfileChanges(profile);
        }

        public Profile CurrentProfile {
            get {
                // Looked up again from ActualProfileID on every access, not cached.
                return (Profile)layoutModule.GetProfile(ActualProfileID);
            }
        }

        /// <summary>
        /// When the profile changed, it re-initialises language, country by IP, default and actual
        /// level, skin, filters and a shared cart. Otherwise it only fills business-core values
        /// that are still null from the stored ids and applies a shared login. Both paths finally
        /// refresh the image and text caches.
        /// </summary>
        private void EnsureProfileChanges(Profile profile) {
            TimeLogStart("EnsureProfileChanges");
            try {
                bool areProfileChanges = ProfileChanged(profile);
                if (areProfileChanges) {
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    Quaretix.Debug.Output("InitializeProfile", new { ActualProfileID, profile.IDProfile });
                    businessCore.ActiveProfile = profile;
                    ActualProfileID = profile.IDProfile;
                    Language defaultLanguage = profile.DefaultLanguage;
                    // Language choice: the profile's default language, then its first enabled
                    // language, and if it has none, ENoLanguageForProfile is thrown before any
                    // language or level is set.
                    if (defaultLanguage == null) {
                        if (profile.ProfileLanguages.Count > 0)
                            defaultLanguage = profile.ProfileLanguages[0].Language;
                        else
                            throw new Misc.Exceptions.ENoLanguageForProfile();
                    }
                    sw.Stop();
                    // Each stage is timed separately and logged only when it takes more than 50
                    // ms.
                    if (sw.ElapsedMilliseconds > 50)
                        Quaretix.Debug.Output("EnsureProfileChanges.profile", new { sw.ElapsedMilliseconds });

                    sw = System.Diagnostics.Stopwatch.StartNew();

                    // This sets the language only while the business core has none, so an already
                    // active language survives a profile change.
                    SetDefaultLanguageFromProfileToBusinessCore(defaultLanguage);
                    sw.Stop();
                    if (sw.ElapsedMilliseconds > 50)
                        Quaretix.Debug.Output("EnsureProfileChanges.profile2", new { sw.ElapsedMilliseconds });
                    bool enabled;
                    // Country by IP needs both the CountryByIP Enabled config value and the
                    // CountryByIP_Enabled restriction check, and a request with a remote address.
                    enabled = (bool)GetConfigValue("CountryByIP", "Enabled", typeof(bool), false);
                    if (enabled) {
                        enabled = CheckRestriction("CountryByIP_Enabled");
                        if (enabled) {
                            string IPAddress = getCurrentIPAddress();
                            if (!string.IsNullOrEmpty(IPAddress)) {
                                SetTargetCountryByIPAddress(profile, IPAddress);
                            }
                        }
                    }

                    sw = System.Diagnostics.Stopwatch.StartNew();
                    Level level = layoutModule.GetDefaultLevel(profile);
                    // The default level is changed only when its id differs, which avoids needless
                    // work.
                    if (DefaultLevelID != level.IDLevel)
                        SetDefaultLevel(level.IDLevel);
                    sw.Stop();
                    if (sw.ElapsedMilliseconds > 50)
                        Quaretix.Debug.Output("EnsureProfileChanges.profile3", new { sw.ElapsedMilliseconds });
                    if (DebugLayoutByDomain) {
                        if (level.IDLevel != 200 && isDomain("shop-one.example|www.shop-one.example")) {
                            string url = string.Empty;
                            if (HttpContext.Current != null && HttpContext.Current.Request != null)
                                url = HttpContext.Current.Request.RawUrl;
                            LogToDB("shop-one.example: INVALID DEFAULT LEVEL IDLevel:" + level.IDLevel + ", url: " + url);
                        }
                    }
                    sw = System.Diagnostics.Stopwatch.StartNew();
                    // An actual level id of 0 means none was chosen yet, so the profile's default
                    // level becomes the actual level; otherwise only the level object is reloaded
                    // from the default level's id.
                    if (ActualLevelID == 0) {
                        SetActualLevelID(level.IDLevel, false);
                    } else {
                        actualLevel = businessCore.GetLevel(level.IDLevel, true);
                    }
                    SetActiveSkinToBusinessCore(false);

                    sw.Stop();
                    if (sw.ElapsedMilliseconds > 50)
                        Quaretix.Debug.Output("EnsureProfileChanges.profile4", new { ActualLevelID, profile, level.IDLevel, sw.ElapsedMilliseconds });

                    sw = System.Diagnostics.Stopwatch.StartNew();
                    SetFullTimeFilters(profile);
                    sw.Stop();
                    if (sw.ElapsedMilliseconds > 50)
                        Quaretix.Debug.Output("EnsureProfileChanges.profile5", new { sw.ElapsedMilliseconds });
                    // A share_id from the query string becomes the main cart session id only when
                    // cart sharing is on and the session has no main cart yet.
                    if (CartSharingEnabled &&
                        HttpContext.Current != null && HttpContext.Current.Request != null &&
                        string.IsNullOrEmpty((string)LoadDataFromSession("MainCartSessionID"))
                    ) {
                        string id = HttpContext.Current.Request.QueryString["share_id"];
                        if (!string.IsNullOrEmpty(id))
                            MainCartSessionID = id;
                    }
                } else {
                    // On an unchanged profile, a user_id query value logs in the shared account
                    // whenever login sharing is enabled.
                    if (LoginSharingEnabled && HttpContext.Current != null && HttpContext.Current.Request != null) {
                        string userId = HttpContext.Current.Request["user_id"];
                        if (!string.IsNullOrEmpty(userId)) {
                            LoginAccountBySharedUserId(userId);
                        }
                    }

                    if (businessCore.ActiveProfile == null)
                        businessCore.ActiveProfile = profile;
                    if (businessCore.DefaultCountry == null) {
                        SetDefaultCountryToBusinessCore();
                    }
                    if (businessCore.ActiveLanguage == null) {
                        Language language = profile.DefaultLanguage;
                        // When neither the profile nor the business core's default language
                        // matches ActualLanguageID, the language stored by id is used, so a user's
                        // earlier choice survives.
                        if (language == null) language = businessCore.GetDefaultLanguage();
                        if (ActualLanguageID == language.IDLanguage)
                            businessCore.ActiveLanguage = language;
                        else
                            businessCore.ActiveLanguage = businessCore.GetLanguage(ActualLanguageID);
                    }
                    // The currency is reloaded whenever it is missing or differs from
                    // ActualCurrencyID.
                    if (businessCore.PriceModule.ActiveCurrency == null || businessCore.PriceModule.ActiveCurrency.IDCurrency != ActualCurrencyID)
                        businessCore.PriceModule.ActiveCurrency = (Currency)businessCore.PriceModule.Currencies.FindByPrimaryKey(ActualCurrencyID);
                    if (actualLevel == null)
                        actualLevel = businessCore.GetLevel(ActualLevelID, true);
                    if (businessCore.ActiveSkin == null) {
                        // A skin id of 0 means none was stored, so the default skin is chosen;
                        // otherwise the stored skin is loaded by id.
                        if (ActualSkinID == 0)
                            SetActiveSkinToBusinessCore();
                        else
                            businessCore.ActiveSkin = layoutModule.GetSkin(ActualSkinID);
                    }
                    if (ActualTargetCountryID > 0)
                        businessCore.PriceModule.TargetCountry = businessCore.GetCountry(ActualTargetCountryID);
                }
                // Runs on both paths and casts ActiveSkin to Skin, so a skin must be set by this
                // point.
                layoutModule.SaveImagesToCache(((Skin)businessCore.ActiveSkin).Schema, businessCore.ActiveLanguage);
                layoutModule.SaveTextsToCache(profile, businessCore.ActiveLanguage, 0);
            } finally {
                TimeLogStop("EnsureProfileChanges");
            }
        }

        internal TargetCountryByIPSetting GetTargetCountryByIPSetting() {
            TargetCountryByIPSetting setting = new TargetCountryByIPSetting();
            // The fallbacks are EUR and EN when the CountryByIP section lacks these keys.
            setting.DefCurrencyCode = (string)GetConfigValue("CountryByIP", "DefCurrencyCode", typeof(string), "EUR");
            setting.DefLangCode = (string)GetConfigValue("CountryByIP", "DefLangCode", typeof(string), "EN");
            return setting;
        }

        void SetTargetCountryByIPAddress(Profile profile, string ip) {
            Country country = getCountryByIP(ip);
            if (country != null) {
                TargetCountryByIPSetting setting = GetTargetCountryByIPSetting();

                // Counts as a change when there is no target country yet and the detected country
                // differs from the default country, or when the detected country differs from the
                // current target. For example, a default country with id 1 and a detected id 2
                // give true.
                bool isCountryChange = ((businessCore.PriceModule.TargetCountry == null && businessCore.PriceModule.DefaultCountry.IDCountry != country.IDCountry)
                    || (businessCore.PriceModule.TargetCountry != null && !(businessCore.PriceModule.TargetCountry.IDCountry == country.IDCountry)));
                debugToDB("SetTargetCountryByIPAddress: isCountryChange=" + isCountryChange.ToString());

                // The detected country is always stored, but the cart, language and currency are
                // updated only when it differs.
                ActualTargetCountryID = country.IDCountry;
                businessCore.PriceModule.TargetCountry = country;
                if (isCountryChange) //vyvolalo nacitani, nastavi target country v desce
                    SetCartData("IDTargetCountry", this.ActualTargetCountryID.ToString(), 1);
                Language nextLang = null;

                // Language order: the country's default language if the profile enables it, then
                // the first enabled language among the country's used languages, then the language
                // from DefLangCode.
                if (isCountryChange && setting.SetLanguage) {
                    if (country.DefaultLanguage != null && profile.IsLanguageEnabled(country.DefaultLanguage))
                        nextLang = country.DefaultLanguage;
                    else if (country.UsedLanguages.Count > 0) {
                        for (int i = 0; i < country.UsedLanguages.Count; i++) {
                            if (profile.IsLanguageEnabled(country.UsedLanguages[i].Language)) {
                                nextLang = country.UsedLanguages[i].Language;
                                break;
                            }
                        }
                    }
                    if (nextLang == null) {
                        if (!string.IsNullOrEmpty(setting.DefLangCode)) {
                            debugToDB("SetTargetCountryByIPAddress: jazyk podle zeme neni urcen, beru DefLangCode:" + setting.DefLangCode);
                            try {
                                nextLang = businessCore.GetLanguage(setting.DefLangCode);
                            } catch (Exception e) {
                                LogToDB("SetTargetCountryByIPAddress: neexistujici jazyk urceny v DefLangCode: " + setting.DefLangCode);
                            }
                        }
                        else
                            LogToDB("SetTargetCountryByIPAddress: neni nastaven DefLangCode");
                    } else {
                        debugToDB("SetTargetCountryByIPAddress: selected language=" + nextLang.Code);
                    }
                }
                Currency nextCurrency = null;
                if (isCountryChange && setting.SetCurrency) {
                    if (country.Currency != null)
                        debugToDB("SetTargetCountryByIPAddress: country.Currency=" + country.Currency.Code + ", isCurrencyEnabled=" + profile.IsCurrencyEnabled(country.Currency));
                    // Currency order: the country's currency if the profile enables it, then the
                    // chosen language's currency, then the default currency for the country's text
                    // code.
                    if (country.Currency != null && profile.IsCurrencyEnabled(country.Currency))
                        nextCurrency = country.Currency;
                    else if (nextLang != null) {
                        nextCurrency = nextLang.Currency;
                        if (nextCurrency != null) debugToDB("SetTargetCountryByIPAddress: taking currency by language: " + nextCurrency.Code);
                    }
                    if (nextCurrency == null) {
                        nextCurrency = businessCore.GetCurrency(setting.GetDefCurrencyCode(country.TextCode));
                        if (nextCurrency != null) debugToDB("SetTargetCountryByIPAddress: taking defcurrency: " + nextCurrency.Code);
                    }
                }
                // Nothing is applied when neither a language nor a currency was chosen; a chosen
                // currency is also written to the cart.
                if (nextLang != null || nextCurrency != null) {
                    SetLanguageAndCurrencyToBusinessCore(nextLang, nextCurrency);
                    if (nextCurrency != null)
                        SetCartData("IDCurrency", nextCurrency.IDCurrency.ToString(), 1);
                }
                
            } else {
                debugToDB("SetTargetCountryByIPAddress: country by IP is NULL");
            }
        }

        private string getCurrentDomainFromRequest() {
            if (HttpContext.Current != null && HttpContext.Current.Request != null) {
                string result = HttpContext.Current.Request.Url.Host;
                return result;
            } else
                return null;
        }

        /// <summary>
        /// Vrací jméno aktuálně používaného domény, jméno domény z http requestu, anebo pokud se nenajde, tak poslední používanou doménu v tabulce AutoSubdomains
        /// </summary>
        public string getCurrentDomain() {
            // The order is: the request host, then the business core's SEO domain, then the last
            // used domain.
            if (HttpContext.Current != null && HttpContext.Current.Request != null) {
                return HttpContext.Current.Request.Url.Host;
            } else if (!string.IsNullOrEmpty(businessCore.DomainForSEO)) {
                return businessCore.DomainForSEO;
            } else
                return GetLastUsedDomain();

        }

        private string getCurrentIPAddress() {
            if (HttpContext.Current != null && HttpContext.Current.Request != null) {
                string result = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                // A remote address beginning with 10. is replaced by a fixed address before the
                // country lookup.
                if (result != null && result.StartsWith("10."))
                    result = "203.0.113.12";
                return result;
            } else
                return null;
        }

        private Country getCountryByIP(string ipAddress) {
            Country result = null;
            try {
                string countryCode = statLogger.GetCountryCodeByIP(ipAddress);
                // With debug on, the loopback address resolves to CZ regardless of the lookup
                // result.
                if (getIsDebugEnabled() && ipAddress == "127.0.0.1")
                    countryCode = "CZ";
                debugToDB("getCountryByIP(" + ipAddress + ")=" + countryCode);
                // Stored even when the code is empty.
                CountryByIPAddress = countryCode;
                if (!string.IsNullOrEmpty(countryCode))
                    result = businessCore.GetCountry(countryCode);
            } catch (Exception e) {
                // Lookup failures are logged and give null, which the caller treats as an unknown
                // country.
                LogToDB(e);
            }
            return result;
        }

        public void SetActiveLanguageToBusinessCore(int IDLanguage) {
            SetActiveLanguageToBusinessCore(IDLanguage, true);
        }
        public void SetActiveLanguageToBusinessCore(int IDLanguage, bool updateCart) {
            Language language = businessCore.GetLanguage(IDLanguage);
            SetActiveLanguageToBusinessCore(language, updateCart);
        }

        private bool PreferCustomerCurrency {
            get {
                // Read from the web config on first use and cached in the nullable field for this
                // instance; the default is false.
                if (!_preferCustomerCurrency.HasValue) {
                    _preferCustomerCurrency = getWebConfigValue("ShopManager.PreferCustomerCurrency", false);
                }
                return _preferCustomerCurrency.Value;
            }
        }

        public void SetActiveLanguageToBusinessCore(Language language) {
            SetActiveLanguageToBusinessCore(language, true);
        }
        /// <summary>
        /// Sets the language and the currency it implies. For a logged-in customer with
        /// PreferCustomerCurrency on, it then switches to the customer's own currency, but only if
        /// the language enables it. Skin and caches are refreshed last.
        /// </summary>
        public void SetActiveLanguageToBusinessCore(Language language, bool updateCart) {
            TimeLogStart("SetActiveLanguageToBusinessCore");
            try {
                SetLanguageAndCurrency(language, updateCart);
                if (!businessCore.UserSession.UserAccount.IsAnonymous) {
                    if (PreferCustomerCurrency) {
                        Currency customerCurrency = businessCore.UserSession.UserAccount.Currency;
                        // The currency is overridden only when the customer's currency differs
                        // from the language's currency and appears in the language's enabled
                        // currencies; FindByCurrency returns -1 when it does not.
                        if (customerCurrency != null && language.IDCurrency != customerCurrency.IDCurrency) {
                            int i = language.EnabledCurrencies.FindByCurrency(customerCurrency);
                            if (i != -1) {
                                ActualCurrencyID = customerCurrency.IDCurrency;
                                businessCore.PriceModule.ActiveCurrency = customerCurrency;
                            }
                        }
                    }
                }

                SetActiveSkinToBusinessCore(false);
                // The caches are refreshed for the new language even when it equals the old one.
                layoutModule.SaveTextsToCache((Profile)businessCore.ActiveProfile, language, 0);
                layoutModule.SaveImagesToCache(((Skin)businessCore.ActiveSkin).Schema, language);
            } finally {
                TimeLogStop("SetActiveLanguageToBusinessCore");
            }
        }

        private void SetDefaultLanguageFromProfileToBusinessCore(Language language) {
            if (businessCore.ActiveLanguage == null)
                SetLanguageAndCurrency(language);
        }

        private void SetLanguageAndCurrency(Language language) {
            SetLanguageAndCurrency(language, true);
        }
        private void SetLanguageAndCurrency(Language language, bool updateCart) {
            TimeLogStart("SetLanguageAndCurrency");
            try {
                businessCore.ActiveLanguage = language;
                bool force = false;
                // Only a real change of language id forces the currency to follow the language
                // and, with updateCart, writes the new language to the cart.
                if (ActualLanguageID != language.IDLanguage) {
                    ActualLanguageID = language.IDLanguage;
                    if (updateCart) SetCartData("IDLanguage", ActualLanguageID.ToString(), 1);
                    force = true;
                }
                SetActiveCurrencyByLangToBusinessCore(force, updateCart);
            } finally {
                TimeLogStop("SetLanguageAndCurrency");
            }
        }

        

        bool getIsDebugEnabled() {
            // Computed once per instance and cached in the field. A session value is the base, and
            // a debug query value replaces it: 1 gives true, any other non-empty value gives
            // false, and either is stored in the session.
            if (_debugEnabled.HasValue)
                return _debugEnabled.Value;
            bool result = false;
            object oValue = LoadDataFromSession("IsDebug");
            if (oValue != null && oValue is bool)
                result = (bool)oValue;
            if (HttpContext.Current != null && HttpContext.Current.Request != null) {
                try {
                    string debugValue = HttpContext.Current.Request.QueryString["debug"];
                    if (!string.IsNullOrEmpty(debugValue)) {
                        result = debugValue == "1";
                        SaveDataToSession("IsDebug", result);
                    }
                } catch {

                }
            }
            _debugEnabled = result;
            return result;
        }

        public void debugToDB(string msg) {
            bool isDebug = getIsDebugEnabled();
            if (isDebug)
                LogToDB(msg);
        }

        /// <summary>
        /// Sets only the non-null arguments and never touches the cart, unlike
        /// SetLanguageAndCurrency.
        /// </summary>
        public void SetLanguageAndCurrencyToBusinessCore(Language language, Currency currency) {
            if (language != null) {
                debugToDB("SetLanguageAndCurrencyToBusinessCore: Nastavuji Language=" + language.Code);
                businessCore.ActiveLanguage = language;
                if (ActualLanguageID != language.IDLanguage) {
                    ActualLanguageID = language.IDLanguage;
                }
            }
            if (currency != null) {
                debugToDB("SetLanguageAndCurrencyToBusinessCore: Nastavuji Currency=" + currency.Code);
                businessCore.PriceModule.ActiveCurrency = currency;
                if (ActualCurrencyID != currency.IDCurrency) {
                    ActualCurrencyID = currency.IDCurrency;
                }
            }
        }

        /// <summary>
        /// An existing active currency is replaced only when forced. The source is the active
        /// language's currency, or the default currency when the language has none. The cart gets
        /// the currency only when both force and updateCart are true.
        /// </summary>
        void SetActiveCurrencyByLangToBusinessCore(bool force, bool updateCart) {
            if (businessCore.ActiveLanguage != null && businessCore.ActiveLanguage.Currency != null) {
                if (businessCore.PriceModule.ActiveCurrency == null || force) {
                    businessCore.PriceModule.ActiveCurrency = businessCore.ActiveLanguage.Currency;
                    if (ActualCurrencyID != businessCore.ActiveLanguage.IDCurrency)
                        ActualCurrencyID = businessCore.ActiveLanguage.IDCurrency;
                }
            } else {
                if (businessCore.PriceModule.ActiveCurrency == null || force) {
                    businessCore.PriceModule.ActiveCurrency = businessCore.PriceModule.DefaultCurrency;
                    if (ActualCurrencyID != businessCore.PriceModule.DefaultCurrency.IDCurrency)
                        ActualCurrencyID = businessCore.PriceModule.DefaultCurrency.IDCurrency;
                }
            }
            if (force && updateCart) SetCartData("IDCurrency", ActualCurrencyID.ToString(), 1);
        }

        private void SetDefaultCurrencyToBusinessCore() {
            if (businessCore.PriceModule.ActiveCurrency == null) {
                // Runs only when no currency is active, and then forces one from the language and
                // writes it to the cart.
                SetActiveCurrencyByLangToBusinessCore(true, true);
            }
        }

        public bool IsAnonymousUser {
            get {
                // Case-insensitive comparison with guest: guest or GUEST give true, and any other
                // name gives false.
                int result = businessCore.UserSession.UserAccount.Username.ToLower().CompareTo("guest") != 0 ? 0 : 1;
                return result != 0;
            }
        }

        public void SetActiveSkinToBusinessCore() {
            SetActiveSkinToBusinessCore(true);
        }

        public void SetDefaultCountryToBusinessCore() {

            // The session value is an external country id. Lookup errors, and an unknown id if the
            // lookup throws, are swallowed and leave the default country unchanged.
            if (LoadDataFromSession("defaultcountry") != null) {
                try {
                    string defaultCountry = LoadDataFromSession("defaultcountry").ToString();
                    Country country = BusinessCore.GetCountryByExternalID(defaultCountry);
                    BusinessCore.DefaultCountry = country;

                } catch {

                }
            }
        }

        public bool isDomain(string domains) {
            if (HttpContext.Current != null && HttpContext.Current.Request != null) {
                string hostName = HttpContext.Current.Request.Url.Host.ToLower();
                // The list is split on | or ; with empty entries dropped, and entries must match
                // the host exactly, ignoring case; without a current request the result is always
                // false.
                string[] aDomains = domains.ToLower().Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string domain in aDomains) {
                    if (domain == hostName) return true;
                }
            }
            return false;
        }
    }
}
