using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.DashBoard.dashboardservices;
using System.Net;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    using SharedUtils.Collection;
    using Quaretix.InShop.Designer.GUI.Components;

    /// <summary>
    /// Delegát oznamující připravenost webové služby k volání
    /// </summary>
    public class ServiceReadyEventArgs : EventArgs
    {
        /// <summary>
        /// statusová proměnná sdílená s voláním
        /// </summary>
        public Object UserState;

    }

    public partial class BasicWidgetControl : UserControl, IDashBoardWidgetControl
    {
         /// <summary>
        /// fáze komunikace se serverem, ve které došlo k chybě
        /// </summary>
        public enum ServicePhaseEnum
        {
            /// <summary>
            /// nastavení webové služby
            /// </summary>
            init,
            /// <summary>
            /// překlad jména serveru na ip adresu
            /// </summary>
            dnsLookup,
            /// <summary>
            /// přihlášení k webové službě
            /// </summary>
            login,
            /// <summary>
            /// volání metod webové služby
            /// </summary>
            methodcall

        }
        /// <summary>
        /// Událost o připravenosti webové služby
        /// </summary>
        public event EventHandler<ServiceReadyEventArgs> OnServiceReady = null;
        /// <summary>
        /// This carries a request's check flag, domain and caller state through the DNS callback
        /// and the async login call.
        /// </summary>
        private class LoginState
        {
            public object UserState;
            public string Domain;
            public bool OnlyCheck=false;
        }
        private delegate void ErrorDelegate(bool isCheck, string domain, Exception ex);

        /// <summary>
        /// Událost vyvolaná při testování přihlášení
        /// </summary>
        public event EventHandler OnServiceTestPassed = null;
        /// <summary>
        /// Událost indikující připojení k internetu
        /// </summary>
        public event EventHandler OnInternetConnected = null;
        /// <summary>
        /// Událost indikující změnu dotupnosti serveru
        /// </summary>
        public event EventHandler OnServerConnectedChanged = null;
        /// <summary>
        /// Událost indikující zahájení načítání dat
        /// </summary>
        public event EventHandler OnStartDataLoad = null;
        /// <summary>
        /// Událost indikující změnu viditelnosti
        /// </summary>
        public event EventHandler NeedToShowChanged = null;
        /// <summary>
        /// Příznkak, zda je možná komunikace s online serverem
        /// </summary>
        protected bool _IsServerConnected = false;
        /// <summary>
        /// příznak automatického aktualizování obsahu
        /// </summary>
        protected bool _autoRefresh = false;
        /// <summary>
        /// Příznak, zda je vizuální komponenta potřeba zobrazit
        /// </summary>
        protected bool _needToShow = true;
        /// <summary>
        /// Aktuální stav komunikace se serverem
        /// </summary>
        protected ServiceConnectionStateEnum _connectionState = ServiceConnectionStateEnum.Unknown;
        /// <summary>
        /// Poslední krok komunikace se serverem
        /// </summary>
        protected ServicePhaseEnum _lastPhase = ServicePhaseEnum.init;
        /// <summary>
        /// Identifikátor síťové pobočky
        /// </summary>
        protected string _NestID = string.Empty;
        private bool _loading = false;
        /// <summary>
        /// Příznak, zda standardní způsob zobrazení chyb
        /// </summary>
        protected bool _StandardErrorDisplay = true;
        /// <summary>
        /// Příznak viditelnosti v panelu se složkou s nástroji
        /// </summary>
        protected bool _dashboardVisible = true;
        /// <summary>
        /// Poslední chybová hláška
        /// </summary>
        protected string _lastError;
        /// <summary>
        /// Poslední chybový status
        /// </summary>
        protected WebExceptionStatus _lastStatus;
        private const string NESTID = "NestID";
        /// <summary>
        /// Příznak, jestli má panel tahat věci i na pozadí
        /// Pokud ano, pak je třeba maximálně omezit využití GDIObjektů (kreslení polepů, zarovnání textu, ...)
        /// </summary>
        protected bool _activeOnBackground = false;
        /// <summary>
        /// Příznak, jestli zobrazí gradientní pozadí
        /// </summary>
        protected bool BackgroundGradientEnabled
        {
            get
            {
                return mainPanel.DrawGradient;
            }
            set
            {
                mainPanel.DrawGradient = value;
            }
        }
        /// <summary>
        /// Příznak automatického aktualizování obsahu
        /// </summary>
        protected bool AutoRefresh
        {
            get { return _autoRefresh; }
            set { _autoRefresh = value; }
        }
        /// <summary>
        /// Perioda automatického aktualizování obsahu
        /// </summary>
        protected int AutoRefreshPeriod
        {
            get
            {
                // The timer works in milliseconds while this property uses whole seconds. With the
                // designer value of 60000, this returns 60. Setting 90 gives 90000 ms.
                return timer1.Interval/1000;
            }
            set
            {
                timer1.Interval=value*1000;
            }
        }
        
        /// <summary>
        /// Timer odkládající div login
        /// </summary>
        private Timer _loginTimer = new Timer();

        private static int ERROR_SUCCESS = 0;
        /// <summary>
        /// Příznak, zda mohou být akceptovány nevalidní certifikáty
        /// </summary>
        protected static bool AcceptUntrustedCertificates { get; set; }
        /// <summary>
        /// Konstruktor komponenty
        /// </summary>
        public BasicWidgetControl()
        {
            InitializeComponent();

            // The nest identifier is read once at construction. Later configuration changes are
            // not picked up, and it is sent unchanged with every login.
            if (InstanceInfo.Infrastructure != null)
            {
                InstanceInfo.Infrastructure.OnShopInfoChanged += new EventHandler(Infrastructure_OnShopInfoChanged);
                string key = "Shop.Exchange.Config";
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(key))
                {
                    _NestID = InstanceInfo.Infrastructure.ConfigManager.ReadValue(key, NESTID);
                }
            }

            _loginTimer.Enabled = false;
            _loginTimer.Interval = 50;
            _loginTimer.Tick += new EventHandler(_loginTimer_Tick);

            // These handlers are attached to a shared instance that outlives the widget, so
            // Dispose has to detach them. Otherwise a disposed control would keep being called.
            InstanceInfo.InternetConnection.OnGoogleTranslationFailed += new EventHandler(InternetConnection_GoogleTranslationFailed);
            InstanceInfo.InternetConnection.OnGoogleTranslationSucceeded += new EventHandler(InternetConnection_GoogleTranslationSucceeded);

            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }       
        /// <summary>
        /// Obsluha timeru
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _loginTimer_Tick(object sender, EventArgs e)
        {
            _loginTimer.Enabled = false;
            StartLogin(false, null);
        }
        /// <summary>
        /// Uvolní prostředky
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            if (disposing)
            {                
                if (InstanceInfo.Infrastructure != null) InstanceInfo.Infrastructure.OnShopInfoChanged -= new EventHandler(Infrastructure_OnShopInfoChanged);
                InstanceInfo.InternetConnection.OnGoogleTranslationFailed -= new EventHandler(InternetConnection_GoogleTranslationFailed);
                InstanceInfo.InternetConnection.OnGoogleTranslationSucceeded -= new EventHandler(InternetConnection_GoogleTranslationSucceeded);

            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Obsluha události o změně informací o prodejně..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Infrastructure_OnShopInfoChanged(object sender, EventArgs e)
        {            
            DoShopInfoChanged();
        }

        /// <summary>
        /// Příznak, zda je potřeba navázat komunikaci s online serverem
        /// </summary>
        protected bool ServiceConnectionRequired
        {
            get
            {
                return _serviceConnectionRequired;
            }
            set
            {
                _serviceConnectionRequired = value;
            }
        }
        /// <summary>
        /// Příznak, zda je možná komunikace s online serverem
        /// </summary>
        public bool IsServerConnected
        {
            get
            {
                return _IsServerConnected;
            }
        }
        /// <summary>
        /// Indikace aktuálního stavu komunikace s online serverem
        /// </summary>
        public ServiceConnectionStateEnum ConnectionState
        {
            get
            {
                return _connectionState;
            }
        }
        /// <summary>
        /// Metoda volaná při změně dostupnosti aplikace
        /// </summary>
        protected virtual void IsServerConnectedChanged()
        {
                       
        }
        /// <summary>
        /// Hook na změnu ServiceConnectionState
        /// </summary>
        protected virtual void ServiceConnectionStateChanged()
        {            
        }
        /// <summary>
        /// Metoda volaná při zahájení načítání dat
        /// </summary>
        protected virtual void LoadDataStart()
        {
            if (OnStartDataLoad != null) OnStartDataLoad(this, EventArgs.Empty);
        }
        /// <summary>
        /// Metoda volaná při změně způdajů o prodejně
        /// </summary>
        protected virtual void ShopInfoChanged()
        {
        }
        /// <summary>
        /// Panel zobrazující chyby
        /// </summary>
        protected Panel ErrorPanel
        {
            get
            {
                return pnlError;
            }
        }
        /// <summary>
        /// Příznak, jestli probíhá načítá obsah do controlu
        /// </summary>
        public bool Loading
        {
            get
            {
                return _loading;
            }
            set
            {
                if (value != _loading)
                {
                    _loading = value;
                    DoLoadingChanged();
                }
                // Spinner visibility is re-applied on every assignment, even when the value is
                // unchanged, and it is marshalled to the UI thread when needed.
                setLoadingVisible();
                // Each time Loading is assigned false, the auto-refresh interval restarts. The
                // next refresh therefore counts from the end of the last load, not from its start.
                if (!_loading && _autoRefresh)
                {
                    timer1.Enabled = false;
                    timer1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// As on Windows, false when neither the widget nor a parent has a window (a widget not placed on the page, or
        /// disposed), which is then called directly: Mono's answers true on another thread even then, and its Invoke
        /// would throw on the service's thread.
        /// </summary>
        public new bool InvokeRequired
        {
            get
            {
                for (Control control = this; control != null; control = control.Parent)
                    if (control.IsHandleCreated) return base.InvokeRequired;
                return false;
            }
        }

        private void setLoadingVisible()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(setLoadingVisible));
            }
            else
                pbLoading.Visible = _loading;
        }

        /// <summary>
        /// Notifikace o změně informací o prodejně
        /// </summary>
        private void DoShopInfoChanged()
        {

            ShopInfoChanged();
            //může způsobit zařazení změny na dashboard (pokud explicitně nikde nastaveno ServiceConnectionRequired=false)
            if (_serviceConnectionRequired)
            {
                if (InstanceInfo.Infrastructure != null && !getConnectionParamsMissing())
                {
                    TryLogin();
                }
                else
                {
                    _lastError = string.Empty;
                    SetIsServerConnected(false, ServiceConnectionStateEnum.Unassigned);
                }
            }
        }
        /// <summary>
        /// Notifikace o změně příznaku načítání obsahu
        /// </summary>
        private void DoLoadingChanged()
        {
            LoadingChanged();
        }
        /// <summary>
        /// Metoda volaná při změně příznaku načítání obsahu
        /// </summary>
        protected virtual void LoadingChanged()
        {            
        }

        /// <summary>
        /// Přetypuje object na int
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected int asInteger(object value)
        {
            return asInteger(value, 0);
        }
        /// <summary>
        /// Přetypuje object na int
        /// </summary>
        /// <param name="value">hodnota</param>
        /// <param name="defValue">defaultní hodnota</param>
        /// <returns></returns>
        protected int asInteger(object value, int defValue)
        {
            // Null and anything Convert.ToInt32 rejects, such as "abc" or values outside the int
            // range, return defValue instead of throwing.
            if (value == null) return defValue;
            else if (value is int) return (int)value;
            else
            {
                try
                {
                    return Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return defValue;
                }
            }
        }
        /// <summary>
        /// Zformátuje datum
        /// </summary>
        /// <param name="value">datum/čas</param>
        /// <returns></returns>
        protected string FormatDateTime(DateTime value)
        {
            return FormatDateTime(value, "dosud nestaženo");
        }
        /// <summary>
        /// Zformátuje datum
        /// </summary>
        /// <param name="value">datum/čas</param>
        /// <param name="minText">text kdy je datum minimum</param>
        /// <returns></returns>
        protected string FormatDateTime(DateTime value, string minText)
        {
            string res = string.Empty;
            // A default DateTime, or any value on the minimum date, shows minText instead of a
            // time.
            if (value.Date == DateTime.MinValue || value.Ticks == 0)
                return minText;
            
            if (value.Date == DateTime.Today)
            {
                TimeSpan diff = DateTime.Now - value;
                // Times from earlier today under an hour old show relative minutes. For example,
                // 14:05 viewed at 14:42 gives "před 37 min". Future times today fall through to
                // "dnes v" followed by the clock time.
                if (diff.TotalMinutes > 0 && diff.TotalMinutes < 60)
                {
                    res = string.Concat("před ", Math.Round(diff.TotalMinutes), " min");
                }               
                else
                    res = "dnes v " + value.ToShortTimeString();
            }
            else if (value.Date == DateTime.Today.AddDays(-1))
            {
                res = "včera v " + value.ToShortTimeString();
            }
            else if (value.Date == DateTime.Today.AddDays(1))
            {
                res = "zítra v " + value.ToShortTimeString();
            }
            else
            {
                // Dates beyond yesterday, today or tomorrow use the localized pattern. {0} is the
                // short date and {1} is the short time. An empty translation falls back to "{0} v
                // {1}".
                string format = getText("FullDateTimeFormatString");
                if (format == string.Empty)
                    format = "{0} v {1}";
                res = string.Format(format, value.ToShortDateString(), value.ToShortTimeString());
            }
            return res;
        }
        /// <summary>
        /// Vyhledá odpovídající text v zdroji textů jazykového souboru. Tento text může být čísly nahrazen v závislosti na získané hodnotě.
        /// </summary>
        /// <param name="key">identifikátor textu</param>
        /// <param name="cnt">dodatečná hodnota, v závislosti na které se text upravuje</param>
        /// <returns></returns>
        protected virtual string getCountText(string key, int cnt)
        {
            //finta, jak řešit čísla
            string res = getText(key + ":" + cnt.ToString());
            if (!string.IsNullOrEmpty(res)) return res;
            //Bez formátování
            res = getText(key);
            return res;
        }
        /// <summary>
        /// Vrací text z jazykového balíčku
        /// </summary>
        /// <param name="key"></param>        
        /// <returns></returns>
        protected virtual string getText(string key)
        {
            return getText(key, string.Empty);
        }
        /// <summary>
        /// Vrací text z jazykového balíčku
        /// </summary>
        /// <param name="key"></param>        
        /// <param name="def">default</param>
        /// <returns></returns>
        protected virtual string getText(string key, string def)
        {
            // Keys are prefixed with the runtime type name, so a derived widget Foo looks up
            // "Foo.key". The def value is returned only when there is no language manager.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this.GetType().Name + "." + key);
            else
                return def;
        }

        /// <summary>
        /// Zkusí se přihlásit
        /// </summary>
        protected void TryLogin()
        {
            StartLogin(true,null);
        }
        /// <summary>
        /// Kontrola vyplněných údajů pro přihlášení
        /// </summary>
        /// <returns>True, pokud chybí nastavené parametry</returns>
        protected static bool getConnectionParamsMissing()
        {
            return  string.IsNullOrEmpty(InstanceInfo.Infrastructure.ShopInfo.WWWServer) || InstanceInfo.Infrastructure.ShopInfo.WWWServer.ToLower() == "http://" || InstanceInfo.Infrastructure.ShopInfo.WWWServer.ToLower() == "https://"
                || string.IsNullOrEmpty(InstanceInfo.Infrastructure.ShopInfo.ExchangePassword);
        }
        /// <summary>
        /// Metoda aktualizující příznak komunikace s aplikací. Tato metoda bude nastavovat příznak i 
        /// v případě, že se zdá že se stav nezměnil. Důvodem je potřeba dostat se z Waiting
        /// </summary>
        /// <param name="value">stav komunikace</param>
        private void SetIsServerConnected(bool value, ServiceConnectionStateEnum state)
        {
            // The connected event and hook fire only on a real change of the boolean. The state
            // enum is tracked separately.
            if (value != _IsServerConnected)
            {
                _IsServerConnected = value;
                DoServerConnectedChanged();
            }
            if (state != _connectionState)
            {
                _connectionState = state;
            }
            DoServiceConnectionStateChanged();
        }
        /// <summary>
        /// Vyvolání události o změně stavu dostupnosti
        /// </summary>
        private void DoServerConnectedChanged()
        {
            if (OnServerConnectedChanged != null) OnServerConnectedChanged(this, EventArgs.Empty);
            IsServerConnectedChanged();
        }
        /// <summary>
        /// Vyvolání události o změně stavu komunikace
        /// </summary>
        private void DoServiceConnectionStateChanged()
        {
            ServiceConnectionStateChanged();            
        }
        /// <summary>
        /// Zahájuje proces o přihlášení k webové službě
        /// </summary>        
        /// <param name="isCheck">příznak jsouli pouze testovací parametry</param>        
        /// <param name="UserState">obecný stavový objekt</param> 
        protected void StartLogin(bool isCheck, object UserState)
        {
            // This stops a pending deferred login, so a direct call and the timer cannot both
            // start a login.
            _loginTimer.Enabled = false;
            pnlError.Visible = false;
            // A check login (TryLogin) does not show the spinner or restart the refresh timer.
            // Only a real data load does.
            if (!isCheck) Loading = true;
            try
            {
                string domain = Misc.Configuration.ShopInfo.getDomain(InstanceInfo.Infrastructure.ShopInfo.WWWServer);
                LoginState ls = new LoginState();
                ls.OnlyCheck = isCheck;
                ls.UserState = UserState;
                ls.Domain = domain;
                debug("StartLogin:BeginGetHostEntry");

                _lastPhase = ServicePhaseEnum.dnsLookup;
                // The DNS lookup runs asynchronously, so its callback arrives on a thread-pool
                // thread, not the UI thread. Every step after this point has to marshal back to
                // the control before it touches a label, a panel or the Loading flag.
                Dns.BeginGetHostEntry(domain, new AsyncCallback(dnsLookupCompleeted), ls);
            }
            catch (Exception ex)
            {
                if (!isCheck) Loading = false;
                // Setup failures are reported with the init phase, for example when the shop's
                // server URL cannot be reduced to a domain.
                showError(ex, ServicePhaseEnum.init, new object[] {     });       
            }
        }
        /// <summary>
        /// Callback po dokončení načítání adresy serveru server
        /// </summary>
        /// <param name="result"></param>        
        private void dnsLookupCompleeted(IAsyncResult result)
        {
            // The login is started on the widget's window thread: the service's answers come in the synchronization
            // context the call is started in, so the widgets' handlers run there (Mono's controls take no calls from
            // other threads).
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AsyncCallback(dnsLookupCompleeted), result);
                return;
            }
            debug("dnsLookupCompleeted");
            bool isCheck = false;
            string domain = string.Empty;
            try
            {                

                //stavový objekt
                LoginState ls = result.AsyncState as LoginState;
                if (ls != null)
                {
                    isCheck = ls.OnlyCheck;
                    domain = ls.Domain;
                }

                // The resolved entry is never read. EndGetHostEntry is called so that a lookup
                // failure surfaces as an exception here, before any web service call is made.
                IPHostEntry res = Dns.EndGetHostEntry(result);

                DashBoardServices service = new DashBoardServices();
                // Each login builds a new proxy with a new cookie container. The session cookie
                // from SimpleLogin is kept only on this proxy instance, which is passed to
                // OnServiceReady handlers as sender.
                service.CookieContainer = new CookieContainer();

                service.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("DashBoardServices.asmx");                              
                string ExchangeUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
                string ExchangePass = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
                service.SimpleLoginCompleted += new SimpleLoginCompletedEventHandler(service_SimpleLoginCompleted);

                _lastPhase = ServicePhaseEnum.login;
                debug("calling service.SimpleLoginAsync");
                // The LoginState goes through as the async user state. The completion handler
                // reads OnlyCheck and the caller's own UserState back out of it.
                service.SimpleLoginAsync(ExchangeUser, ExchangePass,_NestID, ls);
            }
            catch (Exception ex)
            {
                // This catch runs on the UI thread (a widget without a window: on the DNS callback
                // thread). isCheck and domain were copied out of the LoginState before the first
                // step that can throw. That way the error title can still name the domain when
                // EndGetHostEntry fails.
                DnsLookupFailed(isCheck, domain, ex);
            }
        }

        private void DnsLookupFailed(bool isCheck, string domain, Exception ex)
        {
            debug("DnsLookupFailed");
            if (!isCheck) Loading = false;
            //chyba               
            _lastError = ex.Message;
            showError(ex, ServicePhaseEnum.dnsLookup, new object[] { domain });            
            SetIsServerConnected(false, ServiceConnectionStateEnum.DnsLookupFailed);
        }

        /// <summary>
        /// Callback po dokončení zadání přihlašovacích údajů
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void service_SimpleLoginCompleted(object sender, SimpleLoginCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SimpleLoginCompletedEventHandler(service_SimpleLoginCompleted), sender, e);
                return;
            }
            debug("service_SimpleLoginCompleted");
            // Loading is cleared before the result is inspected. Later failure branches set it to
            // false again, which only refreshes the spinner and the refresh timer.
            Loading = false;
            try
            {
                if (e.Result != null)
                {
                    if (e.Result.Result)
                    {
                        SetIsServerConnected(true,  ServiceConnectionStateEnum.LoggedIn);
                        // The ready/test events fire only when a user state came back. StartLogin
                        // always supplies a LoginState, so a null here leaves the login result
                        // recorded but raises no event.
                        if (e.UserState != null)
                        {
                            // The default of true means a foreign user state that is not a
                            // LoginState raises OnServiceTestPassed, not OnServiceReady.
                            bool onlyCheck = true;
                            object UserState = e.UserState;
                            if (e.UserState is LoginState)
                            {
                                LoginState ls = e.UserState as LoginState;
                                onlyCheck = ls.OnlyCheck;
                                UserState = ls.UserState;
                            }
                            if (!onlyCheck)
                            {
                                //hook pro následující kód sevirce
                                if (OnServiceReady != null)
                                {
                                    ServiceReadyEventArgs ea = new ServiceReadyEventArgs();
                                    ea.UserState = UserState;
                                    debug("service_SimpleLoginCompleted: raising OnServiceReady");
                                    // The phase is set before the handler runs, so an error
                                    // reported by the handler's own data calls is titled as a
                                    // method call failure.
                                    _lastPhase = ServicePhaseEnum.methodcall;
                                    OnServiceReady(sender, ea);
                                }
                            }
                            else
                            {
                                if (OnServiceTestPassed != null)
                                {
                                    debug("service_SimpleLoginCompleted: raising OnServiceTestPassed");
                                    _lastPhase = ServicePhaseEnum.methodcall;
                                    OnServiceTestPassed(sender, EventArgs.Empty);
                                }
                            }
                            if (_autoRefresh)
                            {
                                //přeteklýt interval
                                timer1.Enabled = false;
                                timer1.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        _lastError = e.Result.Error;
                        debug("service_SimpleLoginCompleted: calling SeetIsServerConnected(login_failed)");
                        SetIsServerConnected(false, ServiceConnectionStateEnum.LoginFailed);
                        Loading = false;
                        showError(e.Result.Error, ServicePhaseEnum.login, new object[] {  });
                    }
                }
                else
                {
                    // If the call is neither cancelled nor carries an error, _lastError keeps its
                    // previous value.
                    if (e.Cancelled)
                        _lastError = "Zrušeno";
                    else if (e.Error != null)
                        _lastError = e.Error.Message;
                    debug("service_SimpleLoginCompleted: calling SetIsServerConnected(communication_error)");
                    SetIsServerConnected(false, ServiceConnectionStateEnum.ComunicationFailed);
                    Loading = false;
                    showError(e.Error, ServicePhaseEnum.login, new object[] { }); 
                }
            }
            catch (Exception ex)
            {
                debug("simpleLogin failed");
                Loading = false;
                _lastError = ex.Message;
                //chyba              
                if (ex.InnerException != null)
                {
                    _lastError = ex.InnerException.Message;
                    if (ex.InnerException is WebException)
                        _lastStatus = (ex.InnerException as WebException).Status;
                }
                else
                {
                    if (ex is WebException)
                    {
                        _lastStatus = (ex as WebException).Status;
                    }
                }
                debug("service_SimpleLoginCompleted: calling SetIsServerConnected(communication_error)");
                SetIsServerConnected(false, ServiceConnectionStateEnum.ComunicationFailed);
                showError(ex, ServicePhaseEnum.login, new object[] { });
            }
        }

        /// <summary>
        /// Zobrazí provedenou chybu
        /// </summary>
        /// <param name="ex">exception</param>
        /// <param name="phase">fáze, v níž došlo k chybě</param>
        /// <param name="args">dodatečná data potřebná k popisu chyby</param>
        protected virtual void showError(Exception ex, ServicePhaseEnum phase, params object[] args)
        {
            // The Exception overload marshals to the UI thread before checking
            // _StandardErrorDisplay. The string overload below checks the flag first.
            if (this.InvokeRequired)
            { 
                this.Invoke(new Action<Exception,ServicePhaseEnum, object[]>(showError), ex, phase, args);
            }
            else if (_StandardErrorDisplay)
            {
                string title = "Chyba";
                switch (phase)
                {
                    case ServicePhaseEnum.init:
                        title = "Nastavení webové služby selhalo";
                        break;
                    case ServicePhaseEnum.dnsLookup:
                        if (args != null && args.Length > 0)
                        {
                            string domainname = "-";
                            if (args[0] != null) domainname = args[0].ToString();
                            title = string.Format("Překlad adresy {0} selhal", domainname); 
                        }
                        else
                            title = "Překlad adresy selhal";
                        break;
                    case ServicePhaseEnum.login:
                        title = "Přihlášení k webové službě selhalo";
                        break;
                    case ServicePhaseEnum.methodcall:
                        title = "Čtení údajů z webové služby selhalo";
                        break;                  
                }
                lblMainError.Text = title;
                // The inner exception's message is shown when there is one, because wrapped web
                // service errors carry the useful text inside.
                if (ex.InnerException == null)
                    lblErrorDetail.Text = ex.Message;
                else
                    lblErrorDetail.Text = ex.InnerException.Message;
                // Left is moved to 1 and the panel is brought to front so the error covers the
                // widget content. pnlError stays hidden until an error occurs, and StartLogin
                // hides it again.
                pnlError.Left = 1;
                pnlError.BringToFront();
                pnlError.Visible = true;
            }
        }
        /// <summary>
        /// Zobrazí provedenou chybu
        /// </summary>
        /// <param name="error">popis chyby</param>
        /// <param name="phase">fáze, v níž došlo k chybě</param>
        /// <param name="args">dodatečná data potřebná k popisu chyby</param>
        protected virtual void showError(string error, ServicePhaseEnum phase, params object[] args)
        {
            if (_StandardErrorDisplay)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<string, ServicePhaseEnum, object[]>(showError), error, phase, args);
                }
                else
                {
                    string title = "Chyba";
                    switch (phase)
                    {
                        case ServicePhaseEnum.init:
                            title = "Nastavení webové služby selhalo";
                            break;
                        case ServicePhaseEnum.dnsLookup:
                            if (args != null && args.Length > 0)
                            {
                                string domainname = "-";
                                if (args[0] != null) domainname = args[0].ToString();
                                title = string.Format("Překlad adresy {0} selhal", domainname);
                            }
                            else
                                title = "Překlad adresy selhal";
                            break;
                        case ServicePhaseEnum.login:
                            title = "Přihlášení k webové službě selhalo";
                            break;
                        case ServicePhaseEnum.methodcall:
                            title = "Čtení údajů z webové služby selhalo";
                            break;
                    }
                    lblMainError.Text = title;
                    lblErrorDetail.Text = error;
                    pnlError.Left = 1;
                    pnlError.BringToFront();
                    pnlError.Visible = true;
                }
            }
        }

        
        /// <summary>
        /// Zobrazí upozornění na obrazovce dashoardu
        /// </summary>
        /// <param name="message"></param>
        /// <param name="strong"></param>
        /// <param name="key"></param>
        /// <param name="buttonText"></param>
        /// <param name="category"></param>
        protected virtual void showWarning(string message, bool strong, string buttonText, string key, string category)
        {
            if (this.DashBoard != null)
            {
                this.DashBoard.ShowWarning(message, strong, key, buttonText, category);
            }            
        }
        /// <summary>
        /// Skryje upozornění na obrazovce dashboardu
        /// </summary>
        /// <param name="category"></param>
        protected virtual void hideWarnings(string category)
        {
                if (this.DashBoard != null)
                    this.DashBoard.HideWarnings(category);
        }
        /// <summary>
        /// Dashboard uživatelského controlu
        /// </summary>
        public IDashBoard DashBoard { get; set; }
        /// <summary>
        /// Načítá obsah do ovládacího prvku
        /// </summary>
        public void LoadData()
        {
            // While the application is suspended, nothing loads and the refresh timer is left as
            // it was.
            if (InstanceInfo.Suspended) return;

            // The refresh timer is stopped for the whole load. It is restarted when Loading
            // returns to false, or after a successful login, but only when AutoRefresh is on.
            timer1.Enabled = false;
            //při podmíněném načítání se mohou položky schovat, je to předpoklad pro pokračování
            debug("--- LoadData started ---");
            LoadDataStart();
            debug("IsInternetConnected start");
            bool test = IsInternetConnected();
            debug("IsInternetConnected end");
            if (test)
            {
                DoOnInternetConnected();
            }
            else
            {
                SetIsServerConnected(false, ServiceConnectionStateEnum.NoInternet);
                Loading = false;
            }
            debug("--- LoadData finished ---");
        }

        private void DoOnInternetConnected()
        {
            // Widgets that need no online server skip login completely. They only get
            // OnInternetConnected and are expected to load on their own.
            if (_serviceConnectionRequired)
            {
                if (InstanceInfo.Infrastructure != null && !getConnectionParamsMissing())
                {
                    // While the internet-connection helper has no answer yet, the login is
                    // deferred to _loginTimer, which retries after 50 ms. If that helper then
                    // reports success and nothing is loading, the succeeded handler starts the
                    // login instead.
                    if (!InstanceInfo.InternetConnection.IsGoogleTranslated.HasValue)
                        _loginTimer.Enabled = true;
                    else
                        StartLogin(false, null);
                }
                else
                {
                    // With no server address or password configured, the state becomes Unassigned
                    // with an empty error message rather than a failure.
                    _lastError = string.Empty;
                    Loading = false;
                    SetIsServerConnected(false, ServiceConnectionStateEnum.Unassigned);
                }
            }
            else
            {
                if (OnInternetConnected != null) OnInternetConnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Provede akci, pokud bylo kliknuto na záhlaví
        /// </summary>
        public virtual void TitleClicked()
        {
        }
        /// <summary>
        /// Provede akci, pokud došlo ke změně viditelnosti controlu v dashboardu.
        /// Pozor - ke změně dochazí i při změnách pořadí panelů.
        /// </summary>
        /// <param name="value">viditelnost nebo ne</param>
        public virtual void DashboardVisibilityChanged(bool value)
        {
            _dashboardVisible = value;
        }


        /// <summary>
        /// Indikace potřeby zobrazení controlu
        /// </summary>
        public bool NeedToShow {
            get
            {
                return _needToShow;
            }
            set
            {
                if (value != _needToShow)
                {
                    _needToShow = value;
                    if (NeedToShowChanged != null) NeedToShowChanged(this, EventArgs.Empty);
                }
            }
        }
        


        private bool _serviceConnectionRequired = true;
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (InstanceInfo.Suspended) return;
            timer1.Enabled = false;            
            // While the dashboard is hidden and the widget is not marked active in the background,
            // the tick only re-arms the timer. The next check happens one full interval later.
            if (_dashboardVisible || _activeOnBackground)
                LoadData();
            else
            {
                //Zkusíme za chvíli znovu - dashboard není viditelný, takže je zbytečné plýtvat daty
                timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Ladicí výpis
        /// </summary>
        /// <param name="msg"></param>
        protected void debug(string msg)
        {
        }


        /// <summary>
        /// Testuje připojení k internetu
        /// </summary>
        /// <returns></returns>
        public bool IsInternetConnected()
        {            
            bool res = InstanceInfo.InternetConnection.IsInternetConnected();                     
            return res;
        }
        private void InternetConnection_GoogleTranslationFailed(object sender, EventArgs e)
        {
            // a widget without a window (not placed on the page) is called directly, as InvokeRequired answers on
            // Windows; Mono's would make Invoke throw on the lookup's thread
            if (InvokeRequired && IsHandleCreated)
                this.Invoke(new EventHandler(InternetConnection_GoogleTranslationFailed), sender, e);
            else
                SetIsServerConnected(false, ServiceConnectionStateEnum.NoInternet);
        }

        /// <summary>
        /// The login is started only when no load is already running, so a late success signal does
        /// not overlap the load's own login.
        /// </summary>
        private void InternetConnection_GoogleTranslationSucceeded(object sender, EventArgs e)
        {
            // a widget without a window (not placed on the page) is called directly, as InvokeRequired answers on
            // Windows; Mono's would make Invoke throw on the lookup's thread
            if (InvokeRequired && IsHandleCreated)
                this.Invoke(new EventHandler(InternetConnection_GoogleTranslationSucceeded), sender, e);
            else
            {
                if (!Loading)
                    DoOnInternetConnected();
            }
        }

    }
}
