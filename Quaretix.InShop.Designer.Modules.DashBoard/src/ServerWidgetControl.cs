/*
 * Shows, in one dashboard widget, the state of the link to the online shop server and of the local
 * task scheduler. When the base widget reports the service ready, doServerChecks may start an
 * asynchronous query for agenda changes and an FTP test through the Exchange module. Each is
 * throttled by a start time held under a lock plus values saved through FormPlacementManager.
 * Their results set the pbWeb icons, the tooltip and the status labels. Separately,
 * OnStartDataLoad starts backgroundWorker1, which gathers scheduler data and recent exchange
 * protocols off the UI thread; the worker fills the LastDataExchange fields that TestFTP_Finished
 * later reads, and its completion handler draws the scheduler half of the widget.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using CB = Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.DesignerGlobalConstants;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.ExchangeProtocol;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.Modules.DashBoard.dashboardservices;
using Quaretix.InShop.Designer.Warehouses.ConfigManager;
using Quaretix.InShop.Designer.Warehouses.DBEngine;
using Quaretix.InShop.Designer.Warehouses.Localization;
using Quaretix.InShop.Encryption;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Designer.Warehouses.Constants;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public partial class ServerWidgetControl : BasicWidgetControl {

        /// <summary>
        /// Security level of the shop connection, worked out by getSecureStatus. Each member picks
        /// a lock overlay in getSecureStatusImage and a text key
        /// "SecureConnectionMessage.&lt;member name&gt;" in getSecureMessage, so renaming a member
        /// changes which localized text is looked up.
        /// </summary>
        enum SecureConnectionStatus {
            unknown,
            notsecured,
            secured_partially,
            secured_validitynotchecked,
            secured_untrusted,
            danger,
            error,
            secured_trusted
        }

        /// <summary>
        /// Result of the newest exchange protocol from the last seven days, set by
        /// LoadLastDataExchangeResult on the worker thread. It starts as NotStarted and is left
        /// unchanged when no protocol files are found. TestFTP_Finished adds exchange details only
        /// when it is neither NotStarted nor Finished.
        /// </summary>
        TransferStatus LastDataExchangeResult = TransferStatus.NotStarted;
        /// <summary>
        /// Newest protocol found by LoadLastDataExchangeResult, or null when there is none.
        /// </summary>
        ExchangeProtocol LastDataExchangeProtocol = null;
        /// <summary>
        /// Newest protocol that has an error or error items. It can be the same object as
        /// LastDataExchangeProtocol, and it is preferred by ShowDataExchangeProtocol.
        /// </summary>
        ExchangeProtocol LastErrDataExchangeProtocol = null;

        /// <summary>
        /// True only when the infrastructure grants MANAGER.SETTING.CHANGE. It hides the setup
        /// controls in the constructor and decides whether showSchedulerData may show the add-task
        /// and install links.
        /// </summary>
        bool _settingChangeGranted = false;

        public ServerWidgetControl() {
            // Must run first, because every following line uses controls that the designer code
            // creates.
            InitializeComponent();

            // Set before any load starts. Errors then reach the showError override below, which
            // redraws everything from the current connection state.
            _StandardErrorDisplay = false;

            // doOnServiceReady starts the server checks. The data-load event starts the background
            // read of scheduler data.
            OnServiceReady += doOnServiceReady;
            OnStartDataLoad += ServerWidgetControl_OnStartDataLoad;

            mkToolTip1.TitleColor = Color.LightBlue;
            mkToolTip1.TitleFontSize = 13;

            // Periodic refresh through the base class, with a period value of 60.
            AutoRefresh = true;
            AutoRefreshPeriod = 60;

            _activeOnBackground = true;

            // Infrastructure can be null. Then localization and the access check are skipped,
            // _settingChangeGranted stays false, and every setup control below is hidden.
            if(InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager!=null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            if (InstanceInfo.Infrastructure != null) {
                _settingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
            }
            // Users without the change right see only the status, with no link that changes
            // settings or installs the service.
            if (!_settingChangeGranted) {
                linkLabelSetup.Visible = false;
                linkLblInstallScheduler.Visible = false;
                linkLblAddTask.Visible = false;
                btnRunWizard.Visible = false;
            }
        }

        /// <summary>
        /// Each data load refreshes the scheduler half of the widget through the background worker.
        /// </summary>
        private void ServerWidgetControl_OnStartDataLoad(object sender, EventArgs e) {
            StartGetLocalData();
        }

        /// <summary>
        /// Empty override, so clicking the widget title starts no action here.
        /// </summary>
        public override void TitleClicked() {
        }

        /// <summary>
        /// Runs after the shop settings change, so the displayed address follows the new WWWServer
        /// value.
        /// </summary>
        protected override void ShopInfoChanged() {
            base.ShopInfoChanged();

            // Builds a new font with the widget's font size but keeps the link's own family and
            // style.
            linkLblWWWAddress.Font = new Font(linkLblWWWAddress.Font.FontFamily, Font.Size, linkLblWWWAddress.Font.Style);
            linkLblWWWAddress.Text = InstanceInfo.Infrastructure.ShopInfo.WWWServer;

        }

        /// <summary>
        /// Works out the overlay state from the connection state, the FTPS and HTTPS flags, and the
        /// certificate state of the shop address. For example, with FTPS on and HTTPS off, neither
        /// protocol-specific block applies and the result is secured_partially. With both on and a
        /// trusted certificate, the result is secured_trusted. Waiting, SettingMissing and
        /// UnknownAddress give unknown before the certificate is queried.
        /// </summary>
        SecureConnectionStatus getSecureStatus() {
            if (ConnectionState == ServiceConnectionStateEnum.SettingMissing || ConnectionState == ServiceConnectionStateEnum.UnknownAddress || ConnectionState == ServiceConnectionStateEnum.Waiting)
                return SecureConnectionStatus.unknown;
            if (!InstanceInfo.Infrastructure.ShopInfo.FTPSIsEnabled && !InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled)
                return SecureConnectionStatus.notsecured;
            // Certificate state for the shop's web address. It is read once and used by both
            // blocks below.
            var app=SecureCommunicationManager.IsValidCertificate(InstanceInfo.Infrastructure.ShopInfo.WWWServer);

            // HTTPS only. When the certificate state is still unknown and the login phase failed
            // with a closed connection or a send failure, the result is error instead of partial
            // security.
            if (!InstanceInfo.Infrastructure.ShopInfo.FTPSIsEnabled && InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled) {
                //Secured HTTPS and in purgatory state
                if (app == CertificateValidityEnum.unknown) {
                    if ((_lastStatus == WebExceptionStatus.ConnectionClosed || _lastStatus == WebExceptionStatus.SendFailure) && _lastPhase==ServicePhaseEnum.login) {
                        return SecureConnectionStatus.error;
                    }
                }
            }

            // Both protocols secured. The certificate state chooses the result directly.
            if (InstanceInfo.Infrastructure.ShopInfo.FTPSIsEnabled && InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled) {
                switch (app) {
                    case CertificateValidityEnum.unknown:
                        //if first connection failed then certificate is "Secured and waiting for validity" instead of secured
                        //but connection is secured
                        //this part is valid when connection state stay ready
                        if (_lastStatus == WebExceptionStatus.ConnectionClosed && _connectionState == ServiceConnectionStateEnum.Error)
                            return SecureConnectionStatus.error;
                        // Unknown certificate state while the connection itself did not end in
                        // this error: the link counts as secured, but the certificate is not yet
                        // checked.
                        return SecureConnectionStatus.secured_validitynotchecked;
                    case CertificateValidityEnum.certificate_invalid:
                        return SecureConnectionStatus.danger;
                    case CertificateValidityEnum.certificate_missing:
                        return SecureConnectionStatus.error;
                    case CertificateValidityEnum.certificate_untrusted:
                        return SecureConnectionStatus.secured_untrusted;
                    case CertificateValidityEnum.certificate_trusted:
                        return SecureConnectionStatus.secured_trusted;
                }
                // Fallback for certificate states that the switch does not list.
                return SecureConnectionStatus.secured_validitynotchecked;
            }
            // Reached when only one of the two protocols is secured, apart from the HTTPS login
            // error case above.
            return SecureConnectionStatus.secured_partially;
        }

        string getSecureMessage(SecureConnectionStatus status) {
            // For example, status secured_trusted looks up
            // "SecureConnectionMessage.secured_trusted". Callers append the text only when the
            // lookup is not empty.
            string msg = getText("SecureConnectionMessage." + status.ToString());
            return msg;
        }

        /// <summary>
        /// Maps a status to the small overlay drawn at pbWeb.Image2. unknown falls to default and
        /// returns null, so no overlay is drawn. secured_partially and secured_validitynotchecked
        /// share the same lock image.
        /// </summary>
        Image getSecureStatusImage(SecureConnectionStatus status) {
            switch (status) {
                case SecureConnectionStatus.notsecured:
                    return Properties.Resources.lock_unlocked_small;
                case SecureConnectionStatus.danger:
                    return Properties.Resources.lock_locked_small_red_cross;
                case SecureConnectionStatus.error:
                    return Properties.Resources.lock_locked_small_yellow_warning;
                case SecureConnectionStatus.secured_partially:
                    return Properties.Resources.lock_locked_small;
                case SecureConnectionStatus.secured_validitynotchecked:
                    return Properties.Resources.lock_locked_small;
                case SecureConnectionStatus.secured_untrusted:
                    return Properties.Resources.lock_locked_small_red;
                case SecureConnectionStatus.secured_trusted:
                    return Properties.Resources.lock_locked_small_green;
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Service-ready path. force is false, so the agenda query still goes through its
        /// five-minute cache.
        /// </summary>
        private void doOnServiceReady(object sender, ServiceReadyEventArgs args) {
            doServerChecks(sender as DashBoardServices, false);
        }


        /// <summary>
        /// force bypasses only the agenda throttling. The FTP check always goes through
        /// canCheckFTP, and runs only while _dashboardVisible is true.
        /// </summary>
        private void doServerChecks(DashBoardServices service, bool force) {
            if (force || canCheckServerAgends())
                startGetChangedAgendsOnServer(service);
            if(_dashboardVisible)
                checkFTP();
        }

        #region UpToDate agends

        /// <summary>
        /// Set by CheckAgendsStatus so that the next canCheckServerAgends ignores the five-minute
        /// cache. It is cleared once a request has been sent.
        /// </summary>
        bool _agendsCheckRequired = false;
        /// <summary>
        /// Time the pending agenda request was sent; MinValue means none is pending. A request
        /// counts as in progress for 30 seconds after this, so a reply that never arrives blocks
        /// new requests for at most 30 seconds.
        /// </summary>
        DateTime _agendsCheckStart = DateTime.MinValue;
        /// <summary>
        /// Guards _agendsCheckStart, which is written when a request starts and again in the
        /// completion handler.
        /// </summary>
        object _agendsCheckLock = new object();

        /// <summary>
        /// Start time of the running FTP test; MinValue means none. canCheckFTP refuses a new test
        /// for 10 seconds after this.
        /// </summary>
        DateTime _checkFTPStart = DateTime.MinValue;
        object _checkFTPLock = new object();

        /// <summary>
        /// For example, with a start at 10:00:00, a call at 10:00:20 returns true and a call at
        /// 10:00:31 returns false.
        /// </summary>
        bool checkAgendsInProgress() {
            lock (_agendsCheckLock) {
                if (_agendsCheckStart.AddSeconds(30) > DateTime.Now)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Allows a new agenda query unless one is in progress, or a non-empty status list was
        /// updated within the last five minutes for the same domain. For example, with LastUpdated
        /// at 10:00, a call at 10:04 with the stored domain equal to the current one returns false.
        /// A changed domain, or a call at 10:06, returns true.
        /// </summary>
        bool canCheckServerAgends() {
            if (checkAgendsInProgress())
                return false;

            if (!_agendsCheckRequired && InstanceInfo.Infrastructure.AgendsStatus != null && ((List<AgendStatus>)InstanceInfo.Infrastructure.AgendsStatus).Count > 0) {
                if (InstanceInfo.Infrastructure.AgendsStatus.LastUpdated.AddMinutes(5) >= DateTime.Now) {    //platne
                    // The domain is saved by service_GetLastAgendChangeCompleted after a
                    // successful reply. A missing value counts as the same domain.
                    var chkDom = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "CheckAgends-domain");
                    if (chkDom == null || chkDom.ToString() == InstanceInfo.Infrastructure.ShopInfo.DomainName)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts an FTP test through the Exchange module when canCheckFTP allows it, and
        /// TestFTP_Finished handles the result. While throttled, it only shows again a stored
        /// failure from an earlier test, so a failed state stays visible between tests.
        /// </summary>
        private void checkFTP() {
            if (canCheckFTP()) {
                // The start time is stamped before the call, so a second service-ready event
                // within 10 seconds does not start a parallel test.
                setFTPCheckStarted();
                Loading = true;
                try {
                    debug("checkFTP starting");
                    InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "TestFTP", true, new EventHandler<TransferEventArgs>(TestFTP_Finished));
                }
                catch (ERemoteExchangeRunning) {
                    // The test did not start because an exchange is running. Clearing the stamp
                    // lets the next check try again at once instead of waiting out the 10-second
                    // window.
                    setFTPCheckFinished();
                    showDataExchangeRunning();
                }
                catch (ELocalExchangeRunning) {
                    setFTPCheckFinished();
                    showDataExchangeRunning();
                }
            } else {
                // Error text of the last failed test, written by TestFTP_Finished.
                string result = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "TestFTP-Error") as string;
                if (!string.IsNullOrEmpty(result)) {
                    // Same rendering as the failure branch of TestFTP_Finished. Keep the two in
                    // step when changing texts or icons.
                    mkToolTip1.TitleColor = Color.LightSalmon;
                    pbWeb.Image = Properties.Resources.Warning;
                    var secureStatus = getSecureStatus();
                    pbWeb.Image2 = getSecureStatusImage(secureStatus);
                    linkLabelTest.Enabled = true;
                    lblError.Visible = false;
                    lblExchange.Visible = false;
                    lblExchangeTime.Visible = false;
                    result = "Test FTP: Chyba " + result;
                    mkToolTip1.ToolTipTitle = "Test spojení selhal";
                    var msg=getSecureMessage(secureStatus);
                    if (!string.IsNullOrEmpty(msg))
                        result += "\n" + msg;
                    // The service part is reported as OK because in this class checkFTP is reached
                    // only from the service-ready handler.
                    mkToolTip1.SetToolTip(pbWeb, "Test spojení se službou: OK\n" + result);
                    lblConnectionStatus.Text = "Spojeno částečně";
                    lblError.Text = result;
                    pnlSettingsMissing.Visible = true;
                    lblError.Visible = true;
                }
            }
        }
        /// <summary>
        /// Marks the FTP test as finished, so canCheckFTP no longer sees it as running.
        /// </summary>
        void setFTPCheckFinished() {
            lock (_checkFTPLock) {
                _checkFTPStart = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Stamps the start of an FTP test; canCheckFTP refuses new tests for 10 seconds after
        /// this.
        /// </summary>
        void setFTPCheckStarted() {
            lock (_checkFTPLock) {
                _checkFTPStart = DateTime.Now;
            }
        }

        /// <summary>
        /// Joins the FTP path, user and password with "$$" separators and returns a SHA-256 hash of
        /// the joined text. The result is stored next to each test run, so any change in these
        /// three settings forces a new test.
        /// </summary>
        string getFTPIdentity() {
            string raw = InstanceInfo.Infrastructure.ShopInfo.FullFtpPath + "$$" + InstanceInfo.Infrastructure.ShopInfo.FtpUser + "$$" + InstanceInfo.Infrastructure.ShopInfo.FtpPassword;
            // Base64 turns the hash into a string, so it can be saved as a property and compared
            // with != in canCheckFTP.
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(raw)));
        }

        /// <summary>
        /// Decides whether a new FTP test is due, in this order: refused within 10 seconds of a
        /// start; allowed when nothing was stored, the stored result is empty, or the settings
        /// identity changed. Otherwise the age of the last run decides. For example, a stored "OK"
        /// from 10:00 blocks a retest at 10:03 and allows one at 10:06. Any other stored result
        /// blocks retests for a day.
        /// </summary>
        bool canCheckFTP() {
            lock (_checkFTPLock) {
                if (_checkFTPStart.AddSeconds(10) > DateTime.Now) {
                    return false;
                }
            }

            var runs = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "TestFTP-run");
            if (runs == null) {
                return true;
            } else {
                DateTime lastTest = DateTime.MinValue;
                try {
                    // TestFTP_Finished stores the time in the "r" format. If the value cannot be
                    // parsed, lastTest stays MinValue, which makes both time windows below already
                    // expired.
                    lastTest = Convert.ToDateTime(runs);
                }
                catch (Exception) {
                }
                string lastIdentity = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "TestFTP-identity") as string;
                string lastResult = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "TestFTP-Result") as string;
                if (string.IsNullOrEmpty(lastResult))
                    return true;
                var identity = getFTPIdentity();
                if (identity != lastIdentity)
                    return true;
                // A stored result of "OK" gets a five-minute window. Any other stored result gets
                // a one-day window.
                if (lastResult == "OK") {
                    if (DateTime.Now < lastTest.AddMinutes(5))
                        return false;
                    else
                        return true;
                } else {
                    if (identity != lastIdentity)
                        return true;
                    if (DateTime.Now < lastTest.AddDays(1))
                        return false;
                    else
                        return true;
                }
            }
        }
        /// <summary>
        /// Asks for a fresh agenda check. When connected and no query is pending, it sets
        /// _agendsCheckRequired, so the next canCheckServerAgends skips its cache, and starts a
        /// login. When not connected, it waits for the next connection change instead.
        /// </summary>
        public void CheckAgendsStatus() {
            if(_IsServerConnected) {
                if (!checkAgendsInProgress()) {
                    _agendsCheckRequired = true;
                    StartLogin(false, null);
                }
            } else {
                // Removing the handler before adding it keeps at most one subscription, however
                // often this is called while disconnected.
                OnServerConnectedChanged -= CheckAgendsStatus_OnServerConnectedChanged;
                OnServerConnectedChanged += CheckAgendsStatus_OnServerConnectedChanged;
            }
        }

        /// <summary>
        /// One-shot handler. It unsubscribes itself on the first connection change, so a change
        /// that leaves the widget disconnected or loading drops the pending request.
        /// </summary>
        void CheckAgendsStatus_OnServerConnectedChanged(object sender, EventArgs e) {
            if(IsServerConnected && !Loading)
                CheckAgendsStatus();
            OnServerConnectedChanged -= CheckAgendsStatus_OnServerConnectedChanged;
        }

        /// <summary>
        /// Sends the asynchronous agenda-change query. The start is stamped before the call so that
        /// overlapping checks see it as in progress.
        /// </summary>
        private void startGetChangedAgendsOnServer(DashBoardServices service) {
            lock (_agendsCheckLock) {
                _agendsCheckStart = DateTime.Now;
            }
            // Removing before adding keeps exactly one completion handler on the service object,
            // however often this runs.
            service.GetLastAgendChangeCompleted -= service_GetLastAgendChangeCompleted;
            service.GetLastAgendChangeCompleted += service_GetLastAgendChangeCompleted;
            service.GetLastAgendChangeAsync("SETTINGS_CATALOGUE_ORDERS_CUSTOMERS_WEBCONFIG_LAYOUT", InstanceInfo.Infrastructure.ShopInfo.NestID);
            // Cleared after the request is sent, so later checks fall back to the five-minute
            // cache.
            _agendsCheckRequired = false;
        }

        /// <summary>
        /// Clears the in-progress stamp first, whatever the outcome, so a failed reply does not
        /// keep blocking new queries for 30 seconds. Only a reply whose Result is true updates the
        /// stored status.
        /// </summary>
        void service_GetLastAgendChangeCompleted(object sender, GetLastAgendChangeCompletedEventArgs e) {
            lock (_agendsCheckLock) {
                _agendsCheckStart = DateTime.MinValue;
            }
            // The reply can arrive after the widget is disposed; controls and settings are then
            // left alone.
            if (this.Disposing || this.IsDisposed)
                return;
            if (e.Error != null) {
            } else if (e.Result != null && e.Result.Result) {
                // Remembering the domain ties the five-minute cache in canCheckServerAgends to
                // this shop.
                InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "CheckAgends-domain", InstanceInfo.Infrastructure.ShopInfo.DomainName);
                updateAgendsStatus(e.Result.Agends);
            }
        }

        /// <summary>
        /// Sets LastUpdated before the loop, which starts the five-minute cache window. Known
        /// agends are updated in place and unknown ones are appended. The notification is sent only
        /// when at least one entry was added or changed.
        /// </summary>
        private void updateAgendsStatus(AgendChange[] agendsChanges) {
            bool change = false;
            InstanceInfo.Infrastructure.AgendsStatus.LastUpdated = DateTime.Now;
            foreach (var agendChange in agendsChanges) {
                var status = InstanceInfo.Infrastructure.AgendsStatus.GetAgendStatus(agendChange.AgendName);
                if (status != null) {
                    var ch = updateAgendStatus(status, agendChange);
                    change |= ch;
                } else {
                    status = createAgendStatus(agendChange);
                    ((List<AgendStatus>)InstanceInfo.Infrastructure.AgendsStatus).Add(status);
                    change = true;
                }
            }
            if (change) {
                // Invokes AgendsStatusUpdated through the inter-module invoker, using the target
                // name as written.
                InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("__$$ModuleBroadcast$_", "AgendsStatusUpdated");
            }
        }

        /// <summary>
        /// Builds a new status entry from a server change record. The server's agend name is mapped
        /// through getManagerAgend.
        /// </summary>
        private AgendStatus createAgendStatus(AgendChange agendChange) {
            var status = new AgendStatus();
            status.Agend = AgendStatus.getManagerAgend(agendChange.AgendName);
            status.IsChangedOnServer = agendChange.IsChange;
            status.IsEditedOnServer = agendChange.IsEdit;
            status.IsAddedOnServer = agendChange.IsAdd;
            status.LastServerChanged = agendChange.LastChange;
            status.LastServerChangedByNest = agendChange.NestID;
            status.LastServerEdit = agendChange.LastEdit;
            status.LastServerAdd = agendChange.LastAdd;
            status.LastServerAddByNest = agendChange.AddNestID;
            status.LastServerEditedByNest = agendChange.EditNestID;
            status.LastSyncDate = agendChange.DateFrom;
            return status;
        }
        /// <returns>True if there is some change</returns>
        private bool updateAgendStatus(AgendStatus status, AgendChange agendChange) {
            // Only the change flag and the changing nest count as a change. For example, IsChange
            // true to true with NestID 3 to 5 returns true, while a new LastChange time alone
            // returns false.
            bool change = status.IsChangedOnServer != agendChange.IsChange || 
                (status.IsChangedOnServer == agendChange.IsChange && status.LastServerChangedByNest != agendChange.NestID); //stejny stav ale nest je ruzny
            // All fields are overwritten whatever the returned value, so the stored times always
            // follow the latest reply.
            status.IsChangedOnServer = agendChange.IsChange;
            status.LastServerChanged = agendChange.LastChange;
            status.LastServerChangedByNest = agendChange.NestID;
            status.LastServerEdit = agendChange.LastEdit;
            status.LastServerAdd = agendChange.LastAdd;
            status.LastServerAddByNest = agendChange.AddNestID;
            status.LastServerEditedByNest = agendChange.EditNestID;
            status.LastSyncDate = agendChange.DateFrom;
            return change;
        }

        #endregion

        /// <summary>
        /// Shown when the FTP test cannot start because an exchange is running. The test link is
        /// disabled, and the next successful TestFTP_Finished enables it again.
        /// </summary>
        private void showDataExchangeRunning() {
            linkLabelTest.Enabled = false;
            string result = "Právě probíhá datová výměna se serverem";
            lblConnectionStatus.Text = "Právě probíhá datová výměna";
            pbWeb.Image = Properties.Resources.inprogress_16x16_blue;
            lblExchange.Visible = false;
            lblExchangeTime.Visible = false;
            mkToolTip1.SetToolTip(pbWeb, result);
        }

        protected override void ServiceConnectionStateChanged() {
            // Invoke is synchronous. The rerun on the UI thread does the work, and this call
            // returns only after it has finished.
            if (InvokeRequired) {
                this.Invoke((Action)(()=>ServiceConnectionStateChanged()));
                return;
            }
            if (InstanceInfo.Infrastructure == null) return;
            // The infrastructure is told about the new state before any control is changed.
            InstanceInfo.Infrastructure.ShopConnectionStateChanged(ConnectionState);
            
            string state = string.Empty;
            if (InvokeRequired) {
                pnlSettingsMissing.Invoke((Action)(() => pnlSettingsMissing.Visible = ConnectionState == ServiceConnectionStateEnum.SettingMissing));
            } else {
                pnlSettingsMissing.Visible = ConnectionState == ServiceConnectionStateEnum.SettingMissing;
            }
            // Defaults for every state. Only SettingMissing shows the wizard link again and hides
            // the test link.
            linkLbl_FirstRunWizard.Visible = false;
            linkLabelTest.Visible = true;
            // Computed before the switch, so the Waiting and name-resolution cases can override it
            // to unknown.
            var secureStatus = getSecureStatus();
            // First pass: a generic state text and icon for Ready versus not Ready. The switch
            // below refines the icon, the background, the message and, for UnknownAddress, the
            // state text.
            if (ConnectionState == ServiceConnectionStateEnum.Ready) {                
                pbWeb.BackgroundImage = Properties.Resources.globe_32x32;
                state = "Spojení navázáno";
                pbWeb.Image = Properties.Resources.ok_green_16x16;
            } else {
                pbWeb.Image2 = null;
                if(ConnectionState== ServiceConnectionStateEnum.SettingMissing)
                    state = "Spojení není nastaveno";
                else
                    state = "Chyba spojení";
                pbWeb.Image = Properties.Resources.Warning;
                // Any non-ready state turns the tooltip title salmon.
                mkToolTip1.TitleColor = Color.LightSalmon;
            }
            string msg=string.Empty;
            switch (ConnectionState) {
                case ServiceConnectionStateEnum.Ready:
                    pbWeb.BackgroundImage = Properties.Resources.globe_32x32;
                    break;
                case ServiceConnectionStateEnum.Waiting:
                    pbWeb.BackgroundImage = Properties.Resources.globe_gray_36x36;
                    pbWeb.Image = Properties.Resources.Error;
                    // No internet connection: nothing is known about security, so no lock overlay
                    // is drawn.
                    secureStatus = SecureConnectionStatus.unknown;
                    msg = "Není připojení k internetu!";
                    break;
                case ServiceConnectionStateEnum.Error:
                    msg = "Nelze se přihlásit";
                    pbWeb.BackgroundImage = Properties.Resources.globe_32x32;
                    break;
                case ServiceConnectionStateEnum.SettingMissing:
                    linkLbl_FirstRunWizard.Visible = true;
                    linkLabelTest.Visible = false;
                    msg = "Nejsou vyplněny údaje potřebné pro připojení k prodejně";
                    pbWeb.Image = Properties.Resources.red_cross;
                    pbWeb.BackgroundImage = Properties.Resources.globe_32x32;
                    break;
                case ServiceConnectionStateEnum.UnknownAddress:
                    state = "Chyba spojení: neznámá adresa";
                    pbWeb.Image = Properties.Resources.red_cross;
                    pbWeb.BackgroundImage = Properties.Resources.globe_32x32;
                    // Message is the last error text. When that is empty, lblError is hidden by
                    // the line below.
                    msg = _lastError;
                    break;
                case ServiceConnectionStateEnum.NetworkProblem:
                    msg = "Chyba sítě";
                    if (!string.IsNullOrEmpty(_lastError)) {
                        msg = _lastError;
                        // A name-resolution failure never reached the server, so the security
                        // state is shown as unknown.
                        if (_lastStatus == WebExceptionStatus.NameResolutionFailure)
                            secureStatus = SecureConnectionStatus.unknown;
                        
                        // A TLS failure while untrusted certificates are not accepted gets a fixed
                        // certificate message instead of the raw error text.
                        if (_lastError.Contains("SSL/TLS") && !AcceptUntrustedCertificates) {
                            msg = "Neplatný nebo nedůvěryhodný certifikát.";
                            pbWeb.Image2 = Properties.Resources.lock_insecure;
                        }
                    }
                    pbWeb.BackgroundImage = Properties.Resources.globe_32x32;
                    break;
            }
            lblConnectionStatus.Text = state;
            pbWeb.Image2 = getSecureStatusImage(secureStatus);
            lblError.Text = msg;
            // The error label shows only when there is a message. The panel that holds it shows in
            // every state except Ready.
            lblError.Visible = !string.IsNullOrEmpty(msg);
            pnlSettingsMissing.Visible = ConnectionState != ServiceConnectionStateEnum.Ready;
        }

        /// <summary>
        /// Ignores the exception details and redraws from ConnectionState and the stored last
        /// error, which carry the state shown to the user.
        /// </summary>
        protected override void showError(Exception ex, ServicePhaseEnum phase, params object[] args) {
            ServiceConnectionStateChanged();
        }

        private void linkLabelSetup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Opens the settings tree item given by this fixed GUID and number in the ContentPanel
            // module; lblError_Click opens the same item.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"), 900100);
        }

        protected override void LoadDataStart() {
            // Clears the old tooltip before the base load, so stale test results are not shown
            // while loading.
            mkToolTip1.SetToolTip(pbWeb, null);
            base.LoadDataStart();
            if (InstanceInfo.Infrastructure != null)
                linkLblWWWAddress.Text = InstanceInfo.Infrastructure.ShopInfo.WWWServer;
        }
        private void linkLabelTest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Setting Loading hides the test link through LoadingChanged until
            // TestConnection_Finished clears it.
            Loading = true;
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "TestConnectionToServer", new EventHandler<TransferEventArgs>(TestConnection_Finished));
        }

        /// <summary>
        /// Shows the result of a manual connection test. On failure, the message depends on the
        /// phase name, compared without regard to case. An error text containing "AccountNotFound"
        /// is replaced by a localized wrong-credentials text. With no phase match and no error, the
        /// text is a generic unknown error.
        /// </summary>
        private void TestConnection_Finished(object sender, TransferEventArgs args) {
            Loading = false;
            if (args.Status != TransferStatus.Finished) {
                mkToolTip1.TitleColor = Color.LightSalmon;
                pbWeb.Image = Properties.Resources.Warning;
                string message=string.Empty;
                
                if (args.Phase != null && args.Phase.ToUpper() == "TESTFTP") {
                    message = "Chyba FTP: " + args.Error.Message;
                }else if (args.Phase != null && args.Phase.ToUpper() == "TESTWEBSERVICE") {
                    if (args.Error != null)
                    {
                        if (args.Error.Message.Contains("AccountNotFound"))
                            message = getText("errAccountNotFound", "Nesprávné jméno nebo heslo pro datovou výměnu");
                        else
                            message = "Chyba HTTP: " + args.Error.Message;
                    }
                } else {
                    if (args.Error != null) {
                        if (args.Error.Message.Contains("AccountNotFound"))
                            message = getText("errAccountNotFound", "Nesprávné jméno nebo heslo pro datovou výměnu");
                        else
                            message = "Chyba: " + args.Error.Message;
                    } else
                        message = "Neznámá chyba";
                }
                mkToolTip1.ToolTipTitle = getText("toolTipConnectionTestFailed", "Test spojení nebyl úspěšný");
                mkToolTip1.SetToolTip(pbWeb, message);
                lblConnectionStatus.Text = getText("msgConnectionTestFailed", "Test spojení nebyl úspěšný");
                // pnlError comes from the base widget and shows the failure text.
                pnlError.Visible = true;
                lblError.Text = message;
                lblExchange.Visible = false;
                lblExchangeTime.Visible = false;
            } else {
                mkToolTip1.TitleColor = Color.CornflowerBlue;
                mkToolTip1.ToolTipTitle = getText("toolTipTitle.ConnectionOK");
                mkToolTip1.SetToolTip(pbWeb, getText("toolTipConnectionTestSucceeded", "Test spojení proběhl úspěšně"));
                pbWeb.Image = Properties.Resources.ok_green_16x16;
                lblConnectionStatus.Text = getText("msgConnectionTestSucceeded", "Test spojení proběhl úspěšně");
            }
        }

        /// <summary>
        /// Handles the FTP test result. It clears the running stamp, saves the settings identity,
        /// time and status that canCheckFTP reads, and then draws failure or success. On success it
        /// also summarizes the last exchange from the fields the background worker filled.
        /// </summary>
        void TestFTP_Finished(object sender, TransferEventArgs args) {
            debug("TestFTP_Finished start");
            setFTPCheckFinished();
            Loading = false;
            linkLabelTest.Visible = true;
            linkLabelTest.Enabled = true;
            lblError.Visible = false;
            lblExchange.Visible = false;
            lblExchangeTime.Visible = false;
            // The overlay is cleared here and set again at the end from the current security
            // status.
            pbWeb.Image2 = null;
            var identity = getFTPIdentity();
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "TestFTP-identity", identity);
            // The "r" format is read back by Convert.ToDateTime in canCheckFTP.
            var lastTime = DateTime.Now.ToString("r");
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "TestFTP-run", lastTime);
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "TestFTP-Result", args.Status.ToString());
            var secureStatus = getSecureStatus();
            if (args.Status != TransferStatus.Finished) {
                string result = string.Empty;
                // The inner exception's message is preferred, when there is one, as the more
                // specific text.
                if (args.Error.InnerException != null)
                    result = args.Error.InnerException.Message;
                else
                    result = args.Error.Message;

                // Stored so checkFTP can show the same failure while no new test is due.
                InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "TestFTP-Error", result);

                mkToolTip1.TitleColor = Color.LightSalmon;
                pbWeb.Image = Properties.Resources.Warning;
                result = "Test FTP: Chyba " + result;
                var msg = getSecureMessage(secureStatus);
                if (!string.IsNullOrEmpty(msg))
                    result += "\n" + msg;
                mkToolTip1.ToolTipTitle = "Test spojení selhal";
                mkToolTip1.SetToolTip(pbWeb, "Test spojení se službou: OK\n" + result);
                lblConnectionStatus.Text = "Spojeno částečně";
                lblError.Text = result;
                pnlSettingsMissing.Visible = true;
                lblError.Visible = true;
            } else {
                mkToolTip1.TitleColor = Color.CornflowerBlue;
                string result = "Test spojení se službou: OK\nTest FTP: OK";
                string title = "Spojení OK";
                lblConnectionStatus.Text = "Spojení navázáno";
                pbWeb.Image = Properties.Resources.ok_green_16x16;
                var msg = getSecureMessage(secureStatus);
                if (!string.IsNullOrEmpty(msg))
                    result += "\n" + msg;

                pnlSettingsMissing.Visible = false;

                // Exchange details are added only when the last exchange is neither Finished nor
                // NotStarted. For example, a Cancelled last result whose error protocol started
                // five hours ago takes the third branch: an orange icon and the time of that
                // error.
                if (LastDataExchangeResult!=TransferStatus.Finished && LastDataExchangeResult != TransferStatus.NotStarted) {
                    if (LastDataExchangeResult == TransferStatus.Failed) {
                        title = "Spojení aktivní";
                        result += "\nPoslední přenos SELHAL";
                        lblConnectionStatus.Text += ", chyba přenosu";
                        pbWeb.Image = Properties.Resources.Warning;
                        // The labels show which exchange failed and when. Clicking lblExchange
                        // opens this protocol, because it is also LastErrDataExchangeProtocol.
                        if (LastDataExchangeProtocol != null) {
                            string type = getLastExchangeName(LastDataExchangeProtocol);
                            lblExchange.Text = type;
                            lblExchangeTime.Text = FormatDateTime(LastDataExchangeProtocol.StartTime);
                            lblExchange.Visible = true;
                            lblExchangeTime.Visible = true;
                        }
                    } else if (LastDataExchangeResult == TransferStatus.FinishedWithErrors) {
                        result += "\nPři posledním přenosu došlo k chybě u některých položek";
                        lblConnectionStatus.Text += ", některé položky se nepřenášejí";
                        pbWeb.Image = Properties.Resources.ok_orange_16x16;
                        if (LastDataExchangeProtocol != null) {
                            lblExchange.Text = getLastExchangeName(LastDataExchangeProtocol);
                            lblExchangeTime.Text = FormatDateTime(LastDataExchangeProtocol.StartTime);
                            lblExchange.Visible = true;
                            lblExchangeTime.Visible = true;
                        }
                    } else if (LastErrDataExchangeProtocol != null && LastErrDataExchangeProtocol.StartTime> DateTime.Now.AddDays(-1)) {
                        result += "\nPoslední přenos OK\nZa posledních 24h došlo k chybě přenosu";
                        lblConnectionStatus.Text += ", docházelo k chybě přenosu";
                        pbWeb.Image = Properties.Resources.ok_orange_16x16;
                        lblExchange.Text = getLastExchangeName(LastErrDataExchangeProtocol);
                        lblExchangeTime.Text = FormatDateTime(LastErrDataExchangeProtocol.StartTime);
                        lblExchange.Visible = true;
                        lblExchangeTime.Visible = true;
                    } else {
                        lblConnectionStatus.Text += ", přenosy bez chyb";
                        result += "\nPoslední přenos: OK\nZa posledních 24h žádné chyby přenosu";
                    }
                    // The panel is shown again because it holds the exchange labels and the status
                    // text.
                    pnlSettingsMissing.Visible = true;
                }
                mkToolTip1.ToolTipTitle = title;
                mkToolTip1.SetToolTip(pbWeb, result);
            }
            // Set after both branches, so success and failure end with the current overlay.
            pbWeb.Image2 = getSecureStatusImage(secureStatus);
            debug("TestFTP_Finished end");
        }

        string getLastExchangeName(ExchangeProtocol protocol) {
            // Prefers the first failing section, otherwise the first section, and turns it into
            // readable text with getExchangeTypeDesc.
            ProtocolSection sect = protocol.FirstErrorSection;
            if (sect==null)
                sect = protocol.Sections[0];
            if (sect != null) {
                string retVal=getExchangeTypeDesc(sect);
                return retVal;
            }
            return string.Empty;
        }

        /// <summary>
        /// While loading, the loading text replaces the status icon, status text and test link, and
        /// the error panel is hidden.
        /// </summary>
        protected override void LoadingChanged() {
            base.LoadingChanged();
            lblLoading.Visible = Loading;
            pbStatus.Visible = !Loading;
            lblConnectionStatus.Visible = !Loading;
            linkLabelTest.Visible = !Loading;
            if (Loading)
                pnlSettingsMissing.Visible = false;
        }

        private void linkLblWWWAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (InstanceInfo.Infrastructure != null && !string.IsNullOrEmpty(InstanceInfo.Infrastructure.ShopInfo.WWWServer)) {
                string addr = InstanceInfo.Infrastructure.ShopInfo.WWWServer;
                if (!addr.StartsWith("http")) {
                    addr = "http://" + addr;
                }
                Process.Start(addr);
            }
        }

        private void linkLblWWWAddress_SizeChanged(object sender, EventArgs e) {

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Opens the first tree item of the scheduler module.
            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowFirstTreeItem", InstanceInfo.SchedulerModuleGuid);
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Same as the show link, with the extra "additem" argument for adding a task.
            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowFirstTreeItem", InstanceInfo.SchedulerModuleGuid, "additem");
        }

        //data
        void StartGetLocalData() {
            // Nothing is read while the instance is suspended. A load that arrives while the
            // worker is busy is dropped, not queued.
            if (InstanceInfo.Suspended) return;
            debug("StartGetLocalData start");
            if (!backgroundWorker1.IsBusy)
                backgroundWorker1.RunWorkerAsync();
            debug("StartGetLocalData end");
        }

        /// <summary>
        /// Runs on the worker thread through backgroundWorker1_DoWork, so it must not touch
        /// controls. It queries the scheduler settings module through the invoker and keeps only
        /// results of the expected types. It also refreshes the LastDataExchange fields as a side
        /// effect.
        /// </summary>
        SchedulerData GetLocalData() {
            SchedulerData data = new SchedulerData();
            // Becomes null when the module returns nothing, and showSchedulerData then treats
            // activation as unknown.
            data.IsModuleActivated = (bool?)InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "IsModuleActivated");
            if (InstanceInfo.Infrastructure == null) return data;

            if (InstanceInfo.Infrastructure.TaskServiceController != null)
                data.ServiceStatus = InstanceInfo.Infrastructure.TaskServiceController.ServiceStatus;

            object tmp = InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetLastRunnedTask");
            if (tmp != null && tmp is ScheduledTask) {
                data.LastRunnedTask = tmp as ScheduledTask;
            }

            tmp = InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetNextPlannedTask");
            if (tmp != null && tmp is ScheduledTask) {
                data.NextPlannedTask = tmp as ScheduledTask;
            }

            tmp = InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetLastErrorRun");
            if (tmp != null && tmp is ScheduledTaskRun) {
                data.LastErrRun = tmp as ScheduledTaskRun;
            }

            // Fills the shared exchange fields here, so TestFTP_Finished sees data from the latest
            // background read.
            LoadLastDataExchangeResult();

            return data;
        }

        TransferStatus GetLastDataExchangeResult() {
            // Maps the integer from the stored procedure: 1 Finished, 2 FinishedWithErrors, 3
            // Failed, 4 FinishedWithWarnings, 5 Cancelled. Any other value gives NotStarted.
            int result = Convert.ToInt32(InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.StoredProcedure,
                "sp_Exch__getlastprotocolstatus", null));
            switch (result) {
                case 3:
                    return TransferStatus.Failed;
                case 5:
                    return TransferStatus.Cancelled;
                case 4:
                    return TransferStatus.FinishedWithWarnings;
                case 2:
                    return TransferStatus.FinishedWithErrors;
                case 1:
                    return TransferStatus.Finished;
                default:
                    return TransferStatus.NotStarted;
            }
        }

        /// <summary>
        /// Reads the protocols of the last seven days, newest first. The newest one gives the last
        /// result. The error protocol is the newest one with an error flag. For example, for the
        /// list [clean, clean, failed], the error protocol is the third entry.
        /// </summary>
        void LoadLastDataExchangeResult() {
            LastDataExchangeProtocol = null;
            LastErrDataExchangeProtocol = null;
            var protocols=GetLastDaysExchangeProtocols(7);
            if (protocols != null && protocols.Count>0) {
                LastDataExchangeProtocol = protocols[0];
                LastDataExchangeResult = GetDataExchangeResultFromProtocol(LastDataExchangeProtocol);
                if (LastDataExchangeProtocol.WasError || LastDataExchangeProtocol.WithErrorItems)
                    LastErrDataExchangeProtocol = LastDataExchangeProtocol;
                else {
                    for (int i = 1; i < protocols.Count; i++) {
                        if (protocols[i].WasError || protocols[i].WithErrorItems) {
                            LastErrDataExchangeProtocol = protocols[i];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the single ExchangeProtocol.xml from the local user folder. A protocol with an
        /// empty method, or a connection-test method compared without regard to case, gives null.
        /// </summary>
        ExchangeProtocol GetLastDataExchangeProtocol() {
            string protocolFile = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
            if (File.Exists(protocolFile)) {
                ExchangeProtocol p = new ExchangeProtocol(protocolFile, InstanceInfo.Infrastructure.LanguageManager);
                if (p != null) {
                    if (!string.IsNullOrEmpty(p.Method) && p.Method.ToUpper() != "TESTCONNECTION")
                        return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Check order decides ties. A clean protocol is Finished; WasError beats Cancelled, which
        /// beats Aborted, which beats error items. For example, a protocol both cancelled and with
        /// error items gives Cancelled.
        /// </summary>
        TransferStatus GetDataExchangeResultFromProtocol(ExchangeProtocol protocol) {
            if (!protocol.WasError && !protocol.WithErrorItems && !protocol.Cancelled && !protocol.Aborted)
                return TransferStatus.Finished;
            if (protocol.WasError)
                return TransferStatus.Failed;
            if (protocol.Cancelled)
                return TransferStatus.Cancelled;
            if (protocol.Aborted)
                return TransferStatus.Aborted;
            if (protocol.WithErrorItems)
                return TransferStatus.FinishedWithErrors;
            return TransferStatus.Aborted;
        }

        /// <summary>
        /// Collects the ServerExchangeProtocol_*.xml files written within the last daysCount days,
        /// going by file write time. Files that fail to load are skipped. Sorting uses the protocol
        /// StartTime and is then reversed, so index 0 is the newest start.
        /// </summary>
        List<ExchangeProtocol> GetLastDaysExchangeProtocols(int daysCount) {

            List<ExchangeProtocol> protocols = new List<ExchangeProtocol>();
            string userFolder = InstanceInfo.Infrastructure.DesignerPaths.LocalUser;
            string[] files = Directory.GetFiles(userFolder, "ServerExchangeProtocol_*.xml");
            foreach (string file in files) {
                DateTime fileLastWrite = File.GetLastWriteTime(file);
                if (fileLastWrite > DateTime.Now.AddDays(-daysCount)) {
                    try {
                        ExchangeProtocol p = new ExchangeProtocol(file, InstanceInfo.Infrastructure.LanguageManager);
                        protocols.Add(p);
                    }catch(Exception) { }
                }
            }
            protocols.Sort(compareProtocolsByTime);
            protocols.Reverse();
            return protocols;
        }

        /// <summary>
        /// Ascending order by StartTime; equal times give 0.
        /// </summary>
        private int compareProtocolsByTime(ExchangeProtocol protocol1, ExchangeProtocol protocol2) {
            if (protocol1.StartTime > protocol2.StartTime)
                return 1;
            else
                if (protocol2.StartTime > protocol1.StartTime)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Empty when no protocol was loaded or the last one has no error section.
        /// </summary>
        string GetLastDataExchangeError() {
            if (LastDataExchangeProtocol != null)
                return GetDataExchangeError(LastDataExchangeProtocol);
            else
                return string.Empty;
        }
        string GetDataExchangeError(ExchangeProtocol protocol) {
            // Joins the readable exchange type of the first failing section and the description of
            // the first exception, separated by a newline.
            ProtocolSection section = protocol.FirstErrorSection;
            if (section != null) {
                var type = getExchangeTypeDesc(section);
                return type + "\n" + protocol.FirstException.Description;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds Czech display text from the exchange type, method and mode. For example,
        /// CATALOGUE with SYNCHRONISATION and ALL gives "Agenda Katalog - synchronizace", which is
        /// replaced by "Synchronizace katalogu" and becomes "Synchronizace katalogu (vše)".
        /// ORDERS_CATALOGUE with UPLOADFROMDBTOSERVER and CHANGES gives "Agendy Objednávky, Katalog
        /// - odeslání dat (změny)".
        /// </summary>
        string getExchangeTypeDesc(ProtocolSection section) {
            string exch = section.ExchangeType;
            string mode = section.Mode;
            string method = section.Method;

            string type = string.Empty;
            bool multipleAgends = false;
            bool isOrders = false;
            bool isCatalogue = false;
            bool isLayout = false;
            bool isConfig = false;
            bool isSettings = false;
            // ORDERS is tested first; CUSTOMERS is named only when ORDERS is absent.
            if (exch.ToUpper().Contains("ORDERS")) {
                type += "Objednávky";
                isOrders = true;
            } else if (exch.ToUpper().Contains("CUSTOMERS"))
                type += "Zákazníci";
            // Each later agend adds a comma when text already exists and marks the text as
            // covering several agends, which switches the prefix to the plural form.
            if (exch.ToUpper().Contains("CATALOGUE")) {
                if (!string.IsNullOrEmpty(type)) {
                    type += ", ";
                    multipleAgends = true;
                }
                type += "Katalog";
                isCatalogue = true;
            }
            if (exch.ToUpper().Contains("LAYOUT")) {
                if (!string.IsNullOrEmpty(type)) {
                    type += ", ";
                    multipleAgends = true;
                }
                type += "Vzhled";
                isLayout = true;
            }
            if (exch.ToUpper().Contains("WEBCONFIG")) {
                if (!string.IsNullOrEmpty(type)) {
                    type += ", ";
                    multipleAgends = true;
                }
                type += "Konfigurace prodejny";
                isConfig = true;
            }
            // The global-settings name is used only when no other agend matched.
            // Contains("SETTING") also matches "SETTINGS".
            if (string.IsNullOrEmpty(type) && exch.ToUpper().Contains("SETTING"))
                type += "Globální nastavení";

            if (!string.IsNullOrEmpty(type)) {
                if (multipleAgends)
                    type = "Agendy " + type;
                else
                    type = "Agenda " + type;
            }

            string methodTxt = string.Empty;
            string methodTxt1 = string.Empty;
            switch (method.ToUpper()) {
                case "SYNCHRONISATION":
                    methodTxt = "synchronizace";
                    methodTxt1 = "Synchronizace ";
                    break;
                case "UPLOADFROMDBTOSERVER":
                    methodTxt = "odeslání dat";
                    methodTxt1 = "Odeslání ";
                    break;
                case "DOWNLOADFROMSERVERTODB":
                    methodTxt = "stažení dat";
                    methodTxt1 = "Stažení ";
                    break;

            }
            // With an unrecognized method, the text ends in " - ", and the mode suffix below is
            // skipped.
            type = type + " - " + methodTxt;

            // A single orders or catalogue agend replaces the whole text with the verb and the
            // noun. Other single agends keep the "Agenda X - method" form.
            if(!multipleAgends) {
                if(isOrders)
                    type = methodTxt1 + "objednávek";
                else if(isCatalogue)
                    type=methodTxt1+"katalogu";
            }

            string modeTxt = string.Empty;
            switch (mode.ToUpper()) {
                case "CHANGES":
                    modeTxt = "změny";
                    break;
                case "ALL":
                    modeTxt = "vše";
                    break;
            }

            if (!string.IsNullOrEmpty(methodTxt))
                type = type + " (" + modeTxt + ")";
            return type;
        }

        /// <summary>
        /// Draws the scheduler half from the data the worker collected; null, from a failed read,
        /// leaves it as it is. It first resets the error panel, the links and the icons, fills the
        /// next-task and last-task texts, then takes one of four branches. Explicitly not
        /// activated; activated with the service not stopped; service not stop-pending; otherwise.
        /// </summary>
        void showSchedulerData(SchedulerData data) {

            if (data == null) return;

            debug("showSchedulerData start");

            pnlLastTaskError.Visible = false;
            linkLblAddTask.Visible = false;
            linkLblInstallScheduler.Visible = false;
            pbShield.Visible = false;
            pbScheduler.BackgroundImage = Properties.Resources.time_clock;

            // The next-task text is set here for every branch; the last branch sets it again.
            if (data.NextPlannedTask == null)
                lblNextTask.Text = getText("NoTaskIsPlanned", "Není naplánovaná žádná úloha");
            else
                lblNextTask.Text = data.NextPlannedTask.Name + " " + FormatDateTime(data.NextPlannedTask.NextPlannedTime);

            if (data.LastRunnedTask != null) {
                if (data.LastRunnedTask.LastResult.Result == TaskRunResultEnum.SUCCESS) {
                    // A successful task shows its finish time, and a failed one shows its start
                    // time.
                    lblLastTaskStatus.Text = data.LastRunnedTask.Name + " " + FormatDateTime(data.LastRunnedTask.LastRun.Finish) + " " + FormatTaskResult(data.LastRunnedTask.LastResult, "Úspěšně");
                } else
                    lblLastTaskStatus.Text = data.LastRunnedTask.Name + " " + FormatDateTime(data.LastRunnedTask.LastRun.Run) + " " + FormatTaskResult(data.LastRunnedTask.LastResult, "Neúspěšně");
            } else {
                // With no task run yet, the text tells apart "nothing planned" and "planned but
                // not yet run".
                if (data.NextPlannedTask == null)
                    lblLastTaskStatus.Text = getText("NoTaskIsPlanned", "Není naplánovaná žádná úloha");
                else
                    lblLastTaskStatus.Text = getText("AnyTaskHasNotRun", "Dosud neproběhla žádná úloha");
            }

            // Module explicitly not activated: both scheduler links are hidden, and the text
            // depends on whether the licence is LITE.
            if (data.IsModuleActivated.HasValue && !data.IsModuleActivated.Value) {
                lblLastTaskStatus.Text = getText("SchedulerModuleIsNotAvailable", "Není dostupný");
                pnlLastTaskError.BringToFront();
                pnlLastTaskError.Visible = true;
                linkLblAddTask.Visible = false;
                linkLblShowScheduler.Visible = false;
                if (MSRestrictions.Instance.Licence == "LITE")
                    lblLastTaskError.Text = getText("SchedulerModuleIsNotActivated.Lite");
                else
                    lblLastTaskError.Text = getText("SchedulerModuleIsNotActivated");
                pbScheduler.BackgroundImage = Properties.Resources.time_clock_gray;
                pbScheduler.Image = Properties.Resources.red_cross;
            } else if (data.IsModuleActivated.HasValue && data.IsModuleActivated.Value && data.ServiceStatus != ServiceStatusEnum.SERVICE_STOPPED) {
                linkLblAddTask.Visible = _settingChangeGranted;
            } else if (data.ServiceStatus != ServiceStatusEnum.SERVICE_STOP_PENDING) {
                lblLastTaskStatus.Text = getText("SchedulerModuleIsNotActive", "Není aktivní");
                pnlLastTaskError.BringToFront();
                pnlLastTaskError.Visible = true;

                // Localized text for the service status, falling back to the generic not-running
                // text.
                string errTxt = getTaskServiceStatusText(data.ServiceStatus, getText("SchedulerServiceIsNotRunning"));

                lblLastTaskError.Text = errTxt;
                pbScheduler.Image = Properties.Resources.Error;

                // Only an activated module with a stopped service offers the installer link.
                if (data.ServiceStatus == ServiceStatusEnum.SERVICE_STOPPED) {
                    if (data.IsModuleActivated.HasValue && data.IsModuleActivated.Value) {
                        linkLblAddTask.Visible = false;
                        linkLblInstallScheduler.Visible = _settingChangeGranted;
                        // The UAC shield image is loaded once and then kept in the picture box.
                        if (pbShield.Image == null) {
                            pbShield.Image = OSSecurity.GetUacShieldImage();
                        }
                        // The shield is shown to non-administrators. When elevation is not allowed
                        // either, the install link stays visible but disabled.
                        pbShield.Visible = !OSSecurity.IsAdmin();
                        if (pbShield.Visible && !OSSecurity.RightsElevationAllowed)
                            linkLblInstallScheduler.Enabled = false;
                    }
                }
            } else {
                // Last branch: the icon and error panel follow the result of the last run task.
                if (data.LastRunnedTask != null) {
                    if (data.LastRunnedTask.LastResult.Result != TaskRunResultEnum.SUCCESS) {
                        pnlLastTaskError.Visible = true;

                        lblLastTaskError.Text = data.LastRunnedTask.LastRun.LastErrorDesc;
                        pbScheduler.Image = Properties.Resources.Warning;
                    } else {
                        pbScheduler.Image = Properties.Resources.ok_green_16x16;
                    }
                }

                if (data.NextPlannedTask != null) {
                    lblNextTask.Text = data.NextPlannedTask.Name + " " + FormatDateTime(data.NextPlannedTask.NextPlannedTime);                            
                }
            }
            debug("showSchedulerData end");
        }

        /// <summary>
        /// Looks up "TaskRunResult.&lt;result&gt;" and returns def when the lookup is empty.
        /// </summary>
        string FormatTaskResult(TaskResult taskResult, string def) {
            string result = getText("TaskRunResult." + taskResult.Result);
            if (string.IsNullOrEmpty(result))
                return def;
            return result;
        }

        string getTaskServiceStatusText(ServiceStatusEnum serviceStatus, string def) {
            // Looks up "SchedulerServiceStatus.<status>" and returns def when the lookup is empty.
            string res = getText("SchedulerServiceStatus." + serviceStatus);
            if (string.IsNullOrEmpty(res))
                return def;
            return res;
        }

        private void linkLblShowProtocol_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ShowDataExchangeProtocol();
        }

        private void ShowDataExchangeProtocol() {
            // Opens a non-modal protocol window, preferring the protocol with errors so the user
            // sees the failure the widget reported.
            FormImportProtocol frm = new FormImportProtocol();
            if(LastErrDataExchangeProtocol != null)
                frm.Protocol = LastErrDataExchangeProtocol;
            else
                frm.Protocol = LastDataExchangeProtocol;
            frm.Show();            
        }

        private void lblError_Click(object sender, EventArgs e) {
            // Clicking the error text opens the same settings item as the setup link.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"), 900100);
        }

        private void lblExchange_Click(object sender, EventArgs e) {
            ShowDataExchangeProtocol();
        }

        private void linkLblInstallScheduler_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            runSchedulerServiceInstaller();
        }

        /// <summary>
        /// Starts InshopSchedulerInstaller.exe from the application folder with the "runas" verb
        /// through the shell, which asks Windows for elevation. A Win32Exception, as raised when
        /// the user declines the elevation prompt, gives false instead of an error.
        /// </summary>
        private static bool runSchedulerServiceInstaller() {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            string exeFolder = Path.GetDirectoryName(Application.ExecutablePath);
            startInfo.FileName = Path.Combine(exeFolder, "InshopSchedulerInstaller.exe");
            startInfo.Verb = "runas";
            try {
                var p= Process.Start(startInfo);
            }catch(System.ComponentModel.Win32Exception) {
                return false;
            }

            return true;
        }

        private void linkLabel2_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e) {
            // The wizard link and btnRunWizard open the same first-run wizard.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("WizardModule", "ShowFirstRunWizard");
        }

        private void button1_Click(object sender, EventArgs e) {
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("WizardModule", "ShowFirstRunWizard");
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
            // Runs off the UI thread. The result is handed to RunWorkerCompleted through e.Result.
            e.Result = GetLocalData();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            debug("GetLocalData.BackgroundWorker completed");
            // A failed read passes null, so showSchedulerData returns and the previous scheduler
            // display stays.
            var result = e.Error == null ? e.Result as SchedulerData : null;
            showSchedulerData(result);
        }
    }
}
