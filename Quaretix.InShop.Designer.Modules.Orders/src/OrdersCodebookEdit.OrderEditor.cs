/*
 * Fills the order editor from an Order and writes the order back. IndexChanged shows the current
 * order through showOrder with the loading flag set, so the change events raised by those
 * assignments don't count as edits. After that, every edit goes through DataChanged, which sets
 * dataChanged and notifies the master form. UpdateObject copies the state and the comment into the
 * order, then saves the delivery address, the invoice address and the order, in that order.
 * UpdateGUI fills the state list that showOrder selects from, so it should run before the first
 * IndexChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Net;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Modules.Orders
{
  /// <summary>
  /// The order editor of the Orders codebook (the other half of the class is the designer's InitializeComponent):
  /// number, state and dates, the customer's contact address with a link to the customer, delivery and invoice
  /// addresses, delivery and payment method, prices, the ordered products, the merchant's comment, the order's
  /// history and the tabs other modules add for orders (ModulesIntegrator). Saving writes the state, the comment and
  /// the addresses. The parts of the editor that work with the shop server (parcels, payments and EET, order changes,
  /// download links, surcharges) stay hidden.
  /// </summary>
  public partial class OrdersCodebookEdit
  {
    #region Controls
    /// <summary>
    /// Holds designer components; Dispose releases them.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private TabControl tabControl1;
    private TabPage tpOrder;
    private GroupBox gbRemark;
    private Quaretix.InShop.Designer.Codebooks.ObjectLogControl stateHistoryControl;
    private GUI.Components.PKHoverButton btnMaximizeComment;
    private TextBox tbComment2;
    private GroupBox gbContactAddress;
    private TableLayoutPanel tableLayoutPanel1;
    private Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl oaecContactAddress;
    private LinkLabel lbGoToAccount;
    private GroupBox gbDeliveryAddress;
    private Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl oaecDeliveryAddress;
    private GroupBox gbInvoiceAddress;
    private Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl oaecInvoiceAddress;
    private GroupBox gbPostage;
    private TableLayoutPanel tableLayoutPanel2;
    private Panel panel4;
    private Button btnChangeDelivery;
    private GUI.Components.AVLabeledEdit leDeliveryPoint;
    private GUI.Components.AVLabeledEdit lShippingCode;
    private Button btnResetDelivery;
    private ComboBox cbDeliveryMethodStatus;
    private Label lblDeliveryMethodStatus;
    private GUI.Components.UnderlineLabel ulPostage;
    private GUI.Components.AVLabeledEdit leDeliveryMethod;
    private GUI.Components.AVLabeledEdit lePostageVAT;
    private GUI.Components.AVLabeledEdit lePostagePriceVAT;
    private GUI.Components.AVLabeledEdit lePostagePrice;
    private Panel panel5;
    private Panel pnlParcels;
    private Label lblParcelsStatus;
    private ToolStrip tsParcels;
    private ToolStripSplitButton tsBtnParcelsRegistered;
    private ToolStripMenuItem tsBtnPrintLabels;
    private ToolStripMenuItem tsBtnUploadAgain;
    private ToolStripMenuItem tsBtnChangeParcelsCount;
    private ToolStripMenuItem tsBtnEditParcel;
    private ToolStripMenuItem tsBtnShowParcels;
    private ToolStripMenuItem tsBtnCancelParcels;
    private ToolStripMenuItem tsBtnTrackParcels;
    private ToolStripMenuItem tsBtnCreateNewDeliveringParcels;
    private Button btnCreateDeliveringParcels;
    private Label lblPackages;
    private GUI.Components.PKNumericUpDown numPackagesCount;
    private PictureBox pbParcelsState;
    private GUI.Components.AVLabeledEdit lePackingVAT;
    private GUI.Components.AVLabeledEdit lePackingPriceVAT;
    private GUI.Components.AVLabeledEdit leDeliveryMethodPrice;
    private GUI.Components.AVLabeledEdit leDeliveryMethodPriceVAT;
    private GUI.Components.AVLabeledEdit lePackingPrice;
    private Button btnShowFoldedParcels;
    private GUI.Components.UnderlineLabel ulPacking;
    private GroupBox gbPayment;
    private Label lblAdditionalPaymentsStatus;
    private Label lblAdditionalPayments;
    private Button btnShowAdditionalPayments;
    private Button btnPaymentStateHistory;
    private Label lblEETIsPostponed;
    private Panel pnlEETDoc;
    private Label lblEETFIKMissing;
    private GUI.Components.AVLabeledEdit leEETBKP;
    private GUI.Components.AVLabeledEdit leEETFIK;
    private GUI.Components.AVLabeledEdit leEETDocNum;
    private Button btnResetPayment;
    private ComboBox cbPaymentState;
    private GUI.Components.AVLabeledEdit leVarSymbol;
    private GUI.Components.AVLabeledDateTimePicker dtpPaymentAccepted;
    private GUI.Components.AVLabeledDateTimePicker dtpPaymentIssued;
    private GUI.Components.AVLabeledEdit lePaymentVAT;
    private GUI.Components.AVLabeledEdit lePaymentPriceVAT;
    private GUI.Components.AVLabeledEdit lePaymentPrice;
    private GUI.Components.AVLabeledEdit lePayment;
    private Panel pnlEETMessages;
    private Label lblEETMessage;
    private GUI.Components.UnderlineLabel lblCaptionEET;
    private Label lblPaymentState;
    private Button btnFinishPayment;
    private GroupBox gbPrices;
    private GUI.Components.AVLabeledEdit ceTotalPriceVAT;
    private GUI.Components.AVLabeledEdit ceTotalPrice;
    private GUI.Components.AVLabeledEdit cePriceVAT;
    private GUI.Components.AVLabeledEdit cePrice;
    private GroupBox gbParams;
    private Button btnStateHistory;
    private PictureBox pbVATInfo;
    private CheckBox cbVATFree;
    private GUI.Components.AVLabeledEdit leVATCountry;
    private PictureBox pbAuctionProvider;
    private LinkLabel lbAuctionTransaction;
    private Button btnResetOrderState;
    private CheckBox cbPreorder;
    private GUI.Components.AVLabeledEdit leOrderNumber;
    private CheckBox cbAccounted;
    private CheckBox cbCancelRequested;
    private ComboBox cbStatus;
    private GUI.Components.AVLabeledDateTimePicker dtpCreatedOn;
    private Label lblStatus;
    private GUI.Components.AVLabeledDateTimePicker dtpAccepted;
    private GUI.Components.AVLabeledDateTimePicker dtpExecuted;
    private TabPage tpProducts;
    private WebBrowser wbOrderedProducts;
    private Panel pnlChangeOrder;
    private Button btnAddItem;
    private TabPage tpComment;
    private TextBox tbComment;
    private TabPage tbExtraPay;
    private Panel panel6;
    private Panel panel3;
    private Panel panel7;
    private DataGridView dgwExtraPay;
    private DataGridViewTextBoxColumn colText;
    private DataGridViewTextBoxColumn colValue;
    private DataGridViewTextBoxColumn colValueWithVat;
    private ToolStrip stripExtraPay;
    private ToolStripLabel toolStripExtraPayLabel;
    private TabPage tpOptionalFields;
    private TabPage tpPersonalData;
    private Quaretix.InShop.Designer.Codebooks.GDPR.AssignedProcessingReasonsControl processingReasonsControl;
    private TabPage tpHistory;
    private Quaretix.InShop.Designer.Codebooks.ObjectLogControl fullHistoryControl;
    private GUI.Components.MKToolTip mkToolTip1;
    private ContextMenuStrip ctxMenuEditItem;
    private ToolStripMenuItem tsMenuEditItemCount;
    private ToolStripMenuItem tsMenuRemoveItem;
    private ToolStripMenuItem tsRestoreRemovedItem;
    private ToolStrip toolStripActions;
    private ToolStripDropDownButton tsBtnActions;
    private ToolStripMenuItem tsMenuSendNewDownloadLinks;
    private ToolStripMenuItem tsChangeOrder;
    private ToolStripMenuItem tsAddProduct;
    private Quaretix.InShop.Designer.Modules.Orders.OrderChanges.OrderChangesControl orderChangesControl;
    private ContextMenuStrip ctxPaymentMenu;
    private ToolStripMenuItem tsFinishPayment;
    private ToolStripMenuItem tsRevertOrRefundPayment;
    private ToolStripMenuItem tsReturnPartOfPayment;
    #endregion

    private DesignerInfrastructure infrastructure;
    private IMasterEditForm masterEditForm;
    private EditorModes editorMode;
    private Order order;
    private ModulesIntegrator integrator;
    /// <summary>
    /// Set by DataChanged. Cleared by IndexChanged and by a successful UpdateObject. Read through
    /// IsDataChanged.
    /// </summary>
    private bool dataChanged;
    /// <summary>
    /// True only while showOrder runs inside IndexChanged. While it is set, DataChanged and the
    /// comment mirroring ignore events.
    /// </summary>
    private bool loading;
    /// <summary>
    /// Loaded by UpdateGUI. Until then it is null, and stateName falls back to the enum names.
    /// </summary>
    private OrderStateMappings stateMappings;

    public event EventHandler OnItemChanged;

    public OrdersCodebookEdit()
    {
      // InitializeComponent must run first, because every following line works with the controls
      // it creates.
      InitializeComponent();
      // parts that need the shop server
      pnlParcels.Visible = false;
      btnShowFoldedParcels.Visible = false;
      pnlEETDoc.Visible = false;
      pnlEETMessages.Visible = false;
      lblCaptionEET.Visible = false;
      lblEETIsPostponed.Visible = false;
      btnFinishPayment.Visible = false;
      btnResetPayment.Visible = false;
      btnPaymentStateHistory.Visible = false;
      cbPaymentState.Visible = false;
      lblPaymentState.Visible = false;
      cbDeliveryMethodStatus.Visible = false;
      lblDeliveryMethodStatus.Visible = false;
      btnResetDelivery.Visible = false;
      pbAuctionProvider.Visible = false;
      lbAuctionTransaction.Visible = false;
      pnlChangeOrder.Visible = false;
      toolStripActions.Visible = false;
      // values the order does not keep (acceptance and execution dates, parameters, variable symbol, shipping
      // code, the prices of delivery, packing and payment)
      foreach (Control control in new Control[] { dtpAccepted, dtpExecuted, cbPreorder, cbVATFree, cbAccounted, cbCancelRequested,
        leVATCountry, pbVATInfo, leVarSymbol, lShippingCode, dtpPaymentAccepted, dtpPaymentIssued, lePostagePrice, lePostagePriceVAT,
        lePostageVAT, lePackingPrice, lePackingPriceVAT, lePackingVAT, leDeliveryMethodPrice, leDeliveryMethodPriceVAT, ulPacking,
        lePaymentPrice, lePaymentPriceVAT, lePaymentVAT })
        control.Visible = false;
      // The creation date is shown but can't be edited, and UpdateObject never writes it.
      dtpCreatedOn.Enabled = false;
      // These three tabs are removed from the tab control, so they are never shown.
      tabControl1.TabPages.Remove(tbExtraPay);
      tabControl1.TabPages.Remove(tpOptionalFields);
      tabControl1.TabPages.Remove(tpPersonalData);
    }

    #region IMasterEditControl

    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set { infrastructure = value; }
    }

    public BaseBusinessObject ActualItem
    {
      get { return order; }
      // A value that is not an Order becomes null. After that, showOrder shows nothing and
      // UpdateObject returns false.
      set { order = value as Order; }
    }

    public UserControl ClientUserControl
    {
      get { return this; }
    }

    public EditorModes EditorMode
    {
      get { return editorMode; }
      set { editorMode = value; }
    }

    public IMasterEditForm MasterEditForm
    {
      get { return masterEditForm; }
      set { masterEditForm = value; }
    }

    public bool IsDataChanged
    {
      get { return dataChanged; }
    }

    public string CurrentWindowText
    {
      get
      {
        string caption = infrastructure.LanguageManager.GetString(1303);
        // Example: with order number "123", TaskBarTextFormat receives "123" and " - " followed by
        // language string 1303. Without an order or a master form, only the caption is returned.
        return order != null && masterEditForm != null ? string.Format(masterEditForm.TaskBarTextFormat, order.OrderNumber, " - " + caption) : caption;
      }
    }

    /// <summary>
    /// Needs masterEditForm and infrastructure to be set, since both are used without null checks.
    /// The method can run again: captions use their current text as the fallback, the state list is
    /// rebuilt, and the integrator is created only once.
    /// </summary>
    public void UpdateGUI()
    {
      masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(1303);
      // If language string 1304 is null or empty, the label keeps the text it already has.
      leOrderNumber.LabelText = text(1304, leOrderNumber.LabelText);
      dtpCreatedOn.LabelText = text(1305, dtpCreatedOn.LabelText);
      dtpAccepted.LabelText = text(1306, dtpAccepted.LabelText);
      dtpExecuted.LabelText = text(1307, dtpExecuted.LabelText);
      lblStatus.Text = text(1331, lblStatus.Text);
      tpOrder.Text = gbParams.Text = text(1327, tpOrder.Text);
      tpProducts.Text = text(1347, tpProducts.Text);
      tpComment.Text = gbRemark.Text = text(134, tpComment.Text);
      gbInvoiceAddress.Text = text(1334, gbInvoiceAddress.Text);
      gbDeliveryAddress.Text = text(1335, gbDeliveryAddress.Text);
      gbContactAddress.Text = text(2564, gbContactAddress.Text);
      gbPrices.Text = text(1336, gbPrices.Text);
      leDeliveryMethod.LabelText = text(1341, leDeliveryMethod.LabelText);
      lePayment.LabelText = text(1342, lePayment.LabelText);
      cePrice.LabelText = text(1337, cePrice.LabelText);
      cePriceVAT.LabelText = text(1338, cePriceVAT.LabelText);
      ceTotalPrice.LabelText = text(1339, ceTotalPrice.LabelText);
      ceTotalPriceVAT.LabelText = text(1340, ceTotalPriceVAT.LabelText);
      stateMappings = infrastructure.BusinessCore.GetOrderStateMappings();
      // Built-in states go in first as short values. Then come the mapped states not already
      // present, so no value appears twice. A mapping for a built-in value adds no item; it only
      // changes the name drawn for it.
      cbStatus.Items.Clear();
      foreach (short state in Enum.GetValues(typeof(EnumOrderState)))
        cbStatus.Items.Add(state);
      for (int i = 0; i < stateMappings.Count; i++)
        if (!cbStatus.Items.Contains(stateMappings[i].State))
          cbStatus.Items.Add(stateMappings[i].State);
      // Both history lists need the infrastructure to look up their translated event texts.
      stateHistoryControl.Infrastructure = fullHistoryControl.Infrastructure = infrastructure;
      // Created only once, so calling UpdateGUI again doesn't add the modules' order tabs a second
      // time.
      if (integrator == null)
      {
        integrator = new ModulesIntegrator(this, infrastructure);
        integrator.AddEditorTabs(tabControl1, typeof(Order), string.Empty);
      }
    }

    public void IndexChanged()
    {
      loading = true;
      try
      {
        // Setting controls in showOrder raises their change events. The loading flag makes
        // DataChanged ignore them, and finally clears the flag even if showing fails.
        showOrder();
      }
      finally
      {
        loading = false;
      }
      // Cleared after the order is shown, so OnItemChanged handlers see an editor with no pending
      // edits.
      dataChanged = false;
      if (OnItemChanged != null)
        OnItemChanged(this, EventArgs.Empty);
    }

    public void ActiveLanguageChanged()
    {
    }

    public void DefaultCurrencyChanged()
    {
    }

    /// <summary>
    /// Writes the state and the comment (the addresses are written as they are typed) and saves the order with its
    /// addresses; an order changed meanwhile by someone else is reported (EObjectOldVersion).
    /// </summary>
    public bool UpdateObject(bool showMessage, bool checkVersion)
    {
      // With no order there is nothing to save, and the caller gets false.
      if (order == null)
        return false;
      order.PrepareForUpdate();
      // With no selection, or with an item that isn't a short, the order keeps its current state.
      if (cbStatus.SelectedItem is short)
        order.State = (short)cbStatus.SelectedItem;
      order.Note = tbComment.Text;
      try
      {
        // Addresses are saved before the order, each with the same version check. A null address
        // is skipped.
        if (order.DeliveryAddress != null)
          order.DeliveryAddress.Save(checkVersion);
        if (order.InvoiceAddress != null)
          order.InvoiceAddress.Save(checkVersion);
        order.Save(checkVersion);
      }
      catch (EObjectOldVersion)
      {
        // On a version conflict, the message from language strings 204 and 205 is shown and false
        // is returned with dataChanged still set. Other exceptions reach the caller.
        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(204), infrastructure.LanguageManager.GetString(205), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return false;
      }
      dataChanged = false;
      return true;
    }

    public void DataChanged()
    {
      // Events raised while an order is being shown are not edits.
      if (loading)
        return;
      dataChanged = true;
      if (masterEditForm != null)
        masterEditForm.DataChanged();
    }

    /// <summary>
    /// Orders come from the shop; the editor makes none.
    /// </summary>
    public BaseBusinessObject CreateNewItem()
    {
      return null;
    }

    public void FocusDefaultControl()
    {
      cbStatus.Focus();
    }

    public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
    {
      return item;
    }

    public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
    {
      return false;
    }

    public void MasterFormClosing()
    {
    }

    public void BeforeMasterFormClosing()
    {
    }

    #endregion

    #region Showing the order

    private string text(int id, string defaultText)
    {
      // Returns defaultText when the lookup gives null or empty, so a missing translation keeps
      // the designer's caption.
      string value = infrastructure.LanguageManager.GetString(id);
      return string.IsNullOrEmpty(value) ? defaultText : value;
    }

    private static string price(double value)
    {
      // Two decimals with group separators in the current culture. Example: 1234.5 gives
      // "1,234.50" under en-US and "1 234,50" under cs-CZ.
      return value.ToString("N2", CultureInfo.CurrentCulture);
    }

    private void showOrder()
    {
      if (order == null)
        return;
      leOrderNumber.Text = order.OrderNumber;
      dtpCreatedOn.Value = order.CreatedOn;
      // This only selects something if UpdateGUI put an equal short value into the list.
      cbStatus.SelectedItem = order.State;
      Account account = order.Account;
      // The contact address comes from the account's subject. Without an account or subject, the
      // boxes are emptied.
      oaecContactAddress.Address = account != null && account.Subject != null ? account.Subject.ContactAddress : null;
      lbGoToAccount.Visible = account != null;
      if (account != null)
        lbGoToAccount.Text = account.Username;
      oaecDeliveryAddress.Address = order.DeliveryAddress;
      oaecInvoiceAddress.Address = order.InvoiceAddress;
      leDeliveryMethod.Text = order.DeliveryMethod != null ? order.DeliveryMethod.Name : string.Empty;
      lePayment.Text = order.PaymentMethod != null ? order.PaymentMethod.Name : string.Empty;
      // The totals are summed from the items, not read from the order. Example: items priced 100
      // and 50 net, and 121 and 60.5 with VAT, give 150.00 and 181.50.
      double total = 0, totalWithVat = 0;
      StringBuilder html = new StringBuilder("<html><body><table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
      for (int i = 0; i < order.OrderedProducts.Count; i++)
      {
        OrderedProduct item = order.OrderedProducts[i];
        total += item.AllPiecesPrice;
        totalWithVat += item.AllPiecesPriceWithVAT;
        // Texts are HTML-encoded, so a name containing < or & can't break the table markup. The
        // price columns show the piece price and the all-pieces price with VAT.
        html.AppendFormat("<tr><td>{0}</td><td>{1}</td><td align=\"right\">{2} {3}</td><td align=\"right\">{4}</td><td align=\"right\">{5}</td></tr>",
          WebUtility.HtmlEncode(item.CatalogueNumber), WebUtility.HtmlEncode(item.ProductNameForMerch), item.Pieces, WebUtility.HtmlEncode(item.MeasurementUnit),
          price(item.PiecePriceWithVAT), price(item.AllPiecesPriceWithVAT));
      }
      html.Append("</table></body></html>");
      wbOrderedProducts.DocumentText = html.ToString();
      // The price and the total price show the same net sum, and the two VAT fields show the same
      // gross sum.
      cePrice.Text = ceTotalPrice.Text = price(total);
      cePriceVAT.Text = ceTotalPriceVAT.Text = price(totalWithVat);
      // Both comment boxes are set directly here. tbComment_TextChanged skips its copy while
      // loading is set.
      tbComment.Text = tbComment2.Text = order.Note;
      // Setting ObjectLog makes each history list reload its rows from this order.
      fullHistoryControl.ObjectLog = order;
      stateHistoryControl.ObjectLog = order;
    }

    /// <summary>
    /// The state's name: a custom state of the shop by its mapping, a built-in one by its text (also the order list's).
    /// </summary>
    internal static string stateName(OrderStateMappings stateMappings, object item)
    {
      // Example: a custom state 42 with a mapped name shows that name. A value with no mapping and
      // no enum member shows "42", from Enum.ToString.
      if (!(item is short))
        return string.Empty;
      short state = (short)item;
      string name = stateMappings != null ? stateMappings.GetStateName(state) : null;
      return string.IsNullOrEmpty(name) ? ((EnumOrderState)state).ToString() : name;
    }

    private static void drawComboItem(ComboBox combo, DrawItemEventArgs e, string text)
    {
      // The combo boxes are owner-drawn. e.Index is -1 when nothing is selected, so only the
      // background and focus rectangle are drawn. A selected item uses the highlight text colour.
      e.DrawBackground();
      if (e.Index >= 0)
        TextRenderer.DrawText(e.Graphics, text, combo.Font, e.Bounds, (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : combo.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
      e.DrawFocusRectangle();
    }

    #endregion

    #region Event handlers

    private void cbStatus_DrawItem(object sender, DrawItemEventArgs e)
    {
      // Items are short state values, and stateName turns each one into its display name.
      drawComboItem(cbStatus, e, e.Index >= 0 ? stateName(stateMappings, cbStatus.Items[e.Index]) : string.Empty);
    }

    private void cbStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    private void btnResetOrderState_Click(object sender, EventArgs e)
    {
      // The stored state is selected again. This raises SelectedIndexChanged, so the editor is
      // still marked as changed.
      if (order != null)
        cbStatus.SelectedItem = order.State;
    }

    private void btnStateHistory_Click(object sender, EventArgs e)
    {
      // Shows or hides the state history list on each click.
      stateHistoryControl.Visible = !stateHistoryControl.Visible;
    }

    private void tbComment_TextChanged(object sender, EventArgs e)
    {
      // Edits are mirrored into the second comment box. showOrder fills both boxes itself, so
      // nothing is mirrored while loading.
      if (!loading)
        tbComment2.Text = tbComment.Text;
      DataChanged();
    }

    private void tbComment_Leave(object sender, EventArgs e)
    {
      // Trimming raises TextChanged only when the text actually changes, and then marks the order
      // as changed.
      tbComment.Text = tbComment.Text.Trim();
    }

    private void btnMaximizeComment_Click(object sender, EventArgs e)
    {
      tabControl1.SelectedTab = tpComment;
      tbComment.Focus();
    }

    /// <summary>
    /// Shared handler: any text box wired to it marks the order as changed.
    /// </summary>
    private void TextBoxTextChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    private void oaecDeliveryAddress_DataChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    private void oaecInvoiceAddress_DataChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    private void oaecDeliveryAddress_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // Double-clicking the delivery address switches to the order tab.
      tabControl1.SelectedTab = tpOrder;
    }

    /// <summary>
    /// Opens the customer in the Accounts module's editor.
    /// </summary>
    private void lbGoToAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The call goes through the inter-module invoker to the Accounts module's ShowAccount
      // method, with the order's account.
      if (order != null && order.Account != null)
        infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(InstanceInfo.AccountsModuleGuid, "ShowAccount", order.Account);
    }

    private void processingReasonsControl_DataChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    private void orderChangesControl_OnCommitted(object sender, EventArgs e)
    {
      // After a commit the bar is hidden, and the master form reloads the current order so the
      // editor shows the saved content.
      orderChangesControl.Visible = false;
      if (masterEditForm != null)
        masterEditForm.RefreshActualItem();
    }

    private void orderChangesControl_OnStateChanged(object sender, EventArgs e)
    {
      orderChangesControl.Visible = false;
    }

    private void orderChangesControl_VisibleChanged(object sender, EventArgs e)
    {
      // The tabs are disabled for as long as the changes bar is visible.
      tabControl1.Enabled = !orderChangesControl.Visible;
    }

    /// <summary>
    /// about:blank must be allowed through, because setting DocumentText navigates there first.
    /// Blocking it would stop the product list from loading.
    /// </summary>
    private void wbOrderedProducts_Navigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      // the list is the editor's own page; links in it are not followed
      if (e.Url != null && e.Url.ToString() != "about:blank")
        e.Cancel = true;
    }

    private void wbOrderedProducts_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Keys are not taken as input by the browser, so the form still handles them as dialog keys.
      e.IsInputKey = false;
    }

    /// <summary>
    /// These handlers are empty, so changing these values never calls DataChanged and doesn't mark
    /// the order as changed.
    /// </summary>
    private void dtpCreatedOn_ValueChanged(object sender, EventArgs e) { }
    private void dtpAccepted_ValueChanged(object sender, EventArgs e) { }
    private void dtpExecuted_ValueChanged(object sender, EventArgs e) { }
    private void dtpPaymentAccepted_ValueChanged(object sender, EventArgs e) { }
    private void dtpPaymentIssued_ValueChanged(object sender, EventArgs e) { }
    private void tpOrder_Resize(object sender, EventArgs e) { }
    private void tabControl1_Move(object sender, EventArgs e) { }
    private void tpOrder_MouseDoubleClick(object sender, MouseEventArgs e) { }

    private void pbVATInfo_Click(object sender, EventArgs e)
    {
      // Shows the VAT country text as a tooltip over the info icon.
      mkToolTip1.Show(leVATCountry.Text, pbVATInfo);
    }

    private void cbPreorder_CheckedChanged(object sender, EventArgs e) { }
    private void cbVATFree_CheckedChanged(object sender, EventArgs e) { }
    private void cbAccounted_CheckedChanged(object sender, EventArgs e) { }
    private void cbCancelRequested_CheckedChanged(object sender, EventArgs e) { }
    private void leVarSymbol_Leave(object sender, EventArgs e) { }
    private void lShippingCode_Leave(object sender, EventArgs e) { }
    private void tsActionsMenuItem_VisibleChanged(object sender, EventArgs e) { }

    #endregion

    #region Server actions (hidden: parcels, payments, order changes, download links, surcharges)

    private void cbDeliveryMethodStatus_DrawItem(object sender, DrawItemEventArgs e)
    {
      // Items are drawn with their plain string form.
      drawComboItem(cbDeliveryMethodStatus, e, e.Index >= 0 ? Convert.ToString(cbDeliveryMethodStatus.Items[e.Index]) : string.Empty);
    }

    private void cbPaymentState_DrawItem(object sender, DrawItemEventArgs e)
    {
      drawComboItem(cbPaymentState, e, e.Index >= 0 ? Convert.ToString(cbPaymentState.Items[e.Index]) : string.Empty);
    }

    /// <summary>
    /// These handlers are empty: the controls they serve are hidden in the constructor.
    /// </summary>
    private void cbDeliveryMethodStatus_SelectedIndexChanged(object sender, EventArgs e) { }
    private void cbPaymentState_SelectedIndexChanged(object sender, EventArgs e) { }
    private void btnChangeDelivery_Click(object sender, EventArgs e) { }
    private void btnResetDelivery_Click(object sender, EventArgs e) { }
    private void btnResetPayment_Click(object sender, EventArgs e) { }
    private void btnPaymentStateHistory_Click(object sender, EventArgs e) { }
    private void btnFinishPayment_Click(object sender, EventArgs e) { }
    private void btnShowAdditionalPayments_Click(object sender, EventArgs e) { }
    private void btnShowFoldedParcels_Click(object sender, EventArgs e) { }
    private void btnCreateDeliveringParcels_Click(object sender, EventArgs e) { }
    private void btnAddItem_Click(object sender, EventArgs e) { }
    private void tsParcels_ItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
    private void tsBtnParcelsRegistered_ButtonClick(object sender, EventArgs e) { }
    private void tsBtnParcelsRegistered_Click(object sender, EventArgs e) { }
    private void tsBtnParcelsRegistered_DefaultItemChanged(object sender, EventArgs e) { }
    private void tsBtnPrintLabels_Click(object sender, EventArgs e) { }
    private void tsBtnUploadAgain_Click(object sender, EventArgs e) { }
    private void tsBtnChangeParcelsCount_Click(object sender, EventArgs e) { }
    private void tsBtnEditParcel_Click(object sender, EventArgs e) { }
    private void tsBtnShowParcels_Click(object sender, EventArgs e) { }
    private void tsBtnCancelParcels_Click(object sender, EventArgs e) { }
    private void tsBtnTrackParcels_Click(object sender, EventArgs e) { }
    private void tsBtnCreateNewDeliveringParcels_Click(object sender, EventArgs e) { }
    private void tsChangeOrder_Click(object sender, EventArgs e) { }
    private void tsAddProduct_Click(object sender, EventArgs e) { }
    private void tsMenuSendNewDownloadLinks_Click(object sender, EventArgs e) { }
    private void tsFinishPayment_Click(object sender, EventArgs e) { }
    private void tsRevertOrRefundPayment_Click(object sender, EventArgs e) { }
    private void tsReturnPartOfPayment_Click(object sender, EventArgs e) { }
    private void ctxMenuEditItem_ItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
    private void dgwExtraPay_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) { }

    #endregion

    protected override void Dispose(bool disposing)
    {
      // The designer's components container is released before the base class disposes the
      // controls.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
  }
}
