/*
 * A read-only WinForms panel that shows one account: name and username at the top, up to three
 * address blocks, default settings, account groups, a note, optional fields and an order summary.
 * The constructor fills every caption from the language manager. ShowAccountInfo then fills all
 * values and hides the sections that have no data. ShowOrdersSummary fills the order figures
 * separately and reads the account stored by ShowAccountInfo, so it must be called after it. The
 * Email link labels open the typed address through a mailto URI.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Frames;
using Quaretix.InShop.ConfigManager;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class PersonDetail : UserControl
    {
        #region members
        /// <summary>
        /// Set by ShowAccountInfo and read by ShowOrdersSummary. It stays null until the first
        /// ShowAccountInfo call, so calling ShowOrdersSummary before that throws a
        /// NullReferenceException on account.Orders.
        /// </summary>
        private Account account;
        /// <summary>
        /// Created on the first ShowOptionalFields call and reused for every later account.
        /// </summary>
        private Frames.OptionalFieldsView optionalFieldsView;
        #endregion

        #region constructor
        public PersonDetail()
        {
            InitializeComponent();

            // Both panels are docked again after InitializeComponent, so each fills its table cell
            // whatever the designer settings say.
            pnlLeftContent.Dock = DockStyle.Fill;
            pnlRightContent.Dock = DockStyle.Fill;

            ThemeColorManager.ThemeForm(this);

            // The designer gives all three address headers and the properties header the same
            // placeholder caption. These lookups give each header its own localized text, using
            // the keys exactly as written.
            gpContactAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.contactAddress");
            gpDeliveryAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.deliveryAddress");
            gpInvoiceAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.invocieAddress");
            gpProperties.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.properties");
            gpNote.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.note");

            lblContactAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.cellphone");
            lblContactAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.email");
            lblContactAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.fax");
            lblContactAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.phone");
            lblDeliveryAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.cellphone");
            lblDeliveryAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.email");
            lblDeliveryAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.fax");
            lblDeliveryAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.phone");
            lblInvoiceAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.cellphone");
            lblInvoiceAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.email");
            lblInvoiceAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.fax");
            lblInvoiceAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.phone");

            lblDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.language");
            lblDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.currency");
            lblDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.priceList");
            lblDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.paymentMethod");
            lblDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.deliveryMethod");

            gpAccountGroups.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.group");

            // The discount label takes its caption from a key outside the mAccountsView.frmInBox
            // group.
            lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mPriceLists.shipment");
        }
        #endregion
        #region public method
        /// <summary>
        /// Can be called again for another account on the same control. Each section's visibility
        /// is set in both branches, so nothing from the previous account stays visible. Account,
        /// Note, RightsHolder and AccountInAccountGroups are used without null checks, so each must
        /// be non-null.
        /// </summary>
        public void ShowAccountInfo(Account account)
        {
            // Stored first so that ShowOrdersSummary can later reach account.Orders.
            this.account = account;
            //left panel
            //firstname & lastname
            if ((account.Subject != null) && (account.Subject.ContactAddress != null))
                tbFullName.Text = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.UsernameFullName);
            else
                tbFullName.Text = account.Username;
            //username
            tbUsername.Text = account.Username;

            //properties
            pnlProperties.Visible = account.Subject != null;


            //Note
            if (account.Note.Trim() != string.Empty)
            {
                // Only a note with non-whitespace text is shown. A note of "   " hides both the
                // header and the box.
                tbNote.Text = account.Note;
                gpNote.Visible = true;
                tbNote.Visible = true;
            }
            else
            {
                gpNote.Visible = false;
                tbNote.Visible = false;
            }

            //Contactaddress
            if ((account.Subject != null) && (account.Subject.ContactAddress != null))
            {
                // The panel is made visible again explicitly because a previous account with no
                // contact address may have hidden it.
                tbContactAddress.Text = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal);
                pnlContactAddress.Visible = true;

                // Each value goes through SetEditText and so must be non-null. A blank value shows
                // the localized empty text and disables the label, so the Email link cannot be
                // clicked for a missing address.
                SetEditText(account.Subject.ContactAddress.Email, lblContactAddressEmail, tbContactAddressEmail);
                SetEditText(account.Subject.ContactAddress.Phone, lblContactAddressPhone, tbContactAddressPhone);
                SetEditText(account.Subject.ContactAddress.CellPhone, lblContactAddressCellphone, tbContactAddressCellphone);
                SetEditText(account.Subject.ContactAddress.Fax, lblContactAddressFax, tbContactAddressFax);

            }
            else
                pnlContactAddress.Visible = false;

            //DeliveryAddress
            if ((account.Subject != null) && (account.Subject.DeliveryAddress != null))
            {
                tbDeliveryAddress.Text = account.Subject.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal);
                pnlDeliveryAddress.Visible = true;
                SetEditText(account.Subject.DeliveryAddress.Email, lblDeliveryAddressEmail, tbDeliveryAddressEmail);
                SetEditText(account.Subject.DeliveryAddress.Phone, lblDeliveryAddressPhone, tbDeliveryAddressPhone);
                SetEditText(account.Subject.DeliveryAddress.CellPhone, lblDeliveryAddressCellphone, tbDeliveryAddressCellphone);
                SetEditText(account.Subject.DeliveryAddress.Fax, lblDeliveryAddressFax, tbDeliveryAddressFax);

            }
            else pnlDeliveryAddress.Visible = false;

            //InvoiceAddress
            if ((account.Subject != null) && (account.Subject.InvoiceAddress != null))
            {
                tbInvoiceAddress.Text = account.Subject.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal);
                pnlInvoiceAddress.Visible = true;
                SetEditText(account.Subject.InvoiceAddress.Email, lblInvoiceAddressEmail, tbInvoiceAddressEmail);
                SetEditText(account.Subject.InvoiceAddress.Phone, lblInvoiceAddressPhone, tbInvoiceAddressPhone);
                SetEditText(account.Subject.InvoiceAddress.CellPhone, lblInvoiceAddressCellphone, tbInvoiceAddressCellphone);
                SetEditText(account.Subject.InvoiceAddress.Fax, lblInvoiceAddressFax, tbInvoiceAddressFax);

            }
            else
                pnlInvoiceAddress.Visible = false;

            //defaults
            //language
            if (this.account.Language == null)
                tbDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");
            else
                tbDefaultLanguage.Text = string.Format("{0} ({1})", this.account.Language.Name, this.account.Language.ISObject.ExternalID);

            // A missing currency shows the same languageNo string used for a missing language.
            // Otherwise it shows "TextID (Code)".
            if (this.account.Currency == null)
                tbDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");
            else
                tbDefaultCurrency.Text = string.Format("{0} ({1})", this.account.Currency.ISObject.TextID,
                    this.account.Currency.Code);

            // The supplier is appended only when one is set. A price list whose TextID is "Retail"
            // and whose supplier is "North" shows "Retail (North)"; with no supplier it shows just
            // "Retail".
            if (this.account.PreSelectPriceList == null)
                tbDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");
            else
                tbDefaultPriceList.Text = this.account.PreSelectPriceList.ISObject.TextID + 
                    (this.account.PreSelectPriceList.Supplier != null ? " (" + this.account.PreSelectPriceList.Supplier.Name + ")": string.Empty);

            tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");


            if (this.account.DeliveryMethod == null)
                tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");
            else
                tbDefaultDeliveryMethod.Text = this.account.DeliveryMethod.Name;

            //Habdling groups
            if (account.AccountInAccountGroups.Count == 0)
            {
                gpAccountGroups.Visible = false;
                tbAccountGroups.Visible = false;
            }
            else
            {
                gpAccountGroups.Visible = true;
                tbAccountGroups.Visible = true;
                System.Text.StringBuilder groups = new System.Text.StringBuilder();
                // Joins the group TextIDs with ", " and puts no separator after the last one.
                // Groups A, B and C give "A, B, C"; a single group gives "A".
                for (int i = 0; i <= account.AccountInAccountGroups.Count - 1; i++)
                {
                    groups.Append(account.AccountInAccountGroups[i].AccountGroup.ISObject.TextID);
                    if (i != account.AccountInAccountGroups.Count - 1)
                        groups.Append(", ");
                }
                tbAccountGroups.Text = groups.ToString();
            }

            // A null payment method shows the shared languageNo text. Otherwise it shows the
            // method's Name.
            if (this.account.PaymentMethod == null)
                tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");
            else
                tbDefaultPaymentMethod.Text = this.account.PaymentMethod.Name;


            if (this.account.DeliveryMethod == null)
                tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.frmInBox.languageNo");
            else
                tbDefaultDeliveryMethod.Text = this.account.DeliveryMethod.Name;

            // A null PersonalDiscount shows as "0%". A value of 15 shows as "15%".
            tbDiscount.Text = string.Format("{0}%", this.account.RightsHolder.PersonalDiscount != null ? this.account.RightsHolder.PersonalDiscount.Value : 0);

            //optional account fields
            ShowOptionalFields(account);

            // The order fields are reset to a dash, so a previous account's figures do not linger
            // until ShowOrdersSummary supplies new ones.
            tbOrdersCount.Text = "—"; tbOrdersSum.Text = "—";
        }

        /// <summary>
        /// On the first call, creates the optional-fields view, docks it to fill pnlOptionFields
        /// and adds it there. Every later call reuses that same view and only passes it the new
        /// account.
        /// </summary>
        void ShowOptionalFields(Account account)
        {
            if (optionalFieldsView == null)
            {
                optionalFieldsView = new OptionalFieldsView(InstanceInfo.Infrastructure);
                optionalFieldsView.Dock = DockStyle.Fill;
                pnlOptionFields.Controls.Add(optionalFieldsView);
            }
            optionalFieldsView.ShowOptionalFields(account);
        }

        /// <summary>
        /// The text must be non-null because it is trimmed. Whitespace-only text becomes the
        /// localized empty placeholder in gray, with the label disabled. Any other text is shown
        /// unchanged in the normal window text color, with the label re-enabled, which matters
        /// because the same controls are reused across accounts.
        /// </summary>
        void SetEditText(string text, Label lbl, TextBox tb)
        {
            if (text.Trim() == string.Empty)
            {
                tb.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("mAccountsView.addNewAccount.empty");
                tb.ForeColor = SystemColors.GrayText;
                lbl.Enabled = false;
            }
            else
            {
                tb.Text = text;
                tb.ForeColor = SystemColors.WindowText;
                lbl.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a mailto URI from the address and hands it to Process.Start, which opens it with
        /// the system's registered handler for that scheme.
        /// </summary>
        private void ExecuteSendMail(string mail)
        {
            string url = string.Format("mailto:{0}", mail);
            Process.Start(url);
        }

        /// <summary>
        /// Reads the address from the text box, trimmed, rather than from the stored account.
        /// </summary>
        private void lblContactAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecuteSendMail(tbContactAddressEmail.Text.Trim());
        }

        private void lblDeliveryAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecuteSendMail(tbDeliveryAddressEmail.Text.Trim());
        }

        private void lblInvoiceAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecuteSendMail(tbInvoiceAddressEmail.Text.Trim());
        }

        /// <summary>
        /// The count line puts summary.Count before the total account.Orders.Count. For example, 3
        /// and 5 give "3 platné z 5 celkem". This depends on ShowAccountInfo having stored the
        /// account first.
        /// </summary>
        internal void ShowOrdersSummary(Account.AccountOrdersSummary summary)
        {
            var template = "{0} platné z {1} celkem";
            tbOrdersCount.Text = string.Format(template, summary.Count, account.Orders.Count);

            // With a default currency, the sum is formatted by that currency. Without one, it
            // falls back to two decimals in the current culture plus " Kč", so 1234.5 shows as
            // "1234.50 Kč" under an invariant-style culture.
            var defCurrency = InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency; 
            if (defCurrency != null) tbOrdersSum.Text = defCurrency.FormatPrice(summary.OrderedItemsPriceWithVat);
            else tbOrdersSum.Text = $"{summary.OrderedItemsPriceWithVat:f2} Kč";
        }
        #endregion
    }
}
