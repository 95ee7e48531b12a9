/*
 * Runs a dialog that edits one SMTP account setting and tests it by sending a real message.
 * Assigning Setting copies the object into the controls under an event lock. Each later edit is
 * validated, written trimmed back into the setting and passed to DataChanged, which disables OK
 * and enables the test button only when the combined validation passes. The test runs on a
 * BackgroundWorker, and OK is enabled only after a test succeeds. Set Mode (and Infrastructure,
 * for localized texts) before Setting, because showValues reads the mode when it fills the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using System.Net.NetworkInformation;
using Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.DesignerUtilities;
using System.Collections.Generic;
using Quaretix.InShop.LayoutModule;
using System.Net.Mail;
using System.Net;
using System.Drawing;
using System.Text;
using System.Linq;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls
{
    public partial class FormEditSMTPSetting : Form
    {
        #region CLASS LEVEL VARIABLES
        /// <summary>
        /// Nesting counter rather than a flag, so lock/unlock pairs can nest. Any value above zero
        /// suppresses the change handlers.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// The object being edited. The change handlers write validated values straight into it, so
        /// it must be assigned before the user can edit anything.
        /// </summary>
        private SMTPSetting _setting;
        /// <summary>
        /// Edit keeps the profile name read-only and limits its check to non-empty. Add unlocks the
        /// name, the strict address checks, the duplicate check and the user-name derivation.
        /// </summary>
        private EditorModes _Mode = EditorModes.Edit;

        private DesignerInfrastructure _Infrastructure;

        /// <summary>
        /// Created per test click and nulled when the run completes, so a null value means no test
        /// is running.
        /// </summary>
        private BackgroundWorker BW;
        #endregion

        #region CONSTRUCTORS
        public FormEditSMTPSetting()
        {
            InitializeComponent();
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Assigning a non-null infrastructure localizes the whole form at once. getText also
        /// relies on it and falls back to the raw key while it is null.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set { _Infrastructure = value;
                if (_Infrastructure != null) _Infrastructure.LanguageManager.LocalizeControl(this);
            }
        }

        /// <summary>
        /// The setter also drives the profile-name box: it is read-only in Edit mode and editable
        /// otherwise.
        /// </summary>
        public EditorModes Mode
        {
            get { return _Mode; }
            set { _Mode = value;
                txProfileName.ReadOnly = _Mode == EditorModes.Edit;
            }
        }
        /// <summary>
        /// Assigning immediately repopulates all controls through showValues. A null value
        /// therefore fails at the first field read.
        /// </summary>
        public SMTPSetting Setting
        {
            get { return _setting; }
            set { _setting = value;
                showValues();
            }
        }

        /// <summary>
        /// Existing accounts checked for a duplicate profile name in Add mode. When null, the
        /// duplicate check is skipped.
        /// </summary>
        public List<SMTPSetting> AllSMTPSettings { get; set; }

        #endregion

        #region CLASS METHODS
        /// <summary>
        /// Each call must be paired with unlockEvents, as showValues does in try/finally.
        /// </summary>
        private void lockEvents()
            {
            _eventsLock += 1;
            }

        /// <summary>
        /// Clamped at zero, so an extra unlock cannot leave the counter negative and block a later
        /// lock.
        /// </summary>
        private void unlockEvents()
            {
            if (_eventsLock > 0)
                _eventsLock -= 1;
            }

        private bool isEventsLocked()
            {
            return _eventsLock > 0;
            }

        /// <summary>
        /// Copies the setting into the controls. It finishes with Test enabled and OK disabled, so
        /// a freshly loaded setting must be tested again before it can be confirmed.
        /// </summary>
        private void showValues()
            {
            // Without the lock, each Text assignment would fire its TextChanged handler,
            // re-validate and overwrite the setting with partly loaded values.
            lockEvents();
            try
                {
                txProfileName.Text = _setting.ProfileName;
                txSMTPHost.Text = _setting.Host;
                txUserName.Text = _setting.UserName;
                txPassword.Text = _setting.Password;
                chkIsSecure.Checked = _setting.IsSecure;

                if (_Mode == EditorModes.Add && txUserName.Text == string.Empty)
                    {
                    string usrname = getUsernameFromMail(txProfileName.Text);
                    txUserName.Text = usrname;
                    _setting.UserName = usrname;
                    }

                // Set regardless of field validity; validation only runs on the next user edit.
                btnTestSetting.Enabled = true;
                btnOK.Enabled = false;
                }
            finally
                {
                unlockEvents();
                }
            }

        private string getUsernameFromMail(string email)
            {
            if (email != null)
                {
                int atPos = email.IndexOf('@');
                if (atPos > 0)
                    return email.Substring(0, atPos);
                }
            return string.Empty;
            }

        /// <summary>
        /// Any change invalidates the previous test result, so OK is disabled even while events are
        /// locked.
        /// </summary>
        private void DataChanged()
            {
            btnOK.Enabled = false;

            // Validation is skipped while locked so that loading values neither colors fields nor
            // fills the warning panel.
            if (!isEventsLocked())
            {
                if (Validate())
                    btnTestSetting.Enabled = true;
                else
                    btnTestSetting.Enabled = false;
            }
            }

        /// <summary>
        /// Combines the profile name, user name and password checks. The host is validated only in
        /// its own TextChanged handler.
        /// </summary>
        private bool Validate()
            {
            bool result = true;
            result = ValidateProfileName();
            // Non-short-circuit & makes every validator run, so all invalid fields get colored
            // even after the first failure.
            result = ValidateUserName() & result; 
            result = ValidatePassword() & result;
            return result;
            }

        private bool ValidateUserName()
            {
            bool invalid = false;
            if (txUserName.Text.Trim() == string.Empty)
                {
                txUserName.BackColor = Color.LightSalmon;
                invalid = true;
                }
            else
                txUserName.BackColor = SystemColors.Window;

            return !invalid;
            }

        /// <summary>
        /// Empty input always fails and replaces the panel contents with a single error. In Add
        /// mode, failing the strict pattern only adds an error; it blocks the entry only when the
        /// minimal checks also fail.
        /// </summary>
        private bool ValidateProfileName()
            {
            bool invalid = false;
            string email = txProfileName.Text.Trim();
            if (email == string.Empty)
                {
                txProfileName.BackColor = Color.LightSalmon;
                invalid = true;
                warningPanel.ClearAll();
                warningPanel.AddError(getText("errEmailIsRequired"));
                }
            else
                {
                // In Edit mode a non-empty name passes with no further checks, since the field is
                // read-only there.
                if (_Mode == EditorModes.Add)
                    {
                    string patternStrict = @"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?(?:\.[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?)*\.[a-zA-Z0-9]{2,5}$";
                    System.Text.RegularExpressions.Regex reStrict = new System.Text.RegularExpressions.Regex(patternStrict);
                    bool isStrictMatch = reStrict.IsMatch(email);
                    if (isStrictMatch)
                        {
                        txProfileName.BackColor = SystemColors.Window;
                        warningPanel.ClearAll();
                        }
                    else
                        {
                        txProfileName.BackColor = Color.LightSalmon;
                        warningPanel.AddError(getText("errEmailIsNotValid"));

                        invalid = !checkMinimalEmailAddressRequirements(email);
                        }

                    // Adds a warning without affecting validity. The localized text key is formed
                    // from the enum name, e.g. "EnumEmailErrorType.SPACE".
                    EnumEmailErrorType? isEmailOK = checkTypicalEmailErrors(email);
                    if (isEmailOK != null)
                        {
                        warningPanel.AddWarning(string.Format(getText("warningEmailHasTypicalError"), getText("EnumEmailErrorType." + isEmailOK.Value.ToString())));
                        }

                    if (!invalid)
                        {
                        //existujici SMTP účet
                        if (AllSMTPSettings != null)
                            {
                            SMTPSetting existingItem = AllSMTPSettings.Find(item => item.ProfileName.ToLower() == (email.ToLower()));
                            if (existingItem != null)
                                {
                                invalid = true;
                                warningPanel.AddError(getText("errSMTPAccountAlreadyExists"));
                                }
                            }
                        }
                    }
                }
            return !invalid;
            }

        /// <summary>
        /// Reports only the first problem found, in a fixed order. For example, "jan .@x" returns
        /// SPACE even though it also ends with a dot. The name and domain checks apply only when
        /// '@' is neither the first nor the last character.
        /// </summary>
        private EnumEmailErrorType? checkTypicalEmailErrors(string email)
            {
            if (email.Contains(' '))
                return EnumEmailErrorType.SPACE;

            if(!(email.Contains('@')))
                return EnumEmailErrorType.ATSIGNMISSING;

            if (email.Contains(".."))
                return EnumEmailErrorType.DOUBLEDOT;

            if (email.EndsWith("."))
                return EnumEmailErrorType.DOTATDOMAINEND;

            int atIndex = email.IndexOf('@');
            if (atIndex > 0 && atIndex < email.Length - 1)
                {
                string namePart = email.Substring(0, atIndex);
                string domainPart = email.Substring(atIndex + 1);

                if (namePart.EndsWith("."))
                    return EnumEmailErrorType.DOTATNAMEEND;

                if (domainPart.StartsWith("."))
                    return EnumEmailErrorType.DOTATDOMAINSTART;

                if (!(domainPart.Contains('.')) )
                    return EnumEmailErrorType.DOTMISSINGINDOMAIN;
                }

            // Any character changed by diacritics removal makes the address differ from its
            // normalized form, so it is reported as DIACRITICS.
            string normalizedEmail = Quaretix.InShop.Misc.General.StringUtils.RemoveDiacriticsStr(email);
            if (normalizedEmail != email)
                return EnumEmailErrorType.DIACRITICS;

            return null;
            }

        private bool checkMinimalEmailAddressRequirements(string email)
            {
                if (!email.Contains('@'))
                    return false;

                int atIndex = email.IndexOf('@');

                if (atIndex == email.Length - 1)
                    return false;

                if (atIndex == 0)
                    return false;

                string namePart = email.Substring(0, atIndex);
                string domainPart = email.Substring(atIndex + 1);

                if (domainPart.Contains(' '))
                    return false;

                if (domainPart.EndsWith("."))
                    return false;

                if (!(domainPart.Contains('.'))) 
                    return false;

                if (namePart.EndsWith(" "))
                    return false;

                return true;
            }

        /// <summary>
        /// Without infrastructure the key itself is returned, so messages then show as raw keys.
        /// </summary>
        private string getText(string key)
            {
            if (Infrastructure != null)
                return Infrastructure.LanguageManager.GetString(this, key);
            return key;
            }

        /// <summary>
        /// Called only from the host handler. A blank host is colored and the handler stops before
        /// writing it to the setting.
        /// </summary>
        private bool ValidateSMTPHost()
            {
            bool invalid = false;
            if (txSMTPHost.Text.Trim() == string.Empty)
                {
                txSMTPHost.BackColor = Color.LightSalmon;
                invalid = true;
                }
            else
                {
                txSMTPHost.BackColor = SystemColors.Window;
                }

            return !invalid;
            }

        private bool ValidatePassword()
            {
            bool invalid = false;
            if (txPassword.Text.Trim() == string.Empty)
                {
                txPassword.BackColor = Color.LightSalmon;
                invalid = true;
                }
            else
                txPassword.BackColor = SystemColors.Window;

            return !invalid;
            }
        #endregion

        #region EVENTS HANDLING
        /// <summary>
        /// This handler and the ones below follow the same order: ignore locked changes, stop on an
        /// invalid value so the setting keeps its previous one, store the trimmed value, then
        /// refresh the button state.
        /// </summary>
        private void txSMTPHost_TextChanged(object sender, EventArgs e)
        {
            if (isEventsLocked()) return;

            if (!ValidateSMTPHost()) return;

            _setting.Host = txSMTPHost.Text.Trim();
            
            DataChanged();

        }

        private void txUserName_TextChanged(object sender, EventArgs e)
            {
            if (isEventsLocked()) return;

            if (!ValidateUserName()) return;

            _setting.UserName = txUserName.Text.Trim();

            DataChanged();
            }

        private void txPassword_TextChanged(object sender, EventArgs e)
            {
            if (isEventsLocked()) return;

            if (!ValidatePassword()) return;

            _setting.Password = txPassword.Text.Trim();

            DataChanged();
            
            }

        private void chkIsSecure_CheckedChanged(object sender, EventArgs e)
            {
            if (isEventsLocked()) return;

            _setting.IsSecure = chkIsSecure.Checked;

            DataChanged();
            }

        /// <summary>
        /// The name is stored only in Add mode. In Edit mode the field is read-only and its value
        /// never leaves the setting.
        /// </summary>
        private void txProfileName_TextChanged(object sender, EventArgs e)
            {
            if (isEventsLocked()) return;

            if (!ValidateProfileName()) return;

            if (_Mode == EditorModes.Add)
                {
                _setting.ProfileName = txProfileName.Text.Trim();
                DataChanged();
                }
            }


        /// <summary>
        /// A second click while a run is busy only posts an info message, so at most one test runs
        /// at a time.
        /// </summary>
        private void btnTestSetting_Click(object sender, EventArgs e)
        {
            if (BW != null && BW.IsBusy)
                {
                warningPanel.AddInfo(strCheckInProgress);
                return;
                }

            // A fresh worker per test run. BW_RunCompleted detaches, disposes and nulls it.
            BW = new BackgroundWorker();
            BW.DoWork += new DoWorkEventHandler(BW_DoWork);
            BW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BW_RunCompleted);

            // The worker's DoWork reads host, user and password from _setting when it runs, not
            // from these arguments.
            CheckSmtpConnectionBW(_setting.Host, _setting.UserName, _setting.Password);
        }

        /// <summary>
        /// Body and subject of the test message, plus panel texts for a running test and a failed
        /// connection.
        /// </summary>
        string strTestMessage = "Toto je testovací zpráva pro ověření správností nastavení vlastního SMTP serveru. Tuto zprávu může smazat.\n\nThis is testing message for setting own SMTP server. You can delete this message.";
        string strTestSubject = "SMTP test settings";
        string strCheckInProgress = "Test SMTP připojení probíhá!";
        string strNotConnected = "Nepřipojeno k SMTP";

        /// <summary>
        /// Check the SmtpServer connection
        /// </summary>
        private bool CheckSmtpConnection(string pSmtpServer, string pSmtpUser, string pSmtpPassword)
            {
            try
                {
                // Builds a layout module from the infrastructure services to read the store's mail
                // settings. It needs Infrastructure to be set and runs on the worker thread.
                using (SmtpClient smtpTester = new SmtpClient(pSmtpServer))
                    {
                    Quaretix.InShop.LayoutModule.LayoutModule mod = new Quaretix.InShop.LayoutModule.LayoutModule(Infrastructure.DbEngine, Infrastructure.LogObject, Infrastructure.CacheManager, Infrastructure.BusinessCore);
                    // Recipient and sender come from the "MailBasic" tag. An empty value raises an
                    // exception whose message reaches the warning panel through the worker's
                    // Error.
                    object recipient = mod.GetTag("MailBasic").GetTagValue("RecipientAddress");
                    string sRecipient = recipient.ToString();
                    if (sRecipient == "")
                        {
                        throw new Exception("Musí být nastavena adresa příjemce v základním nastavaní prodejny!");
                        }
                    object sender = mod.GetTag("MailBasic").GetTagValue("SenderAddress");
                    string sSender = sender.ToString();
                    if (sSender == "")
                        {
                        throw new Exception("Musí být nastavena adresa odesílatele v základním nastavaní prodejny!");
                        }

                    // SSL follows the setting's checkbox value and the credentials use the values
                    // passed in. A completed Send returns true, and every failure surfaces as an
                    // exception.
                    smtpTester.EnableSsl = Setting.IsSecure;
                    smtpTester.Credentials = new NetworkCredential(pSmtpUser, pSmtpPassword);
                    MailMessage msg = new MailMessage(sSender, sRecipient, strTestSubject, strTestMessage);

                    smtpTester.Send(msg);

                    return true;
                    }
                }
            catch (Exception ex)
                {
                throw ex;
                }
            }

        /// <summary>
        /// Starts the worker only when it is idle; otherwise it reports that a test is already
        /// running.
        /// </summary>
        private void CheckSmtpConnectionBW(string pSmtpServer, string pSmtpUser, string pSmtpPassword)
            {
            if (!BW.IsBusy)
                {
                BW.RunWorkerAsync();
                }
            else
                warningPanel.AddInfo(strCheckInProgress);
            }


        /// <summary>
        /// The result is stored in e.Result. An exception thrown here is captured by the worker and
        /// delivered as e.Error in BW_RunCompleted.
        /// </summary>
        private void BW_DoWork(object sender, DoWorkEventArgs e)
            {
            e.Result = CheckSmtpConnection(_setting.Host, _setting.UserName, _setting.Password);
            }

        /// <summary>
        /// Raised on the UI thread that started the worker, so controls can be updated directly.
        /// Only a true result shows the OK image and enables OK.
        /// </summary>
        private void BW_RunCompleted(object sender, RunWorkerCompletedEventArgs e)
            {

            if (e.Error != null)
                {
                // Appends the inner exception's message on a new line, so a wrapping exception
                // still shows its underlying cause.
                string errMEssage = e.Error.Message;
                if (e.Error.InnerException != null)
                    errMEssage = errMEssage + "\n" + e.Error.InnerException.Message;

                warningPanel.AddError(errMEssage);

                pbxOK.Visible = false;
                btnOK.Enabled = false;
                }
            else
                {
                // Result is read only when Error is null, because reading it after a failure would
                // rethrow.
                if ((bool)e.Result)
                    {
                    pbxOK.Visible = true;
                    btnOK.Enabled = true;
                    warningPanel.Text = "";
                    }
                else
                    {
                    pbxOK.Visible = false;
                    btnOK.Enabled = false;
                    warningPanel.AddError(strNotConnected);
                    }
                }

            // Detaches and disposes the worker so the next click builds a fresh one and the busy
            // check sees null.
            BW.DoWork -= new DoWorkEventHandler(BW_DoWork);
            BW.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BW_RunCompleted);
            BW.Dispose();
            BW = null;
            }


        #endregion


        }
    }
