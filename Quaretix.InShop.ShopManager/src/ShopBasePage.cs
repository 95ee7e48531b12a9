/*
 * Serves every shop web page as a Web Forms base page. The first parsed child or OnInit creates a
 * per-request ShopManager and updates the shared page counters. GetLayoutInfo then either ends the
 * response early with JSON, a 304 or a redirect, or loads the layout template under a
 * per-directory lock and instantiates it into the page. OnLoad adds no-cache and security headers
 * from appSettings, and Render fills the head with the base tag, stylesheets, cached head controls
 * and optional scripts before output. ShopBasePageUnload disposes the ShopManager and settles the
 * counters when the request ends.
 */
namespace Quaretix.InShop.ShopManager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Threading;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Modules;
    using Quaretix.InShop.Components;
    using Quaretix.InShop.Misc;
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.Misc.General;
    using Quaretix.InShop.Misc.General.Logging;
    using static Quaretix.InShop.Misc.GlobalConstants;

    #region ShopBasePage : ShopManagedPage
    /// <summary>
    /// Zakladni trida pro moduly InShopWeb. 
    /// </summary>
    public class ShopBasePage : Page, IInShopBasePage, System.Web.UI.ICallbackEventHandler {

        /// <summary>
        /// Cache na zamky pro kompilaci templatů.
        /// </summary>
        private static ConcurrentDictionary<string, TemplateLock> _templateLocks = new ConcurrentDictionary<string, TemplateLock>();

        /// <summary>
        /// Pole znamych hlavicek, ktere nemaji za ukol generovat HTML kod v headeru (neprenaseji se do core aplikace).
        /// </summary>
        private static string[] KNOWN_HEADERS = new string[] { "strict-transport-security", "content-security-policy", "x-frame-options" };

        /// <summary>
        /// Trida zastupujici zamek pro jeden template.
        /// </summary>
        public class TemplateLock {
            /// <summary>
            /// Pocet cekatelu na zamek.
            /// </summary>
            private long _WaitingCounter = 0;

            /// <summary>
            /// Zachyceny cas zahajeni zamku.
            /// </summary>
            private long _lockStart = DateTime.Now.Ticks;

            /// <summary>
            /// Inc pocet cekatelu.
            /// </summary>
            internal void IncWaitingCounter() {
                // Only the first waiter, seen while the counter is still zero, restarts the clock.
                // LockStart therefore marks when queuing began, and the wait that LockTemplate
                // logs covers the whole queue; later waiters only raise the count.
                if (WaitingCounter == 0) {
                    Interlocked.Exchange(ref _lockStart, DateTime.Now.Ticks);
                }
                // LockTemplate raises the count just before a blocking wait. It clears the count
                // with ResetWaitingCounter when some thread obtains the lock.
                Interlocked.Increment(ref _WaitingCounter);
            }

            /// <summary>
            /// Sniziti poctu cekatelu.
            /// </summary>
            internal void DecWaitingCounter() {
                Interlocked.Decrement(ref _WaitingCounter);
            }

            /// <summary>
            /// Vynulovani counteru a zahajeni zamku.
            /// </summary>
            internal void ResetWaitingCounter() {
                // Called by the thread that has just entered the Monitor. Waiters are forgotten
                // and LockStart becomes the moment the current holder got the lock, which
                // getTemplateLock compares against its ten-minute limit.
                Interlocked.Exchange(ref _WaitingCounter, 0);
                Interlocked.Exchange(ref _lockStart, DateTime.Now.Ticks);
            }

            /// <summary>
            /// Pocet pokusu o pristup k zamku. Pokud je vetsi nez 0, tak vnejsi cteni ceka.
            /// </summary>
            public long WaitingCounter {
                // The TemplateLock instance itself is the Monitor target in LockTemplate.
                // Interlocked.Read gives an untorn 64-bit read even in a 32-bit process.
                // LockTemplate lets a new request queue only while this value is below 20.
                get { return Interlocked.Read(ref _WaitingCounter); }
            }

            /// <summary>
            /// Poslednos zahajeni zapisu / cteni (podle povahy zamku)
            /// </summary>
            public DateTime LockStart {
                get {
                    // The ticks are kept as a long so they can be swapped with Interlocked. The
                    // DateTime is rebuilt from them on every read, and callers subtract it from
                    // DateTime.Now to get a duration.
                    long ticks = Interlocked.Read(ref _lockStart);
                    DateTime ret = new DateTime(ticks);
                    return ret;
                }
            }
        }

        #region Instance variables

        /// <summary>
        /// Zakladni trida pro spolupraci s databazi.
        /// </summary>
        private ShopManager shopManager;
        #endregion Instance variables

        #region properties

        /// <summary>
        /// Instance <see cref="ShopManager">objektu ShopManager</see>, ktery je pro tuto stranku specificky.
        /// </summary>
        public ShopManager ShopManager {
            // Null until InitializeComponent creates the manager, and null again after
            // ShopBasePageUnload disposes it. That is why most members test it before use.
            get { return shopManager;  }
            set {
                shopManager = value;
            }
        }


        /// <summary>
        /// Okamžik, kdy stránka vznikla. Pomocná proměnná pro zápis do logu
        /// </summary>
        DateTime _Started = DateTime.Now;
        /// <summary>
        /// Becomes true once RemoveHeaderControl has replaced the head's controls with a single
        /// literal holding their rendered HTML. From then on, removals edit that text instead of
        /// the control tree.
        /// </summary>
        bool     _headerRendered = false;
        /// <summary>
        /// The rendered head HTML kept for the literal with ID mainheadersource. Each later removal
        /// rewrites this text and copies it back into the literal.
        /// </summary>
        string   _headerInnerSource = string.Empty;


        /// <summary>
        /// Jedná se o textový template, tedy žádná kompilovaný part (místo jednogo bytu)
        /// </summary>
        public bool IsTextTemplate {
            get { return isTextTemplate;  }
            set { isTextTemplate = value; }
        }
        /// <summary>
        /// Container for the instantiated layout template, set only by GetLayoutInfo after a
        /// template is loaded. A non-null value stops AddParsedSubObject and OnInit from loading
        /// the layout again. While no template has been loaded it stays null, so those callers call
        /// GetLayoutInfo again.
        /// </summary>
        Control dummy = null;

        #endregion properties

        #region Public Instance Variables
        bool isTextTemplate=false;

        private const string category = "<Quaretix.InShop.Modules.Page>";

        /// <summary>
        /// AddParsedSubObject sets hasHtmlForm when the markup contains a server form. Together
        /// with hasShopForms, it decides where OnInit, LoadPageStateFromPersistenceMedium and
        /// SavePageStateToPersistenceMedium keep view state.
        /// </summary>
        public bool hasShopForms = false;
        public bool hasHtmlForm = false;
        /// <summary>
        /// Nastaveno v intitialize, pokud jsme v serverovem formu
        /// Nastaveno true, opt jako select atd, jsme mimo formular a muzeme renderovat libovolne controly
        /// </summary>
        public bool inServerForm = false;

        /// <summary>
        /// Jmeno formulare, ktery zpusobil PostBack.  Jedna-li se o HtmlForm, hodnota PostBackForm bude prazdna.
        /// </summary>
        [Category(category),
        Description("Jmeno formulare, ktery zpusobil PostBack.  Jedna-li se o HtmlForm, hodnota PostBackForm bude prazdna.")]
        public string PostBackForm {
            get {
                return postBackForm;
            }
        }
        /// <summary>
        /// ViewState token to restore at next postback
        /// </summary>
        public string viewState = "";

        /// <summary>
        /// An empty value makes LoadPageStateFromPersistenceMedium fall back to standard view state
        /// loading. A non-empty value makes it deserialize the posted __VIEWSTATE field itself.
        /// When shop forms save state, the serialized text goes into the viewState field above.
        /// </summary>
        public string postBackForm = "";

        /// <summary>
        /// Zpusob sledovani ViewState
        /// </summary>
        [
        Category(category),
        DefaultValue(ViewStateEnum.SessionOnly),
        Description("Zpusob sledovani ViewState.  SessionOnly (Default), EachInstance a UpLevelSingle.")
        ]
        public ViewStateEnum ViewStateType {
            get { return viewStateType; }
            set { viewStateType = value; }
        }

        /// <summary>
        /// Připojené informace týkající se layoutu
        /// </summary>
        public LayoutInfo LayInfo = null;
        #endregion Public Instance Variables

        #region Nonpublic variables
        /// <summary>
        /// The viewStateType.
        /// </summary>
        private ViewStateEnum viewStateType;

        /// <summary>
        /// Zda se ke statickym souborum pripojuje timestamp (nactena hodnota z konfigurace)
        /// </summary>
        private static bool? _AppendTimestampToStaticFilesEnabled;

        /// <summary>
        /// Taken by InitializeComponent when the ShopManager is created. ShopBasePageUnload
        /// subtracts it from the current time to decide whether the request counts as a 10-second
        /// or a 30-second long page.
        /// </summary>
        private DateTime _requestStartTime;
        /// <summary>
        /// Tokens returned by IncCounter on the unfinished-page counters. ShopBasePageUnload hands
        /// each one back to DecCounter, so the request stops counting as unfinished.
        /// </summary>
        private TimeSpanCounterToken _unfinished24CounterToken; 
        private TimeSpanCounterToken _unfinished1CounterToken;
        private TimeSpanCounterToken _unfinished10CounterToken;
        /// <summary>
        /// Tokens obtained with GetToken when the request starts. At unload they increment the
        /// matching long-page counters, and only when the request ran longer than 30 s (these
        /// three) or 10 s (the next three).
        /// </summary>
        private TimeSpanCounterToken _long30sPages10Token;
        private TimeSpanCounterToken _long30sPages60Token;
        private TimeSpanCounterToken _long30sPages24Token;
        private TimeSpanCounterToken _long10sPages10Token;
        private TimeSpanCounterToken _long10sPages60Token;
        private TimeSpanCounterToken _long10sPages24Token;

        /// <summary>
        /// Cache for headerContainsIncludeTemplate. It is null until the head is first scanned,
        /// then holds the scan result for the rest of the request.
        /// </summary>
        private bool? _headerContainsIncludeTemplate = null;
        #endregion Nonpublic variables

        #region constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// 
        public ShopBasePage()
        {
            #region configure viewstate global

            string key = "Quaretix.InShop.Modules.ViewState";

            string configValue = System.Configuration.ConfigurationManager.AppSettings[key];

            // The setting is matched case-insensitively through ToUpper. For example,
            // 'eachInstance' selects EachInstance and 'uplevelsingle' selects UpLevelSingle, while
            // a missing or unrecognized value falls back to SessionOnly.
            if (configValue == null)
            {
                viewStateType = ViewStateEnum.SessionOnly;

            }
            else if (configValue.ToUpper() == "EACHINSTANCE")
            {
                viewStateType = ViewStateEnum.EachInstance;
            }
            else if (configValue.ToUpper() == "UPLEVELSINGLE")
            {
                viewStateType = ViewStateEnum.UpLevelSingle;
            }
            else
            {
                viewStateType = ViewStateEnum.SessionOnly;
            }
            #endregion
        }
        #endregion constructors

        #region Overrides

        #region AddParsedSubObject

        /// <summary>
        /// The page parser calls this for each top-level parsed object, before OnInit, so the
        /// ShopManager and the layout are prepared as soon as the first object arrives.
        /// InitializeComponent does nothing once the manager exists.
        /// </summary>
        protected override void AddParsedSubObject(Object obj)
        {
            InitializeComponent();

            // GetLayoutInfo may end the response right here (JSON, redirect or lock failure),
            // before the page reaches OnInit.
            if (dummy == null)  //Any Tag could be processed
                GetLayoutInfo();

            // Recorded for OnInit and the view state methods: a server form means the standard
            // hidden-field view state can be used.
            if (obj is HtmlForm)
            {
                hasHtmlForm = true;
            }

            base.AddParsedSubObject(obj);
        }

        #endregion AddParsedSubObject


        #region CreateControlCollection

        protected override ControlCollection CreateControlCollection()
        {
            return base.CreateControlCollection();
        }

        #endregion CreateControlCollection


        #region OnInit

        protected override void OnInit(EventArgs e)
        {
            //Handler UnLoad musí být zaregistrován jako první
            this.Unload += new EventHandler(ShopBasePageUnload);

            // Pages with no parsed children never reach AddParsedSubObject. For them, the
            // ShopManager and the counters are set up here at the latest.
            InitializeComponent();

            if (shopManager != null) {
                shopManager.DebugToDB("Page processing initialized");

                // Shop forms without a server form have no form to carry view state, so the page
                // registers its view state handling itself.
                if (hasShopForms && !hasHtmlForm) RegisterViewStateHandler();

                // Hook for subclasses, called after the ShopManager exists and before the layout
                // is loaded.
                InitPage();
                //Pokud je druh stranky XML, tak nebude vubec nacitat layout
                if (dummy == null) GetLayoutInfo();

            }

            base.OnInit(e);

            // The Load handler does nothing. ShopBasePageUnload detaches it together with the
            // Unload handler.
            this.Load += new EventHandler(ShopBasePageLoad);
        }


        /// <summary>
        /// Muže se overridnout, aby se získaly DALŠÍ informace
        /// </summary>
        protected virtual void InitPage()
        {
        }
        #endregion OnInit


        #region LoadPageStateFromPersistenceMedium

        /// <summary>
        /// Mirrors SavePageStateToPersistenceMedium. In SessionOnly mode the state comes from the
        /// single Session slot 'ViewState', so it is whatever the last page saved in this session.
        /// With shop forms and a named post-back form, the posted __VIEWSTATE text is deserialized
        /// by a LosFormatter with MAC checking keyed by ViewStateUserKey, the same settings used
        /// when saving. Otherwise the standard mechanism loads it.
        /// </summary>
        protected override Object LoadPageStateFromPersistenceMedium()
        {
            Object obj = null;

           if (ViewStateType == ViewStateEnum.SessionOnly) {
                obj = Session["ViewState"];
                return obj; 
            } else if (hasShopForms) {
                if (PostBackForm.Equals("")) {
                    return base.LoadPageStateFromPersistenceMedium();
                } else {
                    LosFormatter lf = new LosFormatter(true, ViewStateUserKey);
                    return lf.Deserialize(Request["__VIEWSTATE"]);
                }
            } else {
                obj = base.LoadPageStateFromPersistenceMedium();
                return obj;
            }

        }
        #endregion LoadPageStateFromPersistenceMedium


        #region LoadViewState

        protected override void LoadViewState(Object savedState)
        {
            base.LoadViewState(savedState);
        }
        #endregion LoadViewState


        #region LoadControlState

        protected override void LoadControlState(Object savedState)
        {
            base.LoadControlState(savedState);
        }
        #endregion LoadControlState


        #region EnsureChildControls

        protected override void EnsureChildControls()
        {
            base.EnsureChildControls();       
        
            ControlCollection cc = Controls;   //Nactu vice controlu
        }
        #endregion EnsureChildControls


        #region OnLoad
        /// <summary>
        /// Expects shopManager to be set, as OnInit ensures. Response.Buffer holds output back so
        /// that headers and status can still change while the page is built.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Response.Buffer = true;

            // ShopManager.ResponseExpirySet lets code that has already chosen a caching policy
            // keep it.
            if (!shopManager.ResponseExpirySet) {
                //Response cache expiration policy
                try {
                    // Four settings together keep browsers and proxies from reusing the page: an
                    // absolute expiry one day in the past, a relative expiry of -1500 minutes,
                    // no-cache and no-store. Any exception here is ignored.
                    Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
                    Response.Expires = -1500;
                    Response.CacheControl = "no-cache";
                    Response.Cache.SetNoStore();
                }
                catch { }
            }

            // Each header method adds its header only when the response does not carry it yet.
            // Values set earlier in the request therefore win over configuration.
            EnsureSecurityHeaders();

            base.OnLoad(e);

            shopManager.DebugToDB("Completed");
        }
        #endregion OnLoad

        #region EnsureSecurityHeaders 

        /// <summary>
        /// Zajistění odeslání security headers 
        /// </summary>
        private void EnsureSecurityHeaders() {
            // 'headers.security.enabled' is the master switch. It stays on unless the setting is 0
            // or false, as parsed by the boolean getWebConfigValue.
            bool addHeaders = getWebConfigValue("headers.security.enabled", true);
            if (addHeaders) {
                EnsureStrictTransferSecurityHeader();
                EnsureXFrameOptionsHeader();
                EnsureCSPolicyHeader();
                RemoveIISHeader();
                SupplyOtherHeaders();
            }
        }

        /// <summary>
        /// Odstranění headeru X aspnet version 
        /// </summary>
        private void RemoveIISHeader() {
            // Server and x-aspnet-version are removed only when present, and only while a current
            // HttpContext exists, since the headers are reached through it.
            if (System.Web.HttpContext.Current != null) {
                string[] removeHeaders = new string[] { "Server", "x-aspnet-version" };
                foreach (string removeHeader in removeHeaders) {
                    string x = System.Convert.ToString(System.Web.HttpContext.Current.Response.Headers[removeHeader]);
                    // odstranim pokud je vyplnena
                    if (!string.IsNullOrEmpty(x))
                        System.Web.HttpContext.Current.Response.Headers.Remove(removeHeader);
                }
            }
        }

        /// <summary>
        /// Zajistujeme Strict Security Transport Header
        /// </summary>
        private void EnsureStrictTransferSecurityHeader() {
            // Strict-Transport-Security is sent only on a secure connection and only when the
            // ShopManager says HTTPS is required. Its max-age of 31536000 seconds is 365 days.
            if (System.Web.HttpContext.Current != null) {
                // pokud ano, tak je treba zajistit hlavicku
                if (System.Web.HttpContext.Current.Request.IsSecureConnection) {
                    // pokud je  to WEB, tak odesleme poznamku o omezeni na HTTPS
                    if (shopManager != null && shopManager.IsHttpsRequired) {
                        // je jiz tato hlavicka nastavena?
                        string x = string.Empty;
                        // A failure while reading the existing value leaves x empty, so the header
                        // is then added.
                        try {
                            x = System.Convert.ToString(System.Web.HttpContext.Current.Response.Headers["Strict-Transport-Security"]);
                        }
                        catch (System.Exception) {
                        }
                        if (string.IsNullOrEmpty(x))
                            System.Web.HttpContext.Current.Response.Headers.Add("Strict-Transport-Security", "max-age=31536000");
                    }
                }
            }

        }

        /// <summary>
        /// Zajistujeme Axis-Frame-Opsion h. (ochranu)
        /// </summary>
        private void EnsureXFrameOptionsHeader() {

            // X-Frame-Options comes from 'headers.x-frame-options' and defaults to 'allow'. The
            // value allow in any letter case, or an empty value, sends no header, while any other
            // text such as SAMEORIGIN is sent verbatim.
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Response != null) {
                if (shopManager != null) {
                    string x = System.Convert.ToString(System.Web.HttpContext.Current.Response.Headers["X-Frame-Options"]);
                    if (string.IsNullOrEmpty(x)) {
                        x = getWebConfigValue("headers.x-frame-options", "allow");
                        if (!string.IsNullOrEmpty(x)) {
                            if (x.ToLower() != "allow")
                                System.Web.HttpContext.Current.Response.Headers.Add("X-Frame-Options", x);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zajistujeme Content-Security-Policy header
        /// </summary>
        private void EnsureCSPolicyHeader() {
            // Content-Security-Policy is sent only when 'headers.Content-Security-Policy' holds a
            // non-empty value; there is no built-in default policy.
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Response != null) {
                if (shopManager != null) {
                    string x = System.Convert.ToString(System.Web.HttpContext.Current.Response.Headers["Content-Security-Policy"]);
                    if (string.IsNullOrEmpty(x)) {
                        x = getWebConfigValue("headers.Content-Security-Policy", "");
                        if (!string.IsNullOrEmpty(x)) {
                                System.Web.HttpContext.Current.Response.Headers.Add("Content-Security-Policy", x);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Pridani hodnot hlavicek 
        /// </summary>
        private void SupplyOtherHeaders() {
            // Every appSettings key starting with 'headers.' in any case becomes a response header
            // named by the rest of the key. For example, 'headers.X-Content-Type-Options' =
            // 'nosniff' adds X-Content-Type-Options: nosniff. Names in KNOWN_HEADERS are skipped,
            // and a header already on the response or an empty value is left alone.
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Response != null) {
                if (shopManager != null) {
                //zapracovani dalsich hlavicek, pokud je jeste neznas
                foreach (string s in System.Web.Configuration.WebConfigurationManager.AppSettings.AllKeys) {
                    if (s.ToLower().StartsWith("headers.")) {
                            // zkusim bud jakou uz konfigurace obsahuje
                            string x = s.Substring(8);
                            // The substring starts at 8, the length of 'headers.'. A key that is
                            // exactly 'headers.' leaves an empty name and is ignored.
                            if (!string.IsNullOrEmpty(x)) {
                            // pokud se nejedna o jednu ze znamych, ktere sve savaliba muzou v HTML hlavicce
                                bool changePossible = System.Array.IndexOf(KNOWN_HEADERS, x.ToLower()) >= 0;
                                if (!changePossible) {
                                    string y = System.Convert.ToString(System.Web.HttpContext.Current.Response.Headers[x]);
                                if (string.IsNullOrEmpty(y)) {
                                    y = getWebConfigValue(s, "");
                                    if (!string.IsNullOrEmpty(y))
                                        System.Web.HttpContext.Current.Response.Headers.Add(x, y);
                                }
                            }
                        }
                    }
                }
            }
        }
            }

        /// <summary>
        /// Precteni hodnot boolean z Web.Config appsettings.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        private bool  getWebConfigValue(string name, bool defValue) {
            // Accepts 1 or true as true and 0 or false as false, in any letter case. Any other
            // text, such as 'yes', and a missing key both return defValue.
            object x = System.Web.Configuration.WebConfigurationManager.AppSettings[name];
            if (x != null) {
                if (x.ToString() == "1" || x.ToString().ToLower()=="true")
                    return true;
                else if (x.ToString() == "0" || x.ToString().ToLower()=="false")
                    return false;
            }
            return defValue;
        }

        /// <summary>
        /// Returns the raw text whenever the key exists. A key present with an empty value
        /// therefore yields an empty string rather than defValue.
        /// </summary>
        private string getWebConfigValue(string name, string defValue) {
            object x = System.Web.Configuration.WebConfigurationManager.AppSettings[name];
            if (x != null) {
                return x.ToString();
            }
            return defValue;
        }
        #endregion EnsureSecurityHeaders

        #region OnPreRenderComplete
        /// <summary>
        /// Debug output is appended at the end of the page's controls once PreRender is complete.
        /// Time debug takes precedence over the price log. Neither is added for JSON results, and
        /// the price log is also skipped for Ajax requests.
        /// </summary>
        protected override void OnPreRenderComplete(EventArgs e)
        {
            if (shopManager != null) {
                if (shopManager.IsTimeDebug && !shopManager.JSONResult)
                    IncludeDebugInfo(this);
                else if (shopManager.ShowPriceLog && !shopManager.JSONResult && !shopManager.IsAjaxRequest)
                {
                    IncludePriceLog(this);
                }
            }
            base.OnPreRenderComplete(e);
        }

        private bool getIsIncludeEEETAnnouncementRequired()  {
            bool ret = false;
            bool isForced = (bool) shopManager.GetConfigValue("EETAnnouncement", "Force", typeof(bool), true);
            if (!isForced) return false;
            object isEETObj = shopManager.ProcessTag("IsEETActive", new InShopModuleParametersTable());
            if (isEETObj != null && isEETObj is bool) {
                bool isEETActive = (bool)isEETObj;
                if (isEETActive) {
                    isEETObj = shopManager.LoadDataFromPageCache("EETAnnouncementIncluded");
                    bool isAlreadyIncluded = false;
                    if (isEETObj != null && isEETObj is bool)
                        isAlreadyIncluded = (bool)isEETObj;
                    if (!isAlreadyIncluded)
                        ret = true;
                }
            }
            return ret;
        }

        private void IncludeEETAnnouncement() {
        }

        /// <summary>
        /// Adds the IncludeCookies2022 control unless the page cache already holds true under
        /// 'cookies2022included'. It goes into a server-side body control found within five levels,
        /// otherwise before the literal &lt;/body&gt; tag, and as a last resort at the end of the
        /// page.
        /// </summary>
        private void IncludeCookies2022Template() {
            if (shopManager == null)
                return;

            bool cookies2022AlreadyIncluded = StaticFunctions.ConvertToBool(shopManager.LoadDataFromPageCache("cookies2022included"), false);
            if (!cookies2022AlreadyIncluded) {
                // Activator.CreateInstance(assemblyName, typeName) returns an ObjectHandle. Unwrap
                // yields the instance, and anything that is not a Control is ignored.
                ObjectHandle handle = Activator.CreateInstance("TestovaciTagy", "Quaretix.InShop.Modules.IncludeCookies2022");
                Control c = handle.Unwrap() as Control;
                if (c != null) {

                    HtmlControl bodyCtrl = this.findHtmlControl(this, "body", 5);
                    if (bodyCtrl != null)
                        bodyCtrl.Controls.Add(c);
                    else {
                        bool insertedBeforeEnd = InsertBeforeEndOfBody(this, c);
                        if (!insertedBeforeEnd)
                             this.Controls.Add(c);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the last literal containing '&lt;/body&gt;' so the included control renders
        /// before the closing tag. For a literal '...&lt;/div&gt;&lt;/body&gt;&lt;/html&gt;', the
        /// literal keeps '...&lt;/div&gt;', then the control and a new literal
        /// '&lt;/body&gt;&lt;/html&gt;' are appended to the same parent. The search is
        /// case-sensitive, and false is returned when no such literal or no parent exists.
        /// </summary>
        private bool InsertBeforeEndOfBody(Control parentControl, Control includedControl) {
            //hledam tag </body> jako literalControl v parentControl
            LiteralControl endBodyTag = findLastLiteralWith(parentControl, "</body>", 5);
            if (endBodyTag != null) {
                //zaridim aby text literal controlu koncil pouze tagem "</body>", nic dalsiho za nim
                int indx = endBodyTag.Text.IndexOf("</body>");
                string textBefore = endBodyTag.Text.Substring(0, indx);
                string textAfter = endBodyTag.Text.Substring(indx);
                endBodyTag.Text = textBefore; //orezany na konci
                if (endBodyTag.Parent != null) {
                    //do parenta pridam controlu volam ctrl
                    endBodyTag.Parent.Controls.Add(includedControl);
                    //a navazuju na ni zbytek controlu z parenta, za end body
                    endBodyTag.Parent.Controls.Add(new LiteralControl(textAfter));

                    return true;
                }
         
            }
            return false;
        }

        /// <summary>
        /// Walks children from last to first, testing literals for the text and descending into
        /// other controls while maxDepth is above zero. The result is the last matching literal in
        /// document order. With maxDepth 5, the children of parentControl and five further levels
        /// below them are searched.
        /// </summary>
        private LiteralControl findLastLiteralWith(Control parentControl, string findText ,int maxDepth) {
            int count = parentControl.Controls.Count;
            for (int i = count -1; i >= 0; i--) {
                Control c = parentControl.Controls[i];
                if (c is LiteralControl) {
                    LiteralControl lit = c as LiteralControl;
                    if (lit.Text.Contains(findText))
                        return lit;
                } else {
                    if (maxDepth > 0) {
                        LiteralControl next = findLastLiteralWith(c, findText, maxDepth - 1);
                        if (next != null)
                            return next;
                    }
                }
            }
            return null;
        }

        #endregion
        #region SaveViewState

        protected override Object SaveViewState()
        {
            return base.SaveViewState();
        }
        #endregion SaveViewState


        
        #region SaveControlState

        protected override Object SaveControlState()
        {
            return base.SaveControlState();
        }
        #endregion SaveControlState


        #region SavePageStateToPersistenceMedium

        /// <summary>
        /// In SessionOnly mode the state goes into the single Session slot 'ViewState', overwriting
        /// whatever another page of the session stored, and a server form still gets an empty
        /// __VIEWSTATE hidden field. With shop forms, the state is serialized into the viewState
        /// field by a MAC-checked LosFormatter keyed by ViewStateUserKey, the same settings used to
        /// read it back, and is also saved normally.
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(Object viewState)
        {
            if (ViewStateType == ViewStateEnum.SessionOnly)
            {
                Session["ViewState"] = viewState;
                if (hasHtmlForm) {
                    ClientScript.RegisterHiddenField("__VIEWSTATE", "");
                }
            }
            else if (hasShopForms)
            {
                LosFormatter lf = new LosFormatter(true, ViewStateUserKey);
                StringWriter sw = new StringWriter();
                lf.Serialize(sw, viewState);
                this.viewState = sw.ToString();

                base.SavePageStateToPersistenceMedium(viewState);
            }
            else {
                base.SavePageStateToPersistenceMedium(viewState);
            }

        }
        #endregion SavePageStateToPersistenceMedium


        #region Render

        /// <summary>
        /// All head changes and the rendering itself happen only when shopManager exists; without
        /// it, the page writes no output at all.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            //Pokud je druh stranky XML, tak nebude vubec nacitat layout
            if (shopManager != null) {

                shopManager.DebugToDB("Started");

                shopManager.TimeLogStart("Page.Render");
                // The base tag and the stylesheet links are inserted at the top of the head in
                // sequence: base at 0, a line break at 1, the original schema link at 2 and so on.
                // They therefore precede the template's own head content, in the order they were
                // added.
                int insertIndex = 0; // potrebuji si pamatovat kam vkladam, aby zustalo vsechno v poradi v jakem bylo nacitano

                // Without a server head, enforceHtmlHeader may create an empty one; Header is
                // tested again right after.
                if (Header == null) {
                    enforceHtmlHeader();
                }

                if (Header != null) {
                    if (this.ShopManager.IsPreviewMode) {
                       this.IncludePreviewModeInfo();
                    }

                    // The preview-mode and web-admin scripts are appended at the end of the head.
                    if (this.ShopManager.IsWebAdminSession) {
                        this.IncludeInfoForWebAdmin();
                    }

                    string url = Quaretix.InShop.Modules.UrlPath.ResolveAbsoluteUrl("~");
                    // getIsBaseTagDisabled also removes the basedisabled attribute, so the
                    // attribute is read once per render and never reaches the output.
                    bool IsBaseTagDisabled = getIsBaseTagDisabled();
                    if (!IsBaseTagDisabled) {
                        // The base href is the absolute application root URL, so relative URLs in
                        // the page resolve against the shop root rather than the requested path.
                        string baseTag = "<base href=\"" + url + "\"/>";
                        Header.Controls.AddAt(insertIndex, new LiteralControl(baseTag));
                        insertIndex++;

                        Header.Controls.AddAt(insertIndex, new LiteralControl("\r\n"));
                        insertIndex++;
                    }

                    //Pokud jde o stranku, ktera je cachovana v cache, tak toto sice vyrenderuji, ale do headeru se to nezapise
                    bool includeCss = true;
                    // The Basic/IncludeCss setting is cast to bool; when the setting is missing,
                    // the stylesheets are included.
                    if (this.ShopManager != null && this.ShopManager.GetConfigValue("Basic", "IncludeCss") != null)
                        includeCss = (bool)this.ShopManager.GetConfigValue("Basic", "IncludeCss");

                    // overim, jestli to uz neni nadefinovano natvrdo v urlpathu (v hlavicce)
                    if (includeCss && this.ShopManager != null && this.ShopManager.PageCache != null) {

                        // A true 'SchemaCssLinkUsed' in the page cache means a schema stylesheet
                        // link is already in use, so the automatic one is not added.
                        object o = this.ShopManager.PageCache["SchemaCssLinkUsed"];
                        if (o != null && o is bool) {
                            includeCss = !(bool)o;
                        }
                    }

                    // overim jestli to nemam v headru uz nadefinovane
                    if (includeCss && this.ShopManager != null && this.ShopManager.IsPageCache("htmlhead")) {
                        // When cached head items exist, a control among them whose type name is
                        // SchemaCssLink also suppresses the automatic links.
                        includeCss = !this.getIsUsedTagInHead(includeCss, "SchemaCssLink");
                    }
                    
                    if (includeCss) {
                        // The optional original schema stylesheet goes before the schema one, so
                        // rules in the schema stylesheet override it where both apply.
                        if (!string.IsNullOrEmpty(LayInfo.OriginalSchemaPath)) {

                            HtmlLink schemaLink0 = new HtmlLink();
                            // getStaticFileUrl lets the getstaticurl tag rewrite the path and
                            // otherwise returns it unchanged.
                            schemaLink0.Href = getStaticFileUrl(LayInfo.OriginalSchemaPath);

                            schemaLink0.Attributes["type"] = "text/css";
                            schemaLink0.Attributes["rel"] = "stylesheet";
                            Header.Controls.AddAt(insertIndex, schemaLink0);
                            insertIndex++;

                            //aby byl html citelny, css linky oddeluji odradkovanim
                            Header.Controls.AddAt(insertIndex, new LiteralControl("\r\n"));
                            insertIndex++;
                        }

                        HtmlLink schemalink = new HtmlLink();
                        schemalink.Href = getStaticFileUrl(LayInfo.SchemaPath);

                        schemalink.Attributes["type"] = "text/css";
                        schemalink.Attributes["rel"] = "stylesheet";
                        Header.Controls.AddAt(insertIndex, schemalink);
                        insertIndex++;

                        // aby byl html citelny, css linky oddeluji odradkovanim 21.3.2016
                        Header.Controls.AddAt(insertIndex, new LiteralControl("\r\n"));
                        insertIndex++;
                    }


                    // pokud existuji uzivatelsky nestandardni head data, tak je pripoji
                    if (this.ShopManager != null && this.ShopManager.PageCache != null && this.ShopManager.PageCache.Contains("htmlhead")) {

                        // Controls cached under 'htmlhead' are appended to the end of the head by
                        // default. When 'htmlhead-atstart' is true, they are inserted from index
                        // 0, before the base tag, and the index is raised after each one to keep
                        // their order. Entries follow Hashtable enumeration order, while controls
                        // inside a collection value keep that collection's order.
                        bool startOfHeader = getHtmlHeadAtStartParam();

                        //poznamenavam si, jak jsou vstupni radky serazeny
                        int insertIndex2 = -1; // default se pripojuje na konec
                        if (startOfHeader)
                            insertIndex2 = 0;


                        foreach (System.Collections.DictionaryEntry dic in (System.Collections.Hashtable)this.ShopManager.PageCache["htmlhead"]) {
                            if (dic.Value is System.Collections.ICollection) {
                                foreach (object value in (System.Collections.ICollection)dic.Value) {
                                    this.UpdateHeader((Control)value, insertIndex2);

                                    //kvuli zachovani poradi nasledujici controlu musim zvysit insertIndex pokud jsem zvolil tesne za sebe
                                    if (startOfHeader)
                                        insertIndex2++;

                                }
                            } else {

                                this.UpdateHeader((Control)dic.Value, insertIndex2);

                                if (startOfHeader)
                                    insertIndex2++;
                            }
                        }

                    }

                    // Runs after every insertion so that injected links are normalized as well.
                    // The base tag is a literal and is not touched.
                    this.CheckHeaderLinks(url);
                    this.IncludeLiveChatScript();
                    this.IncludeCookies2022Template();
                }

                // Labels registered under 'PageBlocks' receive their final text just before
                // rendering.
                if (this.ShopManager != null && this.ShopManager.IsDataInPageCache("PageBlocks")) {
                    this.UpdatePageBlocks();
                }

                // The rendering phase is timed on its own, inside the whole Page.Render
                // measurement that saveTimeDebug then evaluates.
                shopManager?.TimeLogStart("rendering");

                base.Render(writer);

                shopManager?.TimeLogStop("rendering");

                shopManager?.DebugToDB("Completed");

                if (shopManager != null) {
                    shopManager.TimeLogStop("Page.Render");
                    saveTimeDebug();
                }
            }
        }

        /// <summary>
        /// Adds the preview script to the head. When the page-cache flag 'IsDraftProductUsed' is
        /// true, it also adds an inline script that sets _previewShowingUnpublishedData to true.
        /// </summary>
        private void IncludePreviewModeInfo() {
            if (Header != null) {
                HtmlGenericControl lc = new HtmlGenericControl();
                lc.TagName = "script";
                lc.Attributes.Add("type", "text/javascript");
                lc.Attributes.Add("src", "/inshop/layout/Libs/JsScripts/preview.js");
                Header.Controls.Add(lc);

                bool flagForUnpublishedItems = StaticFunctions.ConvertToBool(shopManager.LoadDataFromPageCache("IsDraftProductUsed"), false);
                if (flagForUnpublishedItems)  {
                    HtmlGenericControl lcFlag = new HtmlGenericControl();
                    lcFlag.TagName = "script";
                    lcFlag.Attributes.Add("type", "text/javascript");
                    lcFlag.InnerHtml = "_previewShowingUnpublishedData=true;";
                    Header.Controls.Add(lcFlag);
                }
            }
        }


        /// <summary>
        /// Adds an inline script defining the global object wmInshop5 with the current product and
        /// level unique IDs, the bar template and the current action. The bar template starts as
        /// ProductDetailSimple.ascx but is replaced by the result of the GetValue tag. A failure
        /// reading the selected product or level leaves that ID empty.
        /// </summary>
        private void IncludeInfoForWebAdmin() {
            if (Header != null) {
                string barTemplate = "ProductDetailSimple.ascx";
                string currentProductUID = "";
                string currentLevelUID = "";

                string action = shopManager.CurrectAction;
                InShopModuleParametersTable parametersBarTemplate = new InShopModuleParametersTable();
                parametersBarTemplate.Add("PropertyName", "BarTemplate");
                barTemplate = shopManager.ProcessTag("GetValue", parametersBarTemplate) as string;

                try {
                    if (shopManager.ActualSelectedProduct != null)
                        currentProductUID = shopManager.ActualSelectedProduct.Product.UniqueID;
                } catch { }
                try {
                    if (shopManager.SelectedLevel != null)
                        currentLevelUID = shopManager.SelectedLevel.UniqueID;
                } catch { }



                HtmlGenericControl lc = new HtmlGenericControl();
                lc.TagName = "script";
                lc.Attributes.Add("type", "text/javascript");

                List<string> txts = new List<string>();
                txts.Add("");
                txts.Add("var wmInshop5 = { ");
                txts.Add("  \"ProductUniqueID\": \"" + currentProductUID + "\", ");
                txts.Add("  \"LevelUniqueID\": \"" + currentLevelUID + "\", ");
                txts.Add("  \"BarTemplate\": \"" + barTemplate + "\", ");
                txts.Add("  \"Action\" :\"" + action + "\", ");
                txts.Add("} \r\n");

                string txt = string.Join("\r\n", txts);

                lc.InnerHtml = txt;
                Header.Controls.Add(lc);
            }
        }

        /// <summary>
        /// Lets the getstaticurl tag rewrite a static file URL. When the ShopManager is missing or
        /// the tag returns no non-empty string, the URL is returned unchanged.
        /// </summary>
        private string getStaticFileUrl(string url) {
            if (shopManager != null) {
                InShopModuleParametersTable param = new InShopModuleParametersTable();
                param.Add("url", url);

                string newUrl = shopManager.ProcessTag("getstaticurl", param) as string;
                if (!string.IsNullOrEmpty(newUrl))
                    return newUrl;
            }
            return url;
        }

        /// <summary>
        /// Each entry maps a block name to a Label whose text is replaced by the page-cache value
        /// under 'BLOCK$$' plus the name. For example, block 'Footer' reads 'BLOCK$$Footer'. An
        /// empty or missing value keeps the label's current text.
        /// </summary>
        private void UpdatePageBlocks() {
            if (this.ShopManager == null)
                return;

            Dictionary<string, Control> pageBlocks = this.ShopManager.LoadDataFromPageCache("PageBlocks") as Dictionary<string, Control>;
            if (pageBlocks != null) {

                foreach (String key in pageBlocks.Keys) {
                    Label lbl = pageBlocks[key] as Label;
                    string nameKey = key;
                    string pageBlocksKey = "BLOCK$$" + nameKey;

                    string newValue = this.ShopManager.LoadDataFromPageCache(pageBlocksKey) as string;
                    if (!string.IsNullOrEmpty(newValue)) {
                        lbl.Text = newValue;
                    }
                }
            }

        }

        /// <summary>
        /// Logs only requests whose ShopManager elapsed time exceeds 3000 ms: a long-page line with
        /// URL, duration, method, action and start time, plus the longest timed item. The full time
        /// log is added above 5000 ms, or for order submission and add-to-cart requests recognized
        /// by action or URL.
        /// </summary>
        private void saveTimeDebug()
        {
            int minTimeToSave = 3000;

            if (shopManager.ElapsedTime.TotalMilliseconds > minTimeToSave) {
                string url = string.Empty;
                string method = "GET";
                if (HttpContext.Current != null) {
                    url = HttpContext.Current.Request.RawUrl;
                    method = HttpContext.Current.Request.HttpMethod;
                }

                string action = shopManager.CurrectAction;

                shopManager.LogToDB("Dlouha stranka: " + url +  ", trvani: " + shopManager.ElapsedTime.TotalMilliseconds + " ms" +", method: " + method +
                    ", action: " + action + ", zahajeno: " + _Started, "Nejdelsi akce: "+ shopManager.GetLongestTimeLongItem());

                if (shopManager.ElapsedTime.TotalMilliseconds>5000 ||  
                    action.ToLower() == "dosubmitorder" ||
                    url.ToLower().Contains("addproducttocart") || url.ToLower().Contains("addtocart") || 
                    action.ToLower() == "addtocart" || action.ToLower() == "addproducttocart" ||
                    action.ToLower() == "addconfigurableassemblytocart")  {

                    string fullTimeLog = shopManager.GetFullTimeLog();
                    shopManager.LogToDB(action + " times: ", fullTimeLog);
                }


                string longQueries = string.Empty;
                if (shopManager.DBEngine != null && shopManager.DBEngine.LongQueries.Count > 0) {
                    // Math.Min caps the list at ten entries even when more long queries were
                    // recorded; TotalCount and TotalDuration in the log title still cover all of
                    // them.
                    for (int i = 0; i < Math.Min(shopManager.DBEngine.LongQueries.Count, 10); i++) {
                        longQueries +=  shopManager.DBEngine.LongQueries[i].Duration.TotalMilliseconds + " ms: " +  shopManager.DBEngine.LongQueries[i].Cmd + " || \n";
                    }
                    shopManager.LogToDB("  Dlouhe dotazy ("+ shopManager.DBEngine.LongQueries.TotalCount + ", "+ shopManager.DBEngine.LongQueries.TotalDuration.TotalMilliseconds +" ms)", longQueries);
                }
            }
        }

        /// <summary>
        /// Vlozeni LiveChat skriptu
        /// </summary>
        private void IncludeLiveChatScript() {
            //nejprve kontrola zda je zapnuty modul liveChatu
            if (this.ShopManager == null)
                return;
            
            // LIVECHAT/Enabled defaults to false and LIVECHAT/Force to true. The script is
            // therefore added only when chat is enabled, Force is not false, and a head exists.
            bool isEnabled = (bool)this.ShopManager.GetConfigValue("LIVECHAT", "Enabled", typeof(bool), false);
            bool isForced = (bool)this.ShopManager.GetConfigValue("LIVECHAT", "Force", typeof(bool), true);
            if (isEnabled && isForced!=false && Header != null) {

                bool include = true;

                // A true 'LiveChatIncluded' in the page cache means the chat is already on the
                // page, so it is not added again.
                object o = this.ShopManager.PageCache["LiveChatIncluded"];
                if (o != null && o is bool)
                    include = !(bool)o;

                if (include) {
                    // The IncludeLiveChat control is created by type name from the TestovaciTagy
                    // assembly and appended to the end of the head.
                    ObjectHandle handel = Activator.CreateInstance("TestovaciTagy", "Quaretix.InShop.Modules.IncludeLiveChat");
                    System.Web.UI.Control c = handel.Unwrap() as System.Web.UI.Control;

                    Header.Controls.Add(c);
                }
            }
        }

        
        /// <summary>
        /// Reads the page-cache flag 'htmlhead-atstart'. Anything other than a stored bool means
        /// false, so cached head controls are appended.
        /// </summary>
        private bool getHtmlHeadAtStartParam() {
            object startValue = shopManager.LoadDataFromPageCache("htmlhead-atstart");
            if (startValue != null && startValue is bool)
                return (bool)startValue;
            return false; //default hodnota dle byle z minulosti
        }


        /// <summary>
        /// Vlozeni nechybejiciho html headu s ID=Header, kdyz je v pageCache vyslovna pozadavek na jeho pridani
        /// </summary>
        private void enforceHtmlHeader() {
            // A head is created only when the cached 'parameters' table defines EnforceShopHead
            // and it evaluates to true.
            InShopModuleParametersTable parameters = shopManager.LoadDataFromPageCache("parameters") as InShopModuleParametersTable;
            if (parameters != null && parameters.IsDefined("EnforceShopHead", false)) {
                bool enfoceHeader = (bool)parameters.GetValue("EnforceShopHead", typeof(bool), false);
                if (enfoceHeader) {
                    createEmptyHtmlHeader();

                }
            }
        }

        /// <summary>
        /// Prefers a server-side html control within five levels and puts the new HtmlHead as its
        /// first child. Otherwise it finds the literal containing '&lt;html' in any case and
        /// inserts the head right after that literal, for example after '&lt;!DOCTYPE
        /// html&gt;&lt;html lang="en"&gt;'. If neither exists, nothing is added.
        /// </summary>
        private void createEmptyHtmlHeader()  {

            HtmlControl htmlController = findHtmlControl(this, "html", 5);
            if (htmlController != null) {
                HtmlHead newHtmlHead = new HtmlHead();
                htmlController.Controls.AddAt(0, newHtmlHead);
               
                return;
            }
            //V textu je primo nacteny html begin tag
            LiteralControl ltrlHtmlTag = findLiteralControl(this, "<html", 5);
            if (ltrlHtmlTag != null) {
                HtmlHead newHtmlHead = new HtmlHead();

                // The head goes directly after the literal within the literal's own parent, not at
                // the page level.
                int currentIndex = ltrlHtmlTag.Parent.Controls.IndexOf(ltrlHtmlTag);
                ltrlHtmlTag.Parent.Controls.AddAt(currentIndex+1, newHtmlHead);

                return;
            }

            //nothing found, do nothing
        }

        /// <summary>
        /// Nalezeni controlu v kolekci recursivne, do maximalni hloubky.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="tagName"></param>
        /// <param name="maxDeep">Pokud je numerikal -1, tak nelimituju hloubku vyhledavani.</param>
        /// <returns></returns>
        private HtmlControl findHtmlControl(Control parent, string tagName, int maxDeep) {
            // Searches level by level: all direct children are tested first, with tag names
            // compared case-insensitively, then each child is searched in turn. A maxDeep of 5
            // covers the children and five levels below them. Any negative maxDeep limits the
            // search to the direct children.
            HtmlControl  ret =  findHtmlControl(parent, tagName, 0, maxDeep);
            return ret;
        }


        /// <summary>
        /// deepLevel starts at 0 in the public overload, and recursion continues only while it is
        /// below maxDeep.
        /// </summary>
        private HtmlControl findHtmlControl(Control parent, string tagName, int deepLevel, int maxDeep) {
            foreach (Control c in parent.Controls) {
                if (c is HtmlControl) {
                    HtmlControl htmlCtrl = c as HtmlControl;
                    if (htmlCtrl.TagName.ToLower() == tagName.ToLower())
                        return htmlCtrl;
                }
            }


            if (maxDeep > -1 && deepLevel < maxDeep) {
                foreach (Control c in parent.Controls) {
                    HtmlControl foundValue = findHtmlControl(c, tagName, deepLevel+1, maxDeep);
                    if (foundValue != null) {
                        return foundValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Nalezeni controlu v kolekci recursivne, do maximalni hloubky.
        /// Neformatovany htmlText, mezi tagy je prazdno.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="containedText"></param>
        /// <param name="maxDeep">Pokud je numerikal -1, tak nelimituju hloubku vyhledavani.</param>
        /// <returns></returns>
        private LiteralControl findLiteralControl(Control parent, string containedText, int maxDeep) {
            // Same search as findHtmlControl, but it returns the first literal whose text contains
            // containedText, compared case-insensitively. A negative maxDeep again means direct
            // children only.
            LiteralControl ret = findLiteralControl(parent, containedText, 0, maxDeep);
            return ret;
        }


        private LiteralControl findLiteralControl(Control parent, string containedText, int deepLevel, int maxDeep) {
            foreach (Control c in parent.Controls) {
                if (c is LiteralControl) {
                    LiteralControl literalCtrl = c as LiteralControl;
                    if (literalCtrl.Text.ToLower().Contains(containedText.ToLower()))
                        return literalCtrl;
                }
            }

            if (maxDeep > -1 && deepLevel < maxDeep) {
                foreach (Control c in parent.Controls) {
                    LiteralControl foundValue = findLiteralControl(c, containedText, deepLevel + 1, maxDeep);
                    if (foundValue != null) {
                        return foundValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Vraci true, jesli chce byt tagy schema zadefinovany explicitne v headeru
        /// </summary>
        /// <returns></returns>
        private bool getIsBaseTagDisabled()
        {
            // The head's basedisabled attribute opts out of the base tag: '1' or 'true' in any
            // case disables it. The attribute is removed so it never reaches the HTML, which means
            // only the first call per render can see it.
            if (Header.Attributes != null) {
                //Jestli chce byt header base address v shopu
                string isBaseInUrl = Header.Attributes["basedisabled"];
                if (!string.IsNullOrEmpty(isBaseInUrl))  {
                    isBaseInUrl = isBaseInUrl.ToLower();
                    Header.Attributes.Remove("basedisabled");
                    return (isBaseInUrl == "1" || isBaseInUrl == "true");
                }
            }

            return false;
        }


        /// <summary>
        /// Requires the page cache to hold a Hashtable under 'htmlhead'. Matching uses the short
        /// type name only, so a cached control of a class named SchemaCssLink in any namespace
        /// counts.
        /// </summary>
        private bool getIsUsedTagInHead(bool inclCss, string tagName) {
            foreach (System.Collections.DictionaryEntry dic in (System.Collections.Hashtable)this.ShopManager.PageCache["htmlhead"]) {
                if (dic.Value is System.Collections.ICollection) {
                    foreach (object value in (System.Collections.ICollection)dic.Value) {
                        if (value.GetType().Name == tagName) {
                            return true;
                        }
                    }
                }
                else {

                    if (dic.Value.GetType().Name == tagName) {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Read from 'StaticContent.AppendTimestamp' on first use, defaulting to true, and kept in
        /// a static field. The value therefore holds for every page until the application restarts.
        /// </summary>
        public bool AppendTimestampToStaticFilesEnabled {
            get {
                if (!_AppendTimestampToStaticFilesEnabled.HasValue) {
                    _AppendTimestampToStaticFilesEnabled = getWebConfigValue("StaticContent.AppendTimestamp", true);
                }
                return _AppendTimestampToStaticFilesEnabled.Value;
            }
        }


        /// <summary>
        /// For each HtmlLink directly in the head, local .css or .js hrefs without 'timestamp' are
        /// first passed through getStaticFileUrl when enabled. Then paths starting with '~' or '/'
        /// are made application-absolute, other non-external paths are combined with the base URL,
        /// and http, https or protocol-relative URLs stay as they are.
        /// </summary>
        private void CheckHeaderLinks(string UrlBase)
        {
            if (Header != null) {
                ControlCollection hc = Header.Controls;

                foreach (Control c in hc) {
                    if (c is HtmlLink) {
                        HtmlLink link = c as HtmlLink;

                        try
                        {
                            if (AppendTimestampToStaticFilesEnabled)  {
                                if (!string.IsNullOrEmpty(link.Href) && !IsExternalLink(link.Href)) {
                                    if (!link.Href.Contains("timestamp")) {
                                        string ext = Quaretix.InShop.Modules.UrlPath.GetExtension(link.Href);
                                        if (ext == ".css" || ext == ".js") {
                                            link.Href = getStaticFileUrl(link.Href);
                                        }
                                    }
                                }
                            }

                            if (link.Href.StartsWith("~") || link.Href.StartsWith("/"))
                                link.Href = Quaretix.InShop.Modules.UrlPath.MakeVirtualPathAppAbsolute(link.Href);
                            else if (!IsExternalLink(link.Href))
                                link.Href = Quaretix.InShop.Modules.UrlPath.SimpleCombine(UrlBase, link.Href);

                        }
                        catch (ArgumentOutOfRangeException err)
                        {
                            // An ArgumentOutOfRangeException for virtualPath leaves the link
                            // unchanged, and other ones propagate. Any other exception is logged
                            // and the next link is processed.
                            if (err.ParamName != "virtualPath")
                                throw err;
                        }
                        catch (Exception err)
                        {
                            if (shopManager != null)
                                shopManager.LogToDB(err);
                        }
                    }
                }
            }
        }

        private static bool IsExternalLink(string url)
        {
            // Only the scheme prefix is compared case-insensitively; '//' marks a
            // protocol-relative URL.
            return url.ToLower().StartsWith("http://") || url.ToLower().StartsWith("https://") || url.StartsWith("//");
        }
        #endregion Render


        #region VerifyRenderingInServerForm

        /// <summary>
        /// The base method throws when a control that needs a server form renders outside one;
        /// inServerForm turns that check off entirely.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            if (inServerForm)
            {
                //Nechame to renderovat libovolne, protoze, pokud mame no Postback, pak sice vetsina
                //controlu je v serverovem formu, ale prvky selectu atd nejsou, proto chyby v hlasce
            }
            else
            {
                base.VerifyRenderingInServerForm(control);
            }
        }
        #endregion VerifyRenderingInServerForm


        #region OnUnload

        protected override void OnUnload(EventArgs e)
        {
            // Logged before base.OnUnload, because the base raises Unload, whose first handler,
            // ShopBasePageUnload, disposes the ShopManager and sets it to null.
            if (shopManager != null) shopManager.DebugToDB("Page processing completed");
            base.OnUnload(e);
        }
        #endregion OnUnload


        #region OnError

        protected override void OnError(EventArgs e)
        {
            try
            {
                // GetBaseException unwraps wrapper exceptions so that the original exception type
                // can be tested.
                Exception exc = this.Server.GetLastError().GetBaseException();

                // A request validation failure can occur before initialization. So the ShopManager
                // is created if needed, the error is stored in the session, the request is closed
                // and counted as an error page, and the client is redirected to the same path with
                // action=showerror.
                if (exc is HttpRequestValidationException) {
                    //Musím založit shopManager
                    this.InitializeComponent();

                    this.ShopManager.SaveDataToSession("error", new HttpRequestValidationException());

                    this.ShopBasePageUnload(this, e);

                    ShopManager.ErrorPages24HoursCounter.IncCounter();
                    ShopManager.ErrorPages1HourCounter.IncCounter();
                    ShopManager.ErrorPages10MinsCounter.IncCounter();

                    // Response.Redirect ends the response by raising a ThreadAbortException; the
                    // finally block below still runs.
                    Response.Redirect("http://" + Request.Url.Host + Request.Url.AbsolutePath + "?action=showerror");
                }
                else if (exc is HttpException)
                {
                    Response.Write("Nenene");
                }
            }
            finally
            {
                // Runs for every error, including after the redirect ends the response.
                // base.OnError then raises the page's Error event.
                ShopBasePageUnload(this, e);
                base.OnError(e);
            }
        }
        #endregion OnError




        #endregion Overrides

        /// <summary>
        /// Runs once per page; later calls return while shopManager is set. It records the start
        /// time, counts the page as a user page unless ShopManager.IsRobot(), and counts it as
        /// unfinished while keeping the tokens for unload. It also adds the page to the 10-minute,
        /// 1-hour and 24-hour totals, takes long-page tokens, saves the counters, and creates the
        /// ShopManager named after the raw URL, such as 'ShopBasePage(/cart)', linked to this page
        /// with its BusinessCore in server mode.
        /// </summary>
        private void InitializeComponent() {
            if (shopManager == null) {
                //počítadlo počtu stránek nedokončených
                _requestStartTime = DateTime.Now;
                if (!ShopManager.IsRobot())
                    ShopManager.UserPages1HourCounter.IncCounter();
                _unfinished24CounterToken = ShopManager.UnfinishedPages24HoursCounter.IncCounter();
                _unfinished1CounterToken = ShopManager.UnfinishedPages1HourCounter.IncCounter();
                _unfinished10CounterToken = ShopManager.UnfinishedPages10MinsCounter.IncCounter();
                //Tady jen získám tokeny, inkrementace je až ve chvíli, kdy vím, že doba pro jejich počítání vypršela
                _long30sPages10Token = ShopManager.Long30sPages10MinsCounter.GetToken();
                _long30sPages60Token = ShopManager.Long30sPages1HourCounter.GetToken();
                _long30sPages24Token = ShopManager.Long30sPages24HoursCounter.GetToken();
                _long10sPages10Token = ShopManager.Long10sPages10MinsCounter.GetToken();
                _long10sPages60Token = ShopManager.Long10sPages1HourCounter.GetToken();
                _long10sPages24Token = ShopManager.Long10sPages24HoursCounter.GetToken();
                //počítadlo stránek celkem
                ShopManager.Pages10MinsCounter.IncCounter();
                ShopManager.Pages1HourCounter.IncCounter();
                ShopManager.Pages24HoursCounter.IncCounter();
                ShopManager.SaveAvailabilityCounters(false);

                string currUrl = string.Empty;
                if (HttpContext.Current != null && HttpContext.Current.Request != null)
                    currUrl = "(" + HttpContext.Current.Request.RawUrl + ")";


                shopManager = new ShopManager("ShopBasePage" + currUrl);
                shopManager.Page = this;

                shopManager.BusinessCore.ServerMode = true;
            }
        }

        /// <summary>
        /// Title, meta and link controls first remove a matching control already in the head, so
        /// cached values replace the template's defaults instead of duplicating them. With index
        /// -1, the control and a line break are appended; otherwise they are inserted at index and
        /// index + 1.
        /// </summary>
        private void UpdateHeader(System.Web.UI.Control ctrl, int index)
        {
            if (Header != null) {
                if (ctrl.GetType() == typeof(HtmlTitle) || ctrl.GetType() == typeof(HtmlMeta) || ctrl.GetType() == typeof(HtmlLink)) //title a meta tagy nepovoluji duplicitni vychozi zaznamy u stejne urovne atributu
                    RemoveHeaderControl(ctrl);
                if (ctrl is HtmlMeta) {
                    HtmlMeta m = ctrl as HtmlMeta;
                    if (!string.IsNullOrEmpty(m.HttpEquiv) && m.HttpEquiv.ToLower() == "refresh") {
                        string newContent = m.Content;
                        m.Content = newContent;
                        
                    }
                }
                if (index == -1) {
                    Header.Controls.Add(ctrl);
                    Header.Controls.Add(new LiteralControl("\r\n"));

                } else {
                    Header.Controls.AddAt(index, ctrl);
                    Header.Controls.AddAt(index + 1, new LiteralControl("\r\n"));
                }
            }
        }



        private void RemoveControl(Type type)
        {
            if (Header != null) {
                ControlCollection col = Header.Controls;
                foreach (Control c in col) {
                    if (c.GetType() == type) {
                        Header.Controls.Remove(c);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Scans only the head's direct children for a type named includetemplate or calltemplate,
        /// in any case. The result is cached for the rest of the request in
        /// _headerContainsIncludeTemplate.
        /// </summary>
        private bool headerContainsIncludeTemplate()
        {
            if (!this._headerContainsIncludeTemplate.HasValue) {
                this._headerContainsIncludeTemplate = false;
                if (Header != null) {
                    foreach (System.Web.UI.Control sh in Header.Controls) {
                        if (sh.GetType().Name.ToLower() == "includetemplate" || sh.GetType().Name.ToLower() == "calltemplate") {
                            _headerContainsIncludeTemplate = true;
                            break;
                        }
                    }
                }
            }
            return this._headerContainsIncludeTemplate.Value;
        }

        /// <summary>
        /// First tries to remove the matching control from the head's control tree. When that fails
        /// and the head contains include or call templates, the whole head is rendered to HTML, the
        /// matching tag is cut out of the text, and the head's controls are replaced by one literal
        /// with ID mainheadersource. After that, every removal edits the literal's text, because
        /// the original controls are gone.
        /// </summary>
        private void RemoveHeaderControl(Control controlToRemove)
        {
            // _headerRendered je true, pokud je nekde v HEADER sekci include/calltemplate, tato metoda pracuje s textem vyrenderovaneho htmlHeadru
            // pokud je nejake IncludeTemplate, tak je treba si zaznamenat, ze tak byl zabran cely HEAD do konstanty (varialble useHeaderSource) vygenerovany ze vsech Controlu z kolekce pro budouci pouziti

            if (Header != null) {
                // v pripade, ze se rve o separatni control, tak zruseni nastane rovnou v kolekci vsech titulnich prvku Header v HTML codu
                bool removeFromCollection = RemoveControlEx(controlToRemove, Header.Controls, false);

                // pokud nemam jeste v _headerInnerSource source kodu neni vygenerovany z Header kolekci a neni tam zadny INCLUDE v Header, tak zatim necham do puvodniho headeru, jen premysim, zda to neni treba 
                if (!_headerRendered && !removeFromCollection) {
                    // pokud jsem nenasel control na zruseni a nebylo tam zadne CALLTEMPLATE (respektive mam doporufeno, ze to OUTPUT KESOVANYCH STRANEK NEMA BRAT V TOTO V UVahu - je to pro nastavovani jednotlivych custom prvku), tak nic
                    if (!removeFromCollection) {
                        if (this.headerContainsIncludeTemplate()) {
                            string absUrl = Quaretix.InShop.Modules.UrlPath.ResolveAbsoluteUrl("~");

                            // RenderControlContent turns the current head controls into HTML,
                            // passing the absolute application root URL.
                            this._headerInnerSource = StaticFunctions.RenderControlContent(Header, absUrl);
                            // stejnak je tam ovsem zobrazen Control, ktery mam v pozadu zrusit - je nutne smazat jeho tag z renderovaneho kodu
                            this._headerInnerSource = this.removeHtmlTag(controlToRemove, this._headerInnerSource);

                            // Header smazat, davam tam control MainHeaderSource s vytypovanym textem Header
                            Header.Controls.Clear();

                            LiteralControl lcHeader = new LiteralControl();
                            lcHeader.ID = "mainheadersource";
                            lcHeader.Text = this._headerInnerSource;
                            Header.Controls.Add(lcHeader);

                            // tim, ze se vlozil mainheadersource, jinak header jiz nepozadovan
                            this._headerRendered = true;
                        }
                    }


                }
                // jsem v Included Template, ale to nezajistuje jiz zadani renderovaneho HEADu pomoci GetRenderedHeaderText, kde se vse vytvori pomoci RenderControlContent
                if (this._headerRendered) {
                    // hledam kazdy pokus o zruseni v podrizene, dulezite kvuli renderovani PageCacheError chyby
                    LiteralControl lcOriginalHeader = Header.FindControl("mainheadersource") as LiteralControl;
                    if (lcOriginalHeader != null) {
                        this._headerInnerSource = this.removeHtmlTag(controlToRemove, this._headerInnerSource);
                        lcOriginalHeader.Text = this._headerInnerSource;
                    }
                }

            }
        }

        /// <summary>
        /// Include and call templates are entered through their first child's controls. A control
        /// of the same type as controlToRemove is removed when it is a title, or a meta matching by
        /// name, by http-equiv when it has no name, or by the property attribute when it has no
        /// name. Other containers are searched recursively. Each removal is followed at once by
        /// return or break, so the foreach never advances over a collection it just changed.
        /// </summary>
        private bool RemoveControlEx(System.Web.UI.Control controlToRemove, System.Web.UI.ControlCollection controlsCollection, bool checkLiterals)
        {
            // pokud jsem narazil ve vyhledavani na Include, tak dohledavam jeho nejnizsi najiz polozku, protoze v ni jsou definovany skutecne nastaveni
            foreach (Control c in controlsCollection) {
                if (c.GetType().Name.ToLower() == "includetemplate" || c.GetType().Name.ToLower() == "calltemplate") {
                    if (c.Controls.Count > 0 && RemoveControlEx(controlToRemove, c.Controls[0].Controls, false)) {
                        return true;
                    }
                } else {
                    // pokud je na danem prvku control, ktery je vytypovan na type zadany k odebrani, tak ho odeberu a cyklus koncim
                    if (c.GetType() == controlToRemove.GetType()) {
                        if (c.GetType() == typeof(System.Web.UI.HtmlControls.HtmlTitle)) {
                            controlsCollection.Remove(c);
                            // timto se mi prerusi cely postup vyhledavani, zameze jakekoli dalsi hledani
                            break;
                        }
                        else if (c.GetType() == typeof(System.Web.UI.HtmlControls.HtmlMeta)) {
                            // je treba hledat metu robots, description a keywords
                            if (controlToRemove is HtmlMeta) {
                                bool removed = false;
                                System.Web.UI.HtmlControls.HtmlMeta metaHeaderControl = (System.Web.UI.HtmlControls.HtmlMeta)c;
                                System.Web.UI.HtmlControls.HtmlMeta metaRemoveControl = (System.Web.UI.HtmlControls.HtmlMeta)controlToRemove;

                                // For example, an incoming meta with name 'Description' removes an
                                // existing one with name 'description', because names compare
                                // case-insensitively.
                                if (!string.IsNullOrEmpty(metaHeaderControl.Name) && metaHeaderControl.Name.Equals(metaRemoveControl.Name, StringComparison.OrdinalIgnoreCase)) {
                                    // pokud jsou Controly shodne, tak odeberu Control z kolekce
                                    controlsCollection.Remove(c);
                                    removed = true;
                                }

                                if (!removed && string.IsNullOrEmpty(metaHeaderControl.Name) && !string.IsNullOrEmpty(metaHeaderControl.HttpEquiv) && metaHeaderControl.HttpEquiv.Equals(metaRemoveControl.HttpEquiv, StringComparison.OrdinalIgnoreCase)) {
                                    // pokud jsou Controly shodne, tak odeberu Control z kolekce
                                    controlsCollection.Remove(c);
                                    removed = true;
                                }

                                string headerProperty;
                                string removeProperty;
                                if (!removed && string.IsNullOrEmpty(metaHeaderControl.Name)) {
                                    headerProperty = metaHeaderControl.Attributes["property"];
                                    removeProperty = metaRemoveControl.Attributes["property"];
                                    // The property attribute covers metas such as og:title, which
                                    // carry neither name nor http-equiv.
                                    if (!string.IsNullOrEmpty(headerProperty) && string.Compare(headerProperty, removeProperty, true) == 0) {
                                        controlsCollection.Remove(c);
                                        removed = true;
                                    }
                                }
                                if (removed) {
                                    return true;
                                }

                            }
                        }

                    }
                    // pokud jsem nenasel zadany control podle TYPE, tak ale prvek obsahuje dalsi controly, tak zkusim recursivne v nich vyhledat
                    else if (!(c is System.Web.UI.HtmlControls.HtmlTitle) && !(c is System.Web.UI.HtmlControls.HtmlMeta) && c.HasControls()) {
                        if (RemoveControlEx(controlToRemove, c.Controls, false)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda odebira z textu header zdrojoveho kodu zadany element podle predem danych pravidel u defaultnich a zadavaneho stringu
        /// </summary>
        /// <param name="controlToRemove"></param>
        /// <param name="htmlSource"></param>
        /// <returns></returns>
        private string removeHtmlTag(Control controlToRemove, string htmlSource)
        {
            // Only titles and metas can be cut out of the text; any other control type returns the
            // HTML unchanged.
            string ret = htmlSource;
            string strVal;
            if (controlToRemove.GetType() == typeof(System.Web.UI.HtmlControls.HtmlTitle)) {
                ret = Quaretix.InShop.Misc.General.SafeHtml.RemoveHtmlTitle(htmlSource);
                return ret;
            }
            else if (controlToRemove.GetType() == typeof(System.Web.UI.HtmlControls.HtmlMeta)) {
                System.Web.UI.HtmlControls.HtmlMeta metaRemoveControl = (System.Web.UI.HtmlControls.HtmlMeta)controlToRemove;
                strVal = metaRemoveControl.Attributes["property"];

                // The meta is identified by name, http-equiv and property, the same three keys
                // RemoveControlEx uses on controls.
                ret= Quaretix.InShop.Misc.General.SafeHtml.RemoveHtmlMeta(htmlSource, metaRemoveControl.Name, metaRemoveControl.HttpEquiv, strVal);
                return ret;
            }
            return ret;

        }

        private void GetLayoutInfo()
        {
            bool actionHandled = false;
            bool templateLocked = false;
            //Zde se odehrává celá logika layoutu        
            this.shopManager.TimeLogStart("GetLayoutInfo");
            shopManager.DebugToDB("Started");
            // The LayoutInfo from the ShopManager decides the whole request: either an early
            // answer (JSON, 304 or redirect) or the layout template to load.
            LayInfo = this.ShopManager.GetLayoutInfo(HttpContext.Current.Request);
            if (LayInfo != null) {

                if (LayInfo.Redirected || LayInfo.ReturnNotChanged || LayInfo.ReturnJSON) {
                    if (LayInfo.ReturnJSON) {
                        // JSON branch: status 200, with the JSON from getJSONResult when there is
                        // an action result and an empty body otherwise. It then logs the timing,
                        // closes the request and ends the response.
                        Response.Status = "200 OK";

                        if (LayInfo.ActionResult != null)  {
                            string strJSON = getJSONResult();
                            Response.Write(strJSON);
                        }

                        saveTimeDebug();
                        ShopBasePageUnload(this, EventArgs.Empty);
                        // Response.End stops the thread with a ThreadAbortException. Nothing after
                        // this line runs, including the rest of the calling AddParsedSubObject or
                        // OnInit step.
                        Response.End();
                    }
                    else if (LayInfo.ReturnNotChanged) {
                        // A 304 sends no body. actionHandled stays false, so the page lifecycle
                        // continues, but SuppressContent keeps its output from being sent.
                        Response.StatusCode = 304;
                        Response.SuppressContent = true;
                    } else {
                        saveTimeDebug();

                        // Redirect branch: the status comes from LayoutInfo or defaults to '302
                        // Found', followed by the Location header, an optional
                        // x-inshop-redirectreason header and a short HTML body with the link. The
                        // response is ended at the bottom of the method.
                        if (!string.IsNullOrEmpty(LayInfo.RedirectStatus))
                            Response.Status = LayInfo.RedirectStatus;
                        else
                            Response.Status = "302 Found";//Nastavi v headeru http/1.1 302 Found

                        Response.RedirectLocation = LayInfo.RedirectUrl;// zajisti, ze se do headru propise Location

                        if (!string.IsNullOrEmpty(LayInfo.RedirectReason))
                            Response.AddHeader("x-inshop-redirectreason", LayInfo.RedirectReason);

                        Response.Write("<html><head><title>Object moved</title></head><body>\r\n");
                        Response.Write("<h2>Object moved to <a href=\"" + LayInfo.RedirectUrl + "\">here</a>.</h2>\r\n");
                        Response.Write("</body></html>\r\n");

                        actionHandled = true;
                    }
                }
                else {
                    // Layout choice: the template at the LAYOUT position, else the first template,
                    // else the default layout.ascx when a layout is expected. If the file does not
                    // exist, nothing is loaded and the page renders its own markup.
                    String layOutPath = LayInfo.GetTemplatePathByPosition(TemplatePosition.LAYOUT);
                    if (string.IsNullOrEmpty(layOutPath))
                        layOutPath = LayInfo.GetFirstTemplatePath();
                    if (string.IsNullOrEmpty(layOutPath) && LayInfo.LayoutIncluded) {
                        shopManager.DebugToDB("Layout Template is empty!!");
                        layOutPath = "~/layout/templates/default/layout.ascx";
                    }
                    if (File.Exists(Server.MapPath(layOutPath))) {
                        shopManager.DebugToDB("loadTemplate " + layOutPath);

                        string oldTemplate = shopManager.CurrentTemplate;
                        try {
                            shopManager.CurrentTemplate = layOutPath;

                            ITemplate template = null;
                            TemplateLock lck;
                            // Only loading the template happens under the directory lock, which
                            // the finally releases; instantiation runs after the lock is released.
                            // When LockTemplate fails, it has already produced the error response,
                            // and actionHandled then closes the request.
                            if (LockTemplate(layOutPath, out lck)) {

                                try {
                                    DateTime tm = DateTime.Now;
                                    shopManager.TimeLogStart("ShopBasePage.loadTemplate " + layOutPath);
                                    // Page is this page itself. LoadTemplate parses the user
                                    // control file, the costly step that the directory lock
                                    // serializes across requests.
                                    template = Page.LoadTemplate(layOutPath);
                                    shopManager.TimeLogStop("ShopBasePage.loadTemplate " + layOutPath);
                                    TimeSpan tm2 = DateTime.Now - tm;
                                    // Loads slower than one second are logged with their duration
                                    // and template path.
                                    if (tm2.TotalMilliseconds > 1000)
                                        shopManager.LogToDB(string.Format("Templates compilated, time: {0}, Template: {1}", tm2, layOutPath));

                                    shopManager.DebugToDB("template loaded");
                                }
                                finally {
                                    UnlockTemplate(lck);
                                }

                                dummy = new Control();
                                shopManager.DebugToDB("instantiating template");
                                shopManager.TimeLogStart("ShopBasePage.InstantiateIn " + layOutPath);
                                template.InstantiateIn(dummy);
                                shopManager.TimeLogStop("ShopBasePage.InstantiateIn " + layOutPath);
                                shopManager.DebugToDB("template instantiated");
                                Control finalContainer = null;
                                // When a master page is the first control, the layout goes into
                                // the control with ID Container, found recursively; otherwise it
                                // goes into the page itself.
                                if (this.Controls.Count > 0 && this.Controls[0] is System.Web.UI.MasterPage) {
                                    finalContainer = StaticFunctions.FindControlRecursive(this, "Container");
                                }
                                if (finalContainer == null)
                                    finalContainer = this;
                                
                                shopManager.DebugToDB("including template " + layOutPath);
                                finalContainer.Controls.Add(dummy);
                                shopManager.DebugToDB("template included " + layOutPath);
                            }
                            else {
                                actionHandled = true;
                            }
                        }
                        finally  {
                            // The previous template is restored only when one was set; otherwise
                            // CurrentTemplate keeps the layout path.
                            if (!string.IsNullOrEmpty(oldTemplate))
                                shopManager.CurrentTemplate = oldTemplate;
                        }
                    }
                }
                if (shopManager != null) shopManager.DebugToDB("Completed");
            }
            if (shopManager != null) shopManager.TimeLogStop("GetLayoutInfo");

            // Every ending path closes the request, flushes buffered output to a still-connected
            // client and ends the response.
            if (actionHandled || templateLocked) {
                ShopBasePageUnload(this, EventArgs.Empty);
                if (Response.IsClientConnected)
                    Response.Flush();
                Response.End();
            }
        }

        /// <summary>
        /// Najde nebo vytvori lock pro dany template
        /// </summary>
        /// <param name="templatePath">Nazev .ASCX souboru</param>
        /// <returns>Lock objekt</returns>
        public static TemplateLock getTemplateLock(string templatePath) {
            // udelame si lock na dany template, templaty se buildi a je jich vice,
            // proto pouzijeme concurrentdictionary kde je zaznam na kazdy template
            // nebot nechceme pouzit globalni lock pro vsechny templaty na webu            

            string templateDir = Path.GetDirectoryName(templatePath);
            // The key is the upper-cased directory of the path, so for example ~/layout/a.ascx and
            // ~/Layout/b.ascx share one lock.
            string key = templateDir.ToUpper();


            // GetOrAdd allocates a new TemplateLock on every call, even when the key exists; the
            // spare object is simply dropped.
            TemplateLock templateLock = _templateLocks.GetOrAdd(key, new TemplateLock()); //pokud uz neexistuje lock, tak ho vycvaknu

            // pokud se na zamku deje neco podezrele dlouho (zamek je stary 10 minut), tak ho releasujeme
            if ((DateTime.Now - templateLock.LockStart).TotalMinutes > 10) {
                // A lock whose LockStart is more than ten minutes old, held or idle, is replaced
                // by a fresh object. New callers lock the new object, while a thread still inside
                // the old one exits its Monitor on the object it holds.
                _templateLocks.TryRemove(key, out templateLock);
                templateLock = _templateLocks.GetOrAdd(key, new TemplateLock());
            }

            return templateLock;
        }

        private void appendJSONDataByTemplateToResponse() {
            //V pripade, ze mam implementovan codeCall template, tak si vyrendruju jeho obsah a ten vyrenderuju uzivateli jako odpoved ve formatu JSON
            if (LayInfo.TemplatesPath[TemplatePosition.USECALLTEMPLATEFORJSON.ToString()] != null) {
                String templatePath1 = LayInfo.TemplatesPath[TemplatePosition.USECALLTEMPLATEFORJSON.ToString()].ToString();
                string strPath = shopManager.GetTemplatePath(templatePath1.Trim(), TemplatePosition.USECALLTEMPLATEFORJSON, shopManager.ActualTemplateSetDirectory);
                if (!string.IsNullOrEmpty(strPath)) {
                    string renderedVal = string.Empty;
                    shopManager.JSONResult = true;
                    try {
                        renderedVal = this.shopManager.RenderFromTemplate(strPath);
                    }
                    finally {
                        shopManager.JSONResult = false;
                    }
                    Response.Write(",");
                    Response.Write(string.Format("\"data\": {0}", renderedVal));
                }
            }
            // neni call template, ale jedna se o viewTemplate
            else if (this.shopManager.CurrectAction == "viewtemplate") {
                String templatePath1 = LayInfo.GetTemplatePathByPosition(TemplatePosition.VIEWTEMPLATE);
                string strPath = shopManager.GetTemplatePath(templatePath1.Trim(), TemplatePosition.VIEWTEMPLATE, shopManager.ActualTemplateSetDirectory);
                if (string.IsNullOrEmpty(strPath)) {
                    strPath = shopManager.GetTemplatePath(templatePath1.Trim(), TemplatePosition.USECALLTEMPLATEFORJSON, shopManager.ActualTemplateSetDirectory); //Muze se chtit branit v JSONVW formatu, odpalit se mi multicall a vyrenderuji jeste i viewTemplate v tomto formatu, kde vznikne okamžitě chyba
                }
                if (!string.IsNullOrEmpty(strPath)) {
                    string renderedVal = string.Empty;
                    shopManager.JSONResult = true;
                    try {
                        renderedVal = this.shopManager.RenderFromTemplate(strPath);
                    }
                    finally {
                        shopManager.JSONResult = false;
                    }

                    Response.Write(",");
                    Response.Write(string.Format("\"data\": {0}", renderedVal));
                }
            }
        }


        /// <summary>
        /// Returns the member text for the JSON 'data' part. It renders the template registered at
        /// the USECALLTEMPLATEFORJSON position, or for the viewtemplate action the VIEWTEMPLATE
        /// one, falling back to resolving that name as a JSON call template. JSONResult is true
        /// only during the render and is reset in finally. Without a template, the result is an
        /// empty string.
        /// </summary>
        private string GetJSONPageByTemplateToResponse()  {
            string ret = string.Empty;
            //V pripade, ze mam implementovan codeCall template, tak si vyrendruju jeho obsah a ten vyrenderuju uzivateli jako odpoved ve formatu JSON
            if (LayInfo.TemplatesPath[TemplatePosition.USECALLTEMPLATEFORJSON.ToString()] != null) {
                string templatePath = LayInfo.TemplatesPath[TemplatePosition.USECALLTEMPLATEFORJSON.ToString()].ToString();
                // GetTemplatePath resolves the trimmed name against the current template set
                // directory; an empty result skips rendering.
                string strPath = shopManager.GetTemplatePath(templatePath.Trim(), TemplatePosition.USECALLTEMPLATEFORJSON, shopManager.ActualTemplateSetDirectory);
                if (!string.IsNullOrEmpty(strPath)) {
                    shopManager.JSONResult = true;
                    try {
                        ret = shopManager.RenderFromTemplate(strPath);
                    }
                    finally {
                        shopManager.JSONResult = false;
                    }
                }
            }
            // neni call template, ale jedna se o viewTemplate
            else if (this.shopManager.CurrectAction == "viewtemplate") {
                string templatePath = LayInfo.GetTemplatePathByPosition(TemplatePosition.VIEWTEMPLATE);
                string strPath = shopManager.GetTemplatePath(templatePath.Trim(), TemplatePosition.VIEWTEMPLATE, shopManager.ActualTemplateSetDirectory);
                if (string.IsNullOrEmpty(strPath)) {
                    strPath = shopManager.GetTemplatePath(templatePath.Trim(), TemplatePosition.USECALLTEMPLATEFORJSON, shopManager.ActualTemplateSetDirectory); //Muze se chtit branit v JSONVW formatu, odpalit se mi multicall a vyrenderuji jeste i viewTemplate v tomto formatu, kde vznikne okamžitě chyba
                }
                if (!string.IsNullOrEmpty(strPath)) {
                    shopManager.JSONResult = true;
                    try {
                        ret = shopManager.RenderFromTemplate(strPath);
                    }
                    finally {
                        shopManager.JSONResult = false;
                    }

                }
            }
            return ret;
        }

        private string getJSONResult() {
            // Builds the reply by string concatenation. For a failed action with a message code it
            // reads like {"result": false, "error": "...", "msgcode": "E1"}, followed by any
            // actiondata, redirect and data members.
            String temp = "{";

            // Result is a bool, so ToString().ToLower() yields the JSON literal true or false.
            temp += string.Format("\"result\": {0}", LayInfo.ActionResult.Result.ToString().ToLower());

            //musim nahledat, jestli mohu pouzit tuto zpravu, ktera mohla  byt mezitim na DBServeru prepsana. Uzivatel by ji nemel videt (priklad duply async PostBack v inshop lite)
            string sysmsg = LayInfo.ActionResult.SystemMessage;
            // When a text value exists for the system message, that text is shown instead of the
            // raw message.
            string sysmsg2 = this.ShopManager.GetTextValue(sysmsg);
            if (!string.IsNullOrEmpty(sysmsg2))
                sysmsg = sysmsg2;

            // With a message code, an empty system message is replaced by the output of the
            // ErrorMessages tag. If the message is still empty or looks like exception text, the
            // text for the code is used.
            if (!string.IsNullOrEmpty(LayInfo.ActionResult.SystemMessageCode)) {
                if (string.IsNullOrEmpty(LayInfo.ActionResult.SystemMessage))
                    sysmsg = this.ShopManager.ProcessTag("ErrorMessages", new InShopModuleParametersTable()) as string;


                if (string.IsNullOrEmpty(sysmsg) || isExceptionMessage(sysmsg))
                    sysmsg = this.ShopManager.GetTextValue(LayInfo.ActionResult.SystemMessageCode);
            }


            // v message bude nahrezeny na konkretni hodnoty, napr. {0}, {1.Name}, {2.Discount.Item[cdsParentDiscountGroup].Discount}
            // tyto hodnoty jsou dodany v poli SystemMessageConds, kde na string 0 je mozne pripojit inshop objekt
            if (ShopManager.SystemMessageConsts != null && ShopManager.SystemMessageConsts.Count > 0) {
                // Placeholders such as {0} or {1.Name} are filled in from
                // ShopManager.SystemMessageConsts.
                sysmsg = ReplaceMessageConsts(sysmsg, ShopManager.SystemMessageConsts);
            }

            if (!LayInfo.ActionResult.Result) {

                String error = LayInfo.ActionResult.Error;

                // A failed action reports its Error, or the system message when Error is empty or
                // is exception text.
                if ((string.IsNullOrEmpty(error) || isExceptionMessage(error)) && !string.IsNullOrEmpty(sysmsg)) {
                    error = sysmsg;
                }
                string param = string.Empty;
                if (LayInfo.ActionResult.ResultData["msgConst"] != null)
                    param = LayInfo.ActionResult.ResultData["msgConst"].ToString();

                String result = string.Empty;
                if (error != null) {
                    // {0} in the error is replaced by ResultData['msgConst']. Backslashes and
                    // double quotes are escaped before the text goes into the JSON string, and a
                    // null error becomes 'no error found'.
                    error = error.Replace("{0}", param);
                    result = error.Replace("\\", "\\\\")
                     .Replace("\"", "\\\"")
                     .Replace("\r\n", "\\b")
                     .Replace("\t", "\\t");
                }
                else
                    result = "no error found";

                temp += string.Format(", \"error\": \"{0}\"", result);
            }

            // A successful action carries the system message as the msg member.
            if (!string.IsNullOrEmpty(sysmsg) && LayInfo.ActionResult.Result) {
                String result = sysmsg.Replace("\\", "\\\\")
                    .Replace("\"", "\\\"")
                    .Replace("\r\n", "\\b")
                    .Replace("\t", "\\t");
                temp += string.Format(", \"msg\": \"{0}\"", result);
            }

            if (!string.IsNullOrEmpty(LayInfo.ActionResult.SystemMessageCode)) {
                temp += string.Format(", \"msgcode\": \"{0}\"", LayInfo.ActionResult.SystemMessageCode);
            }

            //V pripade, ze chci do modulu vratit data, tak je kodovana pomoci json
            if (LayInfo.ActionResult.ResultData != null && LayInfo.ActionResult.ResultData.Count > 0) {
                string actionData = string.Empty;
                foreach (var key in LayInfo.ActionResult.ResultData.Keys) {
                    if (key is string) {
                        string keyName = key.ToString();
                        object vValue = LayInfo.ActionResult.ResultData[key];
                        if (!string.IsNullOrEmpty(actionData))
                            actionData += ", ";
                        actionData += "\"" + keyName + "\": " + ValueToJson(vValue);
                    }
                }

                if (!string.IsNullOrEmpty(actionData)) {
                    temp += ", \n";
                    temp += " \"actiondata\": { " + actionData + "} \r\n";
                }
            }

            if (LayInfo.Redirected) {
                temp += ", \"redirect\": " + ValueToJson(LayInfo.RedirectUrl);
            }


            String data = GetJSONPageByTemplateToResponse();
            if (!string.IsNullOrEmpty(data)) {
                temp += ", \n";
                // The template output is wrapped in braces, so it must consist of JSON members
                // such as "a": 1 rather than a complete object.
                temp += " \"data\": { " + data + " } \r\n";
            }

            temp += "}\r\n";

            return temp;
        }

        /// <summary>
        /// Copies the text between placeholders and replaces each {identifier} via
        /// getMessageConstValue. With msgconst '10 %' and msgconst.1 an item whose Name is 'Shoes',
        /// 'Discount {0} on {1.Name}' becomes 'Discount 10 % on Shoes'. A '{' without a closing '}'
        /// stops the scan, and at most 100 placeholders are replaced; the remaining text is copied
        /// unchanged.
        /// </summary>
        private string ReplaceMessageConsts(string msg, Hashtable consts) {
            string retVal = msg;

            if (!(retVal.IndexOf('{') < 0)) {
                string ret = string.Empty;
                int startIndex = retVal.IndexOf('{');
                int lastIndex = -1;
                int infiniteLoopDef = 0; // provadim limit vycisteni lomitek max 100
                while (startIndex >= 0 && infiniteLoopDef < 100) {
                    infiniteLoopDef++;
                    int endIndex = retVal.IndexOf('}', startIndex + 1);
                    if (endIndex == -1) {
                        //konec ukontrolovany
                        break;
                    }

                    string identif = retVal.Substring(startIndex + 1, endIndex - startIndex - 1);
                    // prefix is the literal text between the previous '}' (lastIndex, -1 at the
                    // start) and this '{'.
                    string prefix = retVal.Substring(lastIndex + 1, startIndex - lastIndex - 1);
                    ret += prefix;
                    string value = getMessageConstValue(identif, consts);
                    ret += value;

  
                    lastIndex = endIndex;
                    startIndex = retVal.IndexOf('{', endIndex + 1);
                }
                // Copies everything after the last handled '}', or the whole message when no
                // placeholder was closed.
                if (lastIndex < retVal.Length - 1) {
                    string rest = retVal.Substring(lastIndex + 1);
                    ret += rest;
                }
                retVal = ret;
            }
            return retVal;
        }

        /// <summary>
        /// '0' reads 'msgconst', or else 'msgconst.0'. 'n.Path' reads 'msgconst.n' and takes Path
        /// through IInShopItem.GetValue or through reflection. Any other identifier reads
        /// 'msgconst.' plus its lower-cased text, and missing values become empty strings.
        /// </summary>
        private string getMessageConstValue(string ident, Hashtable consts) {
            string ret = string.Empty;
            if (ident == "0") {
                object o = consts["msgconst"];
                if (o == null)
                    o = consts["msgconst.0"];
                if (o != null)
                    return o.ToString();
                else
                    return string.Empty;
            }
            //Pokud dostanu tecku, tak se jedna o nadefinovanou promennou do konstanty, napr muzu pouzit {0.intDiscountGroup}
            else if (ident.Contains(".")) {
                int indx = ident.IndexOf('.');
                string itmIndx = ident.Substring(0, indx);
                string propName = ident.Substring(indx + 1);
                object inshopObj = consts["msgconst." + itmIndx.ToLower()];
                if (inshopObj is IInShopItem) {
                    IInShopItem inshopItem = inshopObj as IInShopItem;
                    object val = inshopItem.GetValue(propName);
                    if (val == null)
                        return string.Empty;
                    else
                        return val.ToString();
                }
                else {
                    //property of object
                    object val = GetPropertyValue(inshopObj, propName);
                    if (val != null)
                        return val.ToString();
                    else
                        return string.Empty;
                }

            }
            else {
                object obj = consts["msgconst." + ident.ToLower()];
                if (obj != null) {
                    return obj.ToString();
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets a value from a target object by the object name
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="name">Name value, a property or a dot separated path of properties</param>
        /// <returns>The value from the object and object name</returns>
        private static object GetPropertyValue(object target, string name) {
            // Follows a dotted path of public instance properties, matching names
            // case-insensitively: 'Discount.Name' reads target.Discount and then its Name. The
            // walk stops with null at the first missing, unreadable or null step.
            char[] cPropDelimiters = new char[] {'.'};
            string[] strProps = name.Split(cPropDelimiters, StringSplitOptions.RemoveEmptyEntries);
            string strPropertyName = string.Empty;

            object objValue = target;
            object valueObject = null;
            for (int i = 0; i < strProps.Length; i++) {
                strPropertyName = strProps[i].Trim();

                PropertyInfo pi = objValue.GetType().GetProperty(strPropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi != null && pi.CanRead)
                    valueObject = pi.GetValue(objValue, null);
                else
                    valueObject = null;
                if (valueObject == null) {
                    break;
                }
                else {
                    objValue = valueObject;
                }
            }
            return valueObject;
        }


        /// <summary>
        /// Converts result data to JSON text. It handles null, strings (escaped and quoted), int
        /// and short, booleans in lower case, doubles and floats in round-trip invariant format
        /// (1.5, never '1,5'), and an ArrayList as an array. A Dictionary&lt;string,string&gt;
        /// becomes an array of one-member objects: {a:1, b:2} gives [{ "a": "1"}, { "b": "2"}]. Any
        /// other type is written unquoted with ToString.
        /// </summary>
        private string ValueToJson(object value) {

            if (value == null)
                return "null";
            string ret = string.Empty;
            if (value is string) {
                ret = value.ToString();
                ret = ret.Replace("\\", "\\\\")
                 .Replace("\"", "\\\"")
                 .Replace("\r\n", "\\b")
                 .Replace("\t", "\\t");
                return "\"" + ret + "\"";
            }
            else if (value is int || value is short) {
                ret = Convert.ToInt32(value).ToString("G");
            }
            else if (value is bool) {
                ret = ((bool)value).ToString().ToLower();
            }
            else if (value is double || value is float) {
                ret = Convert.ToDouble(value).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (value is System.Collections.ArrayList) {
                ret = "";
                foreach (object o in (System.Collections.ArrayList)value) {
                    if (!string.IsNullOrEmpty(ret))
                        ret += ", ";
                    ret += ValueToJson(o);
                }
                ret = "[" + ret + "]";
            }
            else if (value is  System.Collections.Generic.Dictionary<string, string>) {
                ret = "";
                System.Collections.Generic.Dictionary<string, string> dic = value as System.Collections.Generic.Dictionary<string, string>;
                foreach (string key in dic.Keys) {
                    if (!string.IsNullOrEmpty(ret))
                        ret += ", ";
                    ret += "{ " + ValueToJson(key) + ": " + ValueToJson(dic[key]) + "}";
                }
                ret = "[" + ret + "]";
            }
            else
                ret = value.ToString();


            return ret;
        }

        /// <summary>
        /// Text containing either of two fixed Czech phrases, or 'exception' in any case, counts as
        /// an exception message. getJSONResult replaces such messages with another text when one is
        /// available.
        /// </summary>
        private bool isExceptionMessage(string msg) {
            if (!string.IsNullOrEmpty(msg)) {
                if (msg.Contains("Byla vyvolána vyjímka"))
                    return true;
                if (msg.Contains("Byla vyvolána výjimka"))
                    return true;
                if (msg.ToLower().Contains("exception"))
                    return true;
            }
            return false;
        }

        private void GetLayoutInfo(string pageidentifier)
        {
            LayInfo = this.ShopManager.GetLayoutInfo(pageidentifier, HttpContext.Current.Request);
            if (LayInfo != null) {
                if (LayInfo.Redirected)
                {
                    if (!string.IsNullOrEmpty(LayInfo.RedirectStatus)) Response.Status = LayInfo.RedirectStatus;
                    if (!string.IsNullOrEmpty(LayInfo.RedirectReason))
                        Response.AddHeader("x-inshop-redirectreason", LayInfo.RedirectReason);
                    Response.Redirect(LayInfo.RedirectUrl);

                    saveTimeDebug();
                }
                else
                {
                    String layOutPath = LayInfo.TemplatesPath["layout"].ToString();
                    if (File.Exists(Server.MapPath(layOutPath))) {
                        String oldTemplate = this.ShopManager.CurrentTemplate;
                        try {
                            this.ShopManager.CurrentTemplate = layOutPath;

                            ITemplate template = Page.LoadTemplate(layOutPath);
                            Control dummy = new Control();
                            template.InstantiateIn(dummy);

                            this.Controls.Add(dummy);
                        }
                        finally {
                            if (!string.IsNullOrEmpty(oldTemplate))
                                this.ShopManager.CurrentTemplate = oldTemplate;
                        }
                    }
                }
            }
        }

        private Control TryFindContentPanel()
        {
            #region Try to load as master file
            Control CP = this;
            foreach (Control c in this.Controls) {
                if (c is System.Web.UI.MasterPage) {
                    foreach (Control mc in c.Controls) {
                        if (mc is System.Web.UI.HtmlControls.HtmlForm) {
                            foreach (Control hc in mc.Controls) {
                                if (hc is System.Web.UI.WebControls.ContentPlaceHolder) {
                                    foreach (Control cc in hc.Controls) {
                                        if (cc is System.Web.UI.WebControls.Panel &&
                                            String.Compare(cc.ID, "contentpanel", true) == 0) {
                                            CP = cc;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            return CP;
            #endregion Try to load as master file
        }


        /// <summary>
        /// Vlozi debug informace jako HTML komentar do kontejneru
        /// </summary>
        private void IncludeDebugInfo(System.Web.UI.Control container) {

            // The debug report is wrapped in an HTML comment. The price log is appended after the
            // comment, so it appears as visible page text.
            string debugInfo = getDebugInfo();
            Literal literalCtrl = new Literal();
            literalCtrl.Text = "<!-- \r\n" + debugInfo + "\r\n -->";

            string priceLog = shopManager.LoadDataFromPageCache("PriceCalcLog") as string;
            if (priceLog != null) {
                literalCtrl.Text += "PriceLog: " + priceLog;
            }
            container.Controls.Add(literalCtrl);
        }

        /// <summary>
        /// Publikovani informacni stranky o ceneotvcalcLog
        /// </summary>
        /// <param name="container"></param>
        private void IncludePriceLog(System.Web.UI.Control container) {

            Literal literalCtrl = new Literal();

            // The literal stays empty when the page cache holds no 'PriceCalcLog' string.
            string priceLog = shopManager.LoadDataFromPageCache("PriceCalcLog") as string;
            if (priceLog != null) {
                literalCtrl.Text += "PriceLog: " + priceLog;
            }
            container.Controls.Add(literalCtrl);
        }

        private string getAppVersion() {
            try {
                // Reads the App_Version row with key 'DB' and formats its three integer columns as
                // major.minor.sub, for example 5.12.3. No row gives an empty string, and any
                // failure returns the exception message, so the debug output still renders.
                using (SqlDataReader reader = shopManager.DBEngine.ExecuteReader("getAppVersion", CommandType.Text, "Select * from App_Version where strKey = 'DB'")) {
                    if (reader.HasRows) {
                        reader.Read();
                        int iMajorVersion = (int)reader["intMajorVersion"];
                        int iMinorVersion = (int)reader["intMinorVersion"];
                        int iSubVersion = (int)reader["intSubVersion"];
                        return string.Format("{0}.{1}.{2}", iMajorVersion, iMinorVersion, iSubVersion);
                    }
                    return string.Empty;
                }
            }
            catch (Exception ex) {
                return ex.Message;
            }
        }

        /// <summary>
        /// The report sections appear in this order: application version, the ten top collection
        /// tag counters under a header taken from the first, the ten top template tag counters, up
        /// to ten long queries, and the static time log. Any exception replaces the whole report
        /// with the exception text.
        /// </summary>
        private string getDebugInfo() {
            string ret = string.Empty;
            try {
                ret += "App version: " + getAppVersion() + "\r\n\r\n";

                List<CollectionTagCounter> resultValues = this.shopManager.GetTopCollectionTagCounters(10);

                if (resultValues.Count > 0)
                    ret += resultValues[0].GetHeader() + " \r\n";
                foreach (CollectionTagCounter val in resultValues) {
                    string record = val.ValuesToString() + " \r\n";
                    ret += record;
                }
                if (!string.IsNullOrEmpty(ret))
                    ret += " \r\n\r\n";

                string templateTags = string.Empty;
                List<TemplateTagCounter> resultValues2 = this.shopManager.GetTopTemplateTagCounters(10);

                foreach (TemplateTagCounter val in resultValues2) {
                    if (string.IsNullOrEmpty(templateTags))
                        templateTags = val.GetHeader() + "\r\n";

                    string record2 = val.ValuesToString() + " \r\n";
                    templateTags += record2;
                }
                ret += templateTags;

                if (shopManager.DBEngine != null && shopManager.DBEngine.LongQueries.Count > 0) {
                    string longQueriesReport = "\r\nDlouhe dotazy: \r\n__________________________\r\n";
                    for (int i = 0; i < Math.Min(shopManager.DBEngine.LongQueries.Count, 10); i++) {
                        longQueriesReport +=  "QUERY " + (i+1).ToString() + " " + shopManager.DBEngine.LongQueries[i].Name + ": " +  shopManager.DBEngine.LongQueries[i].Duration.TotalMilliseconds + " ms: " +  shopManager.DBEngine.LongQueries[i].Cmd + " \r\n\r\n";
                    }
                    ret += longQueriesReport;
                }

                string statics = ShopManager.GetFullStaticTimeLog();
                if (!string.IsNullOrEmpty(statics)) {
                    ret += "\r\nSTATIC TIME LOG: \r\n";
                    ret += "__________________________\r\n";
                    ret += statics;
                }
            } catch (Exception ex){
                return ex.ToString();
            }

            return ret;
        }
        #region Event handlers

        private void ShopBasePageLoad(object sender, EventArgs e)
        {
            return;
        }

        /// <summary>
        /// Closes the request: stops the ShopManager time log, disposes the manager, and settles
        /// the unfinished and long-page counters. It is virtual so subclasses can add their own
        /// cleanup.
        /// </summary>
        protected virtual void ShopBasePageUnload(object sender, System.EventArgs e)
        {
            // Detaching first means that after an explicit call from GetLayoutInfo, LockTemplate
            // or OnError, the Unload event no longer calls this method again.
            this.Load -= new System.EventHandler(ShopBasePageLoad);
            this.Unload -= new System.EventHandler(ShopBasePageUnload);

            if (shopManager != null) {
                // The nested finally blocks make sure shopManager is disposed and set to null even
                // if TimeLogStop or Dispose throws.
                try {
                    shopManager.TimeLogStop("ShopManager");
                }
                finally {
                    try {
                        shopManager.Dispose();
                    }
                    finally {
                        shopManager = null;
                    }
                }
            }

            // Handing back the tokens taken in InitializeComponent removes this request from the
            // unfinished-page counters.
            ShopManager.UnfinishedPages24HoursCounter.DecCounter(_unfinished24CounterToken);
            ShopManager.UnfinishedPages1HourCounter.DecCounter(_unfinished1CounterToken);
            ShopManager.UnfinishedPages10MinsCounter.DecCounter(_unfinished10CounterToken);


            TimeSpan rqDuration = DateTime.Now - _requestStartTime;
            // A 40-second request counts in both the 10 s and the 30 s counters; a 12-second
            // request counts only in the 10 s ones.
            if (rqDuration.TotalSeconds > 10) {
                ShopManager.Long10sPages10MinsCounter.IncCounter(_long10sPages10Token);
                ShopManager.Long10sPages1HourCounter.IncCounter(_long10sPages60Token);
                ShopManager.Long10sPages24HoursCounter.IncCounter(_long10sPages24Token);
            }
            if (rqDuration.TotalSeconds > 30) {
                ShopManager.Long30sPages10MinsCounter.IncCounter(_long30sPages10Token);
                ShopManager.Long30sPages1HourCounter.IncCounter(_long30sPages60Token);
                ShopManager.Long30sPages24HoursCounter.IncCounter(_long30sPages24Token);
            }

        }

        #endregion Event handlers

        #region ICallbackEventHandler Members

        public string GetCallbackResult()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        #endregion

        #region lock functions

        /// <summary>
        /// Zamčení templatu (zamyká celou složku), běží ve více threadech.
        /// Pokud se lock nepodaří získat, vrací se chyba HTTP a zpracování stránky se ukončí.
        /// Vrací True, pokud se zdařilo lock nastavit.
        /// </summary>
        /// <param name="templatePath"></param>
        private bool LockTemplate(string templatePath, out TemplateLock lockObject) {
            lockObject = getTemplateLock(templatePath);

            // A non-blocking first attempt. On success the lock stays held after true is returned,
            // and the caller must release it with UnlockTemplate.
            bool locked = Monitor.TryEnter(lockObject);
            try {
                if (locked) {
                    // If others were queued, the time since queuing began is logged when it
                    // exceeds half a second.
                    if (lockObject.WaitingCounter > 0) {
                        TimeSpan tsw = DateTime.Now - lockObject.LockStart;
                        if (tsw.TotalSeconds > 0.5) {
                            string dir = Path.GetDirectoryName(templatePath);
                            shopManager.LogToDB(string.Format("Template Lock was released, duration: {0}, dir: {1}", tsw, dir));
                        }
                    }

                    lockObject.ResetWaitingCounter();

                    return true;
                }
                else {
                    // A request whose URL contains '503' waits at most 3 seconds and gets the
                    // error response when it times out.
                    if (HttpContext.Current.Request.Url.ToString().Contains("503")) {
                        locked = Monitor.TryEnter(lockObject, 3000);
                        if (locked)
                            return true;
                        shopManager.ThrowStartingHttpError();
                        ShopBasePageUnload(this, EventArgs.Empty);
                        HttpContext.Current.Response.End();
                        return false;
                    }
                    else if (lockObject.WaitingCounter < 20) {
                        lockObject.IncWaitingCounter();
                        locked = Monitor.TryEnter(lockObject, 10000);
                        if (locked) {
                            TimeSpan tsw = DateTime.Now - lockObject.LockStart;
                            if (tsw.TotalSeconds > 0.5) {
                                string dir = Path.GetDirectoryName(templatePath);
                                shopManager.LogToDB(string.Format("Template Lock was released, duration: {0}, dir: {1}", tsw, dir));
                            }

                            lockObject.ResetWaitingCounter();

                            return true;
                        }
                        else {
                            // Failure path: the ShopManager produces its HTTP error, the request
                            // is closed and the response is ended.
                            shopManager.ThrowStartingHttpError();
                            ShopBasePageUnload(this, EventArgs.Empty);
                            HttpContext.Current.Response.End();
                            return false;
                        }
                    }
                    else {
                        shopManager.ThrowStartingHttpError();
                        ShopBasePageUnload(this, EventArgs.Empty);
                        HttpContext.Current.Response.End();
                        return false;
                    }
                }
            }
            catch (Exception) {
                // An exception after the Monitor was entered releases it here. The caller, which
                // unlocks only after a true result, therefore never leaves it held.
                if (locked) Monitor.Exit(lockObject);
                return false;
            }
        }

        /// <summary>
        /// Uvolnění locku
        /// </summary>
        private void UnlockTemplate(TemplateLock lockObject) {
            // Monitor.Exit must run on the thread that entered. GetLayoutInfo calls this in a
            // finally on that same thread, right after LoadTemplate.
            Monitor.Exit(lockObject);
        }
        #endregion
    }
    #endregion ShopBasePage
}
