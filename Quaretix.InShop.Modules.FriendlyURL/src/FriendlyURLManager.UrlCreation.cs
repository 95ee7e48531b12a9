/*
 * Builds outbound addresses for shop objects (products, categories, action or script rules) and
 * decides whether an incoming request needs a protocol or domain redirect.
 * CreateFriendlyURLForObjectInternal resolves the infrastructure and language, fills a URLData_Ex
 * from the current request (or from defaults when there is no HttpContext) and hands it to
 * URLDataToFriendlyURL. If that fails and a friendly URL is not required, CreateNativeURLForObject
 * builds the internal address through URLDataToNativeURL instead. NativeURLToFriendlyURL goes the
 * other way: NativeURLToURLData parses a shop.aspx address into URLData_Ex, which then goes
 * through the same friendly conversion. The redirect checks, GetDefaultData and GetTargetDomain
 * all read the per-host entries of Settings.ProtocolRedirectionSettings and
 * Settings.DomainRedirectionSettings. Computed path segment arrays are kept in two caches, and the
 * cache is chosen by reference type and the levels-structure settings.
 */
using System;
using System.IO;
using System.Collections;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessModules.BusinessLayerExtensions;
using Quaretix.InShop.BusinessLayer.BusinessPortal;
using Quaretix.InShop.BusinessLayer.Exceptions;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.Logging;
using Quaretix.StatapiSimple;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
	public partial class FriendlyURLManager: IFriendlyURLManager, IDisposable
	{
        /// <summary>
        /// Zkusi vytvorit pezkou URL pro zadany objekt.
        /// </summary>
        /// <param name="TranslatedObject">Pozadovany objekt.</param>
        /// <param name="AbsoluteURL">Zda je pozadovana URL absolutni.</param>
        /// <param name="QueryStringParams">Query string parametry.</param>
        /// <param name="LanguageID">ID jazyka vystupu. Pokud je null, pouzije se aktivni nebo vychozi jazyk.</param>
        /// <param name="Infrastructure">Reference na <see cref="InShopModuleInfrastructure" /> objekt. Pokud je null, parametr se nahradi volanim <see cref="GetInfrastructure" />.</param>
        /// <param name="URLEncodeResult">Zda se ma provest URL encoding vystupu.</param>
        /// <param name="Host">URL hostname.</param>
        /// <param name="FriendlyURL">Vystup.</param>
        /// <returns>True, pokud se podarilo pozadovany vystup vytvorit.</returns>
		private Boolean CreateFriendlyURLForObjectInternal(object TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, string Host, bool RequireFriendlyUrl, out string FriendlyURL, bool RequireCanonicalUrl)
        {
            // Debug logging can be forced for a single call by putting ForcedDebugLog="1" into the
            // query string parameters. The value must be the string "1". The resulting flag is
            // passed to every log call below. The key is not filtered out by GetQueryStringParams,
            // so it stays among the parameters passed on.
            Boolean ForcedDebugLog = false;
            if (QueryStringParams != null && QueryStringParams["ForcedDebugLog"] as string == "1") ForcedDebugLog = true;

            InShopModuleInfrastructure CDP;

            // The as cast turns an Infrastructure argument of any other type into null rather than
            // falling back to GetInfrastructure. The null check below then handles that exactly
            // like missing infrastructure.
            if (Infrastructure != null) CDP = Infrastructure as InShopModuleInfrastructure;
            else CDP = GetInfrastructure();
            // Without infrastructure there is no language lookup and no friendly conversion. The
            // failure counter is incremented even when the native fallback then succeeds.
            if (CDP == null)
            {
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                if (RequireFriendlyUrl)
                {
                    FriendlyURL = null;
                    return false;
                }
                else
                {
                    // The native fallback runs before any language resolution, so LanguageID may
                    // still be null when it reaches the native address.
                    return CreateNativeURLForObject(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, URLEncodeResult, Host, out FriendlyURL, ForcedDebugLog);
                }
            }

            if (TranslatedObject == null)
            {
                DebugLog.Write("WARNING! Translated object is null", LoggingPriority.NORMAL, ForcedDebugLog);
                FriendlyURL = null;
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                return false;
            }

            // jak nemame zadnej jazyk, zkusime zjistit aktivni
            if (!LanguageID.HasValue)
            {
                // The language is resolved in this order: the explicit argument, then the active
                // language of the business core, then its default language. If none is found, the
                // method fails below with a HIGH-priority log and an ErrorQueue entry.
                var CurrLang = CDP.BusinessCore.ActiveLanguage ?? CDP.BusinessCore.GetDefaultLanguage();
                if (CurrLang != null)
                {
                    LanguageID = CurrLang.IDLanguage;
                }
            }

            if (!LanguageID.HasValue)
            {
                DebugLog.Write("WARNING! LanguageID se nepodarilo zjistit.", LoggingPriority.HIGH, ForcedDebugLog);
                GlobalStats._Stats.ErrorQueue.Add("NativeURLToFriendlyURL: WARNING! LanguageID se nepodarilo zjistit.");
                FriendlyURL = null;
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                return false;
            }

            // projedeme vstup a zjistime, zda je nutna friendly URL
            CheckIsInitialized();
            // A manager that is not ready is handled like missing infrastructure, with one
            // difference: when a friendly URL is required, it fails here without incrementing the
            // failure counter.
            if (!IsPreparedForTranslating)
            {
                if (RequireFriendlyUrl)
                {
                    FriendlyURL = null;
                    return false;
                }
                else
                {
                    return CreateNativeURLForObject(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, URLEncodeResult, Host, out FriendlyURL, ForcedDebugLog);
                }
            }

            // nacteme si defaultni vystup
            URLParser Parser;
            URLData_Ex Data;
            // During a request, host, port and scheme come from the request URL, and
            // GetTargetDomain applies the domain redirection rules to the host. Generated links
            // therefore point at the domain the visitor would be redirected to. Outside a request,
            // GetDefaultData chooses the protocol from the HTTPS settings for Host.
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request != null)
                Data = GetDataFromUrl(System.Web.HttpContext.Current.Request.Url, Host);
            else Data = GetDefaultData(Host);
            // The caller's parameters are copied without the action, productid and level keys,
            // because the converters encode these in the path.
            Data.QueryStringParams = GetQueryStringParams(QueryStringParams);
            Data.RelativeAddress = !AbsoluteURL;
            // GetObjectReferenceType never returns null, so the ?? below only satisfies the
            // nullable type of RefersTo.
            Data.RefersTo = GetObjectReferenceType(TranslatedObject);

            // proiteruj vstup a zjisti, co to je
            switch (Data.RefersTo ?? ReferenceType.Unknown)
            {
                case ReferenceType.Level:
                case ReferenceType.Product:
                    // Levels and products pass the object itself for the friendly conversion to
                    // read. Actions and scripts pass their rule, with ID forced to 0. Homepage and
                    // other types set neither.
                    Data.Object = TranslatedObject as ISObjectBase;
                    break;
                case ReferenceType.Action:
                case ReferenceType.Script:
                    Data.ID = 0;
                    Data.UrlRule = TranslatedObject as URLData_ActionOrScriptRule;
                    break;
            }
            // The canonical flag is only ever switched on here, never cleared, so without
            // RequireCanonicalUrl it keeps whatever value a new URLData_Ex has.
            if (RequireCanonicalUrl) Data.IsCanonical = true;


            // An unsupported object type ends here with false and a null result. It does not
            // increment the failure counter and does not try the native fallback, even when
            // RequireFriendlyUrl is false.
            if ((Data.RefersTo??ReferenceType.Unknown) == ReferenceType.Unknown)
            {
                DebugLog.Write("WARNING! Neznamy typ objektu: " + TranslatedObject.GetType().FullName, LoggingPriority.HIGH, ForcedDebugLog);
                FriendlyURL = null;
                return false;
            }

            // preved data na URL
            Data.LanguageID = LanguageID;
            // On success the parser built by URLDataToFriendlyURL is turned into the final string.
            // URLEncodeResult is passed through, so encoding is decided inside that conversion.
            if (URLDataToFriendlyURL(Data, CDP, URLEncodeResult, Settings, out Parser, ForcedDebugLog))
            {
                GlobalStats._Stats.FriendlyURLCreated.Inc();
                FriendlyURL = Parser.ToString();
                return true;
            }
            else
            {
                FriendlyURL = null;
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();

                // A failed product or level conversion is logged with its ID, when the priority
                // allows, and queued in ErrorQueue. Any other type only gets a NORMAL-priority log
                // entry.
                if (TranslatedObject is Product)
                {
                    // The message is written when NORMAL is at or above the current logging
                    // threshold, or when forced.
                    if (LoggingPriority.NORMAL >= _DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Nepodařilo se vytvořit pěknou URL pro výrobek ID=" + (TranslatedObject as Product).IDProduct + ".", ForcedDebugLog);
                    GlobalStats._Stats.ErrorQueue.Add("CreateFriendlyURLForObject: Product, ID=" + (TranslatedObject as Product).IDProduct);
                }
                else if (TranslatedObject is Level)
                {
                    if (LoggingPriority.NORMAL >= _DebugLogCurrentLoggingPriority || ForcedDebugLog)
                        DebugLog.Write("Nepodařilo se vytvořit pěknou URL pro kategorii ID=" + (TranslatedObject as Level).IDLevel + ".", ForcedDebugLog);
                    GlobalStats._Stats.ErrorQueue.Add("CreateFriendlyURLForObject: Level, ID=" + (TranslatedObject as Level).IDLevel);
                }
                else
                {
                    DebugLog.Write("Nepodařilo se vytvořit pěknou URL.", LoggingPriority.NORMAL, ForcedDebugLog);
                }

                // FriendlyURL is already null at this point. The native fallback overwrites it
                // through its own out parameter.
                if (RequireFriendlyUrl)
                {
                    FriendlyURL = null;
                    return false;
                }
                else
                {
                    return CreateNativeURLForObject(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, URLEncodeResult, Host, out FriendlyURL, ForcedDebugLog);
                }
            }
        }

        /// <summary>
        /// Builds the internal shop address for an object. Unlike the friendly path, it copies the
        /// numeric level or product ID into Data. The whole method runs inside a try block, so any
        /// exception is logged and returned as false with a null NativeURL.
        /// </summary>
        private Boolean CreateNativeURLForObject(object TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, bool URLEncodeResult, string Host, out string NativeURL, bool ForcedDebugLog)
        {
            try
            {
                URLData_Ex Data;
                // nacteme si defaultni vystup
                if (System.Web.HttpContext.Current != null) Data = GetDataFromUrl(System.Web.HttpContext.Current.Request.Url, Host);
                else Data = GetDefaultData(Host);
                Data.QueryStringParams = GetQueryStringParams(QueryStringParams);
                Data.RelativeAddress = !AbsoluteURL;
                Data.LanguageID = LanguageID;
                Data.RefersTo = GetObjectReferenceType(TranslatedObject);

                URLParser Parser;
                // The unknown type is rejected before the switch, so the casts there always match
                // the type that RefersTo was derived from.
                if ((Data.RefersTo ?? ReferenceType.Unknown) == ReferenceType.Unknown)
                {
                    DebugLog.Write("WARNING! Neznamy typ objektu: " + TranslatedObject.GetType().FullName, LoggingPriority.HIGH, ForcedDebugLog);
                    NativeURL = null;
                    return false;
                }
                switch (Data.RefersTo ?? ReferenceType.Unknown)
                {
                    case ReferenceType.Level:
                        // The as casts cannot return null here, because GetObjectReferenceType
                        // chose Level or Product by testing the same types.
                        Data.ID = (TranslatedObject as Level).IDLevel;
                        break;
                    case ReferenceType.Product:
                        Data.ID = (TranslatedObject as Product).IDProduct;
                        break;
                    case ReferenceType.Action:
                    case ReferenceType.Script:
                        Data.ID = 0;
                        Data.UrlRule = TranslatedObject as URLData_ActionOrScriptRule;
                        break;
                }

                if (URLDataToNativeURL(Data, Settings, out Parser))
                {
                    NativeURL = Parser.ToString();
                    if (URLEncodeResult)
                    {
                        // Uri.EscapeUriString leaves reserved characters such as + unescaped, and
                        // a receiving decoder would read a bare + as a space. + is therefore
                        // escaped by hand afterwards. Example: a+b c becomes a+b%20c, then
                        // a%2Bb%20c.
                        NativeURL = Uri.EscapeUriString(NativeURL);
                        NativeURL = NativeURL.Replace("+", "%2B");
                    }
                    return true;
                }
                else
                {
                    DebugLog.Write("WARNING! Nepodarilo se vytvorit NativeURL.", LoggingPriority.HIGH, ForcedDebugLog);
                    NativeURL = null;
                    return false;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex, LoggingPriority.NORMAL, ForcedDebugLog);
                NativeURL = null;
                return false;
            }
        }

		/// <summary>
		/// The out settings are looked up by the parser's Host before the exclusion list is
		/// checked, so callers receive them even when the result is false. The exclusion list is
		/// matched case-insensitively against the host of the URI built from the parser. Either
		/// redirect direction counts as required.
		/// </summary>
		internal bool IsRequiredProtocolRedirection(URLParser RequestedURL, out ProtocolRedirectionSettings ProtocolRedirectionSettings)
        {
			string domain = RequestedURL.Host;
            ProtocolRedirectionSettings = Settings.ProtocolRedirectionSettings[domain];

            var excludedDomains = this.Settings.ProtocolRedirectionSettings.DisableProtocolRedirectionForDomains;
            Uri requestUri = RequestedURL.ToUri();
            if (excludedDomains != null)
			{
				string test = requestUri.Host.ToLower();
				foreach (string eD in excludedDomains)
				{
					if (string.Compare(eD, test, true) == 0)
					{
						return false;
					}
				}

			}
			return (ProtocolRedirectionSettings.ProtocolRedirection == ProtocolRedirectionType.ChangeHttpToHttps || ProtocolRedirectionSettings.ProtocolRedirection == ProtocolRedirectionType.ChangeHttpsToHttp);
        } 


        /// <summary>
        /// Exposes the setting unchanged, so readers of the manager do not need access to Settings.
        /// </summary>
        public bool RedirectToLastFoundCategory
        {
            get
            {
                return Settings.RedirectToLastFoundCategory;
            }
        }


		/// <summary>
		/// Only ChangeHttpToHttps counts as requiring HTTPS, so ChangeHttpsToHttp and every other
		/// value give false. A domain on the exclusion list always gives false. GetDefaultData
		/// relies on this result to pick https and port 443 when there is no request.
		/// </summary>
		public bool IsRequiredHTTPS(string domain)
		{
			ProtocolRedirectionSettings ProtocolRedirectionSettings = Settings.ProtocolRedirectionSettings[domain];

		
			var excludedDomains = this.Settings.ProtocolRedirectionSettings.DisableProtocolRedirectionForDomains;
			if (excludedDomains != null)
			{
				string test = domain.ToLower();
				foreach(string eD in excludedDomains)
                {
					if (string.Compare(eD, test, true) == 0)
                    {
						return false;
                    }
                }
				
			}
			return ProtocolRedirectionSettings.ProtocolRedirection == ProtocolRedirectionType.ChangeHttpToHttps;
		}
		/// <summary>
		/// All out values are given defaults first, so a false result still leaves them assigned. A
		/// true result always comes with a 301, the target scheme and a fixed port. Requests other
		/// than GET are never redirected, but this is checked only when an HttpContext exists.
		/// </summary>
		internal bool IsNecessaryProtocolRedirection(URLParser RequestedURL, out RedirectionType DesiredRedirectionType, out string DestinationProtocol, out int DestinationPort, bool ForcedDebugLog)
        {
            DesiredRedirectionType = default(RedirectionType);
            RedirectionType RedirectType6 = RedirectionType.Moved_Permanently_301;
            DestinationPort = 0;
            DestinationProtocol = Uri.UriSchemeHttp;

            bool r;
			ProtocolRedirectionSettings ProtocolRedirectionSettings;
			r = IsRequiredProtocolRedirection(RequestedURL, out ProtocolRedirectionSettings);
            // The false result covers both an exclusion-list domain and settings that request no
            // protocol change.
            if (!r) return false; // vypnuto pro domenu v .config

            if (System.Web.HttpContext.Current != null && string.Compare(System.Web.HttpContext.Current.Request.HttpMethod, "GET", true) != 0)
            {
                return false;
            }

            Uri srcuri = RequestedURL.ToUri();

            // The move from HTTP to HTTPS is skipped in three cases. The document has the asmx
            // extension and a name other than webadmin. The document name is
            // friendlyurlstatus.html. The lower-cased path contains
            // /webadmin.asmx/runscheduletasks. Every other http request is sent to https.
            if (ProtocolRedirectionSettings.ProtocolRedirection == ProtocolRedirectionType.ChangeHttpToHttps && srcuri.Scheme == Uri.UriSchemeHttp)
            {
                FileName FN = RequestedURL.PathItems.Document;
                if ((string.Compare(FN.Extension, "asmx", true) == 0 && string.Compare(FN.Name, "webadmin", true) != 0) || string.Compare(FN.Name, "friendlyurlstatus.html", true) == 0 || RequestedURL.Path.ToLower().IndexOf("/webadmin.asmx/runscheduletasks") != -1)
                {
                    return false;
                }
                else
                {
                    DesiredRedirectionType = RedirectType6;
					DestinationProtocol = Uri.UriSchemeHttps;
                    // The destination port is fixed at 443, or at 80 for the reverse direction. It
                    // is not taken from settings or from the request.
                    DestinationPort = 443;
                    return true;
                }
            }
            else if (ProtocolRedirectionSettings.ProtocolRedirection == ProtocolRedirectionType.ChangeHttpsToHttp && srcuri.Scheme == Uri.UriSchemeHttps)
            {
                DesiredRedirectionType = RedirectType6;
                DestinationProtocol = Uri.UriSchemeHttp;
                DestinationPort = 80;
                return true;
            }
            return false;
        }




        /// <summary>
        /// The checks run in a fixed order, and each one can end the method with false. First
        /// LeaveUntouched settings, then requests other than GET, then special pages, then a
        /// relative address or empty host. Only after all of these does the switch compute the
        /// target domain. Every true result is a 301 with DestinationDomain set.
        /// </summary>
        internal bool IsNecessaryDomainRedirection(URLParser RequestedURL, out RedirectionType DesiredRedirectionType, out string DestinationDomain, bool ForcedDebugLog)
        {
            DesiredRedirectionType = default(RedirectionType);
            DestinationDomain = null;
            RedirectionType RedirectType6 = RedirectionType.Moved_Permanently_301;

            string source_domain = RequestedURL.Host;
            DomainRedirectionSettings DomainRedirectionSettings;
            DomainRedirectionSettings = Settings.DomainRedirectionSettings[source_domain];

            if (DomainRedirectionSettings.DomainRedirection == DomainRedirectionType.LeaveUntouched)
            {
                if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: DomainRedirection=LeaveUntouched, exiting", ForcedDebugLog);
                // Exiting before the HttpContext and page checks means LeaveUntouched domains skip
                // that work. The LeaveUntouched case in the switch below is therefore never
                // reached through this path.
                return false; // v tomto poli je LeaveUntouched, tj vyhybame se presmerovani jednotlivych domen
            }
            if (System.Web.HttpContext.Current != null && string.Compare(System.Web.HttpContext.Current.Request.HttpMethod, "GET", true) != 0)
            {
                if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: HttpMethod != GET, exiting", ForcedDebugLog);
                return false;
            }


            FileName FN = RequestedURL.PathItems.Document;

            // These pages are never moved to another domain: any asmx service,
            // 3DSecure_SelectCard.aspx, Payment-get.aspx, friendlyurlstatus.html and
            // opensearch.aspx, compared case-insensitively, plus any path containing
            // /webadmin.asmx/runscheduletasks or /exchange.asmx/.
            if (string.Compare(FN.Extension, "asmx", true) == 0 || string.Compare(FN.WholeFileName, "3DSecure_SelectCard.aspx", true) == 0 ||
                string.Compare(FN.WholeFileName, "Payment-get.aspx", true) == 0 || string.Compare(FN.Name, "friendlyurlstatus.html", true) == 0 ||
                string.Compare(FN.WholeFileName, "opensearch.aspx", true) == 0 || RequestedURL.Path.ToLower().IndexOf("/webadmin.asmx/runscheduletasks") != -1 ||
                RequestedURL.Path.ToLower().IndexOf("/exchange.asmx/") != -1)
            {
                if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: special pages, redirecting disabled, exiting", ForcedDebugLog);
                return false;
            }

            // A host is needed to work out the target domain, so relative addresses or an empty
            // host give no redirect. This is logged at HIGH priority or when forced.
            if (RequestedURL.IsRelative || String.IsNullOrEmpty(RequestedURL.Host))
            {
                if (DebugLog.PriorityEnabledTest(LoggingPriority.HIGH) || ForcedDebugLog)
                    DebugLog.Write("Pozadovanou URL nelze otestovat na korektnost domenoveho jmena. RequestedURL.IsRelative=" + RequestedURL.IsRelative.ToString() + ", RequestedURL.Host=" + RequestedURL.Host, ForcedDebugLog);
                return false;
            }


            if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: DomainRedirection=" + DomainRedirectionSettings.DomainRedirection.ToString() + ", host=" + RequestedURL.Host, ForcedDebugLog);

            switch (DomainRedirectionSettings.DomainRedirection)
            {
                case DomainRedirectionType.LeaveUntouched:
                    return false; // domenu nebudeme menit
                case DomainRedirectionType.RemoveWWW:
                    if (string.Compare(RequestedURL.Host.Substring(0, 4), "www.", true) == 0)
                    {
                        DestinationDomain = RequestedURL.Host.Substring(4);
                        DesiredRedirectionType = RedirectType6;
                        if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: domena je s www, melo by se provest presmerovani. DestinationDomain=" + DestinationDomain, ForcedDebugLog);
                        return true;
                    }
                    else
                    {
                        if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: domena uz je bez www, nebude se presmerovavat", ForcedDebugLog);
                        return false;
                    }
                case DomainRedirectionType.AppendWWW:
                    if (string.Compare(RequestedURL.Host.Substring(0, 4), "www.", true) != 0)
                    {
                        DestinationDomain = "www." + RequestedURL.Host;
                        DesiredRedirectionType = RedirectType6;
                        if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: v domene neni www, melo by se provest presmerovani. DestinationDomain=" + DestinationDomain, ForcedDebugLog);
                        return true;
                    }
                    else
                    {
                        if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: domena uz obsahuje www, nebude se presmerovavat", ForcedDebugLog);
                        return false;
                    }
                case DomainRedirectionType.RedirectToSpecifiedDomain:
                    // No redirect happens when the target domain is empty or the request is
                    // already on it, compared case-insensitively. Otherwise the configured target
                    // domain is returned exactly as written.
                    if (string.Compare(DomainRedirectionSettings.TargetDomain, RequestedURL.Host, true) == 0 || string.IsNullOrEmpty(DomainRedirectionSettings.TargetDomain))
                    {
                        if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: jsme na pozadovane domene nebo cilova domena neni zadana", ForcedDebugLog);
                        return false;
                    }
                    else
                    {
                        DestinationDomain = DomainRedirectionSettings.TargetDomain;
                        DesiredRedirectionType = RedirectType6;
                        if (ForcedDebugLog) DebugLog.Write("IsNecessaryDomainRedirection: zmenime domenu na pozadovanou cilovou, DestinationDomain=" + DestinationDomain, ForcedDebugLog);
                        return true;
                    }
            }
            // This point is reached only for a DomainRedirectionType value that the switch does
            // not handle.
            if (ForcedDebugLog || DebugLog.PriorityEnabledTest(LoggingPriority.HIGH))
                DebugLog.Write("Nezname nastaveni typu presmerovani: " + DomainRedirectionSettings.DomainRedirection.ToString(), ForcedDebugLog);
            return false;
        }

        /// <summary>
        /// Port and scheme are copied from the request URL. The host goes through GetTargetDomain,
        /// so a non-empty Host argument replaces it and is used as given, without any redirection
        /// rule.
        /// </summary>
        private URLData_Ex GetDataFromUrl(Uri URL, string Host)
        {
            URLData_Ex Data = new URLData_Ex();
            Data.Host = GetTargetDomain(URL, Host);
            Data.Port = URL.Port;
            Data.Protocol = URL.Scheme;
            return Data;
        }

        private URLData_Ex GetDefaultData(string Host)
        {
            URLData_Ex Data = new URLData_Ex();
            // Host is used exactly as passed, with no domain redirection rules applied, unlike
            // GetDataFromUrl.
            Data.Host = Host;
            
            var proto = this.IsRequiredHTTPS(Host);
            if (proto)
            {
                Data.Protocol = "https";
                Data.Port = 443;
            }
            else
			{
                Data.Protocol = "http";
                Data.Port = 80;
            }
            return Data;
        }

        /// <summary>
        /// Zjisti nebo odhadne cilovou domenu vcetne pripadneho presmerovani
        /// </summary>
        /// <returns>Jmeno domeny</returns>
        public String GetTargetDomain()
        {
            // Outside a web request there is nothing to inspect, so the result is null rather than
            // a guessed domain.
            if (System.Web.HttpContext.Current == null || System.Web.HttpContext.Current.Request == null || System.Web.HttpContext.Current.Request.Url == null) return null;
            return GetTargetDomain(System.Web.HttpContext.Current.Request.Url, null);
        }

        public String GetTargetDomain(String url)
        {
            // new Uri(string) throws UriFormatException for a relative or malformed address, so
            // callers must pass an absolute URL.
            return GetTargetDomain(new Uri(url), null);
        }

        private String GetTargetDomain(Uri URL, String Host)
        {
            string Domain = URL.Host;
            if (!string.IsNullOrEmpty(Host))
            {
                Domain = Host;
            }
            else
            {
                string source_domain = URL.Host;
                DomainRedirectionSettings DomainRedirectionSettings;
                DomainRedirectionSettings = Settings.DomainRedirectionSettings[source_domain];
                switch (DomainRedirectionSettings.DomainRedirection)
                {
                    case DomainRedirectionType.AppendWWW:
                        if (URL.Host != null)
                        {
                            // Trim and ToLower apply only to the test. The prefix is added to the
                            // original host.
                            if (!URL.Host.Trim().ToLower().StartsWith("www.")) Domain = "www." + URL.Host;
                        }
                        break;
                    case DomainRedirectionType.RedirectToSpecifiedDomain:
                        // An empty TargetDomain leaves the request host in place. This matches the
                        // no-redirect case in IsNecessaryDomainRedirection.
                        if (!string.IsNullOrEmpty(DomainRedirectionSettings.TargetDomain)) Domain = DomainRedirectionSettings.TargetDomain;
                        break;
                    case DomainRedirectionType.RemoveWWW:
                        if (URL.Host != null)
                        {
                            if (URL.Host.Trim().ToLower().StartsWith("www.")) Domain = URL.Host.Substring(4);
                        }
                        break;
                    case DomainRedirectionType.LeaveUntouched:
                        break;
                }
            }
            return Domain;
        }

        /// <summary>
        /// Product is tested before Level. A rule whose TypeRule is neither Action nor Script,
        /// null, or any other object gives Unknown.
        /// </summary>
        private ReferenceType GetObjectReferenceType(object O)
        {
            if (O is Product) return ReferenceType.Product;
            if (O is Level) return ReferenceType.Level;
            if (O is URLData_ActionOrScriptRule)
            {
                if ((O as URLData_ActionOrScriptRule).TypeRule == URLData_ActionOrScriptRule.TypeDataRule.Action) return ReferenceType.Action;
                if ((O as URLData_ActionOrScriptRule).TypeRule == URLData_ActionOrScriptRule.TypeDataRule.Script) return ReferenceType.Script;
            }
            return ReferenceType.Unknown;
        }

        
        /// <summary>
        /// Copies the caller's parameters into a new QueryStringHashtable. The action, productid
        /// and level keys are skipped, whatever their casing, because the converters express them
        /// in the path. A null input gives an empty table. The ContainsKey check skips a key
        /// already present instead of letting Add throw.
        /// </summary>
        private QueryStringHashtable GetQueryStringParams(Hashtable QSParams)
        {
            QueryStringHashtable Result = new QueryStringHashtable();

            // predame vsem modulum ostatni neprelozene parametry z query stringu
            if (QSParams != null)
            {
                string lower;
                foreach (string key in QSParams.Keys)
                {
                    lower = key.ToLower();
                    if (lower != "action" && lower != "productid" && lower != "level")
                    {
                        if (!Result.ContainsKey(key))
                            Result.Add(key, QSParams[key]);
                    }
                }
            }

            return Result;
        }
        /// <summary>
        /// Preklada adresu v interni strukturovane podobe typu Shop.aspx?Action=DoViewProductDetail&IDLevel=10&IDProduct=322 do podoby pehledne strukturovane adresy dle managera.
        /// Pokud nejsou pekne URL povoleny, vraci puvodni retezec a navratovou hodnotu true. Pokud adresu nelze prelozit, vraci null a navratovou hodnotu false.
        /// </summary>
        /// <param name="NativeURL">Interni native URL.</param>
        /// <param name="Infrastructure">Reference na <see cref="InShopModuleInfrastructure" /> objekt.</param>
        /// <param name="URLEncodeResult">Zda se ma provest URL encoding vystupu.</param>
        /// <param name="FriendlyURL">Adresa formatu dle zadani.</param>
        /// <returns>Pokud je operace uspesna, vraci metoda true, v opacnem pripade false.</returns>
        public bool NativeURLToFriendlyURL(string NativeURL, object Infrastructure, bool URLEncodeResult, out string FriendlyURL)
        {
            // With friendly URLs switched off, the input is returned unchanged and counted as
            // success, as the summary states. No parsing or counters are involved.
            if (!Settings.FriendlyURLEnabled)
            {
                FriendlyURL = NativeURL;
                return true;
            }

            URLParser ParsedNativeURL;
            URLParser start = new URLParser(NativeURL);
            // UsePreencodedItems carries URLEncodeResult. The overload below passes it to
            // URLDataToFriendlyURL as the encoding flag.
            start.UsePreencodedItems = URLEncodeResult;
            if (NativeURLToFriendlyURL(start, Infrastructure, out ParsedNativeURL))
            {
                FriendlyURL = ParsedNativeURL.ToString();
                return true;
            }
            else
            {
                // The failure is logged when HIGH is at or above the current threshold, or when
                // the parsed URL asks for forced logging.
                if (LoggingPriority.HIGH >= _DebugLogCurrentLoggingPriority || start.ForcedDebugLog)
                    DebugLog.Write("URL " + NativeURL + " se nepodařilo přeložit na pěknou URL.", start.ForcedDebugLog);
                FriendlyURL = null;
                return false;
            }
        }

        /// <summary>
        /// The infrastructure must be an InShopModuleInfrastructure, otherwise the result is false
        /// and a failure is counted. When the manager is not ready, the result is a new parser over
        /// the same address with true. Unlike CreateFriendlyURLForObjectInternal, there is no
        /// language argument: the active language or the default language is always used.
        /// </summary>
        public bool NativeURLToFriendlyURL(URLParser NativeURL, object Infrastructure, out URLParser FriendlyURL)
        {
            if (!(Infrastructure is InShopModuleInfrastructure))
            {
                FriendlyURL = null;
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                return false;
            }

            if (!IsPreparedForTranslating)
            {
                FriendlyURL = new URLParser(NativeURL.Url, NativeURL.IsRelative);
                return true;
            }

            // pokud neni nastaven jazyk, pokus se ho identifikovat
            int LanguageID;
            var CurrLang = ((InShopModuleInfrastructure)Infrastructure).BusinessCore.ActiveLanguage ?? ((InShopModuleInfrastructure)Infrastructure).BusinessCore.GetDefaultLanguage();
            if (CurrLang != null)
            {
                LanguageID = CurrLang.IDLanguage;
            }
            else
            {
                DebugLog.Write("WARNING! LanguageID se nepodarilo zjistit.", LoggingPriority.HIGH, NativeURL.ForcedDebugLog);
                GlobalStats._Stats.ErrorQueue.Add("NativeURLToFriendlyURL: WARNING! LanguageID se nepodarilo zjistit.");
                FriendlyURL = null;
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                return false;
            }

            URLData_Ex Data;
            // A parse failure is counted here but not logged. NativeURLToURLData writes its own
            // warning for an unsupported script or action.
            if (NativeURLToURLData(NativeURL, Settings, LanguageID, out Data))
            {
                if (URLDataToFriendlyURL(Data, (InShopModuleInfrastructure)Infrastructure, NativeURL.UsePreencodedItems, Settings, out FriendlyURL, NativeURL.ForcedDebugLog))
                {
                    GlobalStats._Stats.FriendlyURLCreated.Inc();
                    return true;
                }
                else
                {
                    DebugLog.Write("WARNING! URLDataToFriendlyURL vrátilo false.", LoggingPriority.HIGH, NativeURL.ForcedDebugLog);
                    GlobalStats._Stats.ErrorQueue.Add("NativeURLToFriendlyURL: " + NativeURL.ToString());
                    FriendlyURL = null;
                    GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                    return false;
                }
            }
            else
            {
                FriendlyURL = null;
                GlobalStats._Stats.FriendlyURLCreationFailed.Inc();
                return false;
            }
        }

        /// <summary>
        /// Accepts only shop.aspx, in any casing. The Action parameter is matched
        /// case-insensitively. No Action means the homepage, DoChangeLevel reads Level,
        /// DoViewProductDetail reads ProductID, and any other action fails. Example:
        /// Shop.aspx?Action=DoChangeLevel&amp;Level=12&amp;Sort=1 gives RefersTo Level, ID 12 and
        /// QueryStringParams {Sort=1}. A non-numeric ID leaves RefersTo unassigned, but the method
        /// still returns true.
        /// </summary>
        private Boolean NativeURLToURLData(URLParser NativeURL, FriendlyURLSettings Settings, int LanguageID, out URLData_Ex Data)
        {
            Boolean ForcedDebugLog = NativeURL.ForcedDebugLog;
            if (NativeURL.PathItems.Document.WholeFileName.ToLower() != "shop.aspx")
            {
                if (LoggingPriority.INFORMATION_HIGH >= _DebugLogCurrentLoggingPriority || ForcedDebugLog)
                    DebugLog.Write("NativeURLToURLData(" + NativeURL.ToString() + ", Settings, " + LanguageID.ToString() + ", out URLData_Ex Data)", ForcedDebugLog);
                DebugLog.Write("WARNING! Skript neni shop.aspx", LoggingPriority.HIGH, ForcedDebugLog);
                Data = null;
                return false;
            }

            Data = new URLData_Ex();
            string Action = NativeURL.QueryStringItems["Action"];
            if (Action == null) Action = "";
            else Action = Action.ToLower();
            switch (Action)
            {
                case "":
                    Data.RefersTo = ReferenceType.Homepage;
                    break;
                case "dochangelevel":
                    Data.ID = StringUtils.ToNullableInt(NativeURL.QueryStringItems["Level"]);
                    if (Data.ID.HasValue) Data.RefersTo = ReferenceType.Level;
                    break;
                case "doviewproductdetail":
                    Data.ID = StringUtils.ToNullableInt(NativeURL.QueryStringItems["ProductID"]);
                    if (Data.ID.HasValue) Data.RefersTo = ReferenceType.Product;
                    break;
                default:
                    DebugLog.Write("WARNING! Neznama akce " + Action, LoggingPriority.HIGH, ForcedDebugLog);
                    Data = null;
                    return false;
            }
            Data.LanguageID = LanguageID;
            // A relative address records only that flag. An absolute one also copies protocol,
            // host and port, so the friendly URL keeps the same origin.
            if (NativeURL.IsRelative)
            {
                Data.RelativeAddress = true;
            }
            else
            {
                Data.Protocol = NativeURL.Protocol;
                Data.Host = NativeURL.Host;
                Data.Port = NativeURL.Port;
                Data.RelativeAddress = false;
            }
            QueryStringParser_Lazy QSP = NativeURL.QueryStringItems;
            string lower;
            // The remaining parameters are added straight into Data.QueryStringParams, relying on
            // URLData_Ex to supply that collection. Keys are filtered with the same rule as
            // GetQueryStringParams.
            foreach (string item in QSP)
            {
                lower = item.ToLower();
                if (lower != "action" && lower != "productid" && lower != "level")
                    Data.QueryStringParams.Add(item, QSP[item]);
            }

            return true;
        }

        /// <summary>
        /// With no level object and a LevelID of -1, the path is empty and the call succeeds.
        /// Otherwise a language is required: a null LanguageID returns false with a null Path.
        /// Everything else is delegated to TryCreateFriendlyURLPathForLanguage.
        /// </summary>
        private bool CreateFriendlyURLPath(Level LevelObject, int LevelID, int? LanguageID, ReferenceType RefersTo, bool URLEncode, FriendlyURLSettings Settings, InShopModuleInfrastructure Infrastructure, out String Path, bool ForcedDebugLog)
        {
            var Result = false;

            Path = null;
            if (LevelObject == null && LevelID == -1)
            {
                Path = string.Empty;
                return true;
            }

            if (LanguageID != null)
            {
                Result = TryCreateFriendlyURLPathForLanguage(LevelObject, LevelID, LanguageID.Value, RefersTo, URLEncode, Settings, Infrastructure, out Path, ForcedDebugLog);                
            }

            return Result;
        }

        /// <summary>
        /// Products use the product cache only when levels are structured, products are flat, and
        /// the department-and-subdivision option is on. Every other case, products included, uses
        /// the levels cache. SetFriendlyPathToCache uses the identical condition, so an entry is
        /// always looked up in the cache it was stored in.
        /// </summary>
        private bool GetFriendlyPathFromCache(FriendlyURLSettings Settings, ReferenceType RefersTo, LevelsCacheKey CacheKey, out string[] arrayPath)
        {
            var Result = false;
            if (RefersTo == ReferenceType.Product && Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat && Settings.ProductsFlatOptionUseDepartmentAndSubdivision)
            {
                if (_ProductFriendlyPathCache.TryGetValue(CacheKey, out arrayPath))
                {
                    Result = true;
                }
            }
            else
            {
                if (_LevelsFriendlyPathCache.TryGetValue(CacheKey, out arrayPath))
                {
                    Result = true;
                }
            }
            return Result;
        }

        private void SetFriendlyPathToCache(FriendlyURLSettings Settings, ReferenceType RefersTo, LevelsCacheKey CacheKey, string[] arrayPath)
        {
            if (RefersTo == ReferenceType.Product && Settings.LevelsStructure == LevelsStructureType.LevelsStructuredProductsFlat && Settings.ProductsFlatOptionUseDepartmentAndSubdivision)
            {
                // AddOrUpdate replaces any existing entry for the key. It stores this same array
                // instance, which later lookups return.
                _ProductFriendlyPathCache.AddOrUpdate(CacheKey, arrayPath, (k, v) => arrayPath);
            }
            else
            {
                _LevelsFriendlyPathCache.AddOrUpdate(CacheKey, arrayPath, (k, v) => arrayPath);
            }
        }        
    }
}
