/*
 * Binds one Account to a tabbed editor. ShowAccountDetails copies the account's login, flags,
 * default codebook choices, groups, the selected address, optional fields and processing reasons
 * into the controls. Event handlers write each edit straight back into that same account object.
 * The Account property must be set before ShowAccountDetails or any handler runs, because most
 * methods use account without a null check. A counting lock (disableEvent/enableEvent) stops
 * handlers and OnDataChanged from firing while controls are filled from code. Save validates with
 * CheckValues, copies text values with UpdateData, persists the personal discount and then the
 * account, and answers duplicate-login and stale-version errors with dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.Modules.Frames.OrderFrameItem;
using Quaretix.InShop.Designer.Misc;
using Quaretix.InShop.Designer.Libs;
using Quaretix.InShop.Designer.Codebooks.DocLayouts;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Dialogs;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks.GDPR;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    public partial class PersonFrame : UserControl, IAccountFrame
    {
        /// <summary>
        /// The account being edited, shared by every method; it is assigned only through the
        /// Account property.
        /// </summary>
        private Account account;
        /// <summary>
        /// A single address editor serves all three address kinds; cbInfoType decides which Subject
        /// address it shows and writes. It is created only when the constructor finds
        /// Infrastructure non-null.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.AddressEdit aeAddress;
        /// <summary>
        /// Created lazily by ShowOptionalFields and reused for every later account.
        /// </summary>
        private OptionalFields optionalFields;
        /// <summary>
        /// Created on first need by EnsureISObjectInfosControl; later calls remove and re-add its
        /// tab (tpInfos) instead of rebuilding it.
        /// </summary>
        private Quaretix.InShop.Designer.Codebooks.ISObjectInfosControl _infosControl;
        private TabPage tpInfos;
        /// <summary>
        /// Optional host form; every use is guarded by a null check before UpdateWindowText.
        /// </summary>
        private MasterEditForm masterEditForm;

        /// <summary>
        /// Raised only through DataChanged, so nothing is raised while the event lock is held.
        /// </summary>
        public event EventHandler OnDataChanged;
        /// <summary>
        /// Relays the processing-reasons control's own AutoAssignSettingChanged event after the
        /// cached value is updated.
        /// </summary>
        public event EventHandler AutoAssignSettingChanged;

        /// <summary>
        /// A counter rather than a flag, so locked sections can nest. ShowAccountDetails raises it
        /// to 1 and the UpdateAddressFields call inside it raises it to 2. On return it drops back
        /// to 1, so events stay suppressed until the outer finally brings it to 0.
        /// </summary>
        private int _eventLock = 0;
        private void disableEvent() { _eventLock++; }
        /// <summary>
        /// Clamps at zero, so an extra enableEvent cannot push the counter negative and leave the
        /// lock stuck.
        /// </summary>
        private void enableEvent() { if (_eventLock > 0) _eventLock--; }
        private bool isEventDisabled() { return _eventLock > 0; }

        /// <summary>
        /// Localised texts, the address editor and the integrator tabs are all set up only when
        /// InstanceInfo.Infrastructure exists. Without it the designer texts remain and aeAddress
        /// stays null.
        /// </summary>
        public PersonFrame(ModulesIntegrator integrator)
        {
            InitializeComponent();
            if (InstanceInfo.Infrastructure != null)
            {
                ulName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(133);
                ulNote.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(134);
                lblLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(138);
                btnChagnePassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(139);
                btnOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2406);
                // The designer items are replaced with three localised entries. Their order
                // matters: index 0, 1 and 2 map to ContactAddress, DeliveryAddress and
                // InvoiceAddress wherever cbInfoType is read.
                cbInfoType.Items.Clear();
                cbInfoType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(111));
                cbInfoType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(112));
                cbInfoType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(113));
                cbSameAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(128);
                ulDetailInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(153);
                ulDefaultSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(154);
                ulLastAccess.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2708);
                lblDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(218);
                lblDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(219);
                lblDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(220);
                lblDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(221);
                lblDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(222);
                ulAccountGroups.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(224);
                tpOptionalFields.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1810);
                tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1815);
                panel1.Dock = DockStyle.Fill;
                panel2.Dock = DockStyle.Fill;
                panel3.Dock = DockStyle.Fill;

                // The address editor is built in code and docked into the placeholder panel. Its
                // leave event writes the editor's fields into the selected address; its
                // text-changed event raises change notifications.
                aeAddress = new Quaretix.InShop.Designer.Modules.AddressEdit();
                pnlDockedAddressPanel.Controls.Add(aeAddress);
                aeAddress.Dock = DockStyle.Fill;
                aeAddress.OnTextBoxLeave += new EventHandler(aeAddress_OnTextBoxLeave);
                aeAddress.OnTextBoxTextChanged += new EventHandler(aeAddress_OnTextBoxTextChanged);
                lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1421);
                chbMailingEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2517);
                chbPublicEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2518);
                chbAccountEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2400);
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

                Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);

                // Lets other modules add their own editor tabs for the Account type to the same
                // tab control.
                integrator.AddEditorTabs(tabControl1, typeof(Account), string.Empty);
            }
        }

        /// <summary>
        /// The control is created once and re-pointed at the current account on every call, so
        /// switching accounts does not stack controls on the tab.
        /// </summary>
        private void ShowOptionalFields()
        {
            if (optionalFields == null)
            {
                optionalFields = new OptionalFields(InstanceInfo.Infrastructure);
                this.tpOptionalFields.Controls.Add(optionalFields);
                optionalFields.Dock = DockStyle.Fill;
                optionalFields.OnChanged += new EventHandler(optionalFields_OnChanged);
            }
            optionalFields.Account = account;
        }

        private void optionalFields_OnChanged(object sender, EventArgs e)
        {
            DataChanged();
        }
        /// <summary>
        /// Returns "Surname FirstName" trimmed; for example, an empty first name with surname "B"
        /// gives "B". Returns an empty string when the account, subject or contact address is null.
        /// </summary>
        private string GetActualFullName()
        {
            if (account != null && account.Subject != null && account.Subject.ContactAddress != null)
                return (account.Subject.ContactAddress.Surname + " " + account.Subject.ContactAddress.FirstName).Trim();
            else
                return string.Empty;
        }
        private void UpdateCaption()
        {
            if (masterEditForm != null)
                masterEditForm.UpdateWindowText();
        }
        #region IAccountFrame Members
        /// <summary>
        /// Fills all controls from the account while the event lock is held. Setting Text or
        /// Checked here therefore neither writes back through handlers nor raises OnDataChanged.
        /// The selection handlers call it again to refresh the display after changing a default.
        /// </summary>
        public void ShowAccountDetails()
        {
            disableEvent();
            try
            {
                tbLogin.Text = account.Username;
                tbNote.Text = account.Note;
                // The checkbox mirrors account.Disabled: checked means disabled. UpdateData writes
                // it back the same way, and chbAccountEnabled_CheckedChanged colours the text red.
                chbAccountEnabled.Checked = account.Disabled;
                chbMailingEnabled.Checked = account.SendNews;
                chbPublicEmail.Checked = account.PublicDeliveryAddress;
                // Shows LastAccess as its long date and long time joined by a comma.
                tbLastAccess.Text = string.Format("{0}, {1}", account.LastAccess.ToLongDateString(), account.LastAccess.ToLongTimeString());

                #region skupiny
                // Rebuilds the group list; the ItemCheck events this causes are ignored because
                // the lock is held.
                UpdateAccountGroups();
                #endregion
                #region Defaultni hodnoty
                // sleva
                if (account.RightsHolder.PersonalDiscount == null)
                    ceDiscount.Value = 0f;
                else
                    ceDiscount.Value = account.RightsHolder.PersonalDiscount.Value;
                // jazyk
                if (account.Language == null)
                    tbDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                else
                    tbDefaultLanguage.Text = string.Format("{0} ({1})", account.Language.Name, account.Language.ISObject.ExternalID);
                // měna
                if (account.Currency == null)
                    tbDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                else
                    tbDefaultCurrency.Text = string.Format("{0} ({1})", account.Currency.ISObject.TextID, account.Currency.Code);
                // ceník
                if (account.PreSelectPriceList == null)
                    tbDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                else
                    tbDefaultPriceList.Text = account.PreSelectPriceList.ISObject.TextID + (account.PreSelectPriceList.Supplier != null ? " (" + account.PreSelectPriceList.Supplier.Name + ")" : string.Empty);
                // platba
                if (account.PaymentMethod == null)
                    tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                else
                    tbDefaultPaymentMethod.Text = account.PaymentMethod.Name;
                // doprava
                if (account.DeliveryMethod == null)
                    tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                else
                    tbDefaultDeliveryMethod.Text = account.DeliveryMethod.Name;

                #endregion

                if (account.Subject != null && account.Subject.Firm != null)
                {
                    tbNote.Text = account.Note;
                }
                ShowOptionalFields();
                // Setting SelectedIndex raises SelectedIndexChanged only when the index actually
                // changes. The explicit UpdateAddressFields call that follows refreshes the editor
                // even when index 0 was already selected.
                cbInfoType.SelectedIndex = 0;
                UpdateAddressFields();

                #region Statistiky
                leOrdersCount.Text = "—";
                // Resets the sum to the same value InitializeComponent assigns, and the count to a
                // dash; ShowOrdersSummary later fills in the real figures.
                leOrdersSum.Value = -2147483648d;
                #endregion

                // Reconfigures the processing-reasons tab for this account on every refresh.
                ShowPersonalDataHolders();

                ShowISObjectInfos();
            }
            finally
            {
                // Kept in finally so an exception while filling cannot leave the lock raised,
                // which would silence every later notification.
                enableEvent();
            }
        }
        /// <summary>
        /// Points the processing-reasons control at this account's holders. The auxiliary holder is
        /// passed only when the account reports auxiliary personal data; otherwise it is cleared to
        /// null.
        /// </summary>
        private void ShowPersonalDataHolders()
        {
            processingReasonsControl.Infrastructure = InstanceInfo.Infrastructure;
            processingReasonsControl.Owner = account;
            // The handler is removed before it is added so that repeated calls keep exactly one
            // subscription; removing a handler that is not attached does nothing.
            processingReasonsControl.AutoAssignSettingChanged -= this.processingReasonsControl_AutoAssignSettingChanged;
            processingReasonsControl.AutoAssignSettingChanged += this.processingReasonsControl_AutoAssignSettingChanged;
            // Pushes the frame's cached setting into the control again, since the control is
            // reconfigured on every call.
            processingReasonsControl.AutoAssignSetting = this.AutoAssignSetting;
            processingReasonsControl.MainPersonalDataHolder = account.PersonalDataHolder;
            if (account.ContainsAuxPersonalData())
                processingReasonsControl.AuxPersonalDataHolder = account.AuxPersonalDataHolder;
            else
                processingReasonsControl.AuxPersonalDataHolder = null;
            processingReasonsControl.ShowData();
        }
        /// <summary>
        /// The data-tables tab appears only when the account has entries in AllInfos or
        /// InfosToProduct; otherwise any existing tab is taken away.
        /// </summary>
        private void ShowISObjectInfos()
        {
            if ((account != null) && (account.AllInfos.Count > 0 || account.InfosToProduct.Count > 0))
            {
                EnsureISObjectInfosControl();
                _infosControl.Owner = account;
            }
            else
                HideInfosControl();
        }
        /// <summary>
        /// On the first call it creates the tab and the control. On later calls it re-adds the
        /// existing tab only when HideInfosControl removed it earlier, which avoids a duplicate
        /// tab.
        /// </summary>
        private void EnsureISObjectInfosControl()
        {
            if (_infosControl == null)
            {
                tpInfos = new TabPage("Datové tabulky");
                tabControl1.TabPages.Add(tpInfos);
                _infosControl = new Quaretix.InShop.Designer.Codebooks.ISObjectInfosControl();
                tpInfos.Controls.Add(_infosControl);
                _infosControl.Dock = DockStyle.Fill;
                _infosControl.Visible = true;
            } else
            {
                if (tabControl1.TabPages.IndexOf(tpInfos) == -1)
                    tabControl1.TabPages.Add(tpInfos);
            }
        }
        /// <summary>
        /// Removes only the tab page; the control and the page are kept for reuse by
        /// EnsureISObjectInfosControl.
        /// </summary>
        private void HideInfosControl()
        {
            if (_infosControl != null)
            {
                tabControl1.TabPages.Remove(tpInfos);
            }
        }

        /// <summary>
        /// The setter only stores the reference. Callers must call ShowAccountDetails afterwards to
        /// load the controls.
        /// </summary>
        public Account Account
        {
            get { return account; }
            set { account = value; }
        }
        #endregion

        /// <summary>
        /// Shared Leave handler for the login and note boxes. It trims the text and then copies
        /// every simple field back into the account.
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e)
        {
            if (sender is TextBox)
                ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
            UpdateData();
        }

        private void cbInfoType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateAddressFields();
        }

        /// <summary>
        /// Loads the address chosen in cbInfoType into the editor while the lock is held. The "same
        /// address" box is offered only for index 1 or 2.
        /// </summary>
        private void UpdateAddressFields()
        {
            disableEvent();
            try
            {
                cbSameAddress.Visible = cbInfoType.SelectedIndex > 0;

                Address actAddress = null;
                // With no Subject, actAddress stays null and the code below treats it as a missing
                // address.
                if (account.Subject != null)
                    if (cbInfoType.SelectedIndex == 0)
                        actAddress = account.Subject.ContactAddress;
                    else if (cbInfoType.SelectedIndex == 1)
                        actAddress = account.Subject.DeliveryAddress;
                    else
                        actAddress = account.Subject.InvoiceAddress;


                // For example, with delivery selected and DeliveryAddress null, the box is
                // checked; its handler then empties and disables the editor. With contact selected
                // and no ContactAddress, the else branch empties the fields and selects the
                // default country instead.
                if (actAddress == null && cbInfoType.SelectedIndex > 0)
                    cbSameAddress.Checked = true;
                else
                {
                    // Unchecking re-enables the editor through cbSameAddress_CheckedChanged before
                    // the fields are filled.
                    cbSameAddress.Checked = false;
                    if (actAddress != null)
                    {
                        aeAddress.PreAcademicTitle.Text = actAddress.PreAcademic;
                        aeAddress.PostAcademicTitle.Text = actAddress.PostAcademic;
                        aeAddress.Firstname.Text = actAddress.FirstName;
                        aeAddress.Surname.Text = actAddress.Surname;
                        aeAddress.Street.Text = actAddress.Street;
                        aeAddress.StreetNumber.Text = actAddress.StreetNo;
                        aeAddress.StreetNumber2.Text = actAddress.StreetNo2;
                        aeAddress.City.Text = actAddress.City;
                        aeAddress.ZipCode.Text = actAddress.ZipCode;
                        aeAddress.State.Text = actAddress.State;
                        aeAddress.Phone.Text = actAddress.Phone;
                        aeAddress.Cellphone.Text = actAddress.CellPhone;
                        aeAddress.Fax.Text = actAddress.Fax;
                        aeAddress.Email.Text = actAddress.Email;
                        // A null country leaves the editor on its default country rather than its
                        // previous selection.
                        if (actAddress.Country != null)
                            aeAddress.SetSelectedCountry(actAddress.Country);
                        else
                            aeAddress.SetDefaultCountry();
                    }
                    else
                    {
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
        /// This handler does not check the event lock, so it also runs when UpdateAddressFields
        /// sets Checked. Checking empties and disables the editor and sets the selected Subject
        /// address to null. Its DataChanged call is silent while the lock is held.
        /// </summary>
        private void cbSameAddress_CheckedChanged(object sender, EventArgs e)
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

                // The index picks which Subject address is cleared, matching the mapping used in
                // UpdateAddressFields.
                if (cbInfoType.SelectedIndex == 0)
                {
                    if (account.Subject != null && account.Subject.ContactAddress != null)
                            account.Subject.ContactAddress = null;
                }
                else if (cbInfoType.SelectedIndex == 1)
                {
                    if (account.Subject != null && account.Subject.DeliveryAddress != null)
                        account.Subject.DeliveryAddress = null;
                }
                else
                {
                    if (account.Subject != null && account.Subject.InvoiceAddress != null)
                        account.Subject.InvoiceAddress = null;
                }
            }
            DataChanged();
        }

        /// <summary>
        /// Writes the editor back into the selected address. It creates the Subject and that
        /// address first when they are missing, so typing into an empty delivery editor creates a
        /// new DeliveryAddress.
        /// </summary>
        private void aeAddress_OnTextBoxLeave(object sender, EventArgs e)
        {
            // With nothing selected in cbInfoType, no address is touched, but the caption is still
            // refreshed.
            if (cbInfoType.SelectedIndex >= 0)
            {
                Address actAddress = null;
                if (account.Subject == null)
                    account.CreateNewSubject();


                if (cbInfoType.SelectedIndex == 0)
                {
                    if (account.Subject.ContactAddress == null)
                        account.Subject.CreateNewContactAddress();
                    actAddress = account.Subject.ContactAddress;
                }
                else if (cbInfoType.SelectedIndex == 1)
                {
                    if (account.Subject.DeliveryAddress == null)
                        account.Subject.CreateNewDeliveryAddress();
                    actAddress = account.Subject.DeliveryAddress;
                }
                else
                {
                    if (account.Subject.InvoiceAddress == null)
                        account.Subject.CreateNewInvoiceAddress();
                    actAddress = account.Subject.InvoiceAddress;
                }


                if (actAddress != null)
                {
                    actAddress.PreAcademic = aeAddress.PreAcademicTitle.Text;
                    actAddress.PostAcademic = aeAddress.PostAcademicTitle.Text;
                    actAddress.FirstName = aeAddress.Firstname.Text;
                    actAddress.Surname = aeAddress.Surname.Text;
                    actAddress.Street = aeAddress.Street.Text;
                    actAddress.StreetNo = aeAddress.StreetNumber.Text;
                    actAddress.StreetNo2 = aeAddress.StreetNumber2.Text;
                    actAddress.City = aeAddress.City.Text;
                    actAddress.ZipCode = aeAddress.ZipCode.Text;
                    actAddress.State = aeAddress.State.Text;
                    actAddress.Phone = aeAddress.Phone.Text;
                    actAddress.CellPhone = aeAddress.Cellphone.Text;

                    actAddress.Fax = aeAddress.Fax.Text;
                    actAddress.Email = aeAddress.Email.Text;
                    // The country is copied only when one is selected; otherwise the address keeps
                    // its previous Country.
                    if (aeAddress.Countries.SelectedIndex > -1)
                        actAddress.Country = (Country)aeAddress.Countries.Items[aeAddress.Countries.SelectedIndex];
                }
            }
            UpdateCaption();
        }

        /// <summary>
        /// Copies only the login, note and the three checkboxes; address fields are written by
        /// aeAddress_OnTextBoxLeave instead.
        /// </summary>
        private void UpdateData()
        {
            account.Username = tbLogin.Text;
            account.Note = tbNote.Text;
            account.Disabled = chbAccountEnabled.Checked;
            account.PublicDeliveryAddress = chbPublicEmail.Checked;
            account.SendNews = chbMailingEnabled.Checked;
        }

        #region Ukládání záznamů
        /// <summary>
        /// Returns false when validation fails, the login already exists, or the user declines to
        /// overwrite a newer version. A personal discount of 0 or less is removed and a positive
        /// one is saved before the account itself.
        /// </summary>
        public bool Save(bool showMessage, bool checkVersion)
        {
            bool result = true;
            if (CheckValues())
            {
                // The wait cursor is restored in finally on every path, including the exception
                // handlers.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Picks up text typed into a box whose Leave event has not fired yet.
                    UpdateData();
                    
                    // For example, a discount typed as 0 is stored as 0 by
                    // ceDiscount_OnValueChanged and then removed here instead of being saved.
                    if (account.RightsHolder.PersonalDiscount != null)
                    {
                        if (account.RightsHolder.PersonalDiscount.Value <= 0)
                        {
                            account.RightsHolder.RemovePersonalDiscount();
                        }
                        else
                        {
                            account.RightsHolder.PersonalDiscount.PrepareForUpdate();
                            account.RightsHolder.PersonalDiscount.Save();
                        }
                    }
                    // checkVersion is passed through, so the retry below skips the version check.
                    account.Save(checkVersion);
                }
                catch (EAccountAlreadyExists)
                {
                    // Shows the rejected login in the message and returns focus to the login box.
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(162), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(161), tbLogin.Text), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tbLogin.Focus();
                    result = false;
                }
                catch (EObjectOldVersion)
                {
                    // Answering yes re-applies the discount rule and retries Save with both flags
                    // false.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(204), InstanceInfo.Infrastructure.LanguageManager.GetString(205), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (account.RightsHolder.PersonalDiscount != null)
                        {
                            if (account.RightsHolder.PersonalDiscount.Value <= 0)
                            {
                                account.RightsHolder.RemovePersonalDiscount();
                            }
                            else
                            {
                                account.RightsHolder.PersonalDiscount.PrepareForUpdate();
                                account.RightsHolder.PersonalDiscount.Save();
                            }
                        }
                        // The result of this inner Save is returned by this call.
                        result = this.Save(false, false);
                    }
                    else
                    {
                        result = false;
                        // Answering no reloads the controls from the account object in memory.
                        this.ShowAccountDetails();
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
                result = false;
            return result;
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, each showing a dialog and focusing
        /// the related control. The order is: a non-blank login, then a non-blank contact surname
        /// if a contact address exists, then a non-empty password hash.
        /// </summary>
        private bool CheckValues()
        {
            bool result = true;
            if (tbLogin.Text.Trim() == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(195), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tbLogin.Focus();
                return false;
            }
            else
            {
                if (account.Subject != null && account.Subject.ContactAddress != null)
                    if (account.Subject.ContactAddress.Surname.Trim() == string.Empty)
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(157), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Switching to index 0 loads the contact address into the editor before
                        // its surname box gets focus.
                        cbInfoType.SelectedIndex = 0;
                        aeAddress.Surname.Focus();
                        return false;
                    }
                // An account without a password hash cannot be saved; the focus moves to the
                // change-password button.
                if (account.HashPassword == string.Empty)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(158), InstanceInfo.Infrastructure.LanguageManager.GetString(227), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    btnChagnePassword.Focus();
                    return false;
                }
                else
                    return result;
            }
        }
        #endregion

        /// <summary>
        /// Also wired to the note box's TextChanged, so note edits refresh the window caption as
        /// well.
        /// </summary>
        private void tbLogin_TextChanged(object sender, EventArgs e)
        {
            DataChanged();
            if (masterEditForm != null)
                masterEditForm.UpdateWindowText();

        }

        private void aeAddress_OnTextBoxTextChanged(object sender, EventArgs e)
        {
            DataChanged();
            if (masterEditForm != null)
                masterEditForm.UpdateWindowText();
        }

        /// <summary>
        /// Opens the password dialog with an empty password and RequestChange pre-set from
        /// PasswordExpired. On OK it stores the new password and, if a change was requested, sets
        /// PasswordValidTo to the current time. The dialog is disposed on every path.
        /// </summary>
        private void btnChagnePassword_Click(object sender, EventArgs e)
        {
            ChangePassword cp = new ChangePassword();
            try
            {
                cp.Password = string.Empty;
                cp.RequestChange = account.PasswordExpired;
                if (cp.ShowDialog() == DialogResult.OK)
                {
                    account.Password = cp.Password;
                    if (cp.RequestChange)
                        account.PasswordValidTo = DateTime.Now;
                    DataChanged();
                }
            }
            finally
            {
                cp.Dispose();
            }
        }

        #region Database update
        /// <summary>
        /// Cascades PrepareForUpdate to the account, its Subject and each address that exists.
        /// </summary>
        public void PrepareForUpdate()
        {
            account.PrepareForUpdate();
            if (account.Subject != null)
                account.Subject.PrepareForUpdate();
            if (account.Subject != null && account.Subject.ContactAddress != null)
                account.Subject.ContactAddress.PrepareForUpdate();
            if (account.Subject != null && account.Subject.DeliveryAddress != null)
                account.Subject.DeliveryAddress.PrepareForUpdate();
            if (account.Subject != null && account.Subject.InvoiceAddress != null)
                account.Subject.InvoiceAddress.PrepareForUpdate();
        }
        #endregion
        /// <summary>
        /// The valid count and price come from the summary; the total count is taken from
        /// Account.Orders.
        /// </summary>
        public void ShowOrdersSummary(Account.AccountOrdersSummary summary)
        {
            leOrdersCount.Text = summary.Count.ToString();
            leOrdersSum.Value = summary.OrderedItemsPriceWithVat;
            leOrdersFullCount.Text = Account.Orders.Count.ToString();
        }

        #region Event handlers

        /// <summary>
        /// Applies the choice only when exactly one item comes back, so a cancelled or empty
        /// selection changes nothing. ShowAccountDetails then refreshes every display under the
        /// lock.
        /// </summary>
        private void btnSelectLanguage_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> items = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (items.Count == 1)
            {
                account.Language = (Language)items[0];
                this.DataChanged();
                this.ShowAccountDetails();
            }
        }

        private void btnSelectCurrency_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> items = CodebookHelper.ShowCodebookForSelection(false, new CurrenciesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (items.Count == 1)
            {
                account.Currency = (Currency)items[0];
                this.DataChanged();
                this.ShowAccountDetails();
            }
        }

        private void btnSelectPriceList_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> items = CodebookHelper.ShowCodebookForSelection(false, new PriceListsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (items.Count == 1)
            {
                account.PreSelectPriceList = (PriceList)items[0];
                this.DataChanged();
                this.ShowAccountDetails();
            }
        }

        private void btnSelectDeliveryMethod_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> items = CodebookHelper.ShowCodebookForSelection(false, new DeliveryMethodsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (items.Count == 1)
            {
                account.DeliveryMethod = (DeliveryMethod)items[0];
                this.DataChanged();
                this.ShowAccountDetails();
            }
        }

        /// <summary>
        /// Lists every account group except the customer type, and checks those the account already
        /// belongs to. BeginUpdate/EndUpdate keep the list from repainting item by item.
        /// </summary>
        private void UpdateAccountGroups()
        {
            lbAccountGroups.BeginUpdate();
            try
            {
                lbAccountGroups.Items.Clear();
                AccountGroupCollection groups = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
                groups.ExcludeType = AccountGroup.EnumAccountGroupType.agCustomer; //skupiny zakazniku se tu nezobrazi
                for (int i = 0; i <= groups.Count - 1; i++)
                {
                    lbAccountGroups.Items.Add(groups[i], IsInAccountGroup(groups[i].IDAccountGroup));
                }
            }
            finally
            {
                lbAccountGroups.EndUpdate();
            }
        }

        /// <summary>
        /// Linear scan of the account's memberships, matched by IDAccountGroup.
        /// </summary>
        private bool IsInAccountGroup(int groupID)
        {
            bool result = false;
            for (int i = 0; i <= account.AccountInAccountGroups.Count - 1; i++)
                if (account.AccountInAccountGroups[i].AccountGroup.IDAccountGroup == groupID)
                {
                    result = true;
                    break;
                }
            return result;
        }

        /// <summary>
        /// Finds the first membership with the given group ID and removes it by index; if there is
        /// no match, nothing changes.
        /// </summary>
        private void RemoveAccountGroup(int groupID)
        {
            int i = -1;
            for (int j = 0; j <= account.AccountInAccountGroups.Count - 1; j++)
                if (account.AccountInAccountGroups[j].AccountGroup.IDAccountGroup == groupID)
                {
                    i = j;
                    break;
                }
            if (i > -1)
            {
                account.AccountInAccountGroups.Remove(i);
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue gives the state being
        /// applied. The lock check stops the initial fill in UpdateAccountGroups from adding
        /// memberships again.
        /// </summary>
        private void lbAccountGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!isEventDisabled())
            {
                if (e.NewValue == CheckState.Unchecked)
                    RemoveAccountGroup(((AccountGroup)lbAccountGroups.Items[e.Index]).IDAccountGroup);
                else
                if (e.NewValue == CheckState.Checked)
                    account.AddAccountGroup((AccountGroup)lbAccountGroups.Items[e.Index]);
                this.DataChanged();

            }
        }

        /// <summary>
        /// Shows each group's TextID instead of the object's default string.
        /// </summary>
        private void lbAccountGroups_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((AccountGroup)e.ListItem).ISObject.TextID;
        }

        public MasterEditForm MasterEditForm
        {
            get { return masterEditForm; }
            set { masterEditForm = value; }
        }

        #endregion
        #region Event handlers 2

        private void btnSelectPaymentMethod_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> items = CodebookHelper.ShowCodebookForSelection(false, new PaymentsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (items.Count == 1)
            {
                account.PaymentMethod = (Quaretix.InShop.BusinessLayer.PaymentMethod)items[0];
                this.DataChanged();
                this.ShowAccountDetails();
            }
        }

        /// <summary>
        /// Clamps the entry to the range 0 to 100, so 120 becomes 100 and -5 becomes 0. It creates
        /// a personal discount if none exists and writes the clamped value back to the control. If
        /// that write raises the event again, the second pass sees an in-range value and stores the
        /// same number.
        /// </summary>
        private void ceDiscount_OnValueChanged(object sender, EventArgs e)
        {
            if (!isEventDisabled())
            {
                double discount = Math.Min(100.0d, Math.Max(0.0d, ceDiscount.Value));
                if (account.RightsHolder.PersonalDiscount == null)
                    account.RightsHolder.AddPersonalDiscount();
                account.RightsHolder.PersonalDiscount.PrepareForUpdate();
                account.RightsHolder.PersonalDiscount.Value = discount;
                DataChanged();
                ceDiscount.Value = discount;
            }
        }

        /// <summary>
        /// Delete clears the default to null and empties the box. The same pattern is used for
        /// currency, price list, payment and delivery below.
        /// </summary>
        private void tbDefaultLanguage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.Account.Language = null;
                this.tbDefaultLanguage.Text = string.Empty;
                this.DataChanged();
            }
        }

        private void tbDefaultCurrency_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.Account.Currency = null;
                this.tbDefaultCurrency.Text = string.Empty;
                this.DataChanged();
            }
        }

        private void tbDefaultPriceList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.Account.PreSelectPriceList = null;
                this.tbDefaultPriceList.Text = string.Empty;
                this.DataChanged();
            }
        }

        private void tbDefaultPaymentMethod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.Account.PaymentMethod = null;
                this.tbDefaultPaymentMethod.Text = string.Empty;
                this.DataChanged();
            }
        }

        private void tbDefaultDeliveryMethod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.Account.DeliveryMethod = null;
                this.tbDefaultDeliveryMethod.Text = string.Empty;
                this.DataChanged();
            }
        }

        /// <summary>
        /// Turns the text red while checked, because checked means the account is disabled.
        /// </summary>
        private void chbAccountEnabled_CheckedChanged(object sender, EventArgs e)
        {
            DataChanged();
            if (chbAccountEnabled.Checked)
                chbAccountEnabled.ForeColor = Color.Red;
            else
                chbAccountEnabled.ForeColor = System.Drawing.SystemColors.WindowText;
        }
        
        /// <summary>
        /// Finds the orders module by its GUID and loads its assembly on first use, caching it on
        /// moduleInfo. It creates the named codebook type and shows it modally with the account as
        /// its "Account" parameter. Any exception is shown as text; if the module or type cannot be
        /// found, an error is shown and the button stays disabled afterwards.
        /// </summary>
        private void btnOrders_Click(object sender, EventArgs e)
        {
            ModuleInfo moduleInfo = InstanceInfo.Infrastructure.ModuleManager.GetModuleInfo(new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"));          
            if (moduleInfo != null && moduleInfo.AssemblyInstance == null)
            {
                moduleInfo.AssemblyInstance = Assembly.LoadFrom(moduleInfo.ModuleFileName);
            }
            Type codebookType = moduleInfo != null ? moduleInfo.AssemblyInstance.GetType("Quaretix.InShop.Designer.Modules.Orders.AccountOrders") : null;
            if (moduleInfo != null && moduleInfo.AssemblyInstance != null && codebookType != null)
            {
                try
                {
                    BaseCodebook codebookInstance = ((BaseCodebook)(Activator.CreateInstance(codebookType)));
                    codebookInstance.ShowAsModal = true;
                    CodebookHelper.ShowCodebook(codebookInstance, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter("Account", account));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2407), InstanceInfo.Infrastructure.LanguageManager.GetString(2408), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.btnOrders.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Skipped under the lock so that filling the controls does not change processing reasons.
        /// Checking ensures the ACCOUNT_SENDNEWS reason and unchecking removes it. The reasons tab
        /// is redrawn only when the holder reports a change, while DataChanged is raised either
        /// way.
        /// </summary>
        private void chbMailingEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (isEventDisabled())
                return;
            
	        var result = false;
            if (account.PersonalDataHolder != null)
            {
                if (chbMailingEnabled.Checked)
                    result = account.PersonalDataHolder.EnsureProcessingReasonKindAssignedManual(
                        "ACCOUNT_SENDNEWS", 
                        "REASONKIND_ACCOUNT_SENDNEWS");
                else
                    result = account.PersonalDataHolder.RemoveProcessingReason("ACCOUNT_SENDNEWS", true);
            }

            if (result)
            {
                ShowPersonalDataHolders();
            }
            
            DataChanged();
        }

        /// <summary>
        /// The single place that raises OnDataChanged; it does nothing while the event lock is held
        /// or no one is subscribed.
        /// </summary>
        private void DataChanged()
        {
            if ((OnDataChanged != null) && !isEventDisabled())
                OnDataChanged(this, new EventArgs());
        }

        /// <summary>
        /// Same pattern as the mailing checkbox, using the ACCOUNT_PUBLIC reason.
        /// </summary>
        private void chbPublicEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (isEventDisabled())
                return;

            var result = false;
            if (account.PersonalDataHolder != null)
            {
                if (chbPublicEmail.Checked)
                    result = account.PersonalDataHolder.EnsureProcessingReasonKindAssignedManual(
                        "ACCOUNT_PUBLIC", 
                        "REASONKIND_ACCOUNT_PUBLIC");
                else
                    result = account.PersonalDataHolder.RemoveProcessingReason("ACCOUNT_PUBLIC", true);
            }

            if (result)
                ShowPersonalDataHolders();

            DataChanged();
        }

        private void processingReasonsControl_DataChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// A cached copy of the processing-reasons control's setting; null when it has never been
        /// set.
        /// </summary>
        private bool? _AutoAssignSetting = null;
        public bool? AutoAssignSetting
        {
            get
            {
                return this._AutoAssignSetting;
            }
            set
            {
                this._AutoAssignSetting = value;
                this.processingReasonsControl.AutoAssignSetting = value;
            }
        }

        /// <summary>
        /// Updates the field directly instead of through the property, so the value is not pushed
        /// back into the control that raised the event.
        /// </summary>
        private void processingReasonsControl_AutoAssignSettingChanged(object sender, EventArgs e)
        {
            this._AutoAssignSetting = this.processingReasonsControl.AutoAssignSetting;
            if (this.AutoAssignSettingChanged != null)
                this.AutoAssignSettingChanged(this, e);
        }
    }
}
