/*
 * Shows one account's details in read-only form: firm name and tax identifiers, three address
 * blocks with contact channels, default shop settings, account groups, personal discount, optional
 * fields and an orders summary. The constructor builds the controls and fills in localized
 * captions by numeric string ID. ShowFirmInfo then fills every section from the given account and
 * stores that account. ShowOrdersSummary reads the stored account, so it must run after
 * ShowFirmInfo; until it does, the order fields show a dash placeholder. The optional fields view
 * is created on first use and reused for later accounts, and the email link labels open a mailto
 * request for the address shown beside them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Quaretix.InShop.Designer.Controls;
using Quaretix.InShop.Designer.AppCore;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.Util;
using Quaretix.InShop.Designer.Modules.Frames;

namespace Quaretix.InShop.Designer.Modules {
  /// <summary>
  /// Read-only detail view of an account, sized 700x487, with a left column of addresses and
  /// optional fields and a right column of settings, groups and note.
  /// </summary>
  public class FirmDetail : System.Windows.Forms.UserControl {
    /// <summary>
    /// Set by ShowFirmInfo and read by ShowOrdersSummary; it is null until the first ShowFirmInfo
    /// call, so calling ShowOrdersSummary before that throws when it reads this.account.Orders.
    /// </summary>
    private Account account;

    /// <summary>
    /// Null until ShowOptionalFields first runs; after that the same instance stays in
    /// pnlOptionFields and is refilled for each account.
    /// </summary>
    private OptionalFieldsView optionalFieldsView;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    #region Komponenty formulare

    private AVGradientPanel avGradientPanel2;
    private Panel pnlLeftContent;
    private Panel pnlInvoiceAddress;
    private TextBox tbInvoiceAddressFax;
    private Label lblInvoiceAddressFax;
    private TextBox tbInvoiceAddressCellphone;
    private Label lblInvoiceAddressCellphone;
    private TextBox tbInvoiceAddressPhone;
    private Label lblInvoiceAddressPhone;
    private LinkLabel lblInvoiceAddressEmail;
    private TextBox tbInvoiceAddressEmail;
    private TextBox tbInvoiceAddress;
    private AVGradientPanel gpInvoiceAddress;
    private Panel pnlDeliveryAddress;
    private TextBox tbDeliveryAddressFax;
    private Label lblDeliveryAddressFax;
    private TextBox tbDeliveryAddressCellphone;
    private Label lblDeliveryAddressCellphone;
    private TextBox tbDeliveryAddressPhone;
    private Label lblDeliveryAddressPhone;
    private LinkLabel lblDeliveryAddressEmail;
    private TextBox tbDeliveryAddressEmail;
    private TextBox tbDeliveryAddress;
    private AVGradientPanel gpDeliveryAddress;
    private Panel pnlContactAddress;
    private TextBox tbContactAddressFax;
    private Label lblContactAddressFax;
    private TextBox tbContactAddressCellphone;
    private Label lblContactAddressCellphone;
    private TextBox tbContactAddressPhone;
    private Label lblContactAddressPhone;
    private LinkLabel lblContactAddressEmail;
    private TextBox tbContactAddressEmail;
    private TextBox tbContactAddress;
    private AVGradientPanel gpContactAddress;
    private TextBox tbTaxID;
    private PictureBox pictureBox1;
    private TextBox tbFirmName;
    private Panel pnlRightContent;
    private TextBox tbNote;
    private Panel panel7;
    private AVGradientPanel gpNote;
    private TextBox tbAccountGroups;
    private Panel panel1;
    private AVGradientPanel gpAccountGroups;
    private Panel pnlProperties;
    private TextBox tbDefaultDeliveryMethod;
    private Label lblDefaultDeliveryMethod;
    private TextBox tbDefaultPaymentMethod;
    private Label lblDefaultPaymentMethod;
    private TextBox tbDefaultPriceList;
    private Label lblDefaultPriceList;
    private TextBox tbDefaultCurrency;
    private Label lblDefaultCurrency;
    private TextBox tbDefaultLanguage;
    private Label lblDefaultLanguage;
    private AVGradientPanel gpProperties;
    private TextBox tbDiscount;
    private Label lblDiscount;
    private Panel pnlOptionFields;
    private TextBox tbOrdersSum;
    private TextBox tbOrdersCount;
    private Label label1;
    private Label lblOrders;

    #endregion

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public FirmDetail() {
      InitializeComponent();
      // The designer docks the left panel to the top and leaves the right panel unanchored at a
      // fixed location; switching both to Fill here makes each one fill its 50% column of
      // tableLayoutPanel1.
      pnlLeftContent.Dock = DockStyle.Fill;
      pnlRightContent.Dock = DockStyle.Fill;
      // Runs after InitializeComponent so that every child control exists when the theme is
      // applied.
      ThemeColorManager.ThemeForm(this);

      //lokalizace
      gpContactAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(111);
      gpDeliveryAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(112);
      gpInvoiceAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(113);
      gpProperties.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(114);
      gpNote.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(115);

      // The same string IDs are reused for all three address blocks, so the contact, delivery and
      // invoice labels always read alike.
      lblContactAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(152);
      lblContactAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(149);
      lblContactAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(151);
      lblContactAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(150);

      lblDeliveryAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(152);
      lblDeliveryAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(149);
      lblDeliveryAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(151);
      lblDeliveryAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(150);

      lblInvoiceAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(152);
      lblInvoiceAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(149);
      lblInvoiceAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(151);
      lblInvoiceAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(150);

      lblDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(218);
      lblDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(219);
      lblDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(220);
      lblDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(221);
      lblDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(222);
      lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1421);
      gpAccountGroups.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(224);
    }

    public void ShowFirmInfo(Account account) {
      this.account = account;

      // Firm is read only when both Subject and Firm are present; otherwise the name and both
      // identifiers fall back to empty strings.
      bool hasFirm = account.Subject != null && account.Subject.Firm != null;
      if (hasFirm)
        tbFirmName.Text = account.Subject.Firm.CompanyName;
      else
        tbFirmName.Text = string.Empty;

      System.Text.StringBuilder taxInfo = new System.Text.StringBuilder();
      string companyID = hasFirm ? account.Subject.Firm.CompanyID.Trim() : string.Empty;
      string taxID = hasFirm ? account.Subject.Firm.TaxID.Trim() : string.Empty;
      // Reading Firm.TaxPayer here depends on short-circuit evaluation: taxID is non-empty only
      // when hasFirm was true, so Firm is not null whenever this read happens.
      if (taxID != string.Empty && account.Subject.Firm.TaxPayer)
        taxID += "  (" + InstanceInfo.Infrastructure.LanguageManager.GetString(132) + ")";
      // Picks one of four layouts. For example, companyID "123" and taxID "456" give
      // format118("123") + "   |   " + format119("456"); only one present gives just that one
      // part; both empty gives nothing.
      if (companyID != string.Empty && taxID != string.Empty)
        taxInfo.Append(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(118), companyID) + "   |   " + string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(119), taxID));
      else if (companyID != string.Empty)
        taxInfo.Append(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(118), companyID));
      else if (taxID != string.Empty)
        taxInfo.Append(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(119), taxID));
      // The newline is added only when tax text exists, so an account without a firm shows just
      // its Username with no blank first line.
      if (taxInfo.Length > 0)
        taxInfo.Append(Environment.NewLine);
      taxInfo.Append(account.Username);
      tbTaxID.Text = taxInfo.ToString();

      // Only the properties panel's visibility depends on Subject; the setting text boxes below
      // are still filled whether or not it is shown.
      pnlProperties.Visible = account.Subject != null;

      // A note that is empty or whitespace hides both the note header and its text box, and tbNote
      // keeps whatever text it held before.
      if (account.Note.Trim() != string.Empty) {
        tbNote.Text = account.Note;
        gpNote.Visible = true;
        tbNote.Visible = true;
      }
      else {
        gpNote.Visible = false;
        tbNote.Visible = false;
      }

      // Each of the three address blocks follows the same rule: the whole panel is hidden when
      // Subject or that address is null. A hidden panel keeps the values from the previously shown
      // account.
      if (account.Subject != null && account.Subject.ContactAddress != null) {
        tbContactAddress.Text = account.Subject.ContactAddress.GetFormatAddress(BusinessLayer.Address.FormatAddressType.Withname);

        pnlContactAddress.Visible = true;
        SetEditText(account.Subject.ContactAddress.Email, lblContactAddressEmail,
          tbContactAddressEmail);
        SetEditText(account.Subject.ContactAddress.Phone, lblContactAddressPhone,
          tbContactAddressPhone);
        SetEditText(account.Subject.ContactAddress.CellPhone, lblContactAddressCellphone,
          tbContactAddressCellphone);
        SetEditText(account.Subject.ContactAddress.Fax, lblContactAddressFax,
          tbContactAddressFax);
      }
      else {
        pnlContactAddress.Visible = false;
      }

      if (account.Subject != null && account.Subject.DeliveryAddress != null) {
        tbDeliveryAddress.Text = account.Subject.DeliveryAddress.GetFormatAddress(BusinessLayer.Address.FormatAddressType.Withname);

        pnlDeliveryAddress.Visible = true;
        SetEditText(account.Subject.DeliveryAddress.Email, lblDeliveryAddressEmail,
          tbDeliveryAddressEmail);
        SetEditText(account.Subject.DeliveryAddress.Phone, lblDeliveryAddressPhone,
          tbDeliveryAddressPhone);
        SetEditText(account.Subject.DeliveryAddress.CellPhone, lblDeliveryAddressCellphone,
          tbDeliveryAddressCellphone);
        SetEditText(account.Subject.DeliveryAddress.Fax, lblDeliveryAddressFax,
          tbDeliveryAddressFax);
      }
      else {
        pnlDeliveryAddress.Visible = false;
      }

      if (account.Subject != null && account.Subject.InvoiceAddress != null) {
        tbInvoiceAddress.Text = account.Subject.InvoiceAddress.GetFormatAddress(BusinessLayer.Address.FormatAddressType.Withname);

        pnlInvoiceAddress.Visible = true;
        SetEditText(account.Subject.InvoiceAddress.Email, lblInvoiceAddressEmail,
          tbInvoiceAddressEmail);
        SetEditText(account.Subject.InvoiceAddress.Phone, lblInvoiceAddressPhone,
          tbInvoiceAddressPhone);
        SetEditText(account.Subject.InvoiceAddress.CellPhone, lblInvoiceAddressCellphone,
          tbInvoiceAddressCellphone);
        SetEditText(account.Subject.InvoiceAddress.Fax, lblInvoiceAddressFax,
          tbInvoiceAddressFax);
      }
      else {
        pnlInvoiceAddress.Visible = false;
      }

      // Each default setting that is missing shows the shared localized string 223. A language is
      // shown as "Name (ExternalID)".
      if (this.account.Language == null)
        tbDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
      else
        tbDefaultLanguage.Text = string.Format("{0} ({1})",
          this.account.Language.Name, this.account.Language.ISObject.ExternalID);

      // A currency is shown as "TextID (Code)".
      if (this.account.Currency == null)
        tbDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
      else
        tbDefaultCurrency.Text = string.Format("{0} ({1})",
          this.account.Currency.ISObject.TextID, this.account.Currency.Code);

      // A price list is shown by its TextID, with " (SupplierName)" appended only when a supplier
      // is set.
      if (this.account.PreSelectPriceList == null)
        tbDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
      else
        tbDefaultPriceList.Text = this.account.PreSelectPriceList.ISObject.TextID +
          (this.account.PreSelectPriceList.Supplier != null ? " (" + this.account.PreSelectPriceList.Supplier.Name + ")" : string.Empty); 

      if (this.account.PaymentMethod == null)
        tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
      else
        tbDefaultPaymentMethod.Text = this.account.PaymentMethod.Name;

      if (this.account.DeliveryMethod == null)
        tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
      else
        tbDefaultDeliveryMethod.Text = this.account.DeliveryMethod.Name;

      // With no groups, the groups header and box are hidden; otherwise the group TextIDs are
      // joined with commas.
      if (this.account.AccountInAccountGroups.Count == 0) {
        gpAccountGroups.Visible = false;
        tbAccountGroups.Visible = false;
      }
      else {
        gpAccountGroups.Visible = true;
        tbAccountGroups.Visible = true;
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        // The separator is skipped after the last index. For groups A, B and C the result is "A,
        // B, C"; for a single group it is just "A".
        for (int i = 0; i <= this.account.AccountInAccountGroups.Count - 1; i++)
        {
          str.Append(this.account.AccountInAccountGroups[i].AccountGroup.ISObject.TextID);
          if (i != this.account.AccountInAccountGroups.Count - 1)
            str.Append(", ");
        }
        tbAccountGroups.Text = str.ToString();
      }

      // A null PersonalDiscount is shown as "0%"; a value of 15 is shown as "15%".
      tbDiscount.Text = string.Format("{0}%", this.account.RightsHolder.PersonalDiscount != null ? this.account.RightsHolder.PersonalDiscount.Value : 0);

      ShowOptionalFields(account);

      // Both fields are reset on every call, so totals from a previously shown account do not stay
      // visible until ShowOrdersSummary fills them.
      tbOrdersCount.Text = "—";
      tbOrdersSum.Text = "—";
    }

    private void ShowOptionalFields(Account account) {
      // Creates the view lazily so that only one instance is ever added to pnlOptionFields,
      // however many accounts are shown.
      if (optionalFieldsView == null) {
        optionalFieldsView = new OptionalFieldsView(InstanceInfo.Infrastructure);
        optionalFieldsView.Dock = DockStyle.Fill;
        this.pnlOptionFields.Controls.Add(optionalFieldsView);
      }
      optionalFieldsView.ShowOptionalFields(account);
    }

    /// <summary>
    /// Naplni label a TextBox podle ziskaneho textu. Pokud je prazdny tak se zobrazi jako neplatny.
    /// </summary>
    /// <param name="text">Text.</param>
    private void SetEditText(string text, Label lbl, TextBox tb) {
      // Whitespace-only text counts as empty. The box then shows localized string 148 in gray and
      // the label is disabled. A disabled LinkLabel does not raise LinkClicked, so the placeholder
      // text is never passed to ExecuteSendMail.
      if (text.Trim() == string.Empty) {
        tb.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(148);//"-neni-";
        tb.ForeColor = SystemColors.GrayText;
        lbl.Enabled = false;
      }
      else {
        // Restores the normal text color and enables the label, undoing the gray state that an
        // earlier account may have left on the same controls.
        tb.Text = text;
        tb.ForeColor = SystemColors.WindowText;
        lbl.Enabled = true;
      }
    }

    private void ExecuteSendMail(string mail) {
      string strCommand = string.Format("mailto:{0}", mail);
      System.Diagnostics.Process.Start(strCommand);
    }


    /// <summary>
    /// Reads the address back from the text box that SetEditText filled, trimmed, rather than from
    /// the account; the delivery and invoice handlers below work the same way.
    /// </summary>
    private void lblContactAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      this.ExecuteSendMail(tbContactAddressEmail.Text.Trim());
    }

    private void lblDeliveryAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      this.ExecuteSendMail(tbDeliveryAddressEmail.Text.Trim());
    }

    private void lblInvoiceAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      this.ExecuteSendMail(tbInvoiceAddressEmail.Text.Trim());
    }

    /// <summary>
    /// Shows summary.Count against the total number of orders on the stored account as "{0} platné
    /// z {1} celkem", for example 3 and 5 give "3 platné z 5 celkem". The sum is formatted by the
    /// default currency when one exists.
    /// </summary>
    internal void ShowOrdersSummary(Account.AccountOrdersSummary summary) {
      var txt = "{0} platné z {1} celkem";
      this.tbOrdersCount.Text = string.Format(txt, summary.Count, this.account.Orders.Count);

      Currency c = InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency;
      if (c != null) {
        this.tbOrdersSum.Text = c.FormatPrice(summary.OrderedItemsPriceWithVat);
      }
      else {
        // Without a default currency, the sum uses two fixed decimals in the current culture plus
        // a literal " Kč"; for example, 1234.5 in a culture that uses a dot gives "1234.50 Kč".
        this.tbOrdersSum.Text = summary.OrderedItemsPriceWithVat.ToString("f2") + " Kč";
      }
    }

    #region Code generated by the Component Designer
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      // The components container is disposed only on an explicit Dispose call (disposing true);
      // base.Dispose then releases the control itself and its child controls.
      if(disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmDetail));
      this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.pnlLeftContent = new System.Windows.Forms.Panel();
      this.pnlOptionFields = new System.Windows.Forms.Panel();
      this.pnlInvoiceAddress = new System.Windows.Forms.Panel();
      this.tbInvoiceAddressFax = new System.Windows.Forms.TextBox();
      this.lblInvoiceAddressFax = new System.Windows.Forms.Label();
      this.tbInvoiceAddressCellphone = new System.Windows.Forms.TextBox();
      this.lblInvoiceAddressCellphone = new System.Windows.Forms.Label();
      this.tbInvoiceAddressPhone = new System.Windows.Forms.TextBox();
      this.lblInvoiceAddressPhone = new System.Windows.Forms.Label();
      this.lblInvoiceAddressEmail = new System.Windows.Forms.LinkLabel();
      this.tbInvoiceAddressEmail = new System.Windows.Forms.TextBox();
      this.tbInvoiceAddress = new System.Windows.Forms.TextBox();
      this.gpInvoiceAddress = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.pnlDeliveryAddress = new System.Windows.Forms.Panel();
      this.tbDeliveryAddressFax = new System.Windows.Forms.TextBox();
      this.lblDeliveryAddressFax = new System.Windows.Forms.Label();
      this.tbDeliveryAddressCellphone = new System.Windows.Forms.TextBox();
      this.lblDeliveryAddressCellphone = new System.Windows.Forms.Label();
      this.tbDeliveryAddressPhone = new System.Windows.Forms.TextBox();
      this.lblDeliveryAddressPhone = new System.Windows.Forms.Label();
      this.lblDeliveryAddressEmail = new System.Windows.Forms.LinkLabel();
      this.tbDeliveryAddressEmail = new System.Windows.Forms.TextBox();
      this.tbDeliveryAddress = new System.Windows.Forms.TextBox();
      this.gpDeliveryAddress = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.pnlContactAddress = new System.Windows.Forms.Panel();
      this.tbContactAddressFax = new System.Windows.Forms.TextBox();
      this.lblContactAddressFax = new System.Windows.Forms.Label();
      this.tbContactAddressCellphone = new System.Windows.Forms.TextBox();
      this.lblContactAddressCellphone = new System.Windows.Forms.Label();
      this.tbContactAddressPhone = new System.Windows.Forms.TextBox();
      this.lblContactAddressPhone = new System.Windows.Forms.Label();
      this.lblContactAddressEmail = new System.Windows.Forms.LinkLabel();
      this.tbContactAddressEmail = new System.Windows.Forms.TextBox();
      this.tbContactAddress = new System.Windows.Forms.TextBox();
      this.gpContactAddress = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.pnlRightContent = new System.Windows.Forms.Panel();
      this.tbNote = new System.Windows.Forms.TextBox();
      this.panel7 = new System.Windows.Forms.Panel();
      this.gpNote = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.tbAccountGroups = new System.Windows.Forms.TextBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.gpAccountGroups = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.pnlProperties = new System.Windows.Forms.Panel();
      this.tbDiscount = new System.Windows.Forms.TextBox();
      this.lblDiscount = new System.Windows.Forms.Label();
      this.tbDefaultDeliveryMethod = new System.Windows.Forms.TextBox();
      this.lblDefaultDeliveryMethod = new System.Windows.Forms.Label();
      this.tbDefaultPaymentMethod = new System.Windows.Forms.TextBox();
      this.lblDefaultPaymentMethod = new System.Windows.Forms.Label();
      this.tbDefaultPriceList = new System.Windows.Forms.TextBox();
      this.lblDefaultPriceList = new System.Windows.Forms.Label();
      this.tbDefaultCurrency = new System.Windows.Forms.TextBox();
      this.lblDefaultCurrency = new System.Windows.Forms.Label();
      this.tbDefaultLanguage = new System.Windows.Forms.TextBox();
      this.lblDefaultLanguage = new System.Windows.Forms.Label();
      this.gpProperties = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.tbTaxID = new System.Windows.Forms.TextBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.tbFirmName = new System.Windows.Forms.TextBox();
      this.tbOrdersCount = new System.Windows.Forms.TextBox();
      this.lblOrders = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.tbOrdersSum = new System.Windows.Forms.TextBox();
      this.avGradientPanel2.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.pnlLeftContent.SuspendLayout();
      this.pnlInvoiceAddress.SuspendLayout();
      this.pnlDeliveryAddress.SuspendLayout();
      this.pnlContactAddress.SuspendLayout();
      this.pnlRightContent.SuspendLayout();
      this.pnlProperties.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // avGradientPanel2
      // 
      this.avGradientPanel2.BackColor = System.Drawing.SystemColors.Window;
      this.avGradientPanel2.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.avGradientPanel2.BackgroundImageEnabled = false;
      this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avGradientPanel2.Controls.Add(this.tableLayoutPanel1);
      this.avGradientPanel2.Controls.Add(this.tbTaxID);
      this.avGradientPanel2.Controls.Add(this.pictureBox1);
      this.avGradientPanel2.Controls.Add(this.tbFirmName);
      this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.avGradientPanel2.DoubleBufferedEnabled = true;
      this.avGradientPanel2.DrawBottomLine = true;
      this.avGradientPanel2.DrawGradient = false;
      this.avGradientPanel2.DrawLeftLine = true;
      this.avGradientPanel2.DrawRightLine = true;
      this.avGradientPanel2.DrawTopLine = true;
      this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.GradientAngle = 90F;
      this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel2.Image = null;
      this.avGradientPanel2.ImageXPos = 4;
      this.avGradientPanel2.ImageYPos = 3;
      this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
      this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
      this.avGradientPanel2.Name = "avGradientPanel2";
      this.avGradientPanel2.Size = new System.Drawing.Size(700, 487);
      this.avGradientPanel2.TabIndex = 5;
      this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
      this.avGradientPanel2.ThemesEnabled = true;
      this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.Controls.Add(this.pnlLeftContent, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.pnlRightContent, 2, 0);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 69);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 409F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 409);
      this.tableLayoutPanel1.TabIndex = 13;
      // 
      // pnlLeftContent
      // 
      this.pnlLeftContent.AutoScroll = true;
      this.pnlLeftContent.Controls.Add(this.pnlOptionFields);
      this.pnlLeftContent.Controls.Add(this.pnlInvoiceAddress);
      this.pnlLeftContent.Controls.Add(this.pnlDeliveryAddress);
      this.pnlLeftContent.Controls.Add(this.pnlContactAddress);
      this.pnlLeftContent.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlLeftContent.Location = new System.Drawing.Point(3, 3);
      this.pnlLeftContent.Name = "pnlLeftContent";
      this.pnlLeftContent.Size = new System.Drawing.Size(329, 403);
      this.pnlLeftContent.TabIndex = 2;
      // 
      // pnlOptionFields
      // 
      this.pnlOptionFields.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlOptionFields.Location = new System.Drawing.Point(0, 252);
      this.pnlOptionFields.Name = "pnlOptionFields";
      this.pnlOptionFields.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.pnlOptionFields.Size = new System.Drawing.Size(329, 151);
      this.pnlOptionFields.TabIndex = 3;
      // 
      // pnlInvoiceAddress
      // 
      this.pnlInvoiceAddress.Controls.Add(this.tbInvoiceAddressFax);
      this.pnlInvoiceAddress.Controls.Add(this.lblInvoiceAddressFax);
      this.pnlInvoiceAddress.Controls.Add(this.tbInvoiceAddressCellphone);
      this.pnlInvoiceAddress.Controls.Add(this.lblInvoiceAddressCellphone);
      this.pnlInvoiceAddress.Controls.Add(this.tbInvoiceAddressPhone);
      this.pnlInvoiceAddress.Controls.Add(this.lblInvoiceAddressPhone);
      this.pnlInvoiceAddress.Controls.Add(this.lblInvoiceAddressEmail);
      this.pnlInvoiceAddress.Controls.Add(this.tbInvoiceAddressEmail);
      this.pnlInvoiceAddress.Controls.Add(this.tbInvoiceAddress);
      this.pnlInvoiceAddress.Controls.Add(this.gpInvoiceAddress);
      this.pnlInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlInvoiceAddress.Location = new System.Drawing.Point(0, 168);
      this.pnlInvoiceAddress.Name = "pnlInvoiceAddress";
      this.pnlInvoiceAddress.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.pnlInvoiceAddress.Size = new System.Drawing.Size(329, 84);
      this.pnlInvoiceAddress.TabIndex = 2;
      // 
      // tbInvoiceAddressFax
      // 
      this.tbInvoiceAddressFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbInvoiceAddressFax.BackColor = System.Drawing.SystemColors.Window;
      this.tbInvoiceAddressFax.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbInvoiceAddressFax.Location = new System.Drawing.Point(172, 63);
      this.tbInvoiceAddressFax.Name = "tbInvoiceAddressFax";
      this.tbInvoiceAddressFax.ReadOnly = true;
      this.tbInvoiceAddressFax.Size = new System.Drawing.Size(150, 14);
      this.tbInvoiceAddressFax.TabIndex = 31;
      this.tbInvoiceAddressFax.Text = "00420 100 200 300";
      // 
      // lblInvoiceAddressFax
      // 
      this.lblInvoiceAddressFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblInvoiceAddressFax.AutoSize = true;
      this.lblInvoiceAddressFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblInvoiceAddressFax.Location = new System.Drawing.Point(124, 63);
      this.lblInvoiceAddressFax.Name = "lblInvoiceAddressFax";
      this.lblInvoiceAddressFax.Size = new System.Drawing.Size(24, 13);
      this.lblInvoiceAddressFax.TabIndex = 30;
      this.lblInvoiceAddressFax.Text = "Fax";
      // 
      // tbInvoiceAddressCellphone
      // 
      this.tbInvoiceAddressCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbInvoiceAddressCellphone.BackColor = System.Drawing.SystemColors.Window;
      this.tbInvoiceAddressCellphone.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbInvoiceAddressCellphone.Location = new System.Drawing.Point(172, 48);
      this.tbInvoiceAddressCellphone.Name = "tbInvoiceAddressCellphone";
      this.tbInvoiceAddressCellphone.ReadOnly = true;
      this.tbInvoiceAddressCellphone.Size = new System.Drawing.Size(150, 14);
      this.tbInvoiceAddressCellphone.TabIndex = 29;
      this.tbInvoiceAddressCellphone.Text = "00420 100 200 300";
      // 
      // lblInvoiceAddressCellphone
      // 
      this.lblInvoiceAddressCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblInvoiceAddressCellphone.AutoSize = true;
      this.lblInvoiceAddressCellphone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblInvoiceAddressCellphone.Location = new System.Drawing.Point(124, 48);
      this.lblInvoiceAddressCellphone.Name = "lblInvoiceAddressCellphone";
      this.lblInvoiceAddressCellphone.Size = new System.Drawing.Size(32, 13);
      this.lblInvoiceAddressCellphone.TabIndex = 28;
      this.lblInvoiceAddressCellphone.Text = "Mobil";
      // 
      // tbInvoiceAddressPhone
      // 
      this.tbInvoiceAddressPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbInvoiceAddressPhone.BackColor = System.Drawing.SystemColors.Window;
      this.tbInvoiceAddressPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbInvoiceAddressPhone.Location = new System.Drawing.Point(172, 33);
      this.tbInvoiceAddressPhone.Name = "tbInvoiceAddressPhone";
      this.tbInvoiceAddressPhone.ReadOnly = true;
      this.tbInvoiceAddressPhone.Size = new System.Drawing.Size(150, 14);
      this.tbInvoiceAddressPhone.TabIndex = 27;
      this.tbInvoiceAddressPhone.Text = "00420 100 200 300";
      // 
      // lblInvoiceAddressPhone
      // 
      this.lblInvoiceAddressPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblInvoiceAddressPhone.AutoSize = true;
      this.lblInvoiceAddressPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblInvoiceAddressPhone.Location = new System.Drawing.Point(124, 33);
      this.lblInvoiceAddressPhone.Name = "lblInvoiceAddressPhone";
      this.lblInvoiceAddressPhone.Size = new System.Drawing.Size(43, 13);
      this.lblInvoiceAddressPhone.TabIndex = 26;
      this.lblInvoiceAddressPhone.Text = "Telefon";
      // 
      // lblInvoiceAddressEmail
      // 
      this.lblInvoiceAddressEmail.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
      this.lblInvoiceAddressEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblInvoiceAddressEmail.AutoSize = true;
      this.lblInvoiceAddressEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblInvoiceAddressEmail.LinkColor = System.Drawing.Color.Blue;
      this.lblInvoiceAddressEmail.Location = new System.Drawing.Point(124, 18);
      this.lblInvoiceAddressEmail.Name = "lblInvoiceAddressEmail";
      this.lblInvoiceAddressEmail.Size = new System.Drawing.Size(32, 13);
      this.lblInvoiceAddressEmail.TabIndex = 25;
      this.lblInvoiceAddressEmail.TabStop = true;
      this.lblInvoiceAddressEmail.Text = "Email";
      this.lblInvoiceAddressEmail.VisitedLinkColor = System.Drawing.Color.Blue;
      this.lblInvoiceAddressEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblInvoiceAddressEmail_LinkClicked);
      // 
      // tbInvoiceAddressEmail
      // 
      this.tbInvoiceAddressEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbInvoiceAddressEmail.BackColor = System.Drawing.SystemColors.Window;
      this.tbInvoiceAddressEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbInvoiceAddressEmail.Location = new System.Drawing.Point(172, 18);
      this.tbInvoiceAddressEmail.Name = "tbInvoiceAddressEmail";
      this.tbInvoiceAddressEmail.ReadOnly = true;
      this.tbInvoiceAddressEmail.Size = new System.Drawing.Size(150, 14);
      this.tbInvoiceAddressEmail.TabIndex = 24;
      this.tbInvoiceAddressEmail.Text = "info@shop.example";
      // 
      // tbInvoiceAddress
      // 
      this.tbInvoiceAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbInvoiceAddress.BackColor = System.Drawing.SystemColors.Window;
      this.tbInvoiceAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbInvoiceAddress.Location = new System.Drawing.Point(2, 16);
      this.tbInvoiceAddress.Multiline = true;
      this.tbInvoiceAddress.Name = "tbInvoiceAddress";
      this.tbInvoiceAddress.ReadOnly = true;
      this.tbInvoiceAddress.Size = new System.Drawing.Size(109, 66);
      this.tbInvoiceAddress.TabIndex = 23;
      this.tbInvoiceAddress.Text = "Hlavní 1\r\n10000 Město\r\nCeska Republika";
      // 
      // gpInvoiceAddress
      // 
      this.gpInvoiceAddress.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.gpInvoiceAddress.BackgroundImageEnabled = false;
      this.gpInvoiceAddress.ColorGradientEnd = System.Drawing.Color.Transparent;
      this.gpInvoiceAddress.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Top;
      this.gpInvoiceAddress.DoubleBufferedEnabled = true;
      this.gpInvoiceAddress.DrawBottomLine = false;
      this.gpInvoiceAddress.DrawGradient = true;
      this.gpInvoiceAddress.DrawLeftLine = false;
      this.gpInvoiceAddress.DrawRightLine = false;
      this.gpInvoiceAddress.DrawTopLine = false;
      this.gpInvoiceAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpInvoiceAddress.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpInvoiceAddress.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpInvoiceAddress.FrameRightColor = System.Drawing.Color.Gray;
      this.gpInvoiceAddress.FrameTopColor = System.Drawing.Color.Gray;
      this.gpInvoiceAddress.GradientAngle = 0F;
      this.gpInvoiceAddress.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpInvoiceAddress.Image = null;
      this.gpInvoiceAddress.ImageXPos = 4;
      this.gpInvoiceAddress.ImageYPos = 3;
      this.gpInvoiceAddress.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpInvoiceAddress.Location = new System.Drawing.Point(0, 0);
      this.gpInvoiceAddress.Name = "gpInvoiceAddress";
      this.gpInvoiceAddress.Size = new System.Drawing.Size(329, 15);
      this.gpInvoiceAddress.TabIndex = 12;
      this.gpInvoiceAddress.Text = "Kontaktní adresa";
      this.gpInvoiceAddress.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpInvoiceAddress.ThemesEnabled = true;
      this.gpInvoiceAddress.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // pnlDeliveryAddress
      // 
      this.pnlDeliveryAddress.Controls.Add(this.tbDeliveryAddressFax);
      this.pnlDeliveryAddress.Controls.Add(this.lblDeliveryAddressFax);
      this.pnlDeliveryAddress.Controls.Add(this.tbDeliveryAddressCellphone);
      this.pnlDeliveryAddress.Controls.Add(this.lblDeliveryAddressCellphone);
      this.pnlDeliveryAddress.Controls.Add(this.tbDeliveryAddressPhone);
      this.pnlDeliveryAddress.Controls.Add(this.lblDeliveryAddressPhone);
      this.pnlDeliveryAddress.Controls.Add(this.lblDeliveryAddressEmail);
      this.pnlDeliveryAddress.Controls.Add(this.tbDeliveryAddressEmail);
      this.pnlDeliveryAddress.Controls.Add(this.tbDeliveryAddress);
      this.pnlDeliveryAddress.Controls.Add(this.gpDeliveryAddress);
      this.pnlDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlDeliveryAddress.Location = new System.Drawing.Point(0, 84);
      this.pnlDeliveryAddress.Name = "pnlDeliveryAddress";
      this.pnlDeliveryAddress.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.pnlDeliveryAddress.Size = new System.Drawing.Size(329, 84);
      this.pnlDeliveryAddress.TabIndex = 1;
      // 
      // tbDeliveryAddressFax
      // 
      this.tbDeliveryAddressFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDeliveryAddressFax.BackColor = System.Drawing.SystemColors.Window;
      this.tbDeliveryAddressFax.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDeliveryAddressFax.Location = new System.Drawing.Point(172, 63);
      this.tbDeliveryAddressFax.Name = "tbDeliveryAddressFax";
      this.tbDeliveryAddressFax.ReadOnly = true;
      this.tbDeliveryAddressFax.Size = new System.Drawing.Size(150, 14);
      this.tbDeliveryAddressFax.TabIndex = 31;
      this.tbDeliveryAddressFax.Text = "00420 100 200 300";
      // 
      // lblDeliveryAddressFax
      // 
      this.lblDeliveryAddressFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblDeliveryAddressFax.AutoSize = true;
      this.lblDeliveryAddressFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblDeliveryAddressFax.Location = new System.Drawing.Point(124, 63);
      this.lblDeliveryAddressFax.Name = "lblDeliveryAddressFax";
      this.lblDeliveryAddressFax.Size = new System.Drawing.Size(24, 13);
      this.lblDeliveryAddressFax.TabIndex = 30;
      this.lblDeliveryAddressFax.Text = "Fax";
      // 
      // tbDeliveryAddressCellphone
      // 
      this.tbDeliveryAddressCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDeliveryAddressCellphone.BackColor = System.Drawing.SystemColors.Window;
      this.tbDeliveryAddressCellphone.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDeliveryAddressCellphone.Location = new System.Drawing.Point(172, 48);
      this.tbDeliveryAddressCellphone.Name = "tbDeliveryAddressCellphone";
      this.tbDeliveryAddressCellphone.ReadOnly = true;
      this.tbDeliveryAddressCellphone.Size = new System.Drawing.Size(150, 14);
      this.tbDeliveryAddressCellphone.TabIndex = 29;
      this.tbDeliveryAddressCellphone.Text = "00420 100 200 300";
      // 
      // lblDeliveryAddressCellphone
      // 
      this.lblDeliveryAddressCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblDeliveryAddressCellphone.AutoSize = true;
      this.lblDeliveryAddressCellphone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblDeliveryAddressCellphone.Location = new System.Drawing.Point(124, 48);
      this.lblDeliveryAddressCellphone.Name = "lblDeliveryAddressCellphone";
      this.lblDeliveryAddressCellphone.Size = new System.Drawing.Size(32, 13);
      this.lblDeliveryAddressCellphone.TabIndex = 28;
      this.lblDeliveryAddressCellphone.Text = "Mobil";
      // 
      // tbDeliveryAddressPhone
      // 
      this.tbDeliveryAddressPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDeliveryAddressPhone.BackColor = System.Drawing.SystemColors.Window;
      this.tbDeliveryAddressPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDeliveryAddressPhone.Location = new System.Drawing.Point(172, 33);
      this.tbDeliveryAddressPhone.Name = "tbDeliveryAddressPhone";
      this.tbDeliveryAddressPhone.ReadOnly = true;
      this.tbDeliveryAddressPhone.Size = new System.Drawing.Size(150, 14);
      this.tbDeliveryAddressPhone.TabIndex = 27;
      this.tbDeliveryAddressPhone.Text = "00420 100 200 300";
      // 
      // lblDeliveryAddressPhone
      // 
      this.lblDeliveryAddressPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblDeliveryAddressPhone.AutoSize = true;
      this.lblDeliveryAddressPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblDeliveryAddressPhone.Location = new System.Drawing.Point(124, 33);
      this.lblDeliveryAddressPhone.Name = "lblDeliveryAddressPhone";
      this.lblDeliveryAddressPhone.Size = new System.Drawing.Size(43, 13);
      this.lblDeliveryAddressPhone.TabIndex = 26;
      this.lblDeliveryAddressPhone.Text = "Telefon";
      // 
      // lblDeliveryAddressEmail
      // 
      this.lblDeliveryAddressEmail.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
      this.lblDeliveryAddressEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblDeliveryAddressEmail.AutoSize = true;
      this.lblDeliveryAddressEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblDeliveryAddressEmail.LinkColor = System.Drawing.Color.Blue;
      this.lblDeliveryAddressEmail.Location = new System.Drawing.Point(124, 18);
      this.lblDeliveryAddressEmail.Name = "lblDeliveryAddressEmail";
      this.lblDeliveryAddressEmail.Size = new System.Drawing.Size(32, 13);
      this.lblDeliveryAddressEmail.TabIndex = 25;
      this.lblDeliveryAddressEmail.TabStop = true;
      this.lblDeliveryAddressEmail.Text = "Email";
      this.lblDeliveryAddressEmail.VisitedLinkColor = System.Drawing.Color.Blue;
      this.lblDeliveryAddressEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDeliveryAddressEmail_LinkClicked);
      // 
      // tbDeliveryAddressEmail
      // 
      this.tbDeliveryAddressEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDeliveryAddressEmail.BackColor = System.Drawing.SystemColors.Window;
      this.tbDeliveryAddressEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDeliveryAddressEmail.Location = new System.Drawing.Point(172, 18);
      this.tbDeliveryAddressEmail.Name = "tbDeliveryAddressEmail";
      this.tbDeliveryAddressEmail.ReadOnly = true;
      this.tbDeliveryAddressEmail.Size = new System.Drawing.Size(150, 14);
      this.tbDeliveryAddressEmail.TabIndex = 24;
      this.tbDeliveryAddressEmail.Text = "info@shop.example";
      // 
      // tbDeliveryAddress
      // 
      this.tbDeliveryAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDeliveryAddress.BackColor = System.Drawing.SystemColors.Window;
      this.tbDeliveryAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDeliveryAddress.Location = new System.Drawing.Point(2, 16);
      this.tbDeliveryAddress.Multiline = true;
      this.tbDeliveryAddress.Name = "tbDeliveryAddress";
      this.tbDeliveryAddress.ReadOnly = true;
      this.tbDeliveryAddress.Size = new System.Drawing.Size(109, 66);
      this.tbDeliveryAddress.TabIndex = 23;
      this.tbDeliveryAddress.Text = "Hlavní 1\r\n10000 Město\r\nCeska Republika";
      // 
      // gpDeliveryAddress
      // 
      this.gpDeliveryAddress.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.gpDeliveryAddress.BackgroundImageEnabled = false;
      this.gpDeliveryAddress.ColorGradientEnd = System.Drawing.Color.Transparent;
      this.gpDeliveryAddress.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Top;
      this.gpDeliveryAddress.DoubleBufferedEnabled = true;
      this.gpDeliveryAddress.DrawBottomLine = false;
      this.gpDeliveryAddress.DrawGradient = true;
      this.gpDeliveryAddress.DrawLeftLine = false;
      this.gpDeliveryAddress.DrawRightLine = false;
      this.gpDeliveryAddress.DrawTopLine = false;
      this.gpDeliveryAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpDeliveryAddress.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpDeliveryAddress.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpDeliveryAddress.FrameRightColor = System.Drawing.Color.Gray;
      this.gpDeliveryAddress.FrameTopColor = System.Drawing.Color.Gray;
      this.gpDeliveryAddress.GradientAngle = 0F;
      this.gpDeliveryAddress.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpDeliveryAddress.Image = null;
      this.gpDeliveryAddress.ImageXPos = 4;
      this.gpDeliveryAddress.ImageYPos = 3;
      this.gpDeliveryAddress.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpDeliveryAddress.Location = new System.Drawing.Point(0, 0);
      this.gpDeliveryAddress.Name = "gpDeliveryAddress";
      this.gpDeliveryAddress.Size = new System.Drawing.Size(329, 15);
      this.gpDeliveryAddress.TabIndex = 12;
      this.gpDeliveryAddress.Text = "Kontaktní adresa";
      this.gpDeliveryAddress.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpDeliveryAddress.ThemesEnabled = true;
      this.gpDeliveryAddress.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // pnlContactAddress
      // 
      this.pnlContactAddress.Controls.Add(this.tbContactAddressFax);
      this.pnlContactAddress.Controls.Add(this.lblContactAddressFax);
      this.pnlContactAddress.Controls.Add(this.tbContactAddressCellphone);
      this.pnlContactAddress.Controls.Add(this.lblContactAddressCellphone);
      this.pnlContactAddress.Controls.Add(this.tbContactAddressPhone);
      this.pnlContactAddress.Controls.Add(this.lblContactAddressPhone);
      this.pnlContactAddress.Controls.Add(this.lblContactAddressEmail);
      this.pnlContactAddress.Controls.Add(this.tbContactAddressEmail);
      this.pnlContactAddress.Controls.Add(this.tbContactAddress);
      this.pnlContactAddress.Controls.Add(this.gpContactAddress);
      this.pnlContactAddress.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlContactAddress.Location = new System.Drawing.Point(0, 0);
      this.pnlContactAddress.Name = "pnlContactAddress";
      this.pnlContactAddress.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.pnlContactAddress.Size = new System.Drawing.Size(329, 84);
      this.pnlContactAddress.TabIndex = 0;
      // 
      // tbContactAddressFax
      // 
      this.tbContactAddressFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbContactAddressFax.BackColor = System.Drawing.SystemColors.Window;
      this.tbContactAddressFax.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbContactAddressFax.Location = new System.Drawing.Point(172, 62);
      this.tbContactAddressFax.Name = "tbContactAddressFax";
      this.tbContactAddressFax.ReadOnly = true;
      this.tbContactAddressFax.Size = new System.Drawing.Size(150, 14);
      this.tbContactAddressFax.TabIndex = 22;
      this.tbContactAddressFax.Text = "00420 100 200 300";
      // 
      // lblContactAddressFax
      // 
      this.lblContactAddressFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblContactAddressFax.AutoSize = true;
      this.lblContactAddressFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblContactAddressFax.Location = new System.Drawing.Point(124, 62);
      this.lblContactAddressFax.Name = "lblContactAddressFax";
      this.lblContactAddressFax.Size = new System.Drawing.Size(24, 13);
      this.lblContactAddressFax.TabIndex = 21;
      this.lblContactAddressFax.Text = "Fax";
      // 
      // tbContactAddressCellphone
      // 
      this.tbContactAddressCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbContactAddressCellphone.BackColor = System.Drawing.SystemColors.Window;
      this.tbContactAddressCellphone.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbContactAddressCellphone.Location = new System.Drawing.Point(172, 47);
      this.tbContactAddressCellphone.Name = "tbContactAddressCellphone";
      this.tbContactAddressCellphone.ReadOnly = true;
      this.tbContactAddressCellphone.Size = new System.Drawing.Size(150, 14);
      this.tbContactAddressCellphone.TabIndex = 20;
      this.tbContactAddressCellphone.Text = "00420 100 200 300";
      // 
      // lblContactAddressCellphone
      // 
      this.lblContactAddressCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblContactAddressCellphone.AutoSize = true;
      this.lblContactAddressCellphone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblContactAddressCellphone.Location = new System.Drawing.Point(124, 47);
      this.lblContactAddressCellphone.Name = "lblContactAddressCellphone";
      this.lblContactAddressCellphone.Size = new System.Drawing.Size(32, 13);
      this.lblContactAddressCellphone.TabIndex = 19;
      this.lblContactAddressCellphone.Text = "Mobil";
      // 
      // tbContactAddressPhone
      // 
      this.tbContactAddressPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbContactAddressPhone.BackColor = System.Drawing.SystemColors.Window;
      this.tbContactAddressPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbContactAddressPhone.Location = new System.Drawing.Point(172, 32);
      this.tbContactAddressPhone.Name = "tbContactAddressPhone";
      this.tbContactAddressPhone.ReadOnly = true;
      this.tbContactAddressPhone.Size = new System.Drawing.Size(150, 14);
      this.tbContactAddressPhone.TabIndex = 18;
      this.tbContactAddressPhone.Text = "00420 100 200 300";
      // 
      // lblContactAddressPhone
      // 
      this.lblContactAddressPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblContactAddressPhone.AutoSize = true;
      this.lblContactAddressPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblContactAddressPhone.Location = new System.Drawing.Point(124, 32);
      this.lblContactAddressPhone.Name = "lblContactAddressPhone";
      this.lblContactAddressPhone.Size = new System.Drawing.Size(43, 13);
      this.lblContactAddressPhone.TabIndex = 17;
      this.lblContactAddressPhone.Text = "Telefon";
      // 
      // lblContactAddressEmail
      // 
      this.lblContactAddressEmail.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
      this.lblContactAddressEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblContactAddressEmail.AutoSize = true;
      this.lblContactAddressEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblContactAddressEmail.LinkColor = System.Drawing.Color.Blue;
      this.lblContactAddressEmail.Location = new System.Drawing.Point(124, 17);
      this.lblContactAddressEmail.Name = "lblContactAddressEmail";
      this.lblContactAddressEmail.Size = new System.Drawing.Size(32, 13);
      this.lblContactAddressEmail.TabIndex = 16;
      this.lblContactAddressEmail.TabStop = true;
      this.lblContactAddressEmail.Text = "Email";
      this.lblContactAddressEmail.VisitedLinkColor = System.Drawing.Color.Blue;
      this.lblContactAddressEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblContactAddressEmail_LinkClicked);
      // 
      // tbContactAddressEmail
      // 
      this.tbContactAddressEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbContactAddressEmail.BackColor = System.Drawing.SystemColors.Window;
      this.tbContactAddressEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbContactAddressEmail.Location = new System.Drawing.Point(172, 17);
      this.tbContactAddressEmail.Name = "tbContactAddressEmail";
      this.tbContactAddressEmail.ReadOnly = true;
      this.tbContactAddressEmail.Size = new System.Drawing.Size(150, 14);
      this.tbContactAddressEmail.TabIndex = 15;
      this.tbContactAddressEmail.Text = "info@shop.example";
      // 
      // tbContactAddress
      // 
      this.tbContactAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbContactAddress.BackColor = System.Drawing.SystemColors.Window;
      this.tbContactAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbContactAddress.Location = new System.Drawing.Point(2, 15);
      this.tbContactAddress.Multiline = true;
      this.tbContactAddress.Name = "tbContactAddress";
      this.tbContactAddress.ReadOnly = true;
      this.tbContactAddress.Size = new System.Drawing.Size(109, 66);
      this.tbContactAddress.TabIndex = 13;
      this.tbContactAddress.Text = "Hlavní 1\r\n10000 Město\r\nCeska Republika";
      // 
      // gpContactAddress
      // 
      this.gpContactAddress.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.gpContactAddress.BackgroundImageEnabled = false;
      this.gpContactAddress.ColorGradientEnd = System.Drawing.Color.Transparent;
      this.gpContactAddress.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpContactAddress.Dock = System.Windows.Forms.DockStyle.Top;
      this.gpContactAddress.DoubleBufferedEnabled = true;
      this.gpContactAddress.DrawBottomLine = false;
      this.gpContactAddress.DrawGradient = true;
      this.gpContactAddress.DrawLeftLine = false;
      this.gpContactAddress.DrawRightLine = false;
      this.gpContactAddress.DrawTopLine = false;
      this.gpContactAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpContactAddress.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpContactAddress.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpContactAddress.FrameRightColor = System.Drawing.Color.Gray;
      this.gpContactAddress.FrameTopColor = System.Drawing.Color.Gray;
      this.gpContactAddress.GradientAngle = 0F;
      this.gpContactAddress.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpContactAddress.Image = null;
      this.gpContactAddress.ImageXPos = 1;
      this.gpContactAddress.ImageYPos = 0;
      this.gpContactAddress.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpContactAddress.Location = new System.Drawing.Point(0, 0);
      this.gpContactAddress.Name = "gpContactAddress";
      this.gpContactAddress.Size = new System.Drawing.Size(329, 15);
      this.gpContactAddress.TabIndex = 12;
      this.gpContactAddress.Text = "Kontaktní adresa";
      this.gpContactAddress.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpContactAddress.ThemesEnabled = true;
      this.gpContactAddress.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // pnlRightContent
      // 
      this.pnlRightContent.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.pnlRightContent.AutoScroll = true;
      this.pnlRightContent.Controls.Add(this.tbNote);
      this.pnlRightContent.Controls.Add(this.panel7);
      this.pnlRightContent.Controls.Add(this.gpNote);
      this.pnlRightContent.Controls.Add(this.tbAccountGroups);
      this.pnlRightContent.Controls.Add(this.panel1);
      this.pnlRightContent.Controls.Add(this.gpAccountGroups);
      this.pnlRightContent.Controls.Add(this.pnlProperties);
      this.pnlRightContent.Location = new System.Drawing.Point(348, 61);
      this.pnlRightContent.Name = "pnlRightContent";
      this.pnlRightContent.Size = new System.Drawing.Size(329, 286);
      this.pnlRightContent.TabIndex = 1;
      // 
      // tbNote
      // 
      this.tbNote.BackColor = System.Drawing.SystemColors.Window;
      this.tbNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbNote.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbNote.Location = new System.Drawing.Point(0, 242);
      this.tbNote.Multiline = true;
      this.tbNote.Name = "tbNote";
      this.tbNote.ReadOnly = true;
      this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbNote.Size = new System.Drawing.Size(329, 44);
      this.tbNote.TabIndex = 23;
      // 
      // panel7
      // 
      this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel7.Location = new System.Drawing.Point(0, 239);
      this.panel7.Name = "panel7";
      this.panel7.Size = new System.Drawing.Size(329, 3);
      this.panel7.TabIndex = 26;
      // 
      // gpNote
      // 
      this.gpNote.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.gpNote.BackgroundImageEnabled = false;
      this.gpNote.ColorGradientEnd = System.Drawing.Color.Transparent;
      this.gpNote.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpNote.Dock = System.Windows.Forms.DockStyle.Top;
      this.gpNote.DoubleBufferedEnabled = true;
      this.gpNote.DrawBottomLine = false;
      this.gpNote.DrawGradient = true;
      this.gpNote.DrawLeftLine = false;
      this.gpNote.DrawRightLine = false;
      this.gpNote.DrawTopLine = false;
      this.gpNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpNote.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpNote.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpNote.FrameRightColor = System.Drawing.Color.Gray;
      this.gpNote.FrameTopColor = System.Drawing.Color.Gray;
      this.gpNote.GradientAngle = 0F;
      this.gpNote.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpNote.Image = null;
      this.gpNote.ImageXPos = 4;
      this.gpNote.ImageYPos = 3;
      this.gpNote.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpNote.Location = new System.Drawing.Point(0, 224);
      this.gpNote.Name = "gpNote";
      this.gpNote.Size = new System.Drawing.Size(329, 15);
      this.gpNote.TabIndex = 22;
      this.gpNote.Text = "Poznamka";
      this.gpNote.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpNote.ThemesEnabled = true;
      this.gpNote.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tbAccountGroups
      // 
      this.tbAccountGroups.BackColor = System.Drawing.SystemColors.Window;
      this.tbAccountGroups.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbAccountGroups.Dock = System.Windows.Forms.DockStyle.Top;
      this.tbAccountGroups.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbAccountGroups.Location = new System.Drawing.Point(0, 174);
      this.tbAccountGroups.Multiline = true;
      this.tbAccountGroups.Name = "tbAccountGroups";
      this.tbAccountGroups.ReadOnly = true;
      this.tbAccountGroups.Size = new System.Drawing.Size(329, 50);
      this.tbAccountGroups.TabIndex = 25;
      // 
      // panel1
      // 
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 171);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(329, 3);
      this.panel1.TabIndex = 21;
      // 
      // gpAccountGroups
      // 
      this.gpAccountGroups.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.gpAccountGroups.BackgroundImageEnabled = false;
      this.gpAccountGroups.ColorGradientEnd = System.Drawing.Color.Transparent;
      this.gpAccountGroups.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpAccountGroups.Dock = System.Windows.Forms.DockStyle.Top;
      this.gpAccountGroups.DoubleBufferedEnabled = true;
      this.gpAccountGroups.DrawBottomLine = false;
      this.gpAccountGroups.DrawGradient = true;
      this.gpAccountGroups.DrawLeftLine = false;
      this.gpAccountGroups.DrawRightLine = false;
      this.gpAccountGroups.DrawTopLine = false;
      this.gpAccountGroups.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpAccountGroups.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpAccountGroups.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpAccountGroups.FrameRightColor = System.Drawing.Color.Gray;
      this.gpAccountGroups.FrameTopColor = System.Drawing.Color.Gray;
      this.gpAccountGroups.GradientAngle = 0F;
      this.gpAccountGroups.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpAccountGroups.Image = null;
      this.gpAccountGroups.ImageXPos = 4;
      this.gpAccountGroups.ImageYPos = 3;
      this.gpAccountGroups.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpAccountGroups.Location = new System.Drawing.Point(0, 156);
      this.gpAccountGroups.Name = "gpAccountGroups";
      this.gpAccountGroups.Size = new System.Drawing.Size(329, 15);
      this.gpAccountGroups.TabIndex = 24;
      this.gpAccountGroups.Text = "Account groups";
      this.gpAccountGroups.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpAccountGroups.ThemesEnabled = true;
      this.gpAccountGroups.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // pnlProperties
      // 
      this.pnlProperties.Controls.Add(this.tbOrdersSum);
      this.pnlProperties.Controls.Add(this.tbOrdersCount);
      this.pnlProperties.Controls.Add(this.label1);
      this.pnlProperties.Controls.Add(this.lblOrders);
      this.pnlProperties.Controls.Add(this.tbDiscount);
      this.pnlProperties.Controls.Add(this.lblDiscount);
      this.pnlProperties.Controls.Add(this.tbDefaultDeliveryMethod);
      this.pnlProperties.Controls.Add(this.lblDefaultDeliveryMethod);
      this.pnlProperties.Controls.Add(this.tbDefaultPaymentMethod);
      this.pnlProperties.Controls.Add(this.lblDefaultPaymentMethod);
      this.pnlProperties.Controls.Add(this.tbDefaultPriceList);
      this.pnlProperties.Controls.Add(this.lblDefaultPriceList);
      this.pnlProperties.Controls.Add(this.tbDefaultCurrency);
      this.pnlProperties.Controls.Add(this.lblDefaultCurrency);
      this.pnlProperties.Controls.Add(this.tbDefaultLanguage);
      this.pnlProperties.Controls.Add(this.lblDefaultLanguage);
      this.pnlProperties.Controls.Add(this.gpProperties);
      this.pnlProperties.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlProperties.Location = new System.Drawing.Point(0, 0);
      this.pnlProperties.Name = "pnlProperties";
      this.pnlProperties.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.pnlProperties.Size = new System.Drawing.Size(329, 156);
      this.pnlProperties.TabIndex = 20;
      // 
      // tbDiscount
      // 
      this.tbDiscount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDiscount.BackColor = System.Drawing.SystemColors.Window;
      this.tbDiscount.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDiscount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbDiscount.Location = new System.Drawing.Point(103, 104);
      this.tbDiscount.Name = "tbDiscount";
      this.tbDiscount.ReadOnly = true;
      this.tbDiscount.Size = new System.Drawing.Size(210, 14);
      this.tbDiscount.TabIndex = 79;
      this.tbDiscount.Text = "test";
      // 
      // lblDiscount
      // 
      this.lblDiscount.AutoSize = true;
      this.lblDiscount.Location = new System.Drawing.Point(3, 104);
      this.lblDiscount.Name = "lblDiscount";
      this.lblDiscount.Size = new System.Drawing.Size(73, 13);
      this.lblDiscount.TabIndex = 78;
      this.lblDiscount.Text = "Druh dopravy";
      // 
      // tbDefaultDeliveryMethod
      // 
      this.tbDefaultDeliveryMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDefaultDeliveryMethod.BackColor = System.Drawing.SystemColors.Window;
      this.tbDefaultDeliveryMethod.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDefaultDeliveryMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbDefaultDeliveryMethod.Location = new System.Drawing.Point(103, 87);
      this.tbDefaultDeliveryMethod.Name = "tbDefaultDeliveryMethod";
      this.tbDefaultDeliveryMethod.ReadOnly = true;
      this.tbDefaultDeliveryMethod.Size = new System.Drawing.Size(210, 14);
      this.tbDefaultDeliveryMethod.TabIndex = 77;
      this.tbDefaultDeliveryMethod.Text = "test";
      // 
      // lblDefaultDeliveryMethod
      // 
      this.lblDefaultDeliveryMethod.AutoSize = true;
      this.lblDefaultDeliveryMethod.Location = new System.Drawing.Point(3, 87);
      this.lblDefaultDeliveryMethod.Name = "lblDefaultDeliveryMethod";
      this.lblDefaultDeliveryMethod.Size = new System.Drawing.Size(73, 13);
      this.lblDefaultDeliveryMethod.TabIndex = 76;
      this.lblDefaultDeliveryMethod.Text = "Druh dopravy";
      // 
      // tbDefaultPaymentMethod
      // 
      this.tbDefaultPaymentMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDefaultPaymentMethod.BackColor = System.Drawing.SystemColors.Window;
      this.tbDefaultPaymentMethod.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDefaultPaymentMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbDefaultPaymentMethod.Location = new System.Drawing.Point(103, 69);
      this.tbDefaultPaymentMethod.Name = "tbDefaultPaymentMethod";
      this.tbDefaultPaymentMethod.ReadOnly = true;
      this.tbDefaultPaymentMethod.Size = new System.Drawing.Size(210, 14);
      this.tbDefaultPaymentMethod.TabIndex = 75;
      this.tbDefaultPaymentMethod.Text = "test";
      // 
      // lblDefaultPaymentMethod
      // 
      this.lblDefaultPaymentMethod.AutoSize = true;
      this.lblDefaultPaymentMethod.Location = new System.Drawing.Point(3, 69);
      this.lblDefaultPaymentMethod.Name = "lblDefaultPaymentMethod";
      this.lblDefaultPaymentMethod.Size = new System.Drawing.Size(63, 13);
      this.lblDefaultPaymentMethod.TabIndex = 74;
      this.lblDefaultPaymentMethod.Text = "Druh platby";
      // 
      // tbDefaultPriceList
      // 
      this.tbDefaultPriceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDefaultPriceList.BackColor = System.Drawing.SystemColors.Window;
      this.tbDefaultPriceList.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDefaultPriceList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbDefaultPriceList.Location = new System.Drawing.Point(103, 51);
      this.tbDefaultPriceList.Name = "tbDefaultPriceList";
      this.tbDefaultPriceList.ReadOnly = true;
      this.tbDefaultPriceList.Size = new System.Drawing.Size(210, 14);
      this.tbDefaultPriceList.TabIndex = 73;
      this.tbDefaultPriceList.Text = "test";
      // 
      // lblDefaultPriceList
      // 
      this.lblDefaultPriceList.AutoSize = true;
      this.lblDefaultPriceList.Location = new System.Drawing.Point(3, 51);
      this.lblDefaultPriceList.Name = "lblDefaultPriceList";
      this.lblDefaultPriceList.Size = new System.Drawing.Size(33, 13);
      this.lblDefaultPriceList.TabIndex = 72;
      this.lblDefaultPriceList.Text = "Cenik";
      // 
      // tbDefaultCurrency
      // 
      this.tbDefaultCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDefaultCurrency.BackColor = System.Drawing.SystemColors.Window;
      this.tbDefaultCurrency.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDefaultCurrency.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbDefaultCurrency.Location = new System.Drawing.Point(103, 34);
      this.tbDefaultCurrency.Name = "tbDefaultCurrency";
      this.tbDefaultCurrency.ReadOnly = true;
      this.tbDefaultCurrency.Size = new System.Drawing.Size(210, 14);
      this.tbDefaultCurrency.TabIndex = 71;
      this.tbDefaultCurrency.Text = "test";
      // 
      // lblDefaultCurrency
      // 
      this.lblDefaultCurrency.AutoSize = true;
      this.lblDefaultCurrency.Location = new System.Drawing.Point(3, 34);
      this.lblDefaultCurrency.Name = "lblDefaultCurrency";
      this.lblDefaultCurrency.Size = new System.Drawing.Size(33, 13);
      this.lblDefaultCurrency.TabIndex = 70;
      this.lblDefaultCurrency.Text = "Mena";
      // 
      // tbDefaultLanguage
      // 
      this.tbDefaultLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDefaultLanguage.BackColor = System.Drawing.SystemColors.Window;
      this.tbDefaultLanguage.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbDefaultLanguage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbDefaultLanguage.Location = new System.Drawing.Point(103, 17);
      this.tbDefaultLanguage.Name = "tbDefaultLanguage";
      this.tbDefaultLanguage.ReadOnly = true;
      this.tbDefaultLanguage.Size = new System.Drawing.Size(210, 14);
      this.tbDefaultLanguage.TabIndex = 69;
      this.tbDefaultLanguage.Text = "test";
      // 
      // lblDefaultLanguage
      // 
      this.lblDefaultLanguage.AutoSize = true;
      this.lblDefaultLanguage.Location = new System.Drawing.Point(3, 17);
      this.lblDefaultLanguage.Name = "lblDefaultLanguage";
      this.lblDefaultLanguage.Size = new System.Drawing.Size(90, 13);
      this.lblDefaultLanguage.TabIndex = 68;
      this.lblDefaultLanguage.Text = "Jazykova mutace";
      // 
      // gpProperties
      // 
      this.gpProperties.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ImageAlignLeftUp;
      this.gpProperties.BackgroundImageEnabled = false;
      this.gpProperties.ColorGradientEnd = System.Drawing.Color.Transparent;
      this.gpProperties.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpProperties.Dock = System.Windows.Forms.DockStyle.Top;
      this.gpProperties.DoubleBufferedEnabled = true;
      this.gpProperties.DrawBottomLine = false;
      this.gpProperties.DrawGradient = true;
      this.gpProperties.DrawLeftLine = false;
      this.gpProperties.DrawRightLine = false;
      this.gpProperties.DrawTopLine = false;
      this.gpProperties.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpProperties.FrameBottomColor = System.Drawing.Color.Gray;
      this.gpProperties.FrameLeftColor = System.Drawing.Color.Gray;
      this.gpProperties.FrameRightColor = System.Drawing.Color.Gray;
      this.gpProperties.FrameTopColor = System.Drawing.Color.Gray;
      this.gpProperties.GradientAngle = 0F;
      this.gpProperties.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpProperties.Image = null;
      this.gpProperties.ImageXPos = 4;
      this.gpProperties.ImageYPos = 3;
      this.gpProperties.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpProperties.Location = new System.Drawing.Point(0, 0);
      this.gpProperties.Name = "gpProperties";
      this.gpProperties.Size = new System.Drawing.Size(329, 15);
      this.gpProperties.TabIndex = 12;
      this.gpProperties.Text = "Kontaktní adresa";
      this.gpProperties.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpProperties.ThemesEnabled = true;
      this.gpProperties.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tbTaxID
      // 
      this.tbTaxID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbTaxID.BackColor = System.Drawing.SystemColors.Window;
      this.tbTaxID.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbTaxID.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbTaxID.Location = new System.Drawing.Point(60, 35);
      this.tbTaxID.Multiline = true;
      this.tbTaxID.Name = "tbTaxID";
      this.tbTaxID.ReadOnly = true;
      this.tbTaxID.Size = new System.Drawing.Size(624, 28);
      this.tbTaxID.TabIndex = 12;
      this.tbTaxID.Text = "ICO: 123456789\r\nDIC: 1545544554";
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(15, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(39, 33);
      this.pictureBox1.TabIndex = 4;
      this.pictureBox1.TabStop = false;
      // 
      // tbFirmName
      // 
      this.tbFirmName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbFirmName.BackColor = System.Drawing.SystemColors.Window;
      this.tbFirmName.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbFirmName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbFirmName.Location = new System.Drawing.Point(60, 12);
      this.tbFirmName.Name = "tbFirmName";
      this.tbFirmName.ReadOnly = true;
      this.tbFirmName.Size = new System.Drawing.Size(627, 20);
      this.tbFirmName.TabIndex = 3;
      this.tbFirmName.Text = "firmname";
      // 
      // tbOrdersCount
      // 
      this.tbOrdersCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbOrdersCount.BackColor = System.Drawing.SystemColors.Window;
      this.tbOrdersCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbOrdersCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbOrdersCount.Location = new System.Drawing.Point(103, 123);
      this.tbOrdersCount.Name = "tbOrdersCount";
      this.tbOrdersCount.ReadOnly = true;
      this.tbOrdersCount.Size = new System.Drawing.Size(210, 14);
      this.tbOrdersCount.TabIndex = 81;
      this.tbOrdersCount.Text = "0 platné z  1 celkem";
      // 
      // lblOrders
      // 
      this.lblOrders.AutoSize = true;
      this.lblOrders.Location = new System.Drawing.Point(3, 123);
      this.lblOrders.Name = "lblOrders";
      this.lblOrders.Size = new System.Drawing.Size(65, 13);
      this.lblOrders.TabIndex = 80;
      this.lblOrders.Text = "Objednávky";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(14, 140);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(18, 13);
      this.label1.TabIndex = 80;
      this.label1.Text = "za";
      // 
      // tbOrdersSum
      // 
      this.tbOrdersSum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbOrdersSum.BackColor = System.Drawing.SystemColors.Window;
      this.tbOrdersSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbOrdersSum.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbOrdersSum.Location = new System.Drawing.Point(103, 140);
      this.tbOrdersSum.Name = "tbOrdersSum";
      this.tbOrdersSum.ReadOnly = true;
      this.tbOrdersSum.Size = new System.Drawing.Size(210, 14);
      this.tbOrdersSum.TabIndex = 81;
      this.tbOrdersSum.Text = "0 Kč";
      // 
      // FirmDetail
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.avGradientPanel2);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "FirmDetail";
      this.Size = new System.Drawing.Size(700, 487);
      this.avGradientPanel2.ResumeLayout(false);
      this.avGradientPanel2.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.pnlLeftContent.ResumeLayout(false);
      this.pnlInvoiceAddress.ResumeLayout(false);
      this.pnlInvoiceAddress.PerformLayout();
      this.pnlDeliveryAddress.ResumeLayout(false);
      this.pnlDeliveryAddress.PerformLayout();
      this.pnlContactAddress.ResumeLayout(false);
      this.pnlContactAddress.PerformLayout();
      this.pnlRightContent.ResumeLayout(false);
      this.pnlRightContent.PerformLayout();
      this.pnlProperties.ResumeLayout(false);
      this.pnlProperties.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

		}
		#endregion
	}
}
