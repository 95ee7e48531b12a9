/*
 * Lets the user choose, for an alias, whether protocol and domain redirection follow the shared
 * default setting or a custom choice, and turns the radio buttons back into an
 * AliasRedirectionSetting. Assigning RedirectionSetting pushes the value into the controls under
 * an event lock. Reading it pulls the control state back only when something changed since the
 * last read. User edits raise DataChanged. Typing a target domain restarts a one-shot timer whose
 * tick starts an asynchronous domain check. The check's result is marshalled to the UI thread and
 * shown as warning icons with tooltips. The three Functional flags must be set before
 * RedirectionSetting is assigned, because showSetting reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases
{
    public partial class RedirectionSettingControl : UserControl
    {
        /// <summary>
        /// Working setting returned by RedirectionSetting. Assigning the property replaces it with
        /// a new instance built from the assigned value, and the getter writes the control state
        /// into it.
        /// </summary>
        AliasRedirectionSetting _redirectionSetting = new AliasRedirectionSetting();
        /// <summary>
        /// Shared default setting, loaded in the constructor when infrastructure exists. It feeds
        /// the two default-description labels and the common warning icons.
        /// </summary>
        DomainRedirectionSetting _defaultRedirectionSetting = new DomainRedirectionSetting();
        /// <summary>
        /// Nesting counter. While it is above zero, doDataChanged neither clears _accepted nor
        /// raises DataChanged, and TextChanged does not restart the timer. This lets showSetting
        /// set many controls without each change counting as a user edit.
        /// </summary>
        int _eventsLock = 0;
        /// <summary>
        /// True while _redirectionSetting matches the controls. doDataChanged clears it and
        /// acceptSetting sets it. It starts false, so the first read of RedirectionSetting always
        /// syncs from the controls.
        /// </summary>
        bool _accepted = false;

        void lockEvents() { _eventsLock++; }
        /// <summary>
        /// The guard keeps the counter from going below zero on an unmatched unlock, so a later
        /// lockEvents still locks.
        /// </summary>
        void unlockEvents() { if (_eventsLock > 0) _eventsLock--; }
        bool eventsLocked() { return _eventsLock > 0; }

        public RedirectionSettingControl()
        {
            InitializeComponent();
            // Without infrastructure the default setting keeps its constructed values, and the
            // labels describe those values.
            if (InstanceInfo.Infrastructure != null) 
                _defaultRedirectionSetting.LoadDefault(InstanceInfo.Infrastructure.BusinessCore);
            lblDomainDefaultSetting.Text = GetDomainRedirectionDescription(_defaultRedirectionSetting);
            lblProtocolDefaultSetting.Text = GetProtocolRedirectionDescription(_defaultRedirectionSetting);
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            
        }

        /// <summary>
        /// The getter syncs from the controls lazily, only when an edit happened since the last
        /// sync.
        /// </summary>
        public AliasRedirectionSetting RedirectionSetting { 
            get 
            {
                if (!_accepted)
                    acceptSetting();
                return _redirectionSetting;
            }
            set 
            { 
                // showSetting runs under the event lock, so assigning a value does not raise
                // DataChanged.
                _redirectionSetting = new AliasRedirectionSetting(value); 
                showSetting(); 
            } 
        }

        /// <summary>
        /// showSetting reads these flags to disable unavailable options and show warnings. The
        /// common-domain check handler also reads WWWVariantFunctional.
        /// </summary>
        public bool WWWVariantFunctional { get; set; }
        public bool CleanVariantFunctional { get; set; }        
        public bool HTTPSFunctional { get; set; }


        
        #region Events

        public event EventHandler DataChanged;

        #endregion Events

        #region Api

        /// <summary>
        /// Only RedirectToSpecifiedDomain with an empty target fails. Reading RedirectionSetting
        /// first runs acceptSetting, which trims the text, so a box holding only spaces yields
        /// "TargetDomainIsEmpty".
        /// </summary>
        public bool ValidateData(bool show, out string errCode)
        {
            errCode = String.Empty;
            if (RedirectionSetting.DomainRedirectionType == DomainRedirectionType.RedirectToSpecifiedDomain)
            {
                if (String.IsNullOrEmpty(RedirectionSetting.TargetDomain))
                {
                    errCode = "TargetDomainIsEmpty";                                        
                    // With show set, the box is highlighted. Otherwise it is highlighted only
                    // while it has focus.
                    if (show || tbTargetDomain.Focused)
                        ValidateTargetDomain();
                    return false;
                }
            }
            return true;
        }
       
        #endregion Api

        #region static

        /// <summary>
        /// A null setting, or an alias setting that uses the default, gives the UseDefault text.
        /// Otherwise the key is built from the enum name, for example
        /// "DomainRedirection.RemoveWWW", and TargetDomain is formatted into the text as {0}. A
        /// plain DomainRedirectionSetting is always described by its own type.
        /// </summary>
        internal static String GetDomainRedirectionDescription(DomainRedirectionSetting setting)
        {
            if (setting == null)
                return getText("DomainRedirection.UseDefault");
            String result;
            if (setting is AliasRedirectionSetting)
            {
                AliasRedirectionSetting s = (setting as AliasRedirectionSetting);
                if (s.UseDefaultDomainRedirection)
                    return getText("DomainRedirection.UseDefault");
            }
            result = getText("DomainRedirection." + setting.DomainRedirectionType.ToString());
            result = String.Format(result, setting.TargetDomain);
            return result;
        }

        /// <summary>
        /// Same rules as the domain description, but the text is not formatted with any value.
        /// </summary>
        internal static String GetProtocolRedirectionDescription(DomainRedirectionSetting setting)
        {
            if (setting == null)
                return getText("ProtocolRedirection.UseDefault");
            String result;
            if (setting is AliasRedirectionSetting)
            {
                AliasRedirectionSetting s = (setting as AliasRedirectionSetting);
                if (s.UseDefaultProtocolRedirection)
                    return getText("ProtocolRedirection.UseDefault");                
            }
            result = getText("ProtocolRedirection." + setting.ProtocolRedirectionType.ToString());
            return result;
        }

        /// <summary>
        /// Keys are prefixed with "RedirectionSettingControl.". Without a language manager the bare
        /// key itself is returned and shown, and it contains no format placeholders.
        /// </summary>
        static String getText(String key)
        {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString("RedirectionSettingControl." + key);
            else return key;
        }

        #endregion static

        #region private helpers

        private void showSetting()
        {
            lockEvents();
            try 
            {
                // Both buttons are set explicitly so the default/custom pair always agrees with
                // the flag.
                rbDomainUseDefault.Checked = _redirectionSetting.UseDefaultDomainRedirection;
                rbDomainUseCustom.Checked = !_redirectionSetting.UseDefaultDomainRedirection;

                // If the type matches none of the four values, all four stay unchecked.
                // acceptDomainSetting then falls through to RedirectToSpecifiedDomain.
                rbDomainRedirection0.Checked = _redirectionSetting.DomainRedirectionType == DomainRedirectionType.LeaveUntouched;
                rbDomainRedirection1.Checked = _redirectionSetting.DomainRedirectionType == DomainRedirectionType.RemoveWWW;
                rbDomainRedirection2.Checked = _redirectionSetting.DomainRedirectionType == DomainRedirectionType.AppendWWW;
                rbDomainRedirection3.Checked = _redirectionSetting.DomainRedirectionType == DomainRedirectionType.RedirectToSpecifiedDomain;
                // The target text is loaded only for this type; for other types the box keeps its
                // earlier text. Setting Text fires TextChanged under the lock, so no timer starts,
                // and the check is started directly instead.
                if (_redirectionSetting.DomainRedirectionType == DomainRedirectionType.RedirectToSpecifiedDomain)
                {
                    tbTargetDomain.Text = _redirectionSetting.TargetDomain;
                    if (!String.IsNullOrEmpty(_redirectionSetting.TargetDomain))
                        startCheckDomain(_redirectionSetting.TargetDomain, "TargetDomain");                    
                }

                rbProtocolUseDefault.Checked = _redirectionSetting.UseDefaultProtocolRedirection;
                rbProtocolUseCustom.Checked = !_redirectionSetting.UseDefaultProtocolRedirection;
                rbProtocolNoRedirection.Checked = _redirectionSetting.ProtocolRedirectionType == ProtocolRedirectionType.LeaveUntouched;
                rbProtocolRedirectToHTTPS.Checked = _redirectionSetting.ProtocolRedirectionType == ProtocolRedirectionType.ChangeHttpToHttps;

                // An option is disabled only when it is unavailable and not currently selected, so
                // an existing selection stays visible. Nothing in this code re-enables these
                // options.
                if (!WWWVariantFunctional && !rbDomainRedirection2.Checked)
                    rbDomainRedirection2.Enabled = false;
                if (!CleanVariantFunctional && !rbDomainRedirection1.Checked)
                    rbDomainRedirection1.Enabled = false;
                if (!HTTPSFunctional && !rbProtocolRedirectToHTTPS.Checked)
                    rbProtocolRedirectToHTTPS.Enabled = false;

                pbHTTPSWarning.Visible = !HTTPSFunctional;
                pbWWWWarning.Visible = !WWWVariantFunctional;
                // The common warnings appear only when the shared default itself uses an option
                // that is unavailable here.
                pbCommonProtocolWarning.Visible = !HTTPSFunctional && _defaultRedirectionSetting.ProtocolRedirectionType == ProtocolRedirectionType.ChangeHttpToHttps;
                pbCommonDomainWarning.Visible = !WWWVariantFunctional && _defaultRedirectionSetting.DomainRedirectionType == DomainRedirectionType.AppendWWW;
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// The protocol and domain parts are independent. Each one writes only the fields of its
        /// own group.
        /// </summary>
        private void acceptSetting()
        { 
            acceptProtocolSetting(); 
            acceptDomainSetting(); 
            _accepted = true;
        }

        private void acceptProtocolSetting()
        {
            // When the default is used, ProtocolRedirectionType keeps its previous value.
            if (rbProtocolUseDefault.Checked)
            {
                _redirectionSetting.UseDefaultProtocolRedirection = true;                
            }
            else
            {
                _redirectionSetting.UseDefaultProtocolRedirection = false;
                if (rbProtocolRedirectToHTTPS.Checked)
                    _redirectionSetting.ProtocolRedirectionType = ProtocolRedirectionType.ChangeHttpToHttps;
                else
                    _redirectionSetting.ProtocolRedirectionType = ProtocolRedirectionType.LeaveUntouched;
            }
        }

        private void acceptDomainSetting()
        {
            // When the default is used, DomainRedirectionType and TargetDomain keep their previous
            // values.
            if (rbDomainUseDefault.Checked)
            {
                _redirectionSetting.UseDefaultDomainRedirection = true;
            }
            else
            {
                _redirectionSetting.UseDefaultDomainRedirection = false;
                if (rbDomainRedirection0.Checked)
                    _redirectionSetting.DomainRedirectionType = DomainRedirectionType.LeaveUntouched;
                else if (rbDomainRedirection1.Checked)
                    _redirectionSetting.DomainRedirectionType = DomainRedirectionType.RemoveWWW;
                else if (rbDomainRedirection2.Checked)
                    _redirectionSetting.DomainRedirectionType = DomainRedirectionType.AppendWWW;
                else
                {
                    // This branch covers rbDomainRedirection3 and the case where no domain option
                    // is checked. The target is stored without surrounding spaces.
                    _redirectionSetting.DomainRedirectionType = DomainRedirectionType.RedirectToSpecifiedDomain;
                    _redirectionSetting.TargetDomain = tbTargetDomain.Text.Trim();                    
                }
            }
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Shared by the default and custom buttons. A switch unchecks one and checks the other, so
        /// this handler runs twice and can raise DataChanged twice.
        /// </summary>
        private void rbProtocolUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            pnlProtocolCustom.Enabled = rbProtocolUseCustom.Checked;
            lblProtocolDefaultSetting.Enabled = rbProtocolUseDefault.Checked;
            doDataChanged();
        }

        /// <summary>
        /// Switching to the default starts a check of the shared target domain. Its result updates
        /// pbCommonDomainWarning through the "commontargetdomain" context.
        /// </summary>
        private void rbDomainUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            pnlDomainCustom.Enabled = rbDomainUseCustom.Checked;
            if (rbDomainUseDefault.Checked)
            {
                if (!String.IsNullOrEmpty(_defaultRedirectionSetting.TargetDomain))
                    startCheckDomain(_defaultRedirectionSetting.TargetDomain, "commontargetdomain");
            }           
            lblDomainDefaultSetting.Enabled = rbDomainUseDefault.Checked;
            // The salmon highlight is cleared unless the box is both enabled and empty.
            if (!String.IsNullOrEmpty(tbTargetDomain.Text) || !tbTargetDomain.Enabled)
            {
                tbTargetDomain.BackColor = SystemColors.Window;
            }
            doDataChanged();
        }

        private void rbProtocolNoRedirection_CheckedChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        /// <summary>
        /// Single point where user edits invalidate the accepted setting and notify listeners. It
        /// is suppressed while showSetting runs.
        /// </summary>
        private void doDataChanged()
        {
            if (!eventsLocked())
            {
                _accepted = false;
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);
            }
        }

        private void rbProtocolRedirectToHTTPS_CheckedChanged(object sender, EventArgs e)
        {
            doDataChanged();
        }

        /// <summary>
        /// Shared by all four domain options. The target box is enabled only for the
        /// specified-domain option.
        /// </summary>
        private void rbDomainRedirection0_CheckedChanged(object sender, EventArgs e)
        {
            tbTargetDomain.Enabled = rbDomainRedirection3.Checked;
            if (!String.IsNullOrEmpty(tbTargetDomain.Text) || !tbTargetDomain.Enabled)
            {
                tbTargetDomain.BackColor = SystemColors.Window;
            }
            doDataChanged();
        }

        private void tbTargetDomain_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbTargetDomain.Text) && tbTargetDomain.Enabled)
            {
                tbTargetDomain.BackColor = SystemColors.Window;
            }
            // Debounce: each edit stops the timer and restarts it for non-empty text, so a check
            // starts only after typing pauses for one interval, which is 500 ms.
            if (!eventsLocked())
            {
                timer1.Enabled = false;
                if (!String.IsNullOrEmpty(tbTargetDomain.Text))
                {
                    timer1.Enabled = true;
                }

            }
            doDataChanged();
        }

        private void tbTargetDomain_Leave(object sender, EventArgs e)
        {
            ValidateTargetDomain();
        }

        /// <summary>
        /// The box is highlighted only when it is enabled and empty. Text made only of spaces is
        /// not empty here, unlike the trimmed check in ValidateData.
        /// </summary>
        private void ValidateTargetDomain()
        {
            if (tbTargetDomain.Enabled)
            {
                if (String.IsNullOrEmpty(tbTargetDomain.Text))
                {
                    tbTargetDomain.BackColor = System.Drawing.Color.LightSalmon;
                }
                else
                    tbTargetDomain.BackColor = SystemColors.Window;
            }
            else
                tbTargetDomain.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Each call creates a new checker and subscribes to it. The context string tells
        /// checker_DomainCheckFinished which warning icon the result belongs to.
        /// </summary>
        private void startCheckDomain(String domain, String context)
        {            
            DomainFunctionality finter = new DomainFunctionality();
            finter.DomainCheckFinished += checker_DomainCheckFinished;
            
            DomainCheckContext con = new DomainCheckContext();
            con.Context = context;            
            
            try
            {
                finter.isDomainOKAsync(domain, con);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// kontrola validity zadaného aliasu
        /// </summary>
        private void checker_DomainCheckFinished(object sender, DomainCheckEventArgs e)
        {
            // The finish event may arrive on another thread. Invoke re-runs this handler
            // synchronously on the UI thread before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DomainCheckEventArgs>(checker_DomainCheckFinished), new object[] { sender, e });
            }
            else
            {
                String con = String.Empty;
                String domain = String.Empty;

                if ((e.userState != null) && (e.userState is DomainCheckContext))
                {

                    DomainCheckContext st = (e.userState as DomainCheckContext);
                    con = st.Context;
                }
                domain = e.Domain;
                // Contexts are compared case-insensitively, so "TargetDomain" from showSetting and
                // the timer matches here.
                if (con.ToLower() == "targetdomain")
                {
                    // Stale results are dropped. If a check for "a" finishes after the text became
                    // "ab", the domains differ and the icon is left unchanged.
                    if (domain == tbTargetDomain.Text.Trim())
                    {


                        if (!e.CheckResult.Result)
                        {
                            pbTargetDomainWarning.Visible = true;
                            if (e.CheckResult.ex != null)
                                mkToolTip1.SetToolTip(pbTargetDomainWarning, e.CheckResult.ex.Message);
                            else
                                mkToolTip1.SetToolTip(pbTargetDomainWarning, getText("probemAccessingTargetDomain"));

                        }
                        else
                            pbTargetDomainWarning.Visible = false;
                    }
                }
                else if (con.ToLower() == "commontargetdomain")
                {
                    // The base state is recomputed first. A failed check then shows the icon only
                    // when the shared default redirects to a specified domain.
                    pbCommonDomainWarning.Visible = !WWWVariantFunctional && _defaultRedirectionSetting.DomainRedirectionType == DomainRedirectionType.AppendWWW;
                    if (!e.CheckResult.Result && _defaultRedirectionSetting.DomainRedirectionType == DomainRedirectionType.RedirectToSpecifiedDomain)
                    {
                        pbCommonDomainWarning.Visible = true;
                        if (e.CheckResult.ex != null)
                            mkToolTip1.SetToolTip(pbCommonDomainWarning, e.CheckResult.ex.Message);
                        else
                            mkToolTip1.SetToolTip(pbCommonDomainWarning, getText("problemAccessingTargetDomain"));
                    }
                }

            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it disables itself, so each pause in typing starts exactly
            // one check.
            timer1.Enabled = false;
            if (!String.IsNullOrEmpty(tbTargetDomain.Text.Trim()))
                startCheckDomain(tbTargetDomain.Text.Trim(), "TargetDomain");            
        }


        private void pbTargetDomainWarning_VisibleChanged(object sender, EventArgs e)
        {

        }


        #endregion EventHandlers

        /// <summary>
        /// Passed as the user state of the asynchronous check and read back in
        /// checker_DomainCheckFinished.
        /// </summary>
        private class DomainCheckContext
        {
            public String Context;
        }
    }
}
