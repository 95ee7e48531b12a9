/*
 * Edits a firm-type customer account in a tabbed user control: ShowAccountDetails copies an
 * Account and its subject, firm and addresses into the controls, and edits flow back through
 * UpdateData, the address-editor handlers and the codebook buttons. The _eventLock counter, raised
 * by disableEvent and lowered by enableEvent, stops DataChanged from raising OnDataChanged while
 * the frame fills itself, so only user edits mark the data as changed. Save validates with
 * CheckValues, writes the controls into the account, settles the personal discount and, when
 * ConvertToPerson is set, detaches the firm before saving. An Ares lookup can fill the firm name,
 * tax ID and one chosen address slot, governed by settings kept through FormPlacementManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.ObjectEditationForms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Frames.Improvements;
using System.Drawing;

using Quaretix.InShop.Designer.GUI.Grids;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Designer.Codebooks.GDPR;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    public partial class FirmFrame : UserControl, IAccountFrame
    {
        #region Data

        /// <summary>
        /// The account being edited; almost every method dereferences it, so the Account property
        /// must be set before ShowAccountDetails or any handler runs.
        /// </summary>
        private Account account = null;
        /// <summary>
        /// Firm taken off the subject by a ConvertToPerson save and held until it has been saved
        /// itself; if account.Save throws after the detach, the next Save finds Subject.Firm
        /// already null and picks the firm up from here, so it still gets saved.
        /// </summary>
        private Firm _detachedFirm = null;
        /// <summary>
        /// Nesting counter for event suppression: each disableEvent adds one, each enableEvent
        /// removes one, and DataChanged and several handlers do nothing while it is above zero.
        /// </summary>
        private int _eventLock = 0;

        /// <summary>
        /// Address editor created in the constructor and docked into pnlDockedAddressPanel; it
        /// shows one of the three subject addresses at a time, chosen by cbInfoType.
        /// </summary>
        private AddressEdit aeAddress;
        /// <summary>
        /// Host form whose UpdateWindowText is called after name and address edits; it may be null,
        /// and each caller checks for that.
        /// </summary>
        private MasterEditForm masterEditForm = null;
        /// <summary>
        /// Created on the first ShowOptionalFields call and reused afterwards, with only its
        /// Account replaced.
        /// </summary>
        private OptionalFields optionalFields = null;

        /// <summary>
        /// Three-state answer to an empty contact surname in CheckValues: null asks the user each
        /// time, true rejects, false accepts. It is one of the properties listed in _PropsToSave.
        /// </summary>
        private bool? _SurnameRequired = null;

        /// <summary>
        /// Whether an Ares lookup may overwrite an address; kept in step with cbxAresAddressAllowed
        /// and saved through FormPlacementManager.
        /// </summary>
        private bool _AresAddressAllowed = false;
        /// <summary>
        /// Address slot an Ares lookup writes to; with NotSelected, SwitchAddress writes to no
        /// slot.
        /// </summary>
        private DestAddress _AresAddressDestination = DestAddress.NotSelected;
        /// <summary>
        /// Address slots, with Contact, Delivery and Invoice numbered 0, 1 and 2 so that they equal
        /// the item indexes of cbInfoType and cmbAresAddressDestination; NotSelected is 100,
        /// outside that index range.
        /// </summary>
        public enum DestAddress
        {
            Contact,
            Delivery,
            Invoice,
            NotSelected = 100
        }

        #endregion Data

        #region Object lifecycle

        /// <summary>
        /// Builds the controls, then, when InstanceInfo.Infrastructure is set, replaces designer
        /// texts with localized strings, rebuilds the combo lists, docks the address editor and
        /// loads the tax-verification enum values. Other modules may add tabs through the
        /// integrator. Stored settings are then loaded and pushed into the Ares popup controls.
        /// </summary>
        public FirmFrame(ModulesIntegrator integrator)
        {
            InitializeComponent();

            if (InstanceInfo.Infrastructure != null)
            {
                btnOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2406);

                ulName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(133);
                ulNote.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(134);
                lblName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(129);
                lblID.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(130);
                lblTaxID.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(131);
                cbTaxPayer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(132);
                chbAccountEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2400);
                chbMailingEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2517);
                chbPublicEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2518);
                lblLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(138);
                btnChagnePassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(139);
                lblDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(218);
                lblDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(219);
                lblDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(220);
                lblDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(221);
                lblDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(222);
                lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1421); // "Sleva ",

                // The three localized entries must stay in the order contact, delivery, invoice,
                // because UpdateAddressFields, aeAddress_OnTextBoxLeave and
                // cbSameAddress_CheckedChanged map indexes 0, 1 and 2 to those addresses.
                cbInfoType.Items.Clear();
                cbInfoType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(111));
                cbInfoType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(112));
                cbInfoType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(113));

                // Same order as cbInfoType, since cmbAresAddressDestination_SelectedIndexChanged
                // maps indexes 0, 1 and 2 to DestAddress Contact, Delivery and Invoice.
                cmbAresAddressDestination.Items.Clear();
                cmbAresAddressDestination.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(111));
                cmbAresAddressDestination.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(112));
                cmbAresAddressDestination.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(113));

                cbSameAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(128);

                ulDetailInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(153);
                ulDefaultSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(154);
                ulLastAccess.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2708); // "Poslední přístup";
                ulAccountGroups.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(224);
                tpOptionalFields.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1810);
                tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1815); // "Všeobecné údaje",
                toolTip1.SetToolTip(btnAres, InstanceInfo.Infrastructure.LanguageManager.GetString(3255));

                // Integrate inner pages
                aeAddress = new AddressEdit();
                // The editor fills the inner panel below cbSameAddress; its leave and text-changed
                // events write the address back and raise DataChanged.
                pnlDockedAddressPanel.Controls.Add(aeAddress);
                aeAddress.Dock = DockStyle.Fill;
                aeAddress.OnTextBoxLeave += new EventHandler(aeAddress_OnTextBoxLeave);
                aeAddress.OnTextBoxTextChanged += new EventHandler(aeAddress_OnTextBoxTextChanged);

                chbIsDealer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2214); // "Je dealer";

                // The items are enum values, not strings, so UpdateData can cast SelectedItem
                // back; cbTaxIDVerification_Format turns each into localized text for display.
                cbTaxIDVerification.Items.Clear();
                cbTaxIDVerification.Items.Add(EnumTaxPayerVerificationLevel.NONE);
                cbTaxIDVerification.Items.Add(EnumTaxPayerVerificationLevel.AUTO_PARTIAL);
                cbTaxIDVerification.Items.Add(EnumTaxPayerVerificationLevel.AUTO_FULL);
                cbTaxIDVerification.Items.Add(EnumTaxPayerVerificationLevel.MANUAL);

                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
                Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
            }

            // Modification of TabControl according to definition of other modules (their TabPages)
            integrator.AddEditorTabs(tabControl1, typeof(Account), string.Empty);

            // Upravi z hodnot konfiguraku
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties((Control)this, null, _PropsToSave);
            // Setting Checked raises cbxAresAddressAllowed_CheckedChanged when the value differs,
            // which enables or disables the destination controls to match the loaded setting.
            cbxAresAddressAllowed.Checked = AresAddressAllowed;
            if (AresAddressAllowed)
            {
                // Only the values 0 to 2 are valid combo indexes; NotSelected or any other stored
                // value leaves the combo without a selection. For example Delivery gives index 1,
                // while NotSelected (100) gives -1.
                if ((AresAddressDestination <= DestAddress.Invoice) && (AresAddressDestination >= 0))
                {
                    cmbAresAddressDestination.SelectedIndex = (int)AresAddressDestination;
                }
                else
                {
                    cmbAresAddressDestination.SelectedIndex = -1;
                }
            }
        }

        #endregion Object lifecycle

        #region Public event

        /// <summary>
        /// Raised by DataChanged on user edits; not raised while _eventLock is above zero.
        /// </summary>
        public event EventHandler OnDataChanged;

        public MasterEditForm MasterEditForm
        {
            get { return masterEditForm; }
            set { masterEditForm = value; }
        }

        #endregion Public event

        #region Public properties

        /// <summary>
        /// Plain accessor; setting it does not refresh the controls, so ShowAccountDetails has to
        /// be called afterwards.
        /// </summary>
        public Account Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// Re-raised from processingReasonsControl_AutoAssignSettingChanged after
        /// _AutoAssignSetting has been updated.
        /// </summary>
        public event EventHandler AutoAssignSettingChanged;

        /// <summary>
        /// Names handed to FormPlacementManager.LoadProperties in the constructor; each string
        /// matches a public property of this class: SurnameRequired, AresAddressAllowed and
        /// AresAddressDestination.
        /// </summary>
        private string[] _PropsToSave = "SurnameRequired;AresAddressAllowed;AresAddressDestination".Split(';');

        public bool? SurnameRequired
        {
            get { return _SurnameRequired; }
            set { _SurnameRequired = value; }
        }

        #region Ares

        public bool AresAddressAllowed
        {
            get { return _AresAddressAllowed; }
            set { _AresAddressAllowed = value; }
        }
        public DestAddress AresAddressDestination
        {
            get { return _AresAddressDestination; }
            set { _AresAddressDestination = value; }
        }


        #endregion Ares
        #endregion Public properties

        #region Private methods

        /// <summary>
        /// Raises the suppression count; callers pair it with enableEvent in a finally block so
        /// that an exception cannot leave events suppressed.
        /// </summary>
        private void disableEvent()
        {
            _eventLock++;
        }

        private void enableEvent()
        {
            // The guard keeps the count from going below zero when enableEvent is called more
            // often than disableEvent.
            if (_eventLock > 0)
                _eventLock--;
        }

        private bool isEventDisabled()
        {
            return _eventLock > 0;
        }

        /// <summary>
        /// Loads the address chosen by cbInfoType into aeAddress under event suppression, so
        /// filling the editor raises no OnDataChanged. A missing delivery or invoice address ticks
        /// cbSameAddress instead of showing empty fields; a missing contact address shows blanks
        /// and the default country.
        /// </summary>
        private void UpdateAddressFields()
        {
            disableEvent();
            try
            {
                // The same-address option is offered only for delivery (index 1) and invoice
                // (index 2), never for the contact address at index 0.
                cbSameAddress.Visible = (cbInfoType.SelectedIndex > 0);
                Address adr;

                if (cbInfoType.SelectedIndex == 0)
                    adr = account.Subject.ContactAddress;
                else if (cbInfoType.SelectedIndex == 1)
                    adr = account.Subject.DeliveryAddress;
                else
                    adr = account.Subject.InvoiceAddress;

                // Jde nejspis o dorucovaci nebo fakturacni adresu a
                // ty jeste nebyly zjistovany, tak se zjisti, zdali se nebudou shodovat
                // s adresou kontaktni
                if ((adr == null) && (cbInfoType.SelectedIndex > 0))
                {
                    // Ticking raises cbSameAddress_CheckedChanged, which disables and clears the
                    // editor and keeps the selected address null; its DataChanged call is
                    // swallowed by the lock held here.
                    cbSameAddress.Checked = true;
                }
                else
                {
                    // Unticking re-enables the editor through the same handler before the fields
                    // are filled.
                    cbSameAddress.Checked = false;
                    if (adr != null)
                    {
                        aeAddress.PreAcademicTitle.Text = adr.PreAcademic;
                        aeAddress.PostAcademicTitle.Text = adr.PostAcademic;
                        aeAddress.Firstname.Text = adr.FirstName;
                        aeAddress.Surname.Text = adr.Surname;
                        aeAddress.Street.Text = adr.Street;
                        aeAddress.StreetNumber.Text = adr.StreetNo;
                        aeAddress.StreetNumber2.Text = adr.StreetNo2;
                        aeAddress.City.Text = adr.City;
                        aeAddress.ZipCode.Text = adr.ZipCode;
                        aeAddress.State.Text = adr.State;
                        aeAddress.Phone.Text = adr.Phone;
                        aeAddress.Cellphone.Text = adr.CellPhone;
                        aeAddress.Fax.Text = adr.Fax;
                        aeAddress.Email.Text = adr.Email;

                        // Without a stored country the editor falls back to its default country
                        // rather than keeping the country of the previously shown address.
                        if (adr.Country != null)
                            aeAddress.SetSelectedCountry(adr.Country);
                        else
                            aeAddress.SetDefaultCountry();
                    }
                    else
                    {
                        // Clearing every field stops values of the previously shown address from
                        // staying on screen, for example after switching from a filled delivery
                        // address to an empty contact address.
                        aeAddress.PreAcademicTitle.Text = string.Empty;
                        aeAddress.PostAcademicTitle.Text = string.Empty;
                        aeAddress.Firstname.Text = string.Empty;
                        aeAddress.Surname.Text = string.Empty;
                        aeAddress.Street.Text = string.Empty;
                        aeAddress.StreetNumber.Text = string.Empty;
                        aeAddress.StreetNumber2.Text = string.Empty;
                        aeAddress.City.Text = string.Empty;
                        aeAddress.ZipCode.Text = string.Empty;
                        aeAddress.State.Text = string.Empty;
                        aeAddress.Phone.Text = string.Empty;
                        aeAddress.Cellphone.Text = string.Empty;
                        aeAddress.Fax.Text = string.Empty;
                        aeAddress.Email.Text = string.Empty;
                        aeAddress.SetDefaultCountry();
                    }
                }
            }
            finally
            {
                enableEvent();
            }
        }

        /// <summary>
        /// Updates data stored in system variables
        /// </summary>
        private void UpdateData()
        {
            // Copies the main-tab controls into account without validation. Called on every text
            // box leave and at the start of Save, so the account mirrors the controls before it is
            // saved.
            account.Username = tbLogin.Text;
            account.Note = tbNote.Text;
            account.IsDealer = chbIsDealer.Checked;
            // Firm fields are neither written nor validated while ConvertToPerson is set; Save
            // then detaches the firm.
            if (!ConvertToPerson)
            {
                account.Subject.Firm.CompanyName = tbName.Text;
                account.Subject.Firm.CompanyID = tbID.Text;
                account.Subject.Firm.TaxID = tbTaxID.Text;
                account.Subject.Firm.TaxPayer = cbTaxPayer.Checked;

                // Only an enum item is written back; with no selection the stored verification
                // level is left as it was.
                if ((cbTaxIDVerification.SelectedItem != null) && (cbTaxIDVerification.SelectedItem is EnumTaxPayerVerificationLevel))
                {
                    account.Subject.Firm.TaxPayerVerification = (short)((EnumTaxPayerVerificationLevel)cbTaxIDVerification.SelectedItem);
                }
            }
            // chbAccountEnabled maps straight to Disabled, so a ticked box disables the account;
            // chbAccountEnabled_CheckedChanged paints the box red in that state.
            account.Disabled = chbAccountEnabled.Checked;
            account.SendNews = chbMailingEnabled.Checked;
            account.PublicDeliveryAddress = chbPublicEmail.Checked;
        }

        /// <summary>
        /// True only when name, company ID and tax ID are all empty; a single filled box makes it
        /// false. Whitespace counts as content here, unlike in CheckValues, which trims.
        /// </summary>
        internal bool IsEmptyFirmData()
        {
            bool retVal = string.IsNullOrEmpty(tbName.Text) &&
                string.IsNullOrEmpty(tbID.Text) &&
                string.IsNullOrEmpty(tbTaxID.Text);

            return retVal;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing a warning,
        /// focusing the offending control and returning false; retVal itself is never cleared.
        /// Login is always required, company ID and name only when not ConvertToPerson, then a
        /// contact address, a surname on it subject to SurnameRequired, and a password hash.
        /// </summary>
        private bool CheckValues()
        {
            bool retVal = true;

            if (tbLogin.Text.Trim() == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(195),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbLogin.Focus();
                return false;
            }
            else if (tbID.Text.Trim() == string.Empty && !ConvertToPerson)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(160),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbID.Focus();
                return false;
            }
            else if (tbName.Text.Trim() == string.Empty && !ConvertToPerson)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(159),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            else if ((account.Subject != null) && (account.Subject.ContactAddress == null))
            {
                // Switching to index 0 shows the contact editor so the user can type the missing
                // address right away.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(157),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbInfoType.SelectedIndex = 0;
                aeAddress.Surname.Focus();
                return false;
            }
            else if (account.Subject.ContactAddress.Surname.Trim() == string.Empty)
            {
                // ok starts true only when SurnameRequired is explicitly false. Traces: false
                // accepts silently; true skips the dialog and rejects; null asks. Answering Yes
                // with remember ticked stores SurnameRequired = false, so later saves accept an
                // empty surname without asking; No with remember stores true.
                bool ok = (SurnameRequired.HasValue) && (!SurnameRequired.Value);

                if (!ok)
                {
                    if (!SurnameRequired.HasValue)
                    {
                        bool remember = false;
                        string caption = getText("captionSurnameMissing");
                        string message = getText("querySurnameMissing");
                        DialogResult result = StandardHTMLDialog.Show(caption,
                                message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                InstanceInfo.Infrastructure.LanguageManager, true, ref remember);
                        ok = (result == DialogResult.Yes);
                        if (remember)
                        {
                            SurnameRequired = !ok;
                            // Saves the remembered answer together with the other properties in
                            // _PropsToSave.
                            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this);
                        }
                    }

                    if (!ok)
                    {
                        cbInfoType.SelectedIndex = 0;
                        aeAddress.Surname.Focus();
                        return false;
                    }

                }
                // Muze, dal se povazuje za OK
            }
            // Reached after the surname branch whether or not it ran; an account whose
            // HashPassword is empty cannot be saved until a password is set through
            // btnChagnePassword.
            if (account.HashPassword == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(227),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnChagnePassword.Focus();
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Each Show... method writes one default into its read-only box: localized string 223 when
        /// the account has none, otherwise a label such as the language name with its external ID
        /// in brackets.
        /// </summary>
        private void ShowDefaultLanguage()
        {
            if (account.Language == null)
                this.tbDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
            else
                this.tbDefaultLanguage.Text = string.Format("{0} ({1})", account.Language.Name, account.Language.ISObject.ExternalID);
        }

        private void ShowDefaultCurrency()
        {
            if (account.Currency == null)
                this.tbDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
            else
                this.tbDefaultCurrency.Text = string.Format("{0} ({1})", account.Currency.ISObject.TextID, account.Currency.Code);
        }

        /// <summary>
        /// The supplier name is appended in brackets only when the price list has a supplier.
        /// </summary>
        private void ShowDefaultPriceList()
        {
            if (account.PreSelectPriceList == null)
                this.tbDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
            else
                this.tbDefaultPriceList.Text = account.PreSelectPriceList.ISObject.TextID + ((account.PreSelectPriceList.Supplier != null) ? (" (" + account.PreSelectPriceList.Supplier.Name + ")") : string.Empty);
        }

        private void ShowDefaultPaymentMethod()
        {
            if (account.PaymentMethod == null)
                this.tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
            else
                this.tbDefaultPaymentMethod.Text = account.PaymentMethod.Name;
        }

        private void ShowDefaultDeliveryMethod()
        {
            if (account.DeliveryMethod == null)
                this.tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
            else
                this.tbDefaultDeliveryMethod.Text = account.DeliveryMethod.Name;
        }

        /// <summary>
        /// Fills every control from account under event suppression, so the assignments below raise
        /// no OnDataChanged and the handlers that check isEventDisabled leave processing reasons
        /// and account groups alone. Call it after setting Account, and again to discard edits, as
        /// Save does when the user declines to overwrite a newer version.
        /// </summary>
        public void ShowAccountDetails()
        {
            disableEvent();
            try
            {
                tbLogin.Text = account.Username;
                tbNote.Text = account.Note;
                chbIsDealer.Checked = account.IsDealer;

                tbLastAccess.Text = string.Format("{0}, {1}", account.LastAccess.ToLongDateString(), account.LastAccess.ToLongTimeString());

                // Rebuilt while suppressed: if adding checked items raises ItemCheck,
                // lbAccountGroups_ItemCheck ignores it and adds or removes no group.
                UpdateAccountGroups();

                chbAccountEnabled.Checked = account.Disabled;
                chbPublicEmail.Checked = account.PublicDeliveryAddress;
                chbMailingEnabled.Checked = account.SendNews;

                // A missing personal discount is shown as 0; Save removes any discount whose value
                // is 0 or less, so a zero there is not kept.
                if (account.RightsHolder.PersonalDiscount == null)
                    ceDiscount.Value = 0;
                else
                    ceDiscount.Value = account.RightsHolder.PersonalDiscount.Value;

                ShowDefaultLanguage();
                ShowDefaultCurrency();
                ShowDefaultPriceList();
                ShowDefaultPaymentMethod();
                ShowDefaultDeliveryMethod();

                // The firm fields keep their current contents when the subject has no firm, for
                // example after a ConvertToPerson save has detached it.
                if ((account.Subject != null) && (account.Subject.Firm != null))
                {
                    tbName.Text = account.Subject.Firm.CompanyName;
                    tbID.Text = account.Subject.Firm.CompanyID;
                    cbTaxPayer.Checked = account.Subject.Firm.TaxPayer;
                    tbTaxID.Text = account.Subject.Firm.TaxID;

                    showTaxIDVerificationLevel(account.Subject.Firm.TaxPayerVerification);

                    // Verification timestamps not later than the cut-off in the code, such as
                    // DateTime.MinValue, are treated as never verified and shown as a dash.
                    if (account.Subject.Firm.TaxPayerVerifiedOn > new DateTime(2000, 1, 1))
                        this.lblTaxIDVerifiedOn.Text = account.Subject.Firm.TaxPayerVerifiedOn.ToString();
                    else
                        this.lblTaxIDVerifiedOn.Text = "—";

                    tbNote.Text = account.Note;
                }

                // Always starts on the contact address; UpdateAddressFields is called explicitly
                // because assigning 0 when the index is already 0 raises no SelectedIndexChanged.
                cbInfoType.SelectedIndex = 0;
                UpdateAddressFields();
                ShowOptionalFields();

                // Order figures are reset to placeholders; leOrdersSum gets int.MinValue, the
                // value the designer pairs with its NullString text, until ShowOrdersSummary
                // supplies real figures.
                leOrdersCount.Text = "—";
                leOrdersFullCount.Text = "—";
                leOrdersSum.Value = int.MinValue;

                ShowPersonalDataHolders();
                ShowISObjectInfos();
            }
            finally
            {
                enableEvent();
            }
        }

        /// <summary>
        /// Points the processing-reasons control at the account and its personal-data holders and
        /// redraws it. Called from ShowAccountDetails and again when the mailing or public-address
        /// checkbox has changed the reasons.
        /// </summary>
        private void ShowPersonalDataHolders()
        {
            processingReasonsControl.Infrastructure = InstanceInfo.Infrastructure;
            processingReasonsControl.Owner = account;

            // Removing before adding keeps a single subscription however often this method runs; a
            // plain += would call the handler once for every earlier call.
            processingReasonsControl.AutoAssignSettingChanged -= new System.EventHandler(processingReasonsControl_AutoAssignSettingChanged);
            processingReasonsControl.AutoAssignSettingChanged += new System.EventHandler(processingReasonsControl_AutoAssignSettingChanged);
            processingReasonsControl.AutoAssignSetting = AutoAssignSetting;

            processingReasonsControl.MainPersonalDataHolder = account.PersonalDataHolder;

            // The auxiliary holder is passed only when the account reports auxiliary data;
            // otherwise the control gets null.
            if (account.ContainsAuxPersonalData())
                processingReasonsControl.AuxPersonalDataHolder = account.AuxPersonalDataHolder;
            else
                processingReasonsControl.AuxPersonalDataHolder = null;

            processingReasonsControl.ShowData();
        }

        /// <summary>
        /// Shows the data-tables tab only when the account has infos or product infos, creating the
        /// control when first needed and hiding the tab otherwise.
        /// </summary>
        private void ShowISObjectInfos()
        {
            if (account != null && (account.AllInfos.Count > 0 || account.InfosToProduct.Count > 0))
            {
                EnsureISObjectInfosControl();
                infosControl.Owner = account;
            }
            else
                HideInfosControl();
        }

        /// <summary>
        /// The first call creates the tab and control; later calls only re-add the existing tab if
        /// HideInfosControl removed it, so the same control is reused.
        /// </summary>
        private void EnsureISObjectInfosControl()
        {
            if (infosControl == null)
            {
                tpInfos = new TabPage("Datové tabulky");
                this.tabControl1.TabPages.Add(tpInfos);

                infosControl = new ISObjectInfosControl();
                tpInfos.Controls.Add(infosControl);

                infosControl.Dock = DockStyle.Fill;
                infosControl.Visible = true;
            }
            else
            {
                if (tabControl1.TabPages.IndexOf(tpInfos) == -1)
                    tabControl1.TabPages.Add(tpInfos);
            }
        }

        /// <summary>
        /// Removes the tab page but keeps infosControl and tpInfos, so EnsureISObjectInfosControl
        /// can put the same page back.
        /// </summary>
        private void HideInfosControl()
        {
            if (infosControl != null)
            {
                tabControl1.TabPages.Remove(tpInfos);
            }
        }

        private ISObjectInfosControl infosControl;
        private TabPage tpInfos;

        /// <summary>
        /// Selects the stored verification level in cbTaxIDVerification. A value of -1 adds UNKNOWN
        /// to the list, which the constructor does not load; Contains prevents duplicates on
        /// repeated loads. A value that matches no enum member is shown as NONE.
        /// </summary>
        private void showTaxIDVerificationLevel(short value)
        {
            if (value == -1)
            {
                if (!cbTaxIDVerification.Items.Contains(EnumTaxPayerVerificationLevel.UNKNOWN))
                    cbTaxIDVerification.Items.Add(EnumTaxPayerVerificationLevel.UNKNOWN);
            }

            EnumTaxPayerVerificationLevel showValue = EnumTaxPayerVerificationLevel.NONE;

            if (Enum.IsDefined(typeof(EnumTaxPayerVerificationLevel), value))
            {
                showValue = (EnumTaxPayerVerificationLevel)Convert.ToInt16(value);
            }

            this.cbTaxIDVerification.SelectedItem = showValue;
        }

        /// <summary>
        /// Only the first call creates and wires optionalFields; later calls just hand it the
        /// current account.
        /// </summary>
        private void ShowOptionalFields()
        {
            if (optionalFields == null)
            {
                optionalFields = new OptionalFields(InstanceInfo.Infrastructure);
                tpOptionalFields.Controls.Add(optionalFields);
                optionalFields.Dock = DockStyle.Fill;

                // Edits on the optional-fields tab reach DataChanged through this subscription.
                optionalFields.OnChanged += new System.EventHandler(optionalFields_OnChanged);
            }
            optionalFields.Account = account;
        }

        /// <summary>
        /// Calls PrepareForUpdate on the account and on each of its subject, firm and three
        /// addresses that exists; missing parts are skipped, so an account without a subject only
        /// prepares itself.
        /// </summary>
        public void PrepareForUpdate()
        {
            account.PrepareForUpdate();

            if (account.Subject != null)
                account.Subject.PrepareForUpdate();

            if (account.Subject != null && account.Subject.Firm != null)
                account.Subject.Firm.PrepareForUpdate();

            if (account.Subject != null && account.Subject.ContactAddress != null)
                account.Subject.ContactAddress.PrepareForUpdate();

            if (account.Subject != null && account.Subject.DeliveryAddress != null)
                account.Subject.DeliveryAddress.PrepareForUpdate();

            if (account.Subject != null && account.Subject.InvoiceAddress != null)
                account.Subject.InvoiceAddress.PrepareForUpdate();
        }

        /// <summary>
        /// Declared here rather than with the other fields in the designer file, whose
        /// InitializeComponent still creates and places it.
        /// </summary>
        UnderlineLabel ulDetailInfo;

        /// <summary>
        /// Setting it also pushes the value into processingReasonsControl, so the control and the
        /// frame hold the same setting.
        /// </summary>
        public System.Nullable<bool> AutoAssignSetting
        {
            get { return _AutoAssignSetting; }
            set
            {
                _AutoAssignSetting = value;
                processingReasonsControl.AutoAssignSetting = value;
            }
        }

        /// <summary>
        /// Fills the orders box: the valid count comes from the summary, the full count from
        /// Account.Orders, and the sum from the ordered-items price with VAT.
        /// </summary>
        public void ShowOrdersSummary(Account.AccountOrdersSummary summary)
        {
            leOrdersCount.Text = summary.Count.ToString();
            leOrdersFullCount.Text = (Account.Orders).Count.ToString();
            leOrdersSum.Value = summary.OrderedItemsPriceWithVat;
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Backing field for AutoAssignSetting; processingReasonsControl_AutoAssignSettingChanged
        /// writes it directly.
        /// </summary>
        private System.Nullable<bool> _AutoAssignSetting = null;

        /// <summary>
        /// Validates, copies the controls into the account, settles the personal discount and
        /// saves. Returns true only when the saves finished; a validation failure, a duplicate
        /// login or a declined version conflict return false. checkVersion is passed to
        /// account.Save, and the retry after a conflict passes false.
        /// </summary>
        public bool Save(bool showMessage, bool checkVersion)
        {
            bool retVal = false;

            if (CheckValues())
            {
                // The wait cursor is restored in the finally block on every path, including the
                // recursive retry.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    UpdateData();

                    // A discount of 0 or less is removed rather than stored, for example 0 entered
                    // in ceDiscount; a positive one is saved on its own before the account.
                    if (account.RightsHolder.PersonalDiscount != null)
                    {
                        if (account.RightsHolder.PersonalDiscount.Value <= 0.0)
                        {
                            account.RightsHolder.RemovePersonalDiscount();
                        }
                        else
                        {
                            account.RightsHolder.PersonalDiscount.PrepareForUpdate();
                            account.RightsHolder.PersonalDiscount.Save();
                        }
                    }

                    // With ConvertToPerson the firm is unlinked from the subject and marked
                    // deleted before the account is saved, then saved itself afterwards. If
                    // Subject.Firm is already null, as after a failed earlier attempt, CurrenFirm
                    // is taken from _detachedFirm.
                    Firm CurrenFirm =  account.Subject.Firm;
                    
                    if (ConvertToPerson)
                    {
                        if (CurrenFirm != null)
                        {
                            _detachedFirm = CurrenFirm;
                            account.Subject.Firm = null;
                            CurrenFirm.SignedAsDeleted(false);
                        }
                        else
                            CurrenFirm = _detachedFirm;
                    }

                    account.Save(checkVersion);
                    // _detachedFirm is cleared only after the firm has been saved, so an exception
                    // from either save keeps it for the next attempt.
                    if (CurrenFirm != null && ConvertToPerson)
                    {
                        CurrenFirm.Save();
                        _detachedFirm = null;
                    }

                    retVal = true;
                }
                catch (Quaretix.InShop.Misc.Exceptions.EAccountAlreadyExists)
                {
                    // A duplicate login is reported with the typed name and focus returns to
                    // tbLogin; nothing is retried.
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(162), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(161), tbLogin.Text),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tbLogin.Focus();
                    retVal = false;
                }
                catch (Quaretix.InShop.Misc.Exceptions.EObjectOldVersion)
                {
                    // On a version conflict the user chooses: Yes settles the discount again and
                    // calls Save with checkVersion false, which re-runs CheckValues and
                    // UpdateData; No returns false and reloads the controls from account through
                    // ShowAccountDetails.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(204), InstanceInfo.Infrastructure.LanguageManager.GetString(205),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (account.RightsHolder.PersonalDiscount != null)
                        {
                            if (account.RightsHolder.PersonalDiscount.Value <= 0.0)
                            {
                                account.RightsHolder.RemovePersonalDiscount();
                            }
                            else
                            {
                                account.RightsHolder.PersonalDiscount.PrepareForUpdate();
                                account.RightsHolder.PersonalDiscount.Save();
                            }
                        }

                        retVal = Save(false, false);
                    }
                    else
                    {
                        retVal = false;
                        ShowAccountDetails();
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            return retVal;
        }

        #endregion Public methods

        #region Controls event handlers

        /// <summary>
        /// Shared leave handler of the main text boxes: trims the box, which can raise TextChanged
        /// and so DataChanged, then writes all main-tab fields into account through UpdateData.
        /// Errors are logged, not shown.
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e)
        {
            try
            {
                if (sender is TextBox)
                    (sender as TextBox).Text = (sender as TextBox).Text.Trim();
                UpdateData();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Switching the address slot reloads the editor; edits in the slot being left are kept
        /// only if aeAddress_OnTextBoxLeave has already copied them into the address.
        /// </summary>
        private void cbInfoType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateAddressFields();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Ticking disables and empties the editor and sets the selected address to null, so that
        /// slot stays unset; unticking only re-enables the editor, and a new address is created on
        /// the next field leave. DataChanged follows either way and is ignored when
        /// UpdateAddressFields ticks the box.
        /// </summary>
        private void cbSameAddress_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                aeAddress.Enabled = !cbSameAddress.Checked;
                if (cbSameAddress.Checked)
                {
                    aeAddress.Firstname.Text = string.Empty;
                    aeAddress.Surname.Text = string.Empty;
                    aeAddress.Street.Text = string.Empty;
                    aeAddress.StreetNumber.Text = string.Empty;
                    aeAddress.StreetNumber2.Text = string.Empty;
                    aeAddress.City.Text = string.Empty;
                    aeAddress.ZipCode.Text = string.Empty;
                    aeAddress.State.Text = string.Empty;
                    aeAddress.Phone.Text = string.Empty;
                    aeAddress.Cellphone.Text = string.Empty;
                    aeAddress.Fax.Text = string.Empty;
                    aeAddress.Email.Text = string.Empty;
                    aeAddress.PreAcademicTitle.Text = string.Empty;
                    aeAddress.PostAcademicTitle.Text = string.Empty;

                    if (cbInfoType.SelectedIndex == 0)
                    {
                        if (account.Subject.ContactAddress != null)
                            account.Subject.ContactAddress = null;
                    }
                    else if (cbInfoType.SelectedIndex == 1)
                    {
                        if (account.Subject.DeliveryAddress != null)
                            account.Subject.DeliveryAddress = null;
                    }
                    else
                    {
                        if (account.Subject.InvoiceAddress != null)
                            account.Subject.InvoiceAddress = null;
                    }
                }

                DataChanged();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Copies the editor into the address of the selected slot, creating that address first if
        /// it is missing, so the first leave from any field of an empty slot creates it. The
        /// country is written only when one is selected; otherwise the old country stays.
        /// </summary>
        private void aeAddress_OnTextBoxLeave(object sender, EventArgs e)
        {
            try
            {
                if (account == null)
                    return;

                if (cbInfoType.SelectedIndex >= 0)
                {
                    Address adr = null;

                    if (cbInfoType.SelectedIndex == 0)
                    {
                        if (account.Subject.ContactAddress == null)
                            account.Subject.CreateNewContactAddress();
                        adr = account.Subject.ContactAddress;
                    }
                    else if (cbInfoType.SelectedIndex == 1)
                    {
                        if (account.Subject.DeliveryAddress == null)
                            account.Subject.CreateNewDeliveryAddress();
                        adr = account.Subject.DeliveryAddress;
                    }
                    else
                    {
                        if (account.Subject.InvoiceAddress == null)
                            account.Subject.CreateNewInvoiceAddress();
                        adr = account.Subject.InvoiceAddress;
                    }

                    if (adr != null)
                    {
                        adr.PreAcademic = aeAddress.PreAcademicTitle.Text;
                        adr.PostAcademic = aeAddress.PostAcademicTitle.Text;
                        adr.FirstName = aeAddress.Firstname.Text;
                        adr.Surname = aeAddress.Surname.Text;
                        adr.Street = aeAddress.Street.Text;
                        adr.StreetNo = aeAddress.StreetNumber.Text;
                        adr.StreetNo2 = aeAddress.StreetNumber2.Text;
                        adr.City = aeAddress.City.Text;
                        adr.ZipCode = aeAddress.ZipCode.Text;
                        adr.State = aeAddress.State.Text;
                        adr.Phone = aeAddress.Phone.Text;
                        adr.CellPhone = aeAddress.Cellphone.Text;
                        adr.Fax = aeAddress.Fax.Text;
                        adr.Email = aeAddress.Email.Text;
                        if (aeAddress.Countries.SelectedIndex != -1)
                            adr.Country = (Country)aeAddress.Countries.Items[aeAddress.Countries.SelectedIndex];
                    }
                }

                // Asks the host form, when there is one, to refresh its window text after the
                // address changed.
                if (masterEditForm != null)
                    masterEditForm.UpdateWindowText();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void optionalFields_OnChanged(object sender, EventArgs e)
        {
            try
            {
                DataChanged();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Shared TextChanged handler for name, ID, tax ID, login and note: marks the data changed
        /// and refreshes the host window text; the account itself is updated later, on leave or
        /// save.
        /// </summary>
        private void tbName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                DataChanged();
                if (masterEditForm != null)
                    masterEditForm.UpdateWindowText();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void cbTaxPayer_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataChanged();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Typing in an address field only marks the data changed and refreshes the window text;
        /// the values reach the account on field leave.
        /// </summary>
        private void aeAddress_OnTextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                DataChanged();
                if (masterEditForm != null)
                    masterEditForm.UpdateWindowText();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        #endregion Controls event handlers

        #region Buttons event handlers

        /// <summary>
        /// Opens the password dialog empty, with RequestChange preset from PasswordExpired. On OK
        /// the password is stored on account, and if the request-change option is still set,
        /// PasswordValidTo becomes now. The dialog is disposed in finally.
        /// </summary>
        private void btnChagnePassword_Click(object sender, EventArgs e)
        {
            ChangePassword dlg = new ChangePassword();
            try
            {
                dlg.Password = string.Empty;
                dlg.RequestChange = account.PasswordExpired;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    account.Password = dlg.Password;
                    if (dlg.RequestChange)
                        account.PasswordValidTo = DateTime.Now;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
            finally
            {
                dlg.Dispose();
            }
        }

        /// <summary>
        /// Each selection button opens its codebook for single selection and applies the result
        /// only when exactly one item comes back; cancelling or an empty result leaves the default
        /// unchanged.
        /// </summary>
        private void btnSelectLanguage_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                account.Language = (Language)selectedItems[0];
                DataChanged();
                ShowDefaultLanguage();
            }
        }

        private void btnSelectCurrency_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, new CurrenciesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                account.Currency = (Currency)selectedItems[0];
                DataChanged();
                ShowDefaultCurrency();
            }
        }

        private void btnSelectPriceList_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, new PriceListsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                account.PreSelectPriceList = (PriceList)selectedItems[0];
                DataChanged();
                ShowDefaultPriceList();
            }
        }

        private void btnSelectPaymentMethod_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, new PaymentsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                account.PaymentMethod = (PaymentMethod)selectedItems[0];
                DataChanged();
                ShowDefaultPaymentMethod();
            }
        }

        private void btnSelectDeliveryMethod_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, new DeliveryMethodsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                account.DeliveryMethod = (DeliveryMethod)selectedItems[0];
                DataChanged();
                ShowDefaultDeliveryMethod();
            }
        }

        #endregion Buttons event handlers

        #region Account groups event handlers

        /// <summary>
        /// Ignored while events are suppressed, so loading the list edits no group membership.
        /// ItemCheck fires before the change, so e.NewValue is the state being set: unchecked
        /// removes the group by ID, checked adds it.
        /// </summary>
        private void lbAccountGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                if (!isEventDisabled())
                {
                    if (e.NewValue == CheckState.Unchecked)
                        RemoveAccountGroup(((AccountGroup)lbAccountGroups.Items[e.Index]).IDAccountGroup);
                    else if (e.NewValue == CheckState.Checked)
                        account.AddAccountGroup((AccountGroup)lbAccountGroups.Items[e.Index]);
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Shows each group by its TextID instead of the object's default text.
        /// </summary>
        private void lbAccountGroups_Format(object sender, ListControlConvertEventArgs e)
        {
            try
            {
                e.Value = ((AccountGroup)e.ListItem).ISObject.TextID;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Lists all groups except those of the Reminder type, ticking the ones the account already
        /// belongs to; BeginUpdate and EndUpdate hold repainting until the list is full.
        /// </summary>
        private void UpdateAccountGroups()
        {
            lbAccountGroups.BeginUpdate();
            try
            {
                lbAccountGroups.Items.Clear();
                AccountGroupCollection items = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
                items.ExcludeType = AccountGroup.EnumAccountGroupType.Reminder;
                for (int i = 0; i <= items.Count - 1; i++)
                    lbAccountGroups.Items.Add(items[i], IsInAccountGroup(items[i].IDAccountGroup));
            }
            finally
            {
                lbAccountGroups.EndUpdate();
            }
        }

        /// <summary>
        /// Linear search of the account's group links by group ID; false when the account has no
        /// links.
        /// </summary>
        private bool IsInAccountGroup(int groupID)
        {
            bool retVal = false;
            for (int i = 0; i <= account.AccountInAccountGroups.Count - 1; i++)
                if (account.AccountInAccountGroups[i].AccountGroup.IDAccountGroup == groupID)
                {
                    retVal = true;
                    break;
                }
            return retVal;
        }

        /// <summary>
        /// Finds the first link with the group ID and removes it by index; an ID that is not linked
        /// changes nothing.
        /// </summary>
        private void RemoveAccountGroup(int groupID)
        {
            int idx = -1;
            for (int i = 0; i <= account.AccountInAccountGroups.Count - 1; i++)
                if (account.AccountInAccountGroups[i].AccountGroup.IDAccountGroup == groupID)
                {
                    idx = i;
                    break;
                }
            if (idx > -1)
                account.AccountInAccountGroups.Remove(idx);
        }

        #endregion Account groups event handlers

        #region Defaults event handlers

        /// <summary>
        /// Clamps the entered value to 0..100, so 120 becomes 100 and -5 becomes 0, creates the
        /// personal discount if missing, stores the value and writes the clamped value back into
        /// the box.
        /// </summary>
        private void ceDiscount_OnValueChanged(object sender, EventArgs e)
        {
            try
            {
                double value = Math.Min(100, Math.Max(0, ceDiscount.Value));
                if (account.RightsHolder.PersonalDiscount == null)
                    account.RightsHolder.AddPersonalDiscount();

                account.RightsHolder.PersonalDiscount.PrepareForUpdate();
                account.RightsHolder.PersonalDiscount.Value = value;

                DataChanged();
                ceDiscount.Value = value;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void tbDefaultLanguage_TextChanged(object sender, EventArgs e)
        {
        }

        private void chbIsDealer_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void tbDefaultCurrency_TextChanged(object sender, EventArgs e)
        {
        }

        private void tbDefaultPriceList_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Delete clears the default language on the account and empties the box, which then stays
        /// blank instead of showing the string ShowDefaultLanguage uses for no language.
        /// </summary>
        private void tbDefaultLanguage_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Account.Language = null;
                    tbDefaultLanguage.Text = string.Empty;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Delete clears the default currency, in the same way as tbDefaultLanguage_KeyDown.
        /// </summary>
        private void tbDefaultCurrency_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Account.Currency = null;
                    tbDefaultCurrency.Text = string.Empty;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Delete clears the preselected price list, in the same way as tbDefaultLanguage_KeyDown.
        /// </summary>
        private void tbDefaultPriceList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Account.PreSelectPriceList = null;
                    tbDefaultPriceList.Text = string.Empty;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Delete clears the default payment method, in the same way as tbDefaultLanguage_KeyDown.
        /// </summary>
        private void tbDefaultPaymentMethod_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Account.PaymentMethod = null;
                    tbDefaultPaymentMethod.Text = string.Empty;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Delete clears the default delivery method, in the same way as tbDefaultLanguage_KeyDown.
        /// </summary>
        private void tbDefaultDeliveryMethod_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Account.DeliveryMethod = null;
                    tbDefaultDeliveryMethod.Text = string.Empty;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        #endregion Defaults event handlers

        /// <summary>
        /// A ticked box means the account is disabled, since UpdateData writes Disabled from it, so
        /// its text turns red; unticking restores the window text colour.
        /// </summary>
        private void chbAccountEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataChanged();

                if (chbAccountEnabled.Checked)
                    chbAccountEnabled.ForeColor = Color.Red;
                else
                    chbAccountEnabled.ForeColor = SystemColors.WindowText;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Opens another module's orders codebook: the module is looked up by its fixed GUID, its
        /// assembly is loaded from ModuleFileName on first use and cached in info.AssemblyInstance,
        /// and the AccountOrders type is created by reflection and shown modally with the account
        /// as parameter "Account". If the type cannot be found, an error is shown and the button is
        /// disabled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                ModuleInfo info = InstanceInfo.Infrastructure.ModuleManager.GetModuleInfo(new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"));
                if (info.AssemblyInstance == null)
                {
                    info.AssemblyInstance = System.Reflection.Assembly.LoadFrom(info.ModuleFileName);
                }
                Type type = info.AssemblyInstance.GetType("Quaretix.InShop.Designer.Modules.Orders.AccountOrders");

                if (info != null && info.AssemblyInstance != null && type != null)
                {
                    try
                    {
                        BaseCodebook instance = (BaseCodebook)Activator.CreateInstance(type);

                        instance.ShowAsModal = true;

                        CodebookHelper.ShowCodebook(instance, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter("Account", account));
                    }
                    catch (Exception exc)
                    {
                        // Failures while creating or showing the codebook are shown to the user in
                        // full rather than logged.
                        MessageBox.Show(exc.ToString());
                    }
                }
                else
                {
                    MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2407), InstanceInfo.Infrastructure.LanguageManager.GetString(2408), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnOrders.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Ignored during loading. Ticking makes sure the ACCOUNT_SENDNEWS processing reason is
        /// assigned to the account's personal-data holder; unticking removes it. The personal-data
        /// tab is redrawn only when the holder reports a change.
        /// </summary>
        private void chbMailingEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isEventDisabled())
                    return;

                bool needToRefresh = false;

                if (chbMailingEnabled.Checked)
                    needToRefresh = account.PersonalDataHolder.EnsureProcessingReasonKindAssignedManual("ACCOUNT_SENDNEWS", "REASONKIND_ACCOUNT_SENDNEWS");
                else
                    needToRefresh = account.PersonalDataHolder.RemoveProcessingReason("ACCOUNT_SENDNEWS", true);

                if (needToRefresh)
                    ShowPersonalDataHolders();

                DataChanged();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Same pattern as chbMailingEnabled_CheckedChanged, for the ACCOUNT_PUBLIC processing
        /// reason.
        /// </summary>
        private void chbPublicEmail_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isEventDisabled())
                    return;

                bool needToRefresh = false;

                if (chbPublicEmail.Checked)
                    needToRefresh = account.PersonalDataHolder.EnsureProcessingReasonKindAssignedManual("ACCOUNT_PUBLIC", "REASONKIND_ACCOUNT_PUBLIC");
                else
                    needToRefresh = account.PersonalDataHolder.RemoveProcessingReason("ACCOUNT_PUBLIC", true);

                if (needToRefresh)
                    ShowPersonalDataHolders();

                DataChanged();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        #region Ares
        /// <summary>
        /// Looks up the trimmed company ID through the Ares web service on the shop's web server.
        /// An empty ID does nothing; a missing WWWServer is reported. On success the firm name and
        /// tax ID are filled, the taxpayer box is ticked exactly when a tax ID came back, and
        /// SwitchAddress may fill an address. These control values reach the account only through
        /// UpdateData on leave or Save.
        /// </summary>
        private void btnAres_Click(object sender, EventArgs e)
        {
            tbID.Text = tbID.Text.Trim();

            if (!string.IsNullOrEmpty(tbID.Text))
            {
                if (string.IsNullOrEmpty(InstanceInfo.Infrastructure.ShopInfo.WWWServer))
                {
                    MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3256));
                }
                else
                {
                    try
                    {
                        Modules.Ares.ares client = new Modules.Ares.ares();
                        client.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("Ares.asmx");
                        Modules.Ares.FirmDetail category = client.GetARESData(tbID.Text);
                        if (category.State == true)
                        {
                            this.tbName.Text = category.FirmName;

                            this.tbTaxID.Text = category.DIC;
                            this.cbTaxPayer.Checked = (!string.IsNullOrEmpty(category.DIC));

                            SwitchAddress(category);
                        }
                        else
                        {
                            // A lookup the service marks as failed shows its StateMessage;
                            // exceptions from the call show their message; nothing is logged.
                            MessageBox.Show(category.StateMessage);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a text by this control and key; with no LanguageManager the key itself is
        /// returned, for example "captionSurnameMissing".
        /// </summary>
        private string getText(string key)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            }
            else return key;
        }

        /// <summary>
        /// Displays each enum item under the key TaxPayerVerification plus the member name, for
        /// example TaxPayerVerification.MANUAL.
        /// </summary>
        private void cbTaxIDVerification_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is EnumTaxPayerVerificationLevel)
            {
                e.Value = getText("TaxPayerVerification." + e.Value.ToString());
            }
        }

        #endregion Ares

        /// <summary>
        /// Any change of the verification combo marks the data changed; the level reaches the firm
        /// in UpdateData.
        /// </summary>
        private void cbTaxIDVerification_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// Central change notification: returns at once while events are suppressed, otherwise
        /// raises OnDataChanged; exceptions thrown by subscribers are logged so that a failing
        /// listener does not interrupt the edit.
        /// </summary>
        private void DataChanged()
        {
            if (isEventDisabled())
                return;

            try
            {
                if (OnDataChanged != null)
                    OnDataChanged(this, new EventArgs());
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void processingReasonsControl_DataChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// Copies the control's new value into the backing field rather than the property, so it is
        /// not assigned back to the control it came from, then re-raises AutoAssignSettingChanged.
        /// </summary>
        private void processingReasonsControl_AutoAssignSettingChanged(object sender, EventArgs e)
        {
            _AutoAssignSetting = processingReasonsControl.AutoAssignSetting;
            if (AutoAssignSettingChanged != null)
                AutoAssignSettingChanged(this, e);
        }

        /// <summary>
        /// Set only inside the assembly; when true the firm fields are neither validated nor
        /// written, and Save detaches the firm from the subject.
        /// </summary>
        public bool ConvertToPerson
        {
            get;
            internal set;
        }

        /// <summary>
        /// Shows pnlAresAddressTransfer in a popup under the settings button; the settings are
        /// checked and saved when it closes.
        /// </summary>
        private void btnAresAddressSetting_Click(object sender, EventArgs e)
        {
            PKPopup popup = new PKPopup(pnlAresAddressTransfer);
            popup.Closing += new ToolStripDropDownClosingEventHandler(Popup_Closing);
            popup.Show(btnAresAddressSetting);
        }

        /// <summary>
        /// Allowing transfer without a destination (index -1 or above 2) is refused with a warning,
        /// and both settings are reset to off and NotSelected. The settings are saved on every
        /// close, valid or not.
        /// </summary>
        private void Popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (cbxAresAddressAllowed.Checked && (cmbAresAddressDestination.SelectedIndex > 2 || cmbAresAddressDestination.SelectedIndex == -1))
            {
                MessageBox.Show("Musí být vybráno, kam se bude adresa z ARES vkládat!", "Varování", MessageBoxButtons.OK);

                cbxAresAddressAllowed.Checked = false;
                cmbAresAddressDestination.SelectedIndex = -1;

                AresAddressAllowed = false;
                AresAddressDestination = DestAddress.NotSelected;
            }
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this);
        }

        /// <summary>
        /// Keeps AresAddressAllowed in step with the box and enables the destination controls only
        /// when allowed; unticking clears the combo, whose handler then sets NotSelected.
        /// </summary>
        private void cbxAresAddressAllowed_CheckedChanged(object sender, EventArgs e)
        {
            AresAddressAllowed = cbxAresAddressAllowed.Checked;
            lblAresAddressDestination.Enabled = cmbAresAddressDestination.Enabled = AresAddressAllowed;

            if (cbxAresAddressAllowed.Checked == false) cmbAresAddressDestination.SelectedIndex = -1;
        }

        /// <summary>
        /// Maps the combo index to DestAddress: 0 Contact, 1 Delivery, 2 Invoice, and anything
        /// else, including -1, NotSelected.
        /// </summary>
        private void cmbAresAddressDestination_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbAresAddressDestination.SelectedIndex)
            {
                case 0:
                    AresAddressDestination = DestAddress.Contact;
                    break;
                case 1:
                    AresAddressDestination = DestAddress.Delivery;
                    break;
                case 2:
                    AresAddressDestination = DestAddress.Invoice;
                    break;
                default:
                    AresAddressDestination = DestAddress.NotSelected;
                    break;
            }
        }

        /// <summary>
        /// Only when transfer is allowed: replaces the address in the chosen slot through
        /// SetAddress and selects that slot in cbInfoType. UpdateAddressFields runs even when the
        /// index did not change, so the editor shows the new address; with NotSelected no slot
        /// changes but the refresh still runs.
        /// </summary>
        private void SwitchAddress(Modules.Ares.FirmDetail pFirm)
        {
            if (AresAddressAllowed)
            {
                switch (AresAddressDestination)
                {
                    case DestAddress.Contact:
                        Account.Subject.ContactAddress = SetAddress(pFirm, Account.Subject.ContactAddress);
                        cbInfoType.SelectedIndex = 0;
                        break;

                    case DestAddress.Delivery:
                        Account.Subject.DeliveryAddress = SetAddress(pFirm, Account.Subject.DeliveryAddress);
                        cbInfoType.SelectedIndex = 1;
                        break;

                    case DestAddress.Invoice:
                        Account.Subject.InvoiceAddress = SetAddress(pFirm, Account.Subject.InvoiceAddress);
                        cbInfoType.SelectedIndex = 2;
                        break;
                }
                UpdateAddressFields();
                DataChanged();
            }
        }

        /// <summary>
        /// Returns true when the slot may be overwritten: no address, or one whose street, numbers,
        /// city and ZIP are all empty. Otherwise the user is asked; an address with only a city
        /// filled in already triggers the question, and No keeps it.
        /// </summary>
        private bool CheckExistAddress(Address pAddress)
        {
            bool result = true;

            string stringAddress = "";

            if (pAddress != null)
            {
                stringAddress = string.Format("{0}{1}{2}{3}{4}", pAddress.Street, pAddress.StreetNo, pAddress.StreetNo2, pAddress.City, pAddress.ZipCode);

                if (!string.IsNullOrEmpty(stringAddress))
                {
                    if (MessageBox.Show("U zákaznického účtu již byla nalezena adresa. Přejete si ji přepsat adresou ze systému ARES?", "?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a new Address holding only street, numbers, ZIP and city from the lookup; names,
        /// phones, email and country of the replaced address are not copied. If the user declines,
        /// the existing address, possibly null, is returned unchanged.
        /// </summary>
        private Address SetAddress(Modules.Ares.FirmDetail pFirm, Address pAddress)
        {
            if (CheckExistAddress(pAddress))
            {
                Address retVal = new Address(InstanceInfo.Infrastructure.BusinessCore);
                retVal.Street = pFirm.Street;
                retVal.StreetNo = pFirm.Number;
                retVal.StreetNo2 = pFirm.Number2;
                retVal.ZipCode = pFirm.PostCode;
                retVal.City = pFirm.City;

                return retVal;
            }
            else
            {
                return pAddress;
            }
        }
    }
}
