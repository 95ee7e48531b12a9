/*
 * Wizard page that collects the shop name, the default language and currency, and the merchant's
 * receiving and sending e-mail addresses. The Load handler builds a LayoutModule, takes its first
 * profile and fills the fields from the ShopName user text, the profile's default language and the
 * MailBasic tag. Validate checks the fields in a fixed order. ValidAndSave then writes the
 * profile, the root currency, the shop name and the two addresses. ValidAndSave relies on the
 * profile, layoutModule and shopText fields set during Load, so it only works once the page has
 * loaded. The sender address is edited in a popup that splits "Name <address>" into two boxes and
 * joins them back, while the SMTP combo follows the sender to show or hide the warning icon.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Controls;
using Quaretix.InShop.Designer.Businesslayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    [Languages.Localisation(ControlName = "FirstRunWizard.BasicSettings", TableName = "Wizards")]
    public partial class BasicSettings : UserControl, IWizardPage
    {
        private const string EmailPattern = @"^[a-zA-Z][\w\.-]*@[a-zA-Z0-9][\w\.-]*\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";
        private const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";
        private const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";//pc+user

        private Profile profile = null;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        private UserText shopText = null;
        private bool enableEvents = true;
        /// <summary>
        /// Holds the ID of the root currency as read by LoadProfileParams, so ValidAndSave can tell
        /// whether the user picked a language whose currency differs from it.
        /// </summary>
        private int IDRootCurrency = int.MinValue;

        public BasicSettings()
        {
            InitializeComponent();
            // Localization is skipped when the infrastructure or its language manager is absent,
            // so the control can still be constructed without them.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region Properties
        public String HelpKeyword
        {
            get
            {
                return string.Empty;
            }
        }

        public static string Key
        {
            get { return "BasicSettings";}
        }

        public string PageKey
        {
            get { return BasicSettings.Key; }
        }
        
        public string PageCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(2612); }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4515); }
        }

        /// <summary>
        /// Both the main and the ordinary next page lead to QuestionForServer, so this page has no
        /// branching.
        /// </summary>
        public string MainNextPageKey
        {
            get { return QuestionForServer.Key; }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        private DefaultWizard _wizard;
        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }
        #endregion

        /// <summary>
        /// Checks stop at the first failure: shop name first, then the receiver, which may hold
        /// several ';'-separated addresses but no display names, then the sender, which is a single
        /// address that may carry a display name.
        /// </summary>
        public ValidationResult Validate()
        {
            //shop name - not empty
            ValidationResult result = CheckInput(tbShopName);

            if (result.Result)
            {
                //merchantReceiver
                result = ValidEmail(txMerchantReceiver, true, false);

                if (result.Result)
                {
                    //merchantSender
                    result = ValidEmail(txMerchantSender, false, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Any exception thrown while saving is logged and turned into a failed ValidationResult
        /// carrying its message, so the wizard gets a result instead of an exception.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            try
            {
                ValidationResult result = Validate();
                if (result.Result)
                {
                    // The profile is saved and published as the active profile before the
                    // currencies are read, so the default language below comes from the saved
                    // state.
                    profile.Save(false);
                    //update profile in cache
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = (ISObjectBase)profile;

                    //update currencies
                    ProfileLanguage profileLanguage = profile.ProfileLanguages.FindDefaultInProfile();
                    Language defaultLanguage = profileLanguage != null ? InstanceInfo.Infrastructure.BusinessCore.GetLanguage(profileLanguage.IDLanguage) : null;
                    if (defaultLanguage != null && defaultLanguage.Currency != null)
                    {
                        // Example: if the root was currency 3 at load time and the default
                        // language now uses currency 5, then currency 5 gets rate 1 and IsRoot,
                        // and every other currency has its rate reset to int.MinValue. If the root
                        // is unchanged, the other rates are kept and only their IsRoot flag is
                        // cleared.
                        bool rootCurrencyChanged = defaultLanguage.Currency.IDCurrency != IDRootCurrency;
                        //one root currency
                        foreach (Currency currency in InstanceInfo.Infrastructure.BusinessCore.GetCurrencies())
                        {
                            // Each currency is prepared for update and saved, including those
                            // whose values do not change.
                            currency.PrepareForUpdate();
                            if (currency.IDCurrency == defaultLanguage.Currency.IDCurrency)
                            {
                                InstanceInfo.Infrastructure.DefaultCurrency = currency;
                                currency.RootCurrencyExchangeRate = 1;
                                currency.IsRoot = true;
                            }
                            else
                            {
                                if (rootCurrencyChanged)
                                    currency.RootCurrencyExchangeRate = int.MinValue;
                                currency.IsRoot = false;
                            }
                            currency.Save(false);
                        }
                    }

                    //update shop name
                    shopText.TextValue = tbShopName.Text;

                    shopText.Save();

                    // Both addresses are trimmed and stored on the MailBasic tag of the
                    // EmailCommunication group, the same tag the Load handler reads them from.
                    TagGroupsCollection groups = layoutModule.GetTagGroups();
                    TagGroups tagGroups = groups.FindTagGroup("EmailCommunication");
                    
                    // email

                    Tag tagMailBasic = tagGroups.Tags.FindTag("MailBasic");
                    tagMailBasic.SetTagValue("RecipientAddress", txMerchantReceiver.Text.Trim());
                    tagMailBasic.SetTagValue("SenderAddress", txMerchantSender.Text.Trim());
                    tagGroups.Save();
                }

                return result;
            }
            catch (Exception e)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
                return new ValidationResult(e.Message);
            }
        }

        public void Shown() { }

        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            
        }

        /// <summary>
        /// Each call creates a separate ToolTip that appears 100 ms after hovering and stays for 10
        /// seconds, whether or not the form is active.
        /// </summary>
        private void CreateToolTip(Control control, string toolTipTitle, string toolTipCaption)
        {
            ToolTip toolTip = new ToolTip();

            toolTip.ShowAlways = true;
            toolTip.ToolTipTitle = toolTipTitle;
            toolTip.InitialDelay = 100;
            toolTip.AutoPopDelay = 10000;
            toolTip.ReshowDelay = 500;
            toolTip.SetToolTip(control, toolTipCaption);
        }

        #region Events

        /// <summary>
        /// The order matters. The profile must exist before LoadProfileParams. smtpCombo1 needs its
        /// Infrastructure before the sender text is set, because that assignment fires
        /// txMerchantSender_TextChanged, which sets the combo's Sender and reads its selection.
        /// Label positions are recalculated last, after the label texts have been replaced.
        /// </summary>
        private void WizardPageStart_Load(object sender, EventArgs e)
        {
            enableEvents = false;

            tbShopName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2625);

            CreateToolTip(hlpShopName, tbShopName.LabelText, InstanceInfo.Infrastructure.LanguageManager.GetString(3617));
            CreateToolTip(hlpDefaultLanguage, leDefaultLanguage.LabelText, InstanceInfo.Infrastructure.LanguageManager.GetString(3619));
            CreateToolTip(hlpDefaultCurrency, leDefaultCurrency.LabelText, InstanceInfo.Infrastructure.LanguageManager.GetString(3619));
            CreateToolTip(hlpMerchantReceiver, txMerchantReceiver.LabelText, InstanceInfo.Infrastructure.LanguageManager.GetString(3620));
            CreateToolTip(hlpMerchantSender, txMerchantSender.LabelText, InstanceInfo.Infrastructure.LanguageManager.GetString(3620));

            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                                                        InstanceInfo.Infrastructure.LogObject,
                                                        InstanceInfo.Infrastructure.CacheManager,
                                                        InstanceInfo.Infrastructure.BusinessCore);
            // The wizard always works on the first profile returned by the layout module.
            profile = (Profile)layoutModule.GetProfiles()[0];

            // The user text is created only once, so reloading the page reuses the same object
            // that ValidAndSave later saves.
            if (shopText == null)
                shopText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "ShopName");
            
            // The displayed name is the text for the active profile and active language; if there
            // is none, the field is left empty.
            UserLanguageText userText = shopText.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
            tbShopName.Text = userText != null ? userText.Text : string.Empty;

            LoadProfileParams();
            smtpCombo1.Infrastructure = InstanceInfo.Infrastructure;

            txMerchantReceiver.Text = layoutModule.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString();
            txMerchantSender.Text = layoutModule.GetTag("MailBasic").GetTagValue("SenderAddress").ToString();

            recalcLabelPositions();

            enableEvents = true;
        }

        private void recalcLabelPositions()
        {
            // Only direct children of panel1 are visited, so the plain labels inside
            // pnlSenderEmail are not touched.
            foreach (Control control in panel1.Controls)
            {
                if (control is AVLabeledEdit)
                {
                    AVLabeledEdit labeledEdit = control as AVLabeledEdit;
                    labeledEdit.UpdateLabelPosition();
                }
            }
        }

        private void btnDefaultLanguage_Click(object sender, EventArgs e)
        {
            using (LayoutModule.ProfileSupportedLanguages ifm = new LayoutModule.ProfileSupportedLanguages())
            {
                ifm.Profile = this.profile;
                ifm.ShowDialog(this);
            }
            // Reloaded after the dialog closes, whether or not it was confirmed, because the
            // dialog may have changed the profile's default language.
            LoadProfileParams();
        }

        #region Helpers

        /// <summary>
        /// When the profile has no default language, or that language has no currency, both fields
        /// show the same localized fallback text. The current root currency ID is also refreshed
        /// here.
        /// </summary>
        private void LoadProfileParams()
        {
            ProfileLanguage profileLanguage = profile.ProfileLanguages.FindDefaultInProfile();
            Language language = null;
            if (profileLanguage != null)
                language = InstanceInfo.Infrastructure.BusinessCore.GetLanguage(profileLanguage.IDLanguage);
            leDefaultLanguage.Text = language != null ? language.Name : InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            leDefaultCurrency.Text = language != null && language.Currency != null ? language.Currency.Name : InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            IDRootCurrency = getRootCurrency();
        }

        /// <summary>
        /// Returns the ID of the first currency flagged as root, or -1 when none is flagged, which
        /// ValidAndSave then treats as a changed root.
        /// </summary>
        private int getRootCurrency()
        {
            CurrencyCollection currencies = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
            foreach (Currency currency in currencies)
            {
                if (currency.IsRoot)
                {
                    return currency.IDCurrency;
                }
            }
            return -1;
        }

        protected override bool ScaleChildren
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Shared by the labeled edits to keep them LightSalmon while empty and white once filled;
        /// the designer gives them LightSalmon as their starting color.
        /// </summary>
        private void avle_TextChanged(object sender, EventArgs e)
        {
            AVLabeledEdit avle = sender as AVLabeledEdit;
            if (avle != null)
                avle.BackColor = string.IsNullOrEmpty(avle.Text) ? Color.LightSalmon : Color.White;
            
        }

        /// <summary>
        /// Focuses the field in both failure cases, but selects its text only when the content is
        /// present yet does not match the address pattern.
        /// </summary>
        private ValidationResult ValidEmail(AVLabeledEdit edit, bool moreAddressesEnabled, bool displayNameEnabled)
        {
            ValidationResult result = CheckInput(edit);
            if (result.Result)
            {
                if (!ValidEmail(edit.Text.Trim(), moreAddressesEnabled, displayNameEnabled))
                {
                    result.setError(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText));
                    edit.Focus();
                    edit.SelectAll();
                }
            }

            return result;
        }
        private ValidationResult CheckInput(AVLabeledEdit edit)
        {
            ValidationResult result = new ValidationResult();

            if (string.IsNullOrEmpty(edit.Text))
            {
                    result.setError(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText));
                    edit.Focus();
            }
            return result;
        }
        #endregion

        private void hlpName_MouseHover(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_16x16;
        }

        private void hlpName_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_grey_16x16;
        }
        #endregion

        #region Email

        /// <summary>
        /// The hidden sender panel is made visible and hosted in a popup under the sender field,
        /// after it has been filled from the field's current text.
        /// </summary>
        private void btnSenderEmail_Click(object sender, EventArgs e)
        {
            pnlSenderEmail.Visible = true;
            PKPopup popup = new PKPopup(pnlSenderEmail);
            showFullEmailAddress(txMerchantSender.Text);
            popup.Closed += popup_Closed;
            popup.Show(txMerchantSender, new Point(0, 5));
        }

        /// <summary>
        /// The composed address is written back only when the popup was not cancelled, and the SMTP
        /// assignment is then accepted and saved. The panel is hidden in either case so it is not
        /// left showing on the page.
        /// </summary>
        void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            PKPopup popup = sender as PKPopup;
            if (!popup.Cancelled)
            {
                txMerchantSender.Text = getFullSenderEmailAddress();
            }
            pnlSenderEmail.Visible = false;

            if (!popup.Cancelled)
            {
                smtpCombo1.AcceptAssignment();
                smtpCombo1.SaveAssignments();
            }
        }

        private void showFullEmailAddress(string value)
        {
            try
            {
                string name = string.Empty;
                string email = value;
                if (value.Contains("<"))
                {
                    email = splitAddressName(value, out name);
                }

                tbDisplayName.Text = name;
                tbEmailAddress.Text = email;
                smtpCombo1.Sender = email;
            }
            finally 
            {}
        }

        private string getFullSenderEmailAddress()
        {
            string value = string.Empty;

            string temp = tbDisplayName.Text.Trim();
            if (!string.IsNullOrEmpty(temp))
            {
                value = temp + " <";
                value += tbEmailAddress.Text.Trim() + ">";
            }
            else
                value = tbEmailAddress.Text.Trim();

            return value;

        }

        private string splitAddressName(string emailAddress,  out string displayName) 
        { 
            displayName = null; 
            if (emailAddress == null) 
                return null; 
            
            emailAddress = emailAddress.Trim(); 
            if (emailAddress.Contains("<")) 
            { 
                int start = emailAddress.IndexOf('<');
                if (start >= 0)
                {
                    int end = emailAddress.IndexOf('>', start + 1);
                    displayName = emailAddress.Substring(0, start).Trim();
                    int length = end - start - 1;
                    string address = string.Empty;

                    if (length > 0)
                        address = emailAddress.Substring(start + 1, length).Trim();
                    else
                        address = emailAddress.Substring(start + 1).Trim();

                    return address;
                }
                else
                    return emailAddress;
            }
            else
                return emailAddress;
        }

        private bool ValidEmail(string email, bool moreAddressesEnabled, bool displayNameEnabled)
        {
            if (string.IsNullOrEmpty(email))
                return false;

            if (moreAddressesEnabled)
            {
                string[] emails = email.Split(new char[] { ';' });
                bool valid = true;
                foreach (string e in emails)
                {
                    if (!ValidEmail(e, displayNameEnabled))
                        valid = false;
                }
                return valid;
            }
            else
                return ValidEmail(email, displayNameEnabled);
        }

        private bool ValidEmail(string email, bool displayNameEnabled)
        {
            if (!string.IsNullOrEmpty(email))
            {
                if (displayNameEnabled && email.Contains("<"))
                    email = splitAddressName(email, out string name);

                try
                {
                    return Regex.IsMatch(email.Trim(), EmailPattern);
                }
                catch (Exception)
                {
                }
            }

            return false;
        }

        /// <summary>
        /// This handler replaces avle_TextChanged for the sender field, so it calls it at the end
        /// to keep the empty-field coloring. The warning appears only when the sender is non-blank
        /// and the combo has no SMTP setting selected for it.
        /// </summary>
        private void txMerchantSender_TextChanged(object sender, EventArgs e)
        {
            if (txMerchantSender.Text.Trim() != string.Empty)
            {

                smtpCombo1.Sender = txMerchantSender.Text.Trim();

                pbSenderWarning.Visible = smtpCombo1.SelectedSMTPSetting == null;
            }
            else
                pbSenderWarning.Visible = false;

            avle_TextChanged(sender, e);
        }

        /// <summary>
        /// Opens the same popup as the "…" button and then moves focus to the SMTP combo, where the
        /// missing setting can be chosen.
        /// </summary>
        private void pbSenderWarning_Click(object sender, EventArgs e)
        {
            btnSenderEmail_Click(sender, e);
            smtpCombo1.Focus();
        }

        /// <summary>
        /// Applies the same warning rule as txMerchantSender_TextChanged whenever the combo's
        /// selection changes, so the icon follows choices made inside the popup.
        /// </summary>
        private void smtpCombo1_SelectionChanged(object sender, EventArgs e)
        {
            if (txMerchantSender.Text.Trim() != string.Empty)
            {
                pbSenderWarning.Visible = smtpCombo1.SelectedSMTPSetting == null;
            }
            else
                pbSenderWarning.Visible = false;
        }
        #endregion
    }
}
