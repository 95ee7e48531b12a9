/*
 * Converts product and level IDs into shop links, builds shop.aspx URLs that send the browser on
 * to friendly links, catalogue levels or action rules, and manages the shared manager instance and
 * its cleanup. Current lazily creates one instance under a global lock. Link requests go through
 * GetUrlFromURLData, which tries the friendly form only when the module is initialized and enabled
 * and an infrastructure can be found, first from the current request's handler and then from the
 * one registered by InitTranslationByID; otherwise it falls back to the native URL. Bulk
 * regeneration of friendly names handles levels before products and then reloads the manager or
 * its domain settings.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Collections;

using Quaretix.InShop.Modules.InShopModuleInterface;

using DB = Quaretix.InShop.DatabaseLayer;
using BL = Quaretix.InShop.BusinessLayer;

using Quaretix.Util;
using Quaretix.InShop.Modules.AssumptionsControl;
using Quaretix.InShop.Modules.AssumptionsControl.ShopModules;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Funkcion objektu FriendlyURLManager je prevod vnitrnich URL ve tvaru 
    /// <c>http://www.shop.example/inshop/WindowManager.aspx?Data=WndName%3dCatalogue%2cLevelName%3d3%2cProductName%3d1630%2cLanguageID%3d4%2cMassSale%3d1</c>
    /// do tvaru 
    /// <c>http://www.shop.example/Katalog/Digitalni_fotoaparaty/Produkt.html</c>
    /// a zpet.
    /// </summary>
    public partial class FriendlyURLManager : IFriendlyURLManager, IDisposable
    {
        /// <summary>
        /// Resolves Current at every access, so a caller holding the provider gets whatever
        /// instance Current holds at that moment.
        /// </summary>
        private class FriendlyURLManagerProvider : IFriendlyURLManagerProvider
        {
            public IFriendlyURLManager Current { get { return FriendlyURLManager.Current; } }
        }

        internal delegate void SwitchFriendlyURLManagerInstancesDelegate(FriendlyURLManager OldInstance, FriendlyURLManager NewInstance);

        /// <summary>
        /// Dealoci prostredky, ktere nejsou spravovany .NETem.
        /// </summary>
        ~FriendlyURLManager()
        {
            // Runs only if Dispose was not called, since Dispose suppresses finalization; passing
            // false skips clearing the managed fields.
            Dispose(false);
        }

        /// <summary>
        /// Zajisti korektni deinicializaci, uvolneni prostredku.
        /// </summary>
        public void Dispose(bool disposing)
        {
            // The Disposed flag makes repeated calls do nothing, so the active-instance counter is
            // decremented once per instance.
            if (!Disposed)
            {
                // The cast goes through the delegator's implicit operator, which returns its
                // stored mediator delegate. This must run before the field is set to null below; a
                // null delegator converts to null and the handler would stay registered.
                DebugLog.LoggingPriorityChanged -= (FileLog.LoggingPriorityChangeDelegate)_WeakLoggingPriorityChangedDelegator;
                DebugLog.Write("FriendlyURLManager " + InstanceID + " si odregistroval udalost zmeny priority logovani.", LoggingPriority.NORMAL);

                // Only the explicit Dispose path drops the cached catalogues and settings; the
                // finalizer path leaves them to the garbage collector.
                if (disposing)
                {
                    _FriendlyNamesCatalogue = null;
                    _RenamedLevels = null;
                    _RenamedProducts = null;
                    _CatalogueNumbersCatalogue = null;
                    _ProductIDCatalogue = null;
                    _FriendlyNamesGenerationSettings = null;
                    _LanguagesCatalogue = null;
                    _LevelsFriendlyPathCache = null;
                    _WeakLoggingPriorityChangedDelegator = null;
                }

                Disposed = true;
                GlobalStats._Stats.FriendlyURLManagerActiveInstances.Dec();

                DebugLog.Write("FriendlyUrlManager " + InstanceID + " disposed (disposing=" + disposing + ").");
            }
        }

        /// <summary>
        /// Dealoci vsechny prostredky.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Nacte nastaveni a data potrebna pro prevod URL.
        /// </summary>
        public bool ReloadDomainSettingsFromDatabase(DB.DBEngine DBEngine)
        {
            DebugLog.Write("ReloadDomainSettingsFromDatabase(DBEngine)", LoggingPriority.HIGH);

            // Success is reported by Settings.IsLoaded after the load, not by a value from
            // LoadSettings.
            LoadSettings(DBEngine, false, true, true);

            return Settings.IsLoaded;
        }

        /// <summary>
        /// Udalost nastavujici jiny objekt jako Instanci
        /// </summary>
        internal event SwitchFriendlyURLManagerInstancesDelegate _SwitchFriendlyURLManagerInstances;

        /// <summary>
        /// Udalost nastavujici jiny objekt jako Instanci
        /// </summary>
        internal event SwitchFriendlyURLManagerInstancesDelegate SwitchFriendlyURLManagerInstances
        {
            add
            {
                // The priority checks only skip building the log strings unless NORMAL or a lower
                // priority is logged; the add and remove themselves always happen.
                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.NORMAL)
                    DebugLog.Write("Pridavam udalost SwitchFriendlyURLManagerInstances do instance " + InstanceID);
                _SwitchFriendlyURLManagerInstances += value;
                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.NORMAL)
                    DebugLog.Write("Udalost SwitchFriendlyURLManagerInstances byla pridana do instance " + InstanceID);
            }
            remove
            {
                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.NORMAL)
                    DebugLog.Write("Odebiram udalost SwitchFriendlyURLManagerInstances z instance " + InstanceID);
                _SwitchFriendlyURLManagerInstances -= value;
                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.NORMAL)
                    DebugLog.Write("Udalost SwitchFriendlyURLManagerInstances byla odebrana z instance " + InstanceID);
            }
        }

        /// <summary>
        /// Vraci instanci tridy, jejiz metody muzeme pouzit
        /// </summary>
        /// <remarks>
        /// Pokud neni zatim zadna instance, tak se vytvori nova instance.
        /// <para>
        /// Trida je vytvorena jako SINGLETON
        /// </para>
        /// </remarks>
        /// <returns>Instanci.</returns>
        public static FriendlyURLManager Current
        {
            get
            {
                // Double-checked locking: the outer test avoids the lock once an instance exists,
                // and the inner test stops two threads that both saw null from each creating an
                // instance.
                if (_Current == null)
                {
                    lock (FriendlyURLManager.FriendlyURLGlobalSyncObject)
                        if (_Current == null)
                        {
                            _Current = new FriendlyURLManager();
                        }
                }

                return _Current;
            }
        }

        /// <summary>
        /// Pregeneruje vsechny nazvy Levelu, pokud je to potreba
        /// </summary>
        /// <param name="Core"></param>
        /// <param name="Force">True, pokud byla zmena parametru hromadneho generovani nazvu, 
        /// pregenerovat vse bez ohledu na datum posldepo generovani</param>
        private void GenerateAutoFriendlyNamesInternal(BL.BusinessCore Core, bool Force, out bool ClearCacheNeccessary)
        {
            DebugLog.Write("GenerateAutoFriendlyNames(Core, Force=" + Force + ")", LoggingPriority.NORMAL);

            bool NamesAreInvalid;
            bool FURLSettingsChanged;

            // Force treats names and settings as both changed and skips the database check;
            // otherwise GetNeccessaryActions decides both flags.
            if (Force)
            {
                NamesAreInvalid = true; FURLSettingsChanged = true;
            }
            else
                FriendlyUrlGenerate.GetNeccessaryActions(Core.DBEngineMod, out NamesAreInvalid, out FURLSettingsChanged);


            // The caller is told to clear the cache whenever either flag is set, even if
            // regeneration below is skipped because friendly URLs are disabled or ends in an
            // error.
            if (NamesAreInvalid || FURLSettingsChanged)
                ClearCacheNeccessary = true;
            else
                ClearCacheNeccessary = false;

            if (NamesAreInvalid)
            {
                DebugLog.Write("Hromadne pregenerovani vsech peknych nazvu...", LoggingPriority.HIGH);
                // The settings loaded here are set to null in the finally block, so each bulk run
                // reads them afresh.
                if (!ReloadSettingsForFriendlyNameGenerating())
                    throw new Exception("Nepodarilo se nacist nastaveni pro hromadne generovani peknych nazvu.");

                if (_FriendlyNamesGenerationSettings.FriendlyURLEnabled)
                {
                    DebugLog.Write("Pekna URL jsou povolena, zacinam pregenerovavat nazvy.", LoggingPriority.HIGH);

                    DateTime StartTime = DateTime.Now;

                    Core.writeSVRGarbage("CatalogueFinalization."+"AutoFriendlyNamesStart", StartTime);
                    // This flag stays on only for the bulk run; the finally block turns it off
                    // again even when generation throws.
                    Core.GenerateAutoFriendlyNameDisabled = true;
                    bool GenerationSuccess = false;

                    try
                    {
                        // Levels are regenerated and saved before products are touched. Caching is
                        // turned off for both collections, and products are read in pages of 1000
                        // items.
                        BL.LevelCollection Levels = new BL.LevelCollectionForExchange(Core, "Levels for FriendlyUrl");
                        Levels.CacheEnabled = false;

                        GenerateAutoFriendlyNames(Levels);
                        Levels.DisableRemovingFromCache();
                        Levels.SaveCollection();
                        Levels = null;

                        BL.ProductCollection Products = new BL.ProductCollection(Core, "Product for FriendlyUrl");
                        Products.CacheEnabled = false;
                        Products.PageSize = 1000;

                        GenerateAutoFriendlyNames(Products);
                        Products = null;

                        DebugLog.Write("Hromadne pregenerovani vsech peknych nazvu dokonceno.", LoggingPriority.HIGH);

                        //Generovani probehlo v poradku -> je potreba vypnout priznak nutnosti pregenerovani
                        FriendlyUrlGenerate.FriendlyNamesGenerated(Core.DBEngineMod);
                        // Success is recorded only after FriendlyNamesGenerated has run, so a run
                        // that throws earlier does not clear the regeneration requirement.
                        GenerationSuccess = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and recorded as the result, not rethrown; execution
                        // continues to the reload step below.
                        GenerationSuccess = false;
                        Core.writeSVRGarbage("CatalogueFinalization."+"AutoFriendlyNames.Error", ex.Message);
                        Core.LogError(ex.Message, 6, 10002, Core.UserSession.IDAccount, "GenerateAutoFriendlyNames");
                    }
                    finally
                    {
                        Core.GenerateAutoFriendlyNameDisabled = false;
                        _FriendlyNamesGenerationSettings = null;

                        // Duration and result are written on both paths, measured from StartTime
                        // taken before the try.
                        TimeSpan GenerationDuration = DateTime.Now - StartTime;
                        Core.writeSVRGarbage("CatalogueFinalization."+"AutoFriendlyNamesFinished", DateTime.Now);
                        Core.writeSVRGarbage("CatalogueFinalization."+"AutoFriendlyNames.Duration", GenerationDuration);
                        Core.writeSVRGarbage("CatalogueFinalization."+"AutoFriendlyNames.Result", GenerationSuccess);
                    }
                }
                else
                {
                    DebugLog.Write("Pekna URL jsou zakazana, neni potreba pregenerovavat nazvy.", LoggingPriority.HIGH);
                }
            }

            // A settings change needs a full reload and throws if it fails; otherwise only the
            // domain settings are re-read, which also happens when nothing changed.
            if (FURLSettingsChanged)
            {
                DebugLog.Write("Je nutne znovu nacist FriendlyURLManagera.", LoggingPriority.NORMAL);

                if (!ReloadFriendlyUrlManager())
                    throw new Exception("ReloadFriendlyUrlManager() failed!");
            }
            else
            {
                ReloadDomainSettingsFromDatabase(Core.DBEngineMod);
            }
        }


        #region Enabled, Init, Reload ...

        /// <summary>
        /// Udava, zda je modul povolen v parametrech databaze
        /// </summary>
        public bool Enabled { get { return Settings.FriendlyURLEnabled; } }

        /// <summary>
        /// Udava, zda jsou data nactena z databaze a modul pripraven k prekladu URL 
        /// </summary>
        public bool IsPreparedForTranslating { get { return IsInitialized && Settings.FriendlyURLEnabled; } }

        /// <summary>
        /// Only a call that finds the field empty sets it, and only when Infrastructure is an
        /// InShopModuleInfrastructure; every call still raises the counter. Two Init calls and one
        /// DeinitTranslationByID leave the counter at 1 with the infrastructure kept; a second
        /// Deinit brings it to 0 and clears it.
        /// </summary>
        public void InitTranslationByID(object Infrastructure)
        {
            CheckIsInitialized();
            lock (_lock_TranslationByIDInfrastracture)
            {
                if (_TranslationByIDInfrastracture == null)
                {
                    _TranslationByIDInfrastracture = Infrastructure as InShopModuleInfrastructure;
                }

                _usingCounter_TranslationByIDInfrastracture++;
            }
        }
        public void DeinitTranslationByID()
        {
            lock (_lock_TranslationByIDInfrastracture)
            {
                // The counter never drops below zero, so surplus Deinit calls leave it at 0 with
                // the infrastructure cleared.
                if (_usingCounter_TranslationByIDInfrastracture > 0)
                {
                    _usingCounter_TranslationByIDInfrastracture--;
                }

                if (_usingCounter_TranslationByIDInfrastracture <= 0)
                {
                    _TranslationByIDInfrastracture = null;
                }
            }
        }

        #endregion


        #region Friendly-URLs

        /*================== F R I E N D L Y   U R L s ===========================*/

        public bool GetProductURL(int IDProduct, int IDLanguage, string AbsoluteURL, out string ProductURL)
        {
            // Relative address, no URL encoding, and a friendly URL where possible; the native
            // variant below differs only in forcing the native form.
            URLData_Ex Data = new URLData_Ex();
            Data.RelativeAddress = true;
            Data.ID = IDProduct;
            Data.LanguageID = IDLanguage;
            Data.RefersTo = ReferenceType.Product;

            return GetUrlFromURLData(Data, AbsoluteURL, false, false, out ProductURL, false);
        }

        public bool GetProductNativeURL(int IDProduct, int IDLanguage, string AbsoluteURL, out string ProductURL)
        {
            URLData_Ex Data = new URLData_Ex();
            Data.RelativeAddress = true;
            Data.ID = IDProduct;
            Data.LanguageID = IDLanguage;
            Data.RefersTo = ReferenceType.Product;

            // Passing true for NativeURLOutput skips the friendly attempt entirely, so the native
            // URL is built even when friendly URLs are enabled.
            return GetUrlFromURLData(Data, AbsoluteURL, false, true, out ProductURL, false);
        }

        public bool GetLevelURL(int IDLevel, int IDLanguage, string AbsoluteURL, out string LevelURL)
        {
            bool ForcedDebug = false;

            URLData_Ex Data = new URLData_Ex();
            Data.RelativeAddress = true;
            Data.ID = IDLevel;
            Data.LanguageID = IDLanguage;
            Data.RefersTo = ReferenceType.Level;


            return GetUrlFromURLData(Data, AbsoluteURL, false, false, out LevelURL, ForcedDebug);
        }

        public bool GetLevelNativeURL(int IDLevel, int IDLanguage, string AbsoluteURL, out string LevelURL)
        {
            URLData_Ex Data = new URLData_Ex();
            Data.RelativeAddress = true;
            Data.ID = IDLevel;
            Data.LanguageID = IDLanguage;
            Data.RefersTo = ReferenceType.Level;

            return GetUrlFromURLData(Data, AbsoluteURL, false, true, out LevelURL, false);
        }

        InShopModuleInfrastructure GetInfrastructure()
        {
            // The handler of the current request takes precedence; the infrastructure registered
            // by InitTranslationByID is used only when the request supplies none.
            InShopModuleInfrastructure Infrastructure = GetInfrastructureFromCurrentRequest();
            if (Infrastructure != null)
                return Infrastructure;
            else
                return _TranslationByIDInfrastracture;
        }

        InShopModuleInfrastructure GetInfrastructureFromCurrentRequest()
        {
            IHttpHandler currentHandler = null;
            // Outside a web request HttpContext.Current is null, the handler stays null, both
            // casts below fail and null is returned.
            if (HttpContext.Current != null)
                currentHandler = HttpContext.Current.Handler;

            {
                // IIGetShopManager is tried before IInShopBasePage; a handler whose ShopManager is
                // null is passed over.
                IIGetShopManager ifaceGetShopManagerFromPage = currentHandler as IIGetShopManager;
                if (ifaceGetShopManagerFromPage != null && ifaceGetShopManagerFromPage.ShopManager != null)
                    return ifaceGetShopManagerFromPage.ShopManager.Infrastructure;
            }

            {
                IInShopBasePage ifaceGetShopManagerFromBasePage = currentHandler as IInShopBasePage;
                if (ifaceGetShopManagerFromBasePage != null && ifaceGetShopManagerFromBasePage.ShopManager != null)
                    return ifaceGetShopManagerFromBasePage.ShopManager.Infrastructure;
            }

            return null;
        }

        bool GetUrlFromURLData(URLData_Ex Data, string AbsoluteURL, bool URLEncode, bool NativeURLOutput, out string URL,
            bool ForcedDebugLog)
        {
            URLParser URLParser = null;
            bool Result = false;

            // The friendly form is tried only when a friendly URL is wanted and the module is
            // ready; a missing infrastructure or failed conversion falls through to the native
            // conversion, whose parser replaces any earlier one.
            if (!NativeURLOutput && IsPreparedForTranslating)
            {
                InShopModuleInfrastructure Infrastructure = GetInfrastructure();

                if (Infrastructure != null)
                    Result = URLDataToFriendlyURL(Data, Infrastructure, URLEncode, Settings, out URLParser, ForcedDebugLog);
                else
                    Result = false;
            }

            if (!Result)
            {
                Result = URLDataToNativeURL(Data, Settings, out URLParser);
            }

            // When both conversions fail, the out value is an empty string and the result is
            // false.
            if (URLParser == null || !Result)
            {
                URL = string.Empty;
                return false;
            }
            else
            {
                URL = URLParser.ToString();

                if (!string.IsNullOrEmpty(AbsoluteURL)) {
                    if (AbsoluteURL.EndsWith("/")) {
                        AbsoluteURL = AbsoluteURL.Substring(0, AbsoluteURL.Length - 1);
                    }
                    URL = AbsoluteURL + URL;
                }
                    
                return true;
            }
        }


      
        /// <summary>
        /// Vraci URl s parametry odkazujici na fakta, pres ktera je preoesmerovan prohlizec
        /// na prislusny friendly link
        /// </summary>
        /// <param name="ObjectId">ID cile redirectu</param>
        /// <param name="ObjectType">"level", "product", "actionrule"</param>
        /// <param name="QueryStringParams">Kolekce parametru, ktere se maji zachovat ve vstupnim URL, index vrceholu je nazev parametru a jeho hodnota</param>
        public System.Uri GetUrlForRedirectionToFriendlyUrl(string ObjectId, string ObjectType,
            IDictionary<string, string> QueryStringParams, out UrlRewriteMicropipeline.RedirectionType RedirType)
        {
            // Public form of the private builder, returning its result as a Uri.
            return GetUrlForRedirectionToFriendlyUrlPrivate(ObjectId, ObjectType, QueryStringParams, out RedirType).ToUri();
        }

        /// <summary>
        /// Vraci URl s parametry odkazujici na fakta, pres ktera je preoesmerovan prohlizec
        /// na prislusny friendly link
        /// </summary>
        /// <param name="ObjectId">ID cile redirectu</param>
        /// <param name="ObjectType">"level", "product", "actionrule"</param>
        /// <param name="QueryStringParams">Kolekce parametru, ktere se maji zachovat ve vstupnim URL, index vrceholu je nazev parametru a jeho hodnota</param>
        private URLParser GetUrlForRedirectionToFriendlyUrlPrivate(string ObjectId, string ObjectType,
            IDictionary<string, string> QueryStringParams, out UrlRewriteMicropipeline.RedirectionType RedirType)
        {
            URLParser Result;
            // Always Address for this builder, so any value preset by a caller is overwritten.
            RedirType = UrlRewriteMicropipeline.RedirectionType.Address;

            Result = new URLParser("/inshop/scripts/shop.aspx");

            Result.QueryStringItems["action"] = "DoRedirectToFriendlyUrl";
            Result.QueryStringItems["objectid"] = ObjectId;

            // Action and script rules always redirect with 302; levels, products and other types
            // use the status configured in Settings.
            if (!string.IsNullOrEmpty(ObjectType) &&
                (ObjectType == "actionrule" || ObjectType == "scriptrule")
                )
            { Result.QueryStringItems["redirectionhttpstatus"] = "302 Moved Temporarily"; }
            else { Result.QueryStringItems["redirectionhttpstatus"] = Settings.RedirectionToFriendlyUrlHttpStatus; }

            Result.QueryStringItems["objecttype"] = ObjectType;

            // Caller parameters are copied after the fixed ones. A key equal to "action" in any
            // casing is kept as "oldaction" so it does not replace the redirect action, and keys
            // for objectid, redirectionhttpstatus and objecttype are dropped so they cannot
            // override the values set above; other keys are copied with their original casing.
            if (QueryStringParams != null)
            {
                foreach (string key in QueryStringParams.Keys)
                {
                    switch ((key ?? string.Empty).ToLower())
                    {
                        case "action":
                            Result.QueryStringItems["oldaction"] = QueryStringParams[key];
                            break;
                        case "objectid":
                        case "redirectionhttpstatus":
                        case "objecttype":
                            break;
                        default:
                            Result.QueryStringItems[key] = QueryStringParams[key];
                            break;
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Builds a DoChangeLevel request for catalogue level ObjectId, passing the rest of the
        /// path as filtersurl; caller parameters are copied with the same renaming and filtering as
        /// the redirect builder.
        /// </summary>
        private URLParser GetUrlForCataloguePrivate(string ObjectId, string remainingPath,
            IDictionary<string, string> QueryStringParams, out UrlRewriteMicropipeline.RedirectionType RedirType)
        {
            URLParser Result;
            RedirType = UrlRewriteMicropipeline.RedirectionType.Address;

            Result = new URLParser("/inshop/scripts/shop.aspx");

            Result.QueryStringItems["action"] = "DoChangeLevel";
            Result.QueryStringItems["level"] = ObjectId;
            Result.QueryStringItems["filtersurl"] = remainingPath;

            if (QueryStringParams != null)
            {
                foreach (string key in QueryStringParams.Keys)
                {
                    switch ((key ?? string.Empty).ToLower())
                    {
                        case "action":
                            Result.QueryStringItems["oldaction"] = QueryStringParams[key];
                            break;
                        case "objectid":
                        case "redirectionhttpstatus":
                        case "objecttype":
                            break;
                        default:
                            Result.QueryStringItems[key] = QueryStringParams[key];
                            break;
                    }
                }
            }

            return Result;
        }


        /// <summary>
        /// The query items are copied twice: the dictionary is used to look up an action rule and
        /// the Hashtable is handed to CreateFriendlyURLForAction. If no rule matches (-1) or
        /// building the friendly URL fails, nativeURL is returned unchanged.
        /// </summary>
        public string GetFriendlyActionURL(string nativeURL, bool? absoluteURL, object Infrastructure)
        {
            CheckIsInitialized();

            URLParser rawUrl = new URLParser(nativeURL);
            
            Dictionary<string, string> queryStringDict = new Dictionary<string, string>();
            Hashtable queryString = new Hashtable();

            foreach (string key in rawUrl.QueryStringItems.Keys)
            {
                queryStringDict.Add(key, rawUrl.QueryStringItems[key]);
                queryString.Add(key, rawUrl.QueryStringItems[key]);
            }

            int ActionRuleID = this.GetActionIDForFriendlyUrl(queryStringDict);

            //rewrite the address if the action rule eixsts
            if (ActionRuleID != -1)
            {
                // When absoluteURL is not given it is decided here: absolute if nativeURL was
                // absolute or if the given infrastructure's shop manager requires absolute URLs;
                // an explicit value is used as given.
                if (!absoluteURL.HasValue)
                {
                    absoluteURL = !rawUrl.IsRelative;
                    if (Infrastructure is InShopModuleInfrastructure)
                        absoluteURL = absoluteURL.Value || (Infrastructure as InShopModuleInfrastructure).BaseShopManager.AbsoluteUrlsRequired;
                }
                string newActionUrl;
                if (CreateFriendlyURLForAction(ActionRuleID, absoluteURL.Value, queryString, null, Infrastructure, false, true, out newActionUrl))
                {
                    return newActionUrl;
                }
            }

            return nativeURL;
        }



        /// <summary>
        /// -1 is returned without a lookup when action rules are disabled or native-to-friendly
        /// conversion is off; otherwise the value is whatever FindAction writes.
        /// </summary>
        public int GetActionIDForFriendlyUrl(IDictionary<string, string> QueryStringParams)
        {
            int Result = -1;

            if (_friendlyURLActions.IsEnabled && _friendlyURLActions.NativeURLToFriendlyURL)
            {
                _friendlyURLActions.FindAction(QueryStringParams, out Result);
            }

            return Result;
        }

        public bool GetActionUrlForRedirectionToFriendlyUrl(IDictionary<string, string> QueryStringParams,
            out System.Uri actionUri,
            out UrlRewriteMicropipeline.RedirectionType RedirType, out int ActionRuleID)
        {
            // All outputs are set first so they are defined on every false return. On success the
            // redirect builder overwrites RedirType with Address, so Middleware remains only when
            // no URL is produced.
            actionUri = null;
            RedirType = UrlRewriteMicropipeline.RedirectionType.Middleware;
            ActionRuleID = -1;

            if (!_friendlyURLActions.IsEnabled || !_friendlyURLActions.NativeURLToFriendlyURL) return false;

            if (_friendlyURLActions.FindAction(QueryStringParams, out ActionRuleID))
            {
                actionUri = GetUrlForRedirectionToFriendlyUrlPrivate(ActionRuleID.ToString(), "actionrule", QueryStringParams, out RedirType).ToUri();
                return true;
            }

            return false;
        }
        
        public bool GetScriptsIDForRedirectionToActionURL(string AbsolutePath, out int ScriptID)
        {
            ScriptID = -1;

            if (!_friendlyURLActions.IsEnabled || !_friendlyURLActions.NativeScriptsURLToActionsURL) return false;
            if (string.IsNullOrEmpty(AbsolutePath)) return false;

            string FileName = string.Empty;
            // Only the last path segment is matched against script rules:
            // "/inshop/scripts/shop.aspx" gives "shop.aspx", a path without a slash is used whole,
            // and a path ending in a slash gives an empty name.
            int LastSlashPos = AbsolutePath.LastIndexOf('/');
            if (LastSlashPos != -1)
            {
                FileName = AbsolutePath.Substring(LastSlashPos + 1);
            }
            else
            {
                FileName = AbsolutePath;
            }

            if (_friendlyURLActions.FindScript(FileName, out ScriptID))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the script ID is found and the rule's ApplyRuleToNativeParams, which
        /// receives the caller's dictionary, returns true.
        /// </summary>
        public bool ModifyQueryStringByScriptRedirectionToActionURL
            (int ScriptsID, IDictionary<string, string> QueryStringParams)
        {
            URLActionScriptRule.ScriptDataRule URLRule;

            //GET PROPER URLActionScriptRule
            if (_friendlyURLActions.FindScript(ScriptsID, out URLRule))
            {
                if (URLRule.ApplyRuleToNativeParams(QueryStringParams))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Only Level and Product have names; any other value reaches the plain Exception at the
        /// end.
        /// </summary>
        private string ConvertItemTypeForRedirectionToFriendlyUrl(ReferenceType RT)
        {
            switch (RT)
            {
                case ReferenceType.Level:
                    return "level";
                case ReferenceType.Product:
                    return "product";
            }
            throw new Exception();
        }
        #endregion
        #region IFriendlyURLManager Members


        public void WriteToLog(string Message)
        {
            DebugLog.Write(Message);
        }

        #endregion

        /// <summary>
        /// Carries a result flag plus success and failure counts as one value.
        /// </summary>
        private class GenerateAutoFriendlyNamesResult
        {
            public bool Result;
            public int SuccessCounter;
            public int FailCounter;

            public GenerateAutoFriendlyNamesResult(bool result, int successCount, int failCount)
            {
                Result = result;
                SuccessCounter = successCount;
                FailCounter = failCount;
            }
        }

        enum ReadItemsType { DepartmentSubdivision, Level, Product, Language, LevelsParents, ProductInLevels, CatalogueNumbers };
    }
}
