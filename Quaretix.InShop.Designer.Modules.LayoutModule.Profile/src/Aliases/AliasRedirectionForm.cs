/*
 * Hosts a RedirectionSettingControl in pnlMain and sends the edited redirection setting for one
 * domain to the web service. The caller assigns RedirectionSetting and the three *Functional
 * flags, which pass straight through to the hosted control, and reads SettingChanged afterwards.
 * Each edit is revalidated and enables Send. Send validates again, starts an asynchronous
 * SetDomainRedirection call and locks both buttons until the completion handler runs
 * sendingFinished. Edits made while a send is in flight are remembered in _pendingChanges so that
 * Send is enabled again once the call ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases {
    public partial class AliasRedirectionForm:Form {
        private RedirectionSettingControl _control;
 
        public AliasRedirectionForm() {
            InitializeComponent();
            _control = new RedirectionSettingControl();
            _control.Location=new Point(0,0);
            _control.Dock = DockStyle.Fill;
            this.pnlMain.Controls.Add(_control);
            // The handler is attached only after the control is docked and added, so it runs only
            // for edits made on the hosted control.
            _control.DataChanged += new EventHandler(_control_DataChanged);
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Validation here passes false, while Send passes true. When validation fails nothing
        /// changes, so the previous warning and the Send button state stay as they were.
        /// </summary>
        void _control_DataChanged(object sender, EventArgs e) {
            string errorCode;
            if (_control.ValidateData(false, out errorCode)) {
                hideWarning();
                this.warningPanel1.AddInfo(getText("infoSendChanges"));
                // During a send the button stays disabled and the edit is only flagged;
                // sendingFinished or the completion handler enable Send again from that flag.
                if (!this.IsSending) this.btnSend.Enabled = true;
                else _pendingChanges = true;
            }
        }

        /// <summary>
        /// True only between the start of the asynchronous call and sendingFinished.
        /// </summary>
        public bool IsSending {
            get;
            private set;
        }
 
        public AliasRedirectionSetting RedirectionSetting {
            get {
                return _control.RedirectionSetting;
            }
            set {
                _control.RedirectionSetting = value;
            }
        }

        /// <summary>
        /// The domain label is filled from the setting here, so RedirectionSetting should be
        /// assigned before the form is shown.
        /// </summary>
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            this.lblDomain.Text = _control.RedirectionSetting.Domain;
        }

        /// <summary>
        /// Set by edits made during a send and cleared when a new send starts and in
        /// sendingFinished.
        /// </summary>
        private bool _pendingChanges = false;

        public bool WWWVariantFunctional {
            get {
                return _control.WWWVariantFunctional;
            }
            set {
                _control.WWWVariantFunctional = value;
            }
        }

        public bool CleanVariantFunctional {
            get {
                return _control.CleanVariantFunctional;
            }
            set {
                _control.CleanVariantFunctional = value;
            }
        }

        public bool HTTPSFunctional {
            get {
                return _control.HTTPSFunctional;
            }
            set {
                _control.HTTPSFunctional = value;
            }
        }

        /// <summary>
        /// Set to true only after the service reports success; cancelled or failed calls leave it
        /// unchanged.
        /// </summary>
        public bool SettingChanged {
            get;set;
        }

        private void btnSend_Click(object sender,EventArgs e) {
            string errorCode;
            // On failure Send is disabled and the warning text comes from the key "warning."
            // followed by errorCode.
            if (!_control.ValidateData(true, out errorCode)) {
                this.btnSend.Enabled = false;
                showWarning(errorCode);
                return;
            } else 
                hideWarning();
            try {
                this.btnClose.Enabled = false;
                this.btnSend.Enabled = false;
                // Cleared before sending, because the snapshot built below already holds every
                // edit made so far.
                _pendingChanges = false;
                this.lblStatus.Visible = true;
                this.pbProcessing.Visible = true;
                // A new service proxy is created for each click, and the completion handler is
                // attached to that instance only.
                ReferenceCAConnect.Service webService = new ReferenceCAConnect.Service();
                webService.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("caconnect/service.asmx");
                webService.SetDomainRedirectionCompleted += new ReferenceCAConnect.SetDomainRedirectionCompletedEventHandler(service_SetDomainRedirectionCompleted);
                ReferenceCAConnect.DomainRedirectionSetting remoteSetting = this.RedirectionSetting.ToRemoteRedirectionSetting();
                // Set after the remote copy is built, so an exception thrown before the call still
                // reaches the catch, which resets everything through sendingFinished.
                this.IsSending = true;
                webService.SetDomainRedirectionAsync(InstanceInfo.Infrastructure.ShopInfo.ExchangeUser, InstanceInfo.Infrastructure.ShopInfo.ExchangePassword,
                    _control.RedirectionSetting.Domain, remoteSetting);
            } catch (Exception ex) {
                // Restores the buttons and hides the progress indicators; Send stays disabled
                // because _pendingChanges was cleared above.
                sendingFinished();
                if (!IsDisposed && this.Visible)
                    MessageBox.Show(getText("errorSending") +"\n" + ex.Message);
            }
        }

        private void showWarning(string errCode) {
            string str = getText("warning."+errCode);
            this.warningPanel1.AddError(str);
        }

        private void hideWarning() {
            this.warningPanel1.ClearAll();
        }

        /// <summary>
        /// Without a language manager the key itself is returned, for example "errorSending".
        /// </summary>
        private string getText(string key) {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            return key;
        }

        void service_SetDomainRedirectionCompleted(object sender, ReferenceCAConnect.SetDomainRedirectionCompletedEventArgs e) {
            // Read before sendingFinished, which resets _pendingChanges to false.
            bool pending = _pendingChanges;
            sendingFinished();
            if (e.Cancelled) return;
            if (e.Error != null) {
                if (!IsDisposed && this.Visible)
                    MessageBox.Show(getText("errorSending") + "\n" + e.Error.Message);
                return;
            }
            // The success message is shown for 15 seconds (TimeSpan of 0 h, 0 min, 15 s).
            this.warningPanel1.AddTempOKInfo(getText("redirectionSettingSuccessfullySend"), null, null, null, new TimeSpan(0,0,15));
            this.btnSend.Enabled = pending;
            this.SettingChanged = true;
        }

        private void sendingFinished() {
            // Marshals to the UI thread with Invoke, so the control updates below always run on
            // that thread.
            if (this.InvokeRequired) {
                this.Invoke(new Action(sendingFinished));
                return;
            }
            // UI updates are skipped on a disposed form, but the two flags below are still reset.
            if (!this.IsDisposed) {
                btnClose.Enabled = true;
                btnSend.Enabled = _pendingChanges;
                this.lblStatus.Visible = false;
                this.pbProcessing.Visible = false;
            }
            _pendingChanges = false;
            this.IsSending = false;
        }
    }
}
