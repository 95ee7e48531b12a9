/*
 * Rewrites, redirects or leaves alone each incoming web request. An IHttpModule hooks BeginRequest
 * and EndRequest of each HttpApplication and asks the shared FriendlyURLManager whether to send
 * the client to another domain, translate a friendly path into a native one, or turn a shop.aspx
 * product or level link into a redirect to its friendly form. Unclaimed requests with no physical
 * file are rewritten to a 404 page. The module follows manager replacement through an event, under
 * a lock that Dispose also takes. GlobalStats counters and request timings feed a local-only HTML
 * status page that also reads process and CLR performance counters and offers management actions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.IO;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using System.Reflection;
using Quaretix.InShop.Misc.General;
using System.Diagnostics;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// ASP.NET creates one module per HttpApplication instance, and each application object serves
    /// one request at a time, so per-request state kept in fields such as OldURL belongs to the
    /// request currently running on that application.
    /// </summary>
    public class FriendlyURLHTTPModule : IHttpModule
    {
        /// <summary>
        /// Manager that serves this module's requests. Init sets it, the instance-switch handler
        /// replaces it and Dispose clears it. BeginRequest copies it to a local once, so a switch
        /// in the middle of a request does not change which manager answers that request.
        /// </summary>
        private FriendlyURLManager _FriendlyURLManager = null;
        /// <summary>
        /// Set once by Dispose. The switch handler reads it under SyncRoot, so a disposed module
        /// stops subscribing to newer manager instances.
        /// </summary>
        private bool Disposed = false;
        private readonly FileLog DebugLog = FriendlyURLLog.Log;
        /// <summary>
        /// Parsed form of the current request URL. It is rebuilt at the start of each BeginRequest,
        /// and several branches then change it in place (document name, path) before using it as a
        /// redirect target.
        /// </summary>
        private URLParser OldURL;
        private URLParser NewURL;
        /// <summary>
        /// Random number from 1110000 to 1119998 (the upper bound of Next is exclusive). It only
        /// tells module instances apart in log lines and is not checked for uniqueness.
        /// </summary>
        public readonly int InstanceID;
        public readonly DateTime CreatedTime;
        /// <summary>
        /// Guards every subscription change on the manager's instance-switch event and every swap
        /// of _FriendlyURLManager. Init, the switch handler and Dispose all take it.
        /// </summary>
        private readonly object SyncRoot = new object();

        /// <summary>
        /// Document name that serves the status page instead of normal processing. BeginRequest
        /// compares it in lowercase after dropping the ashx ending, and the management form on that
        /// page submits back to it.
        /// </summary>
        public const string FriendlyURLStatus = "friendlyurlstatus.html";
        /// <summary>
        /// Path fragment for the case where friendly URLs cannot be translated and the document is
        /// not an ashx one. A match marks the request as handled, so the 404 rewrite at the end of
        /// BeginRequest leaves it alone. The test is a case-sensitive IndexOf on the path.
        /// </summary>
        public const string HeurekaCartRequest = "heureka/api/";

        /// <summary>
        /// Virtual path of the native shop page under the application root. It is computed once,
        /// when the type is initialised, and is the rewrite target for the redirect-to-friendly-URL
        /// action.
        /// </summary>
        private static string ShopAspxPath = VirtualPathBuilder.CombineVirtualPaths(HttpRuntime.AppDomainAppVirtualPath, "/scripts/shop.aspx");
        /// <summary>
        /// Slash trimmed from both ends of the paths compared in the root-redirect branch.
        /// </summary>
        private static char[] DividerCharArray = new char[] { '/' };
        private static char[] SlashCharArray = new char[] { '/' };

        public FriendlyURLHTTPModule()
        {
            DebugLog.Write("FRIENDLY URL HTTP MODULE - START", LoggingPriority.LOW);
            InstanceID = RandomGenerator.Random.Next(1110000, 1119999);
            CreatedTime = DateTime.Now;
        }

        /// <summary>
        /// Called by ASP.NET once per module instance. Capturing the manager and subscribing to its
        /// switch event happen under SyncRoot, the same lock the switch handler and Dispose take.
        /// </summary>
        public void Init(HttpApplication application)
        {
            DebugLog.Write("Inicializace FriendlyUrlHttpModule ID=" + InstanceID.ToString(), LoggingPriority.NORMAL);
            // Paired with DisposedHTTPModules and FinishedHTTPModules to derive the active and
            // dead module counts on the status page.
            GlobalStats._Stats.InitializedHTTPModules.Inc();
            lock (SyncRoot)
            {
                _FriendlyURLManager = FriendlyURLManager.Current;
                // This subscription keeps _FriendlyURLManager current. Each replacement of the
                // manager calls the handler below, which moves the subscription on to the new
                // instance.
                _FriendlyURLManager.SwitchFriendlyURLManagerInstances += new FriendlyURLManager.SwitchFriendlyURLManagerInstancesDelegate(_FriendlyURLManager_SwitchFriendlyURLManagerInstances);
                application.BeginRequest += new EventHandler(Application_BeginRequest);
                application.EndRequest += new EventHandler(Application_EndRequest);
                application.Disposed += new EventHandler(application_Disposed);
            }
        }


        /// <summary>
        /// Only writes a log line and flushes the debug log. Any failure is swallowed, so disposal
        /// of the application is not interrupted by logging.
        /// </summary>
        private void application_Disposed(object sender, EventArgs e)
        {
            try
            {
                DebugLog.Write("HttpModul " + InstanceID + " obdržel událost Application_Disposed.", LoggingPriority.NORMAL);
                DebugLog.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Runs when the manager replaces itself. Under SyncRoot it detaches from the old instance,
        /// attaches to the new one unless this module is disposed, and points _FriendlyURLManager
        /// at the new instance. The subscription therefore follows each successive manager, and
        /// retired managers stop calling this module.
        /// </summary>
        private void _FriendlyURLManager_SwitchFriendlyURLManagerInstances(FriendlyURLManager OldInstance, FriendlyURLManager NewInstance)
        {
            lock (SyncRoot)
            {
                OldInstance.SwitchFriendlyURLManagerInstances -= _FriendlyURLManager_SwitchFriendlyURLManagerInstances;
                if (!Disposed)
                {
                    // Skipped after Dispose, so newer managers do not keep a delegate, and with it
                    // a reference, to a disposed module.
                    NewInstance.SwitchFriendlyURLManagerInstances += _FriendlyURLManager_SwitchFriendlyURLManagerInstances;
                }
                _FriendlyURLManager = NewInstance;
            }
            DebugLog.Write("HTTPModule " + InstanceID.ToString() + " Nahradil instanci FriendlyURLManageru " + OldInstance.InstanceID + " za " + NewInstance.InstanceID, LoggingPriority.NORMAL);
        }

        /// <summary>
        /// Decides each request in order. First comes the cross-domain redirect. Then, if the
        /// manager can translate, it handles ashx friendly paths, the status page, shop.aspx
        /// actions, web services and other URLs; otherwise it runs a reduced set of checks. Two
        /// flags steer the end: SkipProcessingFurther ends the response, while RequestChanged only
        /// keeps the 404 rewrite away. Errors inside the try are logged and queued, and the 404
        /// check still runs after them.
        /// </summary>
        private void Application_BeginRequest(Object source, EventArgs e)
        {
            bool SkipProcessingFurther = false;
            bool RequestChanged = false;
            // Read once, so the whole request uses one manager instance even if a switch happens
            // meanwhile.
            FriendlyURLManager LocalManager = _FriendlyURLManager;
            // Runs before the try, so an exception from it is not caught and logged by the handler
            // below.
            LocalManager.CheckIsInitialized();
            bool VerboseLog = false;

            try
            {
                HttpApplication app = (HttpApplication)source;
                HttpRequest request = app.Context.Request;
                string url = request.Url.ToString();
                // Turns _DotCount=N_ markers back into runs of dots before parsing, so the parser
                // and the manager see the URL with its multiple dots.
                RestoreMultipleDots(ref url);
                OldURL = new URLParser(url, request.PathInfo);
                // Verbose logging for this one request is switched on when the raw query string
                // contains the text ForcedDebugLog=1. It is a substring test on the whole query,
                // not a lookup of a parameter.
                VerboseLog = OldURL.QueryString is object && OldURL.QueryString.Contains("ForcedDebugLog=1");
                // Priorities are compared as integers, with lower values meaning more detail. The
                // header lines are written when the log's minimum priority is LOW or finer, or
                // when verbose logging was forced.
                if ((int)DebugLog.MinPriority <= (int)LoggingPriority.LOW || VerboseLog)
                {
                    DebugLog.Write("", VerboseLog);
                    DebugLog.Write("---------------------- " + InstanceID.ToString() + " --------------------------", VerboseLog);
                    DebugLog.Write("Nový požadavek " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fffffff") + " - " + System.Web.HttpContext.Current.Request.Url.ToString(), VerboseLog);
                }
                GlobalStats._Stats.Requests.Inc();
                // Registers the request so that Application_EndRequest can read its start time,
                // measure the duration and remove it; the status page lists whatever is still
                // registered.
                GlobalStats._Stats.PendingURLs.Add(request);
                bool RedirectRequest = false;
                // The manager decides whether the host must change and by which kind of redirect.
                // The out values are only used when it returns true.
                if (LocalManager.IsNecessaryDomainRedirection(OldURL, out RedirectionType RedirectionType, out string RedirectionDomain, VerboseLog))
                {
                    // Local copy built from OldURL's string form, so the original stays available
                    // for the same-host check and the log lines below. It hides the NewURL field.
                    URLParser NewURL = new URLParser(OldURL.ToString());
                    // For ashx documents the target drops the ashx ending. When friendly URLs are
                    // enabled and FriendlyApplicationDirContainsInShop is false, it also loses the
                    // first /inshop segment of its path.
                    if (NewURL.PathItems.Document.Extension.ToLower() == "ashx")
                    {
                        if (LocalManager.Settings.FriendlyURLEnabled && !LocalManager.Settings.FriendlyApplicationDirContainsInShop)
                        {
                            int idx = NewURL.Path.ToLower().IndexOf("/inshop/");
                            if (idx >= 0)
                            {
                                // Removes seven characters, the length of /inshop, and keeps the
                                // slash that follows: /app/inshop/x.ashx becomes /app/x.ashx.
                                NewURL.Path = NewURL.Path.Remove(idx, 7);
                            }
                        }
                        // Replacing the whole file name with the document name is how this module
                        // drops the ashx ending before rebuilding the URL.
                        NewURL.PathItems.Document.WholeFileName = NewURL.PathItems.Document.Name;
                    }
                    NewURL.Host = RedirectionDomain;
                    NewURL.IsRelative = false;
                    // An empty target host, or the same host as the request compared
                    // case-insensitively, is refused and only logged. RedirectRequest then stays
                    // false, so the request continues into friendly-URL processing as if no
                    // redirect had been asked for.
                    if (string.IsNullOrEmpty(NewURL.Host))
                    {
                        DebugLog.Write("Blokuji pokus o presmerovani na jinou domenu - prazdny retezec cilove domeny.", LoggingPriority.HIGH, VerboseLog);
                    }
                    else if (string.Compare(OldURL.Host, NewURL.Host, true) == 0)
                    {
                        DebugLog.Write("Blokuji pokus o presmerovani domeny z " + OldURL.Host + " na tu samou.", LoggingPriority.HIGH, VerboseLog);
                    }
                    else
                    {
                        DebugLog.Write("Požadavek " + OldURL.ToString() + " přesměrovávám na doménu " + RedirectionDomain + " pomocí " + RedirectionType.ToString(), LoggingPriority.HIGH, VerboseLog);
                        GlobalStats._Stats.RedirectedRequests.Inc();
                        // Performs the redirect the manager chose. SkipProcessingFurther makes the
                        // handler end the response once the 404 check has been skipped, and
                        // RedirectRequest bypasses all translation.
                        this.Redirect(NewURL.ToString(), RedirectionType);
                        SkipProcessingFurther = true;
                        RedirectRequest = true;
                    }
                }
                if (!RedirectRequest)
                {
                    if (LocalManager.IsPreparedForTranslating)
                    {
                        DebugLog.Write("Zpracovávám FriendlyURL " + OldURL.ToString(), LoggingPriority.LOW, VerboseLog);
                        // ashx documents are treated as candidate friendly URLs. The two captcha
                        // handler paths, compared case-insensitively, are excluded and reach their
                        // handlers untouched.
                        if (OldURL.PathItems.Document.Extension.ToLower() == "ashx" && string.Compare(OldURL.Path, LocalManager.CaptchaPath, true) != 0 && string.Compare(OldURL.Path, LocalManager.Captcha2Path, true) != 0)
                        {
                            DebugLog.Write("Pravděpodobně jde o FriendlyURL.", LoggingPriority.DEBUG, VerboseLog);
                            // Drops the ashx ending, as in the redirect branch, so both the
                            // status-page test and the translation see the friendly name.
                            OldURL.PathItems.Document.WholeFileName = OldURL.PathItems.Document.Name;
                            // The status page is written directly into the response.
                            // RequestChanged keeps the 404 rewrite away, and SkipProcessingFurther
                            // ends the response afterwards.
                            if (OldURL.PathItems.Document.WholeFileName.ToLower() == FriendlyURLStatus)
                            {
                                GlobalStats._Stats.OtherRequests.Inc();
                                this.ShowStats();
                                SkipProcessingFurther = true;
                                RequestChanged = true;
                            }
                            else
                            {
                                // Now the most important part: FriendlyURLToNativeURL
                                RedirectionType RedirectionType2nd;
                                URLParser NewURL2nd;
                                // On success the manager also returns how to deliver the native
                                // URL. Both out values are assigned on either outcome, so the
                                // redirection type is checked below even when translation failed.
                                if (LocalManager.FriendlyURLToNativeURL(OldURL, out RedirectionType2nd, out NewURL2nd))
                                    GlobalStats._Stats.TranslatedRequests.Inc();
                                else
                                {
                                    // Untranslated requests for these .asp page names are only
                                    // counted; nothing else changes for them here.
                                    switch (OldURL.PathItems.Document.WholeFileName.ToLower())
                                    {
                                        case "set.asp":
                                        case "show.asp":
                                        case "login.asp":
                                        case "set_catalogue.asp":
                                        case "set_list.asp":
                                        case "shopping_cart.asp":
                                        case "checkout.asp":
                                        case "submit.asp":
                                        case "submit_order.asp":
                                        case "add.asp":
                                            GlobalStats._Stats.InShop3Requests.Inc();
                                            break;
                                    }
                                }
                                // None means the manager left the request as it is. Any other type
                                // delivers NewURL2nd, which is made relative first so the target
                                // carries no host.
                                if (RedirectionType2nd == RedirectionType.None)
                                {
                                    DebugLog.Write("Bez přesměrování.", LoggingPriority.LOW, VerboseLog);
                                }
                                else
                                {
                                    NewURL2nd.IsRelative = true;
                                    DebugLog.Write("Přesměrovávám pomocí " + RedirectionType2nd.ToString() + " na " + NewURL2nd.ToString(), LoggingPriority.NORMAL, VerboseLog);
                                    // Unlike the domain redirect, this path leaves
                                    // SkipProcessingFurther false. The end of the handler may
                                    // therefore still rewrite to the 404 page when the resulting
                                    // physical path has no file.
                                    this.Redirect(NewURL2nd.ToString(), RedirectionType2nd);
                                }
                            }
                        }
                        else
                        {
                            // Current request, checked for null before use in the shop.aspx and
                            // asmx branches.
                            HttpRequest Request = System.Web.HttpContext.Current.Request;

                            var isShopAspx = OldURL.PathItems.Document.WholeFileName.ToLower() == "shop.aspx";
                            var isTestAspx = OldURL.PathItems.Document.WholeFileName.ToLower() == "test.aspx";

                            // test.aspx is left unchanged. shop.aspx requested from the local
                            // machine is also left unchanged, so the redirect-to-friendly action
                            // below applies only to remote clients.
                            if (isTestAspx)
                            {
                                DebugLog.Write("Testovací URL " + OldURL.ToString() + ". Ponechávám beze změny.", LoggingPriority.NORMAL, VerboseLog);
                                GlobalStats._Stats.TestRequests.Inc();
                            }
                            else if (isShopAspx && Request != null && Request.IsLocal)
                            {
                                GlobalStats._Stats.LocalTestRequests.Inc();
                                DebugLog.Write("Testovací URL " + OldURL.ToString() + ". Ponechávám beze změny.", LoggingPriority.NORMAL, VerboseLog);
                            }
                            else if (isShopAspx)
                            {
                                string ActionObjectID = null;
                                string ActionObjectTypename = null;
                                bool? ProductIdOrLevel = null;
                                bool Translated = false;
                                if (LocalManager.Settings.RedirectToFriendlyUrl && OldURL.Path.ToLower().EndsWith("/inshop/scripts/shop.aspx")
                                    && string.Compare(Request.HttpMethod, "GET", true) == 0)
                                {
                                    // Holds the action value exactly as sent; it is lowercased
                                    // only for the switch.
                                    string lowerAction = OldURL.QueryStringItems["action"];
                                    if (!string.IsNullOrEmpty(lowerAction))
                                    {
                                        switch (lowerAction.ToLower())
                                        {
                                            // A product detail link takes its object ID from
                                            // ProductID and a level change takes it from Level.
                                            // ProductIdOrLevel records which of the two parameters
                                            // to drop from the forwarded query.
                                            case "doviewproductdetail":
                                                ActionObjectID = OldURL.QueryStringItems["ProductID"];
                                                ActionObjectTypename = "product";
                                                ProductIdOrLevel = true;
                                                Translated = true;
                                                break;
                                            case "dochangelevel":
                                                ActionObjectID = OldURL.QueryStringItems["Level"];
                                                ActionObjectTypename = "level";
                                                ProductIdOrLevel = false;
                                                Translated = true;
                                                break;
                                        }
                                    }
                                }
                                // If the ID parameter is missing, the URL is left unchanged.
                                // Otherwise the query is copied, the action and ID parameters are
                                // removed, and the page is asked to run DoRedirectToFriendlyUrl.
                                // Example: action=DoViewProductDetail&ProductID=42&x=1 forwards
                                // x=1 plus Action, objectid=42, objecttype=product and the
                                // configured redirect status.
                                if (Translated && ActionObjectID is object && ActionObjectTypename is object)
                                {
                                    QueryStringHashtable QS = new QueryStringHashtable();
                                    // Copied into a QueryStringHashtable so parameters can be
                                    // removed and added, and the result is turned back into a
                                    // query string by ToString.
                                    foreach (string K in OldURL.QueryStringItems.AllKeys)
                                    {
                                        QS.Add(K, OldURL.QueryStringItems[K]);
                                    }
                                    QS.Remove("action");
                                    if (ProductIdOrLevel.HasValue)
                                    {
                                        if (ProductIdOrLevel.Value)
                                            QS.Remove("ProductID");
                                        else
                                            QS.Remove("Level");
                                    }
                                    QS["Action"] = "DoRedirectToFriendlyUrl";
                                    QS["objectid"] = ActionObjectID;
                                    QS["objecttype"] = ActionObjectTypename;
                                    QS["redirectionhttpstatus"] = LocalManager.Settings.RedirectionToFriendlyUrlHttpStatus;
                                    // Rewrites to the native shop page with empty path info and
                                    // the rebuilt query, so the page itself issues the redirect.
                                    // The request carries on through the pipeline because
                                    // SkipProcessingFurther stays false.
                                    Redirect_RewritePath(ShopAspxPath, string.Empty, QS.ToString());
                                    SkipProcessingFurther = false;
                                    DebugLog.Write("Pro URL " + OldURL.ToString() + " volam akci DoRedirectToFriendlyUrl.", LoggingPriority.NORMAL, VerboseLog);
                                    GlobalStats._Stats.RedirectedToFriendlyUrlRequests.Inc();
                                }
                                else
                                {
                                    DebugLog.Write("URL " + OldURL.ToString() + " ponechávám beze změny.", LoggingPriority.NORMAL, VerboseLog);
                                    GlobalStats._Stats.UnchangedRequests.Inc();
                                }
                            }
                            else if (OldURL.PathItems.Document.Extension.ToLower() == "asmx")
                            {
                                // The SOAPAction header is used only for the log line. It becomes
                                // ? when there is no request and NULL when the header is absent;
                                // otherwise its surrounding quotes and the default namespace
                                // prefix are removed.
                                string SOAPAction = Request != null ? Request.Headers["SOAPAction"] : "?";
                                SOAPAction = SOAPAction ?? "NULL";
                                SOAPAction = SOAPAction.Trim('"');
                                SOAPAction = SOAPAction.Replace("http://tempuri.org/", "");
                                DebugLog.Write("WebService " + OldURL.ToString() + ":" + SOAPAction + ". Ponechávám beze změny.", LoggingPriority.NORMAL, VerboseLog);

                                GlobalStats._Stats.WebServiceRequests.Inc();
                            }
                            else
                            {
                                DebugLog.Write("URL " + OldURL.ToString() + " ponechávám beze změny.", LoggingPriority.NORMAL, VerboseLog);
                                GlobalStats._Stats.UnchangedRequests.Inc();
                            }
                        }
                    }
                    else
                    {
                        // Translation is not available. ashx requests still get the status page. A
                        // request for the application root, or for its inshop directory, is sent
                        // by 301 to scripts/shop.aspx. Other ashx requests are counted and left
                        // for the 404 check.
                        if (OldURL.PathItems.Document.Extension.ToLower() == "ashx")
                        {
                            // Pokud nemuzu prekladat friendly urls, tak jeste vyhodnotim jestli to neni pozadavek na friendly status stranku
                            if (OldURL.PathItems.Document.Name.ToLower() == FriendlyURLStatus)
                            {
                                GlobalStats._Stats.OtherRequests.Inc();
                                this.ShowStats();
                                SkipProcessingFurther = true;
                            }
                            else
                            {
                                if (LocalManager.IsInitialized)
                                    DebugLog.Write("Požadavek na pěknou URL, ale pěkná URL jsou vpnutá.", LoggingPriority.NORMAL, VerboseLog);
                                else
                                    DebugLog.Write("Požadavek na pěknou URL, ale pěkná URL nemohou překládat.", LoggingPriority.NORMAL, VerboseLog);
                                GlobalStats._Stats.FriendlyURLDisabledRequests.Inc();
                                OldURL.PathItems.Document.WholeFileName = OldURL.PathItems.Document.Name;
                                string linkname = StringUtils.IsNull(OldURL.PathItems.Document.WholeFileName, "").ToLower();
                                // ApplicationPath falls back to / when empty. Both sides are
                                // lowercased and trimmed of slashes before comparing. With
                                // application path /Shop the targets are shop and shop/inshop, so
                                // a path reading /shop/ or /Shop/InShop matches.
                                string AllAppPath = StringUtils.IsNullOrEmpty(System.Web.HttpContext.Current.Request.ApplicationPath, "/").ToLower();
                                string UrlPath = OldURL.Path.ToString().ToLower().Trim(DividerCharArray);
                                string AllAppPath_Trimmed = AllAppPath.Trim(DividerCharArray);
                                string AppDir_ProductName = (AllAppPath_Trimmed + "/inshop").Trim(DividerCharArray);

                                bool IsMainPath = UrlPath == AllAppPath_Trimmed || UrlPath == AppDir_ProductName;
                                if (IsMainPath)
                                {
                                    // The target is the lowercased application path plus
                                    // /scripts/shop.aspx; the other parts of OldURL are kept as
                                    // parsed.
                                    OldURL.Path = AllAppPath + "/scripts/shop.aspx";
                                    string NewURL = OldURL.ToString();
                                    DebugLog.Write("Jedna se o root serveru nebo root inshopu, takze presmerovavam na shop.aspx pomoci URL " + NewURL, LoggingPriority.NORMAL, VerboseLog);
                                    this.Redirect(NewURL, RedirectionType.Http301Moved);
                                    SkipProcessingFurther = true;
                                    // CompleteRequest skips the rest of the pipeline up to
                                    // EndRequest. The return bypasses both the 404 rewrite and
                                    // Response.End below.
                                    app.CompleteRequest();
                                    return;
                                }

                            }
                        }
                        else
                        {
                            // Pokud nemuzu prekladat friendly urls, tak jeste vyhodnotim jestli to neni pozadavek na friendly status stranku
                            if (OldURL.PathItems.Document.Name.ToLower() == FriendlyURLStatus)
                            {
                                GlobalStats._Stats.OtherRequests.Inc();
                                this.ShowStats();
                                SkipProcessingFurther = true;
                            }
                            else if (OldURL.PathItems.Path.IndexOf(HeurekaCartRequest) > -1)
                            {
                                // Marks the request as handled, so the 404 rewrite leaves it for
                                // its own handler. The log line and counter that follow run for
                                // every request in this branch, the status page included.
                                RequestChanged = true;
                            }
                            DebugLog.Write("FriendlyURL jsou zakázaná, ponechávám požadavek " + System.Web.HttpContext.Current.Request.Url.ToString() + " beze změny.", LoggingPriority.NORMAL, VerboseLog);
                            GlobalStats._Stats.FriendlyURLDisabledRequests.Inc();
                        }
                    }
                    // Footer lines appear only at LOW or finer. Unlike the header, the forced
                    // verbose flag does not enter this condition.
                    if ((int)DebugLog.MinPriority <= (int)LoggingPriority.LOW)
                    {
                        DebugLog.Write("Konec požadavku " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fffffff") + " - " + System.Web.HttpContext.Current.Request.Url.ToString(), VerboseLog);
                        DebugLog.Write("--------------------------------------------", VerboseLog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging the failure may itself fail. That inner exception is swallowed, so a
                // diagnostics problem does not break the request.
                try
                {
                    DebugLog.Write("ERROR! Pri zpracovani pozadavku doslo k vyjimce: " + ex.Message + ex.StackTrace, LoggingPriority.HIGH, VerboseLog);
                    DebugLog.Write("URL zpracovanana pri chybe: " + System.Web.HttpContext.Current.Request.Url.ToString(), LoggingPriority.HIGH, VerboseLog);
                    // Queued errors appear under Last Errors on the status page.
                    GlobalStats._Stats.ErrorQueue.Add("FriendlyURLToNativeURL => " + ex.Message + ex.StackTrace);
                }
                catch { }
            }
            // Checked after the try, so it also runs when an exception interrupted processing.
            // PhysicalPath reflects any RewritePath done above, so a translated URL is tested at
            // its native location. The 404 target lies under the manager's virtual application
            // path.
            if (!SkipProcessingFurther && !RequestChanged && !File.Exists(System.Web.HttpContext.Current.Request.PhysicalPath)
                && !System.Web.HttpContext.Current.Request.Path.EndsWith(".axd", StringComparison.OrdinalIgnoreCase))
            {
                // Pokud submodul nezpracoval odchycenou pozadovanou URL a nejde ani o existujici fyzicky soubor
                // ani o handler ASP.NETu (WebResource.axd) tak je pozadovana URL neplatna - necham ji zpracovat ASP.NETem a dostanu HTTP 404
                Redirect_RewritePath(VirtualPathBuilder.CombineVirtualPaths(LocalManager.VirtualAppPath, "/scripts/page404.aspx"), string.Empty, string.Empty);
                GlobalStats._Stats.Page404Requests.Inc();
            }
            // Ends the response for redirects and the status page, so later pipeline stages add
            // nothing. It comes last, after both flags have been fully evaluated.
            if (SkipProcessingFurther)
                System.Web.HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Closes the timing started in BeginRequest. It builds a history item from the pending
        /// entry's start time and the current time, logs slow requests, appends the item to the
        /// recent list and drops the pending entry.
        /// </summary>
        private void Application_EndRequest(Object source, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                HttpRequest req = context.Request;

                URLQueueItem item = new URLQueueItem();
                item.ProcessingStart = GlobalStats._Stats.PendingURLs[req];
                item.ProcessingEnd = System.DateTime.Now;
                item.URL = req.Url.ToString();
                FriendlyURLManager LocalManager = this._FriendlyURLManager;
                if (LocalManager is object && item.ProcessingStart is object && item.ProcessingEnd is object)
                {
                    var process = item.ProcessingEnd.Subtract(item.ProcessingStart);
                    // Logged when detailed logging is on or the request took more than 30 seconds.
                    // A duration of 31.456 s prints as 31.46 with the 0.## format.
                    if ((int)DebugLog.MinPriority <= (int)LoggingPriority.LOW || process.TotalSeconds > 30d)
                        DebugLog.Write("URL " + req.Url.ToString() + " finished in " + process.TotalSeconds.ToString("0.##") + " s");
                }
                GlobalStats._Stats.LastURLs.Add(item);
                GlobalStats._Stats.PendingURLs.Remove(req);
            }
        }

        /// <summary>
        /// Explicit interface implementation called by ASP.NET. Disposed is set first, so a manager
        /// switch that arrives during disposal, and checks the flag under SyncRoot, does not
        /// subscribe this module to a new instance.
        /// </summary>
        void IHttpModule.Dispose()
        {
            if (!this.Disposed)
            {
                this.Disposed = true;
                GlobalStats._Stats.DisposedHTTPModules.Inc();
                FriendlyURLManager LocalManager = this._FriendlyURLManager;
                if (LocalManager is object)
                {
                    DebugLog.Write("Provádím Dispose FriendlyURLHTTPModulu " + InstanceID.ToString() + " používajícího FURLM " + LocalManager.InstanceID, LoggingPriority.NORMAL);
                    var context = HttpContext.Current;
                    // The application events can only be unhooked here when a current context
                    // exists; without one, those subscriptions remain on the application object.
                    if (context is object)
                    {
                        context.ApplicationInstance.BeginRequest -= this.Application_BeginRequest;
                        context.ApplicationInstance.EndRequest -= this.Application_EndRequest;
                    }
                    try
                    {
                        // Uses the same lock as the switch handler, so this unsubscription cannot
                        // interleave with a swap. Any exception is ignored so disposal continues
                        // to the reset below.
                        lock (this.SyncRoot)
                        {
                            LocalManager.SwitchFriendlyURLManagerInstances -= this._FriendlyURLManager_SwitchFriendlyURLManagerInstances;
                        }
                    }
                    catch { }
                    this._FriendlyURLManager = null;
                }
            }
        }

        /// <summary>
        /// Chooses how GetPerformanceCounterValueString renders a sample: a byte size with an
        /// automatic unit, a fixed MiB value, a rounded integer, or the raw float.
        /// </summary>
        private enum PerformanceCounterStringFormat
        {
            AutoBytes = 0,
            MebiBytes = 1,
            Integer = 2,
            Float = 3
        }

        /// <summary>
        /// Units for FormatByteSize. The decimal units scale by 1000 per step, the binary ones
        /// (KIBIBYTES and up) by 1024.
        /// </summary>
        private enum SizeUnits
        {
            BYTES = 0,
            KILOBYTES = 1,
            MEGABYTES = 2,
            GIGABYTES = 3,
            TERABYTES = 4,
            KIBIBYTES = 5,
            MEBIBYTES = 6,
            GIBIBYTES = 7,
            TEBIBYTES = 8
        }

        /// <summary>
        /// Counter instance names of this worker process. They are resolved again on each status
        /// page request and shared by the counter reads on that page; an empty string means no
        /// matching instance was found.
        /// </summary>
        private static string PerformanceCounterCLRMemoryInstanceName = null;
        private static string PerformanceCounterProcessInstanceName = null;

        /// <summary>
        /// Performance counters name same-named processes w3wp, w3wp#1, w3wp#2 and so on. The
        /// method probes w3wp and then w3wp#1 to w3wp#49, returning the first name whose process-ID
        /// counter equals this process's ID. After 50 misses, or on any exception, it returns an
        /// empty string.
        /// </summary>
        private static string GetPerformanceCounterInstanceName(string Category, string PIDCounterName)
        {
            try
            {
                int PID = Process.GetCurrentProcess().Id;
                string InstanceName;
                int Suffix = 0;
                do
                {
                    if (Suffix == 0)
                        InstanceName = "w3wp";
                    else
                        InstanceName = "w3wp#" + Suffix.ToString();
                    if (PIDMatchesInstanceName(PID, InstanceName, Category, PIDCounterName))
                        return InstanceName;

                    Suffix += 1;
                } while (Suffix < 50);

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the instance's process-ID counter once through a read-only counter, rounds it and
        /// compares it with PID. A missing instance or any failure counts as no match.
        /// </summary>
        private static bool PIDMatchesInstanceName(int PID, string InstanceName, string Category, string PIDCounterName)
        {
            try
            {
                if (System.Diagnostics.PerformanceCounterCategory.InstanceExists(InstanceName, Category))
                {
                    using (PerformanceCounter Counter = new PerformanceCounter(Category, PIDCounterName, InstanceName, true))
                    {
                        var ValueInt = Convert.ToInt32(Math.Round(Counter.NextValue()));
                        return ValueInt == PID;
                    }
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Instance entry point used by BeginRequest. It renders the status page for this module's
        /// current manager into the current response.
        /// </summary>
        public void ShowStats()
        {
            ShowStats(this._FriendlyURLManager, HttpContext.Current);
        }

        /// <summary>
        /// Writes a whole HTML page directly into the response, and BeginRequest ends the response
        /// afterwards. Optional sections appear when their query flag is non-empty. The management
        /// fields can change the log level, run a translation test or force a garbage collection.
        /// </summary>
        public static void ShowStats(FriendlyURLManager friendlyURLManager, HttpContext Context)
        {
            // The diagnostics and their actions (log level, garbage collection) answer local requests only
            if (!Context.Request.IsLocal)
            {
                Context.Response.Clear();
                Context.Response.StatusCode = 403;
                Context.Response.StatusDescription = "Forbidden";
                return;
            }
            FriendlyURLManager friendlyURLManager1 = friendlyURLManager;
            FileLog log = FriendlyURLLog.Log;
            Context.Response.Clear();
            Context.Response.StatusCode = 200;
            Context.Response.StatusDescription = "OK";
            Context.Response.ContentType = "text/html";
            Context.Response.Write("<HTML>");
            Context.Response.Write("<HEAD>");
            Context.Response.Write("<TITLE>Prodejna " + HttpUtility.HtmlEncode(Context.Request.Url.Host + friendlyURLManager1.VirtualServerPath) + " - FriendlyURL Status</TITLE>");
            Context.Response.Write("</HEAD>");
            Context.Response.Write("<BODY>");

            // Instance names are resolved before any counter is read. Every counter read below
            // depends on this process being found as one of the probed w3wp instances.
            PerformanceCounterCLRMemoryInstanceName = GetPerformanceCounterInstanceName(".NET CLR Memory", "Process ID");
            PerformanceCounterProcessInstanceName = GetPerformanceCounterInstanceName("Process", "ID Process");

            Context.Response.Write("<H2>FriendlyURL Status</H2>");

            Context.Response.Write("<H4>FriendlyURLManager</H4>");
            Context.Response.Write("FriendlyURLEnabled: " + friendlyURLManager1.Settings.FriendlyURLEnabled.ToString() + "<BR />");
            Context.Response.Write("FriendlyURLManagerAge: " + GlobalStats._Stats.FriendlyURLManagerStart.Timer.ToString() + "<BR />");
            Context.Response.Write("FriendlyURLLoadingTime: " + GlobalStats._Stats.FriendlyURLLoadingTime.Value.ToString() + "<BR />");
            Context.Response.Write("FriendlyURLLoadingOccurrances: " + GlobalStats._Stats.FriendlyURLLoadingOccurrances.Value.ToString() + "<BR />");
            // The connection string is cut at its first password key before display. Connection
            // string and settings come from FriendlyURLManager.Current rather than from the
            // manager passed in.
            Context.Response.Write("ConnectionString: " + RemovePasswordFromCS(FriendlyURLManager.Current.ConnectionString) + "<BR />");
            Context.Response.Write("Settings: " + FriendlyURLManager.Current.Settings.ToString() + "<BR />");
            Context.Response.Write("LevelsParents: " + GlobalStats._Stats.LevelsParentsOK.Value.ToString() + " OK, " + GlobalStats._Stats.LevelsParentsKO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Levels: " + GlobalStats._Stats.LevelsOK.Value.ToString() + " OK, " + GlobalStats._Stats.LevelsKO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Products: " + GlobalStats._Stats.ProductsOK.Value.ToString() + " OK, " + GlobalStats._Stats.ProductsKO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("CatalogueNumbers: " + GlobalStats._Stats.CatalogueNumbersOK.Value.ToString() + " OK, " + GlobalStats._Stats.CatalogueNumbersKO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("InLevels: " + GlobalStats._Stats.InlevelsOK.Value.ToString() + " OK, " + GlobalStats._Stats.InlevelsKO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Languages: " + GlobalStats._Stats.LanguagesOK.Value.ToString() + " OK, " + GlobalStats._Stats.LanguagesKO.Value.ToString() + " ERRORS<BR />");
            // These dictionaries may be null, and a null dictionary shows as a count of zero.
            int RLKeysCount;
            if (friendlyURLManager1.RenamedLevels == null)
                RLKeysCount = 0;
            else
                RLKeysCount = friendlyURLManager1.RenamedLevels.Keys.Count;
            Context.Response.Write("RenamedLevels: " + RLKeysCount + "<BR />");
            int RPKeysCount;
            if (friendlyURLManager1.RenamedProducts == null)
                RPKeysCount = 0;
            else
                RPKeysCount = friendlyURLManager1.RenamedProducts.Keys.Count;
            Context.Response.Write("RenamedProducts: " + RPKeysCount + "<BR />");
            Context.Response.Write("FriendlyULRManager_SwtchInstances: " + GlobalStats._Stats.FriendlyURLManager_SwitchInstances.Value.ToString() + "<BR />");
            Context.Response.Write("FriendlyULRManagerCreatedInstances: " + GlobalStats._Stats.FriendlyURLManagerCreatedInstances.Value.ToString() + "<BR />");
            Context.Response.Write("FriendlyULRManagerActiveInstances: " + GlobalStats._Stats.FriendlyURLManagerActiveInstances.Value.ToString() + "<BR />");
            string logsize = "";
            try
            {
                // Reports the size and age of the module log. A file of 3,145,728 bytes created
                // 10.4 days ago shows as 3 MiB in 10 days. Any file error leaves the suffix empty.
                if (!string.IsNullOrEmpty(log.FileName))
                {
                    if (File.Exists(log.FileName))
                    {
                        var fi = new FileInfo(log.FileName);
                        var age = DateTime.Now.Subtract(fi.CreationTime);
                        logsize = ", " + AutoFormatByteSize(fi.Length, true) + " in " + Math.Round(age.TotalDays) + " days";
                    }
                }
            }
            catch { }
            Context.Response.Write("Log: " + log.FileName + " (" + (log.Enabled ? "Enabled" : "Disabled") + logsize + ")<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>Application</H4>");
            Context.Response.Write("ApplicationAge: " + GlobalStats._Stats.ApplicationStart.Timer.ToString() + "<BR />");
            Context.Response.Write("VirtualPath: " + friendlyURLManager1.VirtualServerPath + "<BR />");
            if (Context.Request != null)
                Context.Response.Write("PhysicalApplicationPath: " + Context.Request.PhysicalApplicationPath + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>HTTP Modules</H4>");
            Context.Response.Write("InitializedHTTPModules: " + GlobalStats._Stats.InitializedHTTPModules.Value.ToString() + "<BR />");
            Context.Response.Write("DisposedHTTPModules: " + GlobalStats._Stats.DisposedHTTPModules.Value.ToString() + "<BR />");
            Context.Response.Write("FinishedHTTPModules: " + GlobalStats._Stats.FinishedHTTPModules.Value.ToString() + "<BR />");
            // Active modules are initialised minus disposed, and dead ones are disposed minus
            // finalised. With 10, 7 and 5 the page shows 3 active and 2 dead.
            Context.Response.Write("ActiveHTTPModules: " + (GlobalStats._Stats.InitializedHTTPModules.Value - GlobalStats._Stats.DisposedHTTPModules.Value).ToString() + "<BR />");
            Context.Response.Write("DeadHTTPModules: " + (GlobalStats._Stats.DisposedHTTPModules.Value - GlobalStats._Stats.FinishedHTTPModules.Value).ToString() + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>Requests</H4>");
            Context.Response.Write("TotalRequests: " + GlobalStats._Stats.Requests.Value.ToString() + "<BR />");
            Context.Response.Write("TranslatedRequests: " + GlobalStats._Stats.TranslatedRequests.Value.ToString() + "<BR />");
            Context.Response.Write("UnchangedRequests: " + GlobalStats._Stats.UnchangedRequests.Value.ToString() + "<BR />");
            Context.Response.Write("UntranslatedRequests: " + GlobalStats._Stats.UntranslatedRequests.Value.ToString() + "<BR />");
            Context.Response.Write("FriendlyURLDisabledRequests: " + GlobalStats._Stats.FriendlyURLDisabledRequests.Value.ToString() + "<BR />");
            Context.Response.Write("InShop3Requests: " + GlobalStats._Stats.InShop3Requests.Value.ToString() + "<BR />");
            Context.Response.Write("TestRequests: " + GlobalStats._Stats.TestRequests.Value.ToString() + "<BR />");
            Context.Response.Write("LocalTestRequests: " + GlobalStats._Stats.LocalTestRequests.Value.ToString() + "<BR />");
            Context.Response.Write("WebServiceRequests: " + GlobalStats._Stats.WebServiceRequests.Value.ToString() + "<BR />");
            Context.Response.Write("RedirectedRequests: " + GlobalStats._Stats.RedirectedRequests.Value.ToString() + "<BR />");
            Context.Response.Write("Page404Requests: " + GlobalStats._Stats.Page404Requests.Value.ToString() + "<BR />");
            Context.Response.Write("RedirectedToFriendlyUrlRequests: " + GlobalStats._Stats.RedirectedToFriendlyUrlRequests.Value.ToString() + "<BR />");
            Context.Response.Write("OtherRequests: " + GlobalStats._Stats.OtherRequests.Value.ToString() + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>FriendlyURL creation</H4>");
            Context.Response.Write("FriendlyURLCreated: " + GlobalStats._Stats.FriendlyURLCreated.Value.ToString() + "<BR />");
            Context.Response.Write("FriendlyURLCreationFailed: " + GlobalStats._Stats.FriendlyURLCreationFailed.Value.ToString() + "<BR />");
            // Read once into a local, so the null check and the count use the same object.
            var LocalLevelsFriendlyPathCache = friendlyURLManager1.LevelsFriendlyPathCache;
            if (LocalLevelsFriendlyPathCache is object)
            {
                Context.Response.Write("Paths in cache: " + LocalLevelsFriendlyPathCache.Count.ToString() + "<BR />");
            }
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>FriendlyNames generation</H4>");
            Context.Response.Write("Hromadnych prejmenovani vyrobku: " + GlobalStats._Stats.BatchProductsRenamingCalls.Value.ToString() + "<BR />");
            Context.Response.Write("Hromadnych prejmenovani kategorii: " + GlobalStats._Stats.BatchLevelsRenamingCalls.Value.ToString() + "<BR />");
            Context.Response.Write("<BR />");
            Context.Response.Write("Vyrobku (objektu) hromadne celkem: " + GlobalStats._Stats.BatchAutoFriendlyNames_ProductObjects.OK.Value.ToString() + " OK, " + GlobalStats._Stats.BatchAutoFriendlyNames_ProductObjects.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Vyrobku (nazvu) hromadne celkem: " + GlobalStats._Stats.BatchAutoFriendlyNames_ProductNames.OK.Value.ToString() + " OK, " + GlobalStats._Stats.BatchAutoFriendlyNames_ProductNames.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Kategorii (objektu) hromadne celkem: " + GlobalStats._Stats.BatchAutoFriendlyNames_LevelObjects.OK.Value.ToString() + " OK, " + GlobalStats._Stats.BatchAutoFriendlyNames_LevelObjects.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Kategorii (nazvu) hromadne celkem: " + GlobalStats._Stats.BatchAutoFriendlyNames_LevelNames.OK.Value.ToString() + " OK, " + GlobalStats._Stats.BatchAutoFriendlyNames_LevelNames.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("<BR />");
            Context.Response.Write("Vyrobku (objektu) jednotlive celkem: " + GlobalStats._Stats.AutoFriendlyNames_ProductObjects.OK.Value.ToString() + " OK, " + GlobalStats._Stats.AutoFriendlyNames_ProductObjects.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Vyrobku (nazvu) jednotlive celkem: " + GlobalStats._Stats.AutoFriendlyNames_ProductNames.OK.Value.ToString() + " OK, " + GlobalStats._Stats.AutoFriendlyNames_ProductNames.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Kategorii (objektu) jednotlive celkem: " + GlobalStats._Stats.AutoFriendlyNames_LevelObjects.OK.Value.ToString() + " OK, " + GlobalStats._Stats.AutoFriendlyNames_LevelObjects.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("Kategorii (nazvu) jednotlive celkem: " + GlobalStats._Stats.AutoFriendlyNames_LevelNames.OK.Value.ToString() + " OK, " + GlobalStats._Stats.AutoFriendlyNames_LevelNames.KO.Value.ToString() + " ERRORS<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>Assembly</H4>");
            Context.Response.Write("Location: " + Assembly.GetExecutingAssembly().Location + "<BR />");
            Context.Response.Write("FullName: " + Assembly.GetExecutingAssembly().GetName().FullName + "<BR />");
            Context.Response.Write("Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + "<BR />");
            Context.Response.Write("GAC: " + Assembly.GetExecutingAssembly().GlobalAssemblyCache.ToString() + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>FriendlyURLExtension</H4>");
            // This section only echoes the FURLE_ values from this request's query string,
            // HTML-encoded; the page gathers nothing for it itself.
            Context.Response.Write("Version: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_Version"]) + "<BR />");
            Context.Response.Write("Active: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_Active"]) + "<BR />");
            Context.Response.Write("TotalRequests: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_TotalRequests"]) + "<BR />");
            Context.Response.Write(" - successful: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_SuccessfulRequests"]) + "<BR />");
            Context.Response.Write(" - unsuccessful: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_UnsuccessfulRequests"]) + "<BR />");
            Context.Response.Write("ExcludedFromProcessingRequests: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_FURLEDisabledRequests"]) + "<BR />");
            Context.Response.Write("ProcessedRequests: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_ProcessedRequests"]) + "<BR />");
            Context.Response.Write(" - PhysicalFileRequests: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_PhysicalFiles"]) + "<BR />");
            Context.Response.Write(" - FriendlyURL(possible): " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_FriendlyURLs"]) + "<BR />");
            Context.Response.Write(" - 404 Requests: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_404s"]) + "<BR />");
            string FURLE_Log_Size = "";
            try
            {
                // FURLE_Log is treated as a local file path, and its size and age are reported
                // like the module log's. Failures are swallowed.
                if (!string.IsNullOrEmpty(Context.Request.QueryString["FURLE_Log"]))
                {
                    if (File.Exists(Context.Request.QueryString["FURLE_Log"]))
                    {
                        var fi = new FileInfo(Context.Request.QueryString["FURLE_Log"]);
                        var age = DateTime.Now.Subtract(fi.CreationTime);
                        FURLE_Log_Size = "(" + AutoFormatByteSize(fi.Length, true) + " in " + Math.Round(age.TotalDays) + " days)";
                    }
                }
            }
            catch { }
            Context.Response.Write("Log: " + HttpUtility.HtmlEncode(Context.Request.QueryString["FURLE_Log"]) + FURLE_Log_Size + "<BR />");

            Context.Response.Write("<H4>Last Requests</H4>");
            // LastURLs and ErrorQueue write their own text through ToString.
            Context.Response.Write(GlobalStats._Stats.LastURLs.ToString());

            try
            {
                Context.Response.Write("<H4>Current Requests</H4>");
                Context.Response.Write("Count: " + GlobalStats._Stats.PendingURLs.Count.ToString() + "<BR />");
                // Pending requests are listed inside their own try, so a failure prints its
                // message in place instead of stopping the page.
                Context.Response.Write(GlobalStats._Stats.PendingURLs.ToString(true));
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            try
            {
                Process process = Process.GetCurrentProcess();
                process.Refresh();

                // without process refresh all values return 0!

                Context.Response.Write("<H4>Process</H4>");
                Context.Response.Write("PID: " + process.Id + "<BR />");
                Context.Response.Write("ProcessName: " + process.ProcessName + "<BR />");
                Context.Response.Write("MachineName: " + Environment.MachineName + "<BR />");
                Context.Response.Write("ApplicationPool: " + HttpUtility.HtmlEncode(StringUtils.IsNullOrEmpty(Context.Request.ServerVariables["APP_POOL_ID"], Context.Request.QueryString["FURLE_AppPool"])) + "<BR />");
                Context.Response.Write("Account: " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + "<BR />");
                Context.Response.Write("ProcessMainModule: " + process.MainModule.FileName + "<BR />");
                Context.Response.Write("<BR />");

                Context.Response.Write("StartTime: " + process.StartTime.ToString() + "<BR />");
                Context.Response.Write("Age: " + DateTime.Now.Subtract(process.StartTime).ToString() + "<BR />");
                Context.Response.Write("PriorityClass: " + process.PriorityClass + "<BR />");
                Context.Response.Write("BasePriority: " + process.BasePriority + "<BR />");
                Context.Response.Write("ProcessorTime: " + process.TotalProcessorTime.ToString() + " (UserMode: " + process.UserProcessorTime.ToString() + ", KernelMode: " + process.PrivilegedProcessorTime.ToString() + ")<BR />");
                Context.Response.Write("ProcessHandleCount: " + process.HandleCount.ToString() + "<BR />");
                // The affinity mask of the processors this process may run on, shown as eight
                // hexadecimal digits.
                Context.Response.Write("ProcessorAffinity: 0x" + process.ProcessorAffinity.ToString("X8") + "<BR />");
                Context.Response.Write("<BR />");

                Context.Response.Write("VirtualMemory: " + AutoFormatByteSize(process.VirtualMemorySize64, true) + " (peak: " + AutoFormatByteSize(process.PeakVirtualMemorySize64, true) + ")<BR />");
                Context.Response.Write("WorkingSet: " + AutoFormatByteSize(process.WorkingSet64, true) + " (peak: " + AutoFormatByteSize(process.PeakWorkingSet64, true) + ")<BR />");
                Context.Response.Write("MinWorkingSet: " + AutoFormatByteSize(process.MinWorkingSet.ToInt64(), true) + ", MaxWorkingSet: " + AutoFormatByteSize(process.MaxWorkingSet.ToInt64(), true) + "<BR />");
                Context.Response.Write("PagedMemory: " + AutoFormatByteSize(process.PagedMemorySize64, true) + " (peak: " + AutoFormatByteSize(process.PeakPagedMemorySize64, true) + ")<BR />");
                Context.Response.Write("PagedSystemMemory: " + AutoFormatByteSize(process.PagedSystemMemorySize64, true) + "<BR />");
                Context.Response.Write("NonpagedSystemMemory: " + AutoFormatByteSize(process.NonpagedSystemMemorySize64, true) + "<BR />");
                Context.Response.Write("PrivateMemory: " + AutoFormatByteSize(process.PrivateMemorySize64, true) + "<BR />");
                Context.Response.Write("<BR />");
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace + "<BR />");
            }

            Context.Response.Write("<H4>.NET Performance Counters</H4>");
            // Managed heap size taken before any forced collection. The ForceGarbageCollection
            // option later subtracts the post-collection value from it.
            long TotalMemory = GC.GetTotalMemory(false);

            // A failed counter read returns 0, so the sums below treat a missing heap counter as
            // an empty heap.
            long Size0 = GetPerformanceCounterLongValue(".NET CLR Memory", "Gen 0 heap size", PerformanceCounterCLRMemoryInstanceName);
            long Size1 = GetPerformanceCounterLongValue(".NET CLR Memory", "Gen 1 heap size", PerformanceCounterCLRMemoryInstanceName);
            long Size2 = GetPerformanceCounterLongValue(".NET CLR Memory", "Gen 2 heap size", PerformanceCounterCLRMemoryInstanceName);
            long SizeLOB = GetPerformanceCounterLongValue(".NET CLR Memory", "Large Object Heap size", PerformanceCounterCLRMemoryInstanceName);
            long HeapsSum = GetPerformanceCounterLongValue(".NET CLR Memory", "# Bytes in all Heaps", PerformanceCounterCLRMemoryInstanceName);
            long ProcessPrivateBytes = GetPerformanceCounterLongValue("Process", "Private Bytes", PerformanceCounterProcessInstanceName);
            Context.Response.Write("Performance Counter InstanceName - .NET CLR Memory : " + PerformanceCounterCLRMemoryInstanceName + "<BR />");
            Context.Response.Write("Performance Counter InstanceName - Process: " + PerformanceCounterProcessInstanceName + "<BR />");
            Context.Response.Write("<BR />");

            // Shows the all-heaps counter next to the sum of the four heap counters, and next to
            // that sum minus Gen 0.
            Context.Response.Write("# Bytes in all Heaps: " + FormatByteSize(HeapsSum, SizeUnits.MEBIBYTES) + " (Sum of heaps: " + FormatByteSize(Size0 + Size1 + Size2 + SizeLOB, SizeUnits.MEBIBYTES) + ", Sum w/o Gen0: " + FormatByteSize(Size1 + Size2 + SizeLOB, SizeUnits.MEBIBYTES) + ")<BR />");
            Context.Response.Write("# Total committed Bytes: " + GetPerformanceCounterValueString(".NET CLR Memory", "# Total committed Bytes", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.MebiBytes) + "<BR />");
            Context.Response.Write("# Total reserved Bytes: " + GetPerformanceCounterValueString(".NET CLR Memory", "# Total reserved Bytes", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.MebiBytes) + "<BR />");
            Context.Response.Write("GC.TotalMemory: " + AutoFormatByteSize(TotalMemory, true) + "<BR />");

            // Private bytes minus managed heap bytes gives the estimate of unmanaged memory: 500
            // MiB private and 320 MiB in heaps shows 180 MiB. The line is skipped when either read
            // returned 0.
            if (HeapsSum > 0L && ProcessPrivateBytes > 0L)
                Context.Response.Write("Unmanaged objects commited (estimated): " + FormatByteSize((ProcessPrivateBytes - HeapsSum), SizeUnits.MEBIBYTES) + " (Private bytes: " + FormatByteSize(ProcessPrivateBytes, SizeUnits.MEBIBYTES) + ")<BR />");

            Context.Response.Write("<BR />");
            Context.Response.Write("Gen 0 heap size: " + FormatByteSize(Size0, SizeUnits.MEBIBYTES) + "<BR />");
            Context.Response.Write("Gen 1 heap size: " + FormatByteSize(Size1, SizeUnits.MEBIBYTES) + "<BR />");
            Context.Response.Write("Gen 2 heap size: " + FormatByteSize(Size2, SizeUnits.MEBIBYTES) + "<BR />");
            Context.Response.Write("Large Object Heap size: " + FormatByteSize(SizeLOB, SizeUnits.MEBIBYTES) + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("# Gen 0 Collections: " + GetPerformanceCounterValueString(".NET CLR Memory", "# Gen 0 Collections", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("# Gen 1 Collections: " + GetPerformanceCounterValueString(".NET CLR Memory", "# Gen 1 Collections", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("# Gen 2 Collections: " + GetPerformanceCounterValueString(".NET CLR Memory", "# Gen 2 Collections", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("# of Pinned Objects: " + GetPerformanceCounterValueString(".NET CLR Memory", "# of Pinned Objects", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("# of Sink Blocks in use: " + GetPerformanceCounterValueString(".NET CLR Memory", "# of Sink Blocks in use", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("# GC Handles: " + GetPerformanceCounterValueString(".NET CLR Memory", "# GC Handles", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("# Induced GC: " + GetPerformanceCounterValueString(".NET CLR Memory", "# Induced GC", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("<BR />");

            // Loading counters reuse the instance name resolved for the CLR memory category.
            Context.Response.Write("Current appdomains: " + GetPerformanceCounterValueString(".NET CLR Loading", "Current appdomains", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("Current Assemblies: " + GetPerformanceCounterValueString(".NET CLR Loading", "Current Assemblies", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("Current Classes Loaded: " + GetPerformanceCounterValueString(".NET CLR Loading", "Current Classes Loaded", PerformanceCounterCLRMemoryInstanceName, "N/A", PerformanceCounterStringFormat.Integer) + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>Cache</H4>");
            Context.Response.Write("Cache.Count: " + Context.Cache.Count.ToString() + "<BR />");
            Context.Response.Write("Cache.EffectivePrivateBytesLimit: " + AutoFormatByteSize(Context.Cache.EffectivePrivateBytesLimit, true) + "<BR />");
            Context.Response.Write("<BR />");

            Context.Response.Write("<H4>Assemblies in current AppDomain</H4>");
            // Dynamic assemblies are reported by name because they have no file location. Each
            // assembly is handled in its own try, so one failure does not stop the list.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    if (asm.GetType() == typeof(System.Reflection.Emit.AssemblyBuilder))
                        Context.Response.Write("Dynamic assembly: " + asm.FullName + "<BR />");
                    else
                        Context.Response.Write(asm.Location + "<BR />");
                }
                catch (Exception ex)
                {
                    Context.Response.Write("<SPAN style=\"color: #ff0000\">" + ex.ToString() + "</SPAN><BR />");
                    Context.Response.Write("<SPAN style=\"color: #ff0000\">" + ex.Message + "</SPAN><BR />");
                }
            }
            Context.Response.Write("<BR />");

            try
            {
                var ap = AppDomain.CurrentDomain;
                Context.Response.Write("<H4>Application Domain</H4>");
                Context.Response.Write("ID: " + ap.Id + "<BR />");
                Context.Response.Write("FriendlyName: " + ap.FriendlyName + "<BR />");
                Context.Response.Write("IsDefaultAppDomain: " + ap.IsDefaultAppDomain().ToString() + "<BR />");
                Context.Response.Write("IsFinalizingForUnload: " + ap.IsFinalizingForUnload().ToString() + "<BR />");
                Context.Response.Write("ShadowCopyFiles: " + ap.ShadowCopyFiles.ToString() + "<BR />");
                if (ap.ApplicationIdentity != null)
                    Context.Response.Write("ApplicationFullName: " + ap.ApplicationIdentity.FullName + "<BR />");
                Context.Response.Write("BaseDirectory: " + ap.BaseDirectory + "<BR />");
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace + "<BR />");
            }

            Context.Response.Write("<H4>Last Errors</H4>");
            Context.Response.Write(GlobalStats._Stats.ErrorQueue.ToString());

            try
            {
                // Each optional dump runs only when its checkbox was sent with any non-empty
                // value. Each sits in its own try and prints an exception in place.
                if (!string.IsNullOrEmpty(Context.Request.QueryString["RenamedLevels"]))
                {
                    Context.Response.Write("<H4>Renamed Levels</H4>");
                    if (friendlyURLManager1.RenamedLevels != null)
                    {
                        foreach (RenamedItemValue Value in friendlyURLManager1.RenamedLevels.Values)
                        {
                            Context.Response.Write(string.Format("ItemID={0}, LanguageID={1}, RenamedAutoFriendlyName=\"{2}\", RenamedFriendlyName=\"{3}\"<BR />", Value.ItemID, Value.LanguageID, Value.RenamedAutoFriendlyName, Value.RenamedFriendlyName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            try
            {
                if (!string.IsNullOrEmpty(Context.Request.QueryString["RenamedProducts"]))
                {
                    Context.Response.Write("<H4>Renamed Products</H4>");
                    if (friendlyURLManager1.RenamedProducts != null)
                    {
                        foreach (RenamedItemValue Value in friendlyURLManager1.RenamedProducts.Values)
                        {
                            Context.Response.Write(string.Format("ItemID={0}, LanguageID={1}, RenamedAutoFriendlyName=\"{2}\", RenamedFriendlyName=\"{3}\"<BR />", Value.ItemID, Value.LanguageID, Value.RenamedAutoFriendlyName, Value.RenamedFriendlyName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            try
            {
                if (!string.IsNullOrEmpty(Context.Request.QueryString["FriendlyNamesCatalogue"]))
                {
                    Context.Response.Write("<H4>FriendlyNames Catalogue</H4>");
                    Context.Response.Write("AllStoreID: " + friendlyURLManager1.AllStoreID + "<BR />");
                    Context.Response.Write("UltimateRootParentID: " + friendlyURLManager1.UltimateRootParentID + "<BR />");
                    if (friendlyURLManager1.FriendlyNamesCatalogue != null)
                    {
                        foreach (ItemsTreeKey Key in friendlyURLManager1.FriendlyNamesCatalogue.Keys)
                        {
                            var Value = friendlyURLManager1.FriendlyNamesCatalogue[Key];
                            Context.Response.Write(string.Format("ParentID={0}, Name=\"{1}\", Type={2}, ItemID={3}, LanguageIDs={4}<BR />", Key.ParentID, Key.Name, Value.ItemType, Value.ID, Value.LanguagesString()));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            try
            {
                if (!string.IsNullOrEmpty(Context.Request.QueryString["CatalogueNumbers"]))
                {
                    Context.Response.Write("<H4>Catalogue Numbers</H4>");
                    if (friendlyURLManager1.CatalogueNumbersCatalogue != null)
                    {
                        foreach (string Key in friendlyURLManager1.CatalogueNumbersCatalogue.Keys)
                        {
                            int Value = friendlyURLManager1.CatalogueNumbersCatalogue[Key];
                            Context.Response.Write(string.Format("CatalogueNumber=\"{0}\", ID={1}<BR />", Key, Value));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            try
            {
                if (!string.IsNullOrEmpty(Context.Request.QueryString["Languages"]))
                {
                    Context.Response.Write("<H4>Languages</H4>");
                    if (friendlyURLManager1.LanguagesCatalogue != null)
                    {
                        foreach (var Item in friendlyURLManager1.LanguagesCatalogue)
                        {
                            Context.Response.Write(string.Format("LanguageID={0}, LanguageText=\"{1}\"<BR />", Item.LanguageID, Item.LanguageText));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            try
            {
                if (!string.IsNullOrEmpty(Context.Request.QueryString["LevelsPathCache"]))
                {
                    Context.Response.Write("<H4>LevelsPathCache</H4>");
                    var LocalCache = friendlyURLManager1.LevelsFriendlyPathCache;
                    if (LocalCache is object)
                    {
                        foreach (var Key in LocalCache.Keys)
                        {
                            string FriendlyPathString;
                            // A null cached path prints as /, and otherwise the segments are
                            // joined: [a, b] prints as /a/b.
                            if (LocalCache[Key] is null)
                                FriendlyPathString = "/";
                            else
                                FriendlyPathString = "/" + string.Join("/", LocalCache[Key]);
                            Context.Response.Write(Key.ToString() + "  =>  " + FriendlyPathString + "<br/>");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Context.Response.Write(ex.Message + ex.StackTrace);
            }

            Context.Response.Write("<H4>Management</H4>");
            // The form submits by GET back to the status page, so every field arrives in the query
            // string that the blocks around it read.
            Context.Response.Write("<FORM Action=\"friendlyurlstatus.html\" Method=\"GET\">");
            // Translation test. The entered URL is normalised so its path starts with the virtual
            // server path followed by /inshop, then passed to the manager's string overload. Input
            // and result, or the exception text, are echoed HTML-encoded.
            string FriendlyURLToNativeURLinput = Context.Request.QueryString["FU_To_NU"];
            Context.Response.Write("FriendlyURLToNativeURL <INPUT TYPE=\"text\" NAME=\"FU_To_NU\" Value=\"" + HttpUtility.HtmlAttributeEncode(FriendlyURLToNativeURLinput) + "\"/><BR />");
            if (!string.IsNullOrEmpty(FriendlyURLToNativeURLinput))
            {
                string FriendlyURLToNativeURLoutput;
                try
                {
                    URLParser FriendlyURLToNativeURLurlParser = new URLParser(FriendlyURLToNativeURLinput);
                    string Path = FriendlyURLToNativeURLurlParser.Path;
                    int Pathoffset = 0;
                    string VPath = friendlyURLManager1.VirtualServerPath.ToLower();
                    string FAppDir = friendlyURLManager1.Settings.FriendlyApplicationDir.ToLower();
                    // Inserts /inshop right after the virtual path: with virtual path /shop,
                    // /shop/shoes/x becomes /shop/inshop/shoes/x. When the virtual path is not
                    // empty and the input does not start with it, the exception message is shown
                    // as the result.
                    if (!Path.StartsWith(VPath + "/inshop"))
                    {
                        if (!string.IsNullOrEmpty(VPath))
                        {
                            if (!Path.StartsWith(VPath))
                                throw new Exception("Path " + Path + " doesn't start with VirtualPath " + VPath);
                        }
                        Pathoffset = StringUtils.IsNullOrEmpty(VPath, string.Empty).Length;
                        Path = StringUtils.Insert(Path, "/inshop", Pathoffset);
                        FriendlyURLToNativeURLurlParser.Path = Path;
                    }
                    FriendlyURLToNativeURLinput = FriendlyURLToNativeURLurlParser.ToString();
                    bool success = friendlyURLManager1.FriendlyURLToNativeURL(FriendlyURLToNativeURLinput, out FriendlyURLToNativeURLoutput);
                }
                catch (Exception ex)
                {
                    FriendlyURLToNativeURLoutput = ex.Message + ex.StackTrace;
                }
                Context.Response.Write("<SPAN style=\"color: #ff0000\">" + HttpUtility.HtmlEncode(FriendlyURLToNativeURLinput + " => " + FriendlyURLToNativeURLoutput) + "</SPAN><BR />");

            }
            // A value of -1, or no value, leaves the level alone. Other values are parsed as
            // integers and cast to the enum, which also accepts numbers outside the listed
            // options. A parse error is shown together with the unchanged level.
            string strLoggingPriority = Context.Request.QueryString["LoggingPriority"];
            Context.Response.Write("LoggingPriority <SELECT NAME=\"LoggingPriority\">");
            Context.Response.Write("<OPTION value=\"-1\" selected>No change</OPTION>");
            Context.Response.Write("<OPTION value=\"0\">ALL</OPTION>");
            Context.Response.Write("<OPTION value=\"10\">DETAILED_DEBUG</OPTION>");
            Context.Response.Write("<OPTION value=\"20\">DEBUG</OPTION>");
            Context.Response.Write("<OPTION value=\"50\">LOW</OPTION>");
            Context.Response.Write("<OPTION value=\"100\">NORMAL</OPTION>");
            Context.Response.Write("<OPTION value=\"150\">HIGH</OPTION>");
            Context.Response.Write("<OPTION value=\"200\">ERROR</OPTION>");
            Context.Response.Write("</SELECT><BR />");
            if (!string.IsNullOrEmpty(strLoggingPriority))
            {
                if (strLoggingPriority != "-1")
                {
                    try
                    {
                        log.MinPriority = (LoggingPriority)int.Parse(strLoggingPriority);
                        Context.Response.Write("<SPAN style=\"color: #ff0000\">Current LoggingPriority: " + log.MinPriority.ToString() + "</SPAN><BR />");
                    }
                    catch (Exception ex)
                    {
                        Context.Response.Write("<SPAN style=\"color: #ff0000\">Error " + ex.Message + " during setting of LoggingPriority. Current LoggingPriority: " + log.MinPriority.ToString() + "</SPAN><BR />");
                    }
                }
            }
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"RenamedLevels\" /> Renamed Levels<BR />");
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"RenamedProducts\" /> Renamed Products<BR />");
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"FriendlyNamesCatalogue\" />FriendlyNames Catalogue<BR />");
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"CatalogueNumbers\" />Catalogue Numbers<BR />");
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"Languages\" />Language<BR />");
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"LevelsPathCache\" />LevelsPathCache<BR />");

            bool ForceGC;
            // Any non-empty value asks the manager for a collection. The freed amount is the
            // earlier TotalMemory minus the returned total: 200 MiB before and 150 MiB after shows
            // 50 MiB.
            ForceGC = !string.IsNullOrEmpty(Context.Request.QueryString["ForceGarbageCollection"]);
            Context.Response.Write("<INPUT type=\"checkbox\" name=\"ForceGarbageCollection\" />ForceGarbageCollection<BR />");
            if (ForceGC)
            {
                try
                {
                    long ActualTotalMemory = friendlyURLManager1.ForceGarbageCollection(true);
                    Context.Response.Write("<SPAN style=\"color: #ff0000\">TotalMemory after Garbage collecton: " + AutoFormatByteSize(ActualTotalMemory, true) + "</SPAN><BR />");
                    Context.Response.Write("<SPAN style=\"color: #ff0000\">Released by Garbage collection: " + AutoFormatByteSize(TotalMemory - ActualTotalMemory, true) + "</SPAN><BR />");
                }
                catch (Exception ex)
                {
                    Context.Response.Write("<SPAN style=\"color: #ff0000\">Error " + ex.Message + " during garbage collection.</SPAN><BR />");
                }
            }
            Context.Response.Write("<INPUT type=\"submit\" name=\"Management\" value=\"Send\" />");
            Context.Response.Write("</FORM>");

            Context.Response.Write("</BODY>");
            Context.Response.Write("</HTML>");
        }

        /// <summary>
        /// Opens a read-only counter, takes a single sample and disposes of the counter. Any
        /// failure, such as a missing category, counter or instance, yields null.
        /// </summary>
        private static float? GetPerformanceCounterValue(string Category, string Name, string Instance)
        {
            try
            {
                using (var Counter = new PerformanceCounter(Category, Name, Instance, true))
                {
                    return Counter.NextValue();
                }
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Renders a sample in the chosen format, or returns DefaultString when the read failed.
        /// AutoBytes and MebiBytes first round the float to whole bytes.
        /// </summary>
        private static string GetPerformanceCounterValueString(string Category, string Name, string Instance, string DefaultString, PerformanceCounterStringFormat Format)
        {
            var Value = GetPerformanceCounterValue(Category, Name, Instance);
            if (!Value.HasValue)
            {
                return DefaultString;
            }
            else
            {
                switch (Format)
                {
                    case PerformanceCounterStringFormat.AutoBytes:
                        {
                            return AutoFormatByteSize(Convert.ToInt64(Math.Round(Value.Value)), true);
                        }

                    case PerformanceCounterStringFormat.MebiBytes:
                        {
                            return FormatByteSize(Convert.ToInt64(Math.Round(Value.Value)), SizeUnits.MEBIBYTES);
                        }

                    case PerformanceCounterStringFormat.Integer:
                        {
                            return Math.Round(Value.Value).ToString();
                        }

                    case PerformanceCounterStringFormat.Float:
                    default:
                        {
                            return Value.Value.ToString();
                        }
                }
            }
        }

        /// <summary>
        /// Returns the sample rounded to a long. Both a failed read and a failed conversion give 0,
        /// so callers cannot tell a zero reading from a missing one.
        /// </summary>
        private static long GetPerformanceCounterLongValue(string Category, string Name, string Instance)
        {
            try
            {
                var Value = GetPerformanceCounterValue(Category, Name, Instance);
                if (!Value.HasValue)
                    return default;

                return Convert.ToInt64(Math.Round(Value.Value));
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// The unit is picked from the absolute value, so a negative difference gets the unit of
        /// its magnitude and keeps its sign in the printed number. Binary example: 1,536 is below
        /// 1,048,576, so it prints as 1.5 KiB.
        /// </summary>
        private static string AutoFormatByteSize(long Size, bool BinaryUnits)
        {
            var Size2 = Math.Abs(Size);
            if (BinaryUnits)
            {
                if (Size2 < 1024L)
                    return FormatByteSize(Size, SizeUnits.BYTES);
                else if (Size2 < 1024L * 1024L)
                    return FormatByteSize(Size, SizeUnits.KIBIBYTES);
                else if (Size2 < 1024L * 1024L * 1024L)
                    return FormatByteSize(Size, SizeUnits.MEBIBYTES);
                else if (Size2 < 1024L * 1024L * 1024L * 1024L)
                    return FormatByteSize(Size, SizeUnits.GIBIBYTES);
                else
                    return FormatByteSize(Size, SizeUnits.TEBIBYTES);
            }
            else
            {
                // Decimal example: 1,500 is at least 1,000 and below 1,000,000, so it prints in kB
                // as 1.5.
                if (Size2 < 1000L)
                    return FormatByteSize(Size, SizeUnits.BYTES);
                else if (Size2 < 1000L * 1000L)
                    return FormatByteSize(Size, SizeUnits.KILOBYTES);
                else if (Size2 < 1000L * 1000L * 1000L)
                    return FormatByteSize(Size, SizeUnits.MEGABYTES);
                else if (Size2 < 1000L * 1000L * 1000L * 1000L)
                    return FormatByteSize(Size, SizeUnits.GIGABYTES);
                else
                    return FormatByteSize(Size, SizeUnits.TERABYTES);
            }
        }

        /// <summary>
        /// Decimal units scale through custom numeric format strings: each comma directly before
        /// the decimal point divides by 1000, so #,#,#,0,,.## turns 2,500,000 into 2.5 MB, and the
        /// other commas only group digits. Binary units divide by a power of two instead.
        /// Separators follow the current culture.
        /// </summary>
        private static string FormatByteSize(long Size, SizeUnits Unit)
        {
            string ret;
            switch (Unit)
            {
                case SizeUnits.BYTES:
                    {
                        ret = Size.ToString("#,#,#,#,#,0") + " B";
                        break;
                    }

                case SizeUnits.KILOBYTES:
                    {
                        ret = Size.ToString("#,#,#,#,0,.##") + " kB";
                        break;
                    }

                case SizeUnits.KIBIBYTES:
                    {
                        ret = (Size / Math.Pow(2d, 10d)).ToString("#,#,#,#,0.##") + " KiB";
                        break;
                    }

                case SizeUnits.MEGABYTES:
                    {
                        ret = Size.ToString("#,#,#,0,,.##") + " MB";
                        break;
                    }

                case SizeUnits.MEBIBYTES:
                    {
                        // 5,242,880 divided by 2 to the 20th is 5, printed as 5 MiB.
                        ret = (Size / Math.Pow(2d, 20d)).ToString("#,#,#,0.##") + " MiB";
                        break;
                    }

                case SizeUnits.GIGABYTES:
                    {
                        ret = Size.ToString("#,#,0,,,.##") + " GB";
                        break;
                    }

                case SizeUnits.GIBIBYTES:
                    {
                        ret = (Size / Math.Pow(2d, 30d)).ToString("#,#,0.##") + " GiB";
                        break;
                    }

                case SizeUnits.TERABYTES:
                    {
                        ret = Size.ToString("#,0,,,,.##") + " TB";
                        break;
                    }

                case SizeUnits.TEBIBYTES:
                    {
                        ret = (Size / Math.Pow(2d, 40d)).ToString("#,0.##") + " TiB";
                        break;
                    }

                default:
                    {
                        ret = Size.ToString("#,#,#,#,#,0") + " B";
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Cuts everything from the first case-insensitive pwd or password key, whichever comes
        /// first, to the end of the string. Server=a;Database=b;Password=c;Timeout=5 becomes
        /// Server=a;Database=b;, so later settings are dropped too. Null is returned as null.
        /// </summary>
        private static string RemovePasswordFromCS(string CS)
        {
            if (CS is null)
                return null;
            int idx = CS.IndexOf("pwd", StringComparison.OrdinalIgnoreCase);
            int idx2 = CS.IndexOf("password", StringComparison.OrdinalIgnoreCase);
            if (idx < 0 || (idx2 >= 0 && idx2 < idx))
                idx = idx2;
            if (idx >= 0)
                return CS.Remove(idx);
            else
                return CS;
        }

        /// <summary>
        /// Carries out the delivery the manager chose. An empty URL is refused unless the type
        /// needs none, that is None or Http404NotFound, and a type without a case here does
        /// nothing. The status-code variants only set headers and clear output, leaving the end of
        /// the response to the caller.
        /// </summary>
        public void Redirect(string NewURL, RedirectionType RedirectionType)
        {
            if (string.IsNullOrEmpty(NewURL) && RedirectionType != Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.None && RedirectionType != Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.Http404NotFound)
            {
                throw new ArgumentException("Nepřípustné parametry přesměrování: LevelType=" + RedirectionType.ToString() + ", FriendlyURL=" + NewURL);
            }
            switch (RedirectionType)
            {
                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.None:
                    {
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.IISRewriteRewritePath:
                    {
                        Redirect_RewritePath(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.ServerTransfer:
                    {
                        Redirect_ServerTransfer(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.ResponseRedirect:
                    {
                        Redirect_ResponseRedirect(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.Http301Moved:
                    {
                        Redirect_HTTP301(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.Http302Found:
                    {
                        Redirect_HTTP302(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.Http307TemporaryRedirect:
                    {
                        Redirect_HTTP307(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.Http404NotFound:
                    {
                        // The 404 variant ignores the URL and writes a short body itself.
                        Redirect_HTTP404(null);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.HTMLMeta:
                    {
                        Redirect_HTMLMeta(NewURL);
                        break;
                    }

                case Quaretix.InShop.Modules.UrlRewriteMicropipeline.RedirectionType.HTMLJavaScript:
                    {
                        Redirect_HTMLJavaScript(NewURL);
                        break;
                    }
            }
        }

        /// <summary>
        /// Shorthand for an internal rewrite, the default kind of delivery.
        /// </summary>
        public void Redirect(string NewURL)
        {
            Redirect(NewURL, RedirectionType.IISRewriteRewritePath);
        }

        /// <summary>
        /// Internal rewrite: ASP.NET carries on with the new path, and the client sees no redirect.
        /// </summary>
        private void Redirect_RewritePath(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.RewritePath(NewURL);
        }

        /// <summary>
        /// Overload that sets path info and query separately. It is used for the page404 target and
        /// for forwarding the shop.aspx action.
        /// </summary>
        private void Redirect_RewritePath(string NewURL, string PathInfo, string QueryString)
        {
            HttpContext Context = HttpContext.Current;
            Context.RewritePath(NewURL, PathInfo, QueryString);
        }

        private void Redirect_ServerTransfer(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Server.Transfer(NewURL);
        }

        /// <summary>
        /// With endResponse false, Response.Redirect sends the redirect without ending the
        /// response, so BeginRequest continues with its own checks.
        /// </summary>
        private void Redirect_ResponseRedirect(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.Redirect(NewURL, false);
        }

        /// <summary>
        /// The 301, 302 and 307 variants set the Location header and status on a cleared response.
        /// They write no body and do not end the response.
        /// </summary>
        private void Redirect_HTTP301(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.RedirectLocation = NewURL;
            Context.Response.StatusCode = 301;
            Context.Response.StatusDescription = "Moved Permanently";
        }

        private void Redirect_HTTP302(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.RedirectLocation = NewURL;
            Context.Response.StatusCode = 302;
            Context.Response.StatusDescription = "Moved Temporarily";
        }

        private void Redirect_HTTP307(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.RedirectLocation = NewURL;
            Context.Response.StatusCode = 307;
            Context.Response.StatusDescription = "Temporary Redirect";
        }

        private void Redirect_HTTP404(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.StatusCode = 404;
            Context.Response.StatusDescription = "Not Found";
            Context.Response.ContentType = "text/html";
            Context.Response.Write("404 Page Not Found.");
        }

        /// <summary>
        /// A meta refresh with a zero-second delay. The URL is attribute-encoded because it sits
        /// inside the content attribute.
        /// </summary>
        private void Redirect_HTMLMeta(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.Write("<HTML><HEAD><META http-equiv=\"REFRESH\" content=\"0;url=" + HttpUtility.HtmlAttributeEncode(NewURL) + "\"></HEAD><BODY></BODY></HTML>");
        }

        /// <summary>
        /// The URL is escaped first for a JavaScript string literal, then for the HTML attribute
        /// that holds the script.
        /// </summary>
        private void Redirect_HTMLJavaScript(string NewURL)
        {
            HttpContext Context = HttpContext.Current;
            Context.Response.Clear();
            Context.Response.Write("<HTML><HEAD></HEAD><BODY OnLoad=\"window.location='" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(NewURL)) + "';\"></BODY></HTML>");
        }

        /// <summary>
        /// Calls to it are kept only where the DEBUG symbol is defined. It replaces OldURL with a
        /// URL given directly.
        /// </summary>
        [Conditional("DEBUG")]
        private void GetDebugURL(string URL)
        {
            OldURL = new URLParser(URL);
        }

        /// <summary>
        /// IIS7 na některých řadičích nepřečte vícenásobné tečky v URL.
        /// Pokud se tedy setkám s řetězcem _DotCount=###_, vyrobím ho zpět na tečky.
        /// Nemělo by se to dít zde, měl by to dělat fakt core, ale není to možné,
        /// protože by fakt core se doplnil lomítky.
        /// </summary>
        /// <param name="S">Vstup/Výstup</param>
        private void RestoreMultipleDots(ref string S)
        {
            // Example: a_DotCount=3_b becomes a...b. The count is read between the ten characters
            // of _DotCount= and the next underscore. A negative count yields no dots, so the
            // marker simply disappears. A count that does not parse, or a missing closing
            // underscore, leaves the text as it is. The search then resumes one character after
            // where the marker started.
            if (string.IsNullOrEmpty(S)) return;
            int idx1 = S.IndexOf("_DotCount=");
            while (!(idx1 < 0))
            {
                int idx2 = S.IndexOf("_", idx1 + 1);
                if (!(idx2 < 0))
                {
                    int dcount;
                    if (int.TryParse(S.Substring(idx1 + 10, idx2 - idx1 - 10), out dcount))
                    {
                        dcount = Math.Min(dcount, 50); // Rozumný limit, aby uživatel nemohl vyrobit *.*.*.*....*.*.*.*
                        var sb = new StringBuilder();
                        for (int i = 0; i < dcount; i++)
                            sb.Append(".");
                        if (idx1 > 0)
                            sb.Insert(0, S.Substring(0, idx1));
                        if (idx2 < S.Length - 1)
                            sb.Append(S.Substring(idx2 + 1, S.Length - idx2 - 1));
                        S = sb.ToString();
                    }
                }

                idx1 = S.IndexOf("_DotCount=", idx1 + 1);
            }
        }

        /// <summary>
        /// The finaliser counts modules the garbage collector has finished with. The status page
        /// subtracts that count from the disposed count to show dead modules.
        /// </summary>
        ~FriendlyURLHTTPModule()
        {
            try
            {
                GlobalStats._Stats.FinishedHTTPModules.Inc();
            }
            catch { }
        }
    }
}
