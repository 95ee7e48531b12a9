/*
 * Lays out the order editor as seven tabs (order, products, comment, surcharges, optional fields,
 * personal data, history), plus an actions toolbar and an order-changes strip, and hooks their
 * events to handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.ExchangeClient.Delivery;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.Modules.Orders.OrderChanges;
using Quaretix.InShop.Designer.Modules.Orders.WebPageResources;
using Quaretix.InShop.Designer.SharedUtils;
using Quaretix.InShop.Designer.SharedUtils.AuxForms;
using Quaretix.InShop.Designer.SharedUtils.Validation;
using Quaretix.InShop.ExchangeClientControl.Delivery;
using Quaretix.InShop.Services.Orders;
using Quaretix.InShop.Services.Orders.EET;

namespace Quaretix.InShop.Designer.Modules.Orders
{
  public partial class OrdersCodebookEdit: UserControl, IMasterEditControl, IAcceptIntegratedModuleEditor
  {
    /// <summary>
    /// Layout stays suspended until setup ends. orderChangesControl is added after the Fill-docked
    /// tab control so it docks to the top first.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrdersCodebookEdit));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tpOrder = new System.Windows.Forms.TabPage();
      this.gbRemark = new System.Windows.Forms.GroupBox();
      this.stateHistoryControl = new Quaretix.InShop.Designer.Codebooks.ObjectLogControl();
      this.btnMaximizeComment = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
      this.tbComment2 = new System.Windows.Forms.TextBox();
      this.gbContactAddress = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.oaecContactAddress = new Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl();
      this.lbGoToAccount = new System.Windows.Forms.LinkLabel();
      this.gbDeliveryAddress = new System.Windows.Forms.GroupBox();
      this.oaecDeliveryAddress = new Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl();
      this.gbInvoiceAddress = new System.Windows.Forms.GroupBox();
      this.oaecInvoiceAddress = new Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl();
      this.gbPostage = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.panel4 = new System.Windows.Forms.Panel();
      this.btnChangeDelivery = new System.Windows.Forms.Button();
      this.leDeliveryPoint = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lShippingCode = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.btnResetDelivery = new System.Windows.Forms.Button();
      this.cbDeliveryMethodStatus = new System.Windows.Forms.ComboBox();
      this.lblDeliveryMethodStatus = new System.Windows.Forms.Label();
      this.ulPostage = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.leDeliveryMethod = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePostageVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePostagePriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePostagePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.panel5 = new System.Windows.Forms.Panel();
      this.pnlParcels = new System.Windows.Forms.Panel();
      this.lblParcelsStatus = new System.Windows.Forms.Label();
      this.tsParcels = new System.Windows.Forms.ToolStrip();
      this.tsBtnParcelsRegistered = new System.Windows.Forms.ToolStripSplitButton();
      this.tsBtnPrintLabels = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnUploadAgain = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnChangeParcelsCount = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnEditParcel = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnShowParcels = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnCancelParcels = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnTrackParcels = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBtnCreateNewDeliveringParcels = new System.Windows.Forms.ToolStripMenuItem();
      this.btnCreateDeliveringParcels = new System.Windows.Forms.Button();
      this.lblPackages = new System.Windows.Forms.Label();
      this.numPackagesCount = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
      this.pbParcelsState = new System.Windows.Forms.PictureBox();
      this.lePackingVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePackingPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.leDeliveryMethodPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.leDeliveryMethodPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePackingPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.btnShowFoldedParcels = new System.Windows.Forms.Button();
      this.ulPacking = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.gbPayment = new System.Windows.Forms.GroupBox();
      this.lblAdditionalPaymentsStatus = new System.Windows.Forms.Label();
      this.lblAdditionalPayments = new System.Windows.Forms.Label();
      this.btnShowAdditionalPayments = new System.Windows.Forms.Button();
      this.btnPaymentStateHistory = new System.Windows.Forms.Button();
      this.lblEETIsPostponed = new System.Windows.Forms.Label();
      this.pnlEETDoc = new System.Windows.Forms.Panel();
      this.lblEETFIKMissing = new System.Windows.Forms.Label();
      this.leEETBKP = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.leEETFIK = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.leEETDocNum = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.btnResetPayment = new System.Windows.Forms.Button();
      this.cbPaymentState = new System.Windows.Forms.ComboBox();
      this.leVarSymbol = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.dtpPaymentAccepted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
      this.dtpPaymentIssued = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
      this.lePaymentVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePaymentPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePaymentPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lePayment = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.pnlEETMessages = new System.Windows.Forms.Panel();
      this.lblEETMessage = new System.Windows.Forms.Label();
      this.lblCaptionEET = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.lblPaymentState = new System.Windows.Forms.Label();
      this.btnFinishPayment = new System.Windows.Forms.Button();
      this.gbPrices = new System.Windows.Forms.GroupBox();
      this.ceTotalPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.ceTotalPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.cePriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.cePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.gbParams = new System.Windows.Forms.GroupBox();
      this.btnStateHistory = new System.Windows.Forms.Button();
      this.pbVATInfo = new System.Windows.Forms.PictureBox();
      this.cbVATFree = new System.Windows.Forms.CheckBox();
      this.leVATCountry = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.pbAuctionProvider = new System.Windows.Forms.PictureBox();
      this.lbAuctionTransaction = new System.Windows.Forms.LinkLabel();
      this.btnResetOrderState = new System.Windows.Forms.Button();
      this.cbPreorder = new System.Windows.Forms.CheckBox();
      this.leOrderNumber = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.cbAccounted = new System.Windows.Forms.CheckBox();
      this.cbCancelRequested = new System.Windows.Forms.CheckBox();
      this.cbStatus = new System.Windows.Forms.ComboBox();
      this.dtpCreatedOn = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
      this.lblStatus = new System.Windows.Forms.Label();
      this.dtpAccepted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
      this.dtpExecuted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
      this.tpProducts = new System.Windows.Forms.TabPage();
      this.wbOrderedProducts = new System.Windows.Forms.WebBrowser();
      this.pnlChangeOrder = new System.Windows.Forms.Panel();
      this.btnAddItem = new System.Windows.Forms.Button();
      this.tpComment = new System.Windows.Forms.TabPage();
      this.tbComment = new System.Windows.Forms.TextBox();
      this.tbExtraPay = new System.Windows.Forms.TabPage();
      this.panel6 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.panel7 = new System.Windows.Forms.Panel();
      this.dgwExtraPay = new System.Windows.Forms.DataGridView();
      this.colText = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colValueWithVat = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.stripExtraPay = new System.Windows.Forms.ToolStrip();
      this.toolStripExtraPayLabel = new System.Windows.Forms.ToolStripLabel();
      this.tpOptionalFields = new System.Windows.Forms.TabPage();
      this.tpPersonalData = new System.Windows.Forms.TabPage();
      this.processingReasonsControl = new Quaretix.InShop.Designer.Codebooks.GDPR.AssignedProcessingReasonsControl();
      this.tpHistory = new System.Windows.Forms.TabPage();
      this.fullHistoryControl = new Quaretix.InShop.Designer.Codebooks.ObjectLogControl();
      this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
      this.ctxMenuEditItem = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.tsMenuEditItemCount = new System.Windows.Forms.ToolStripMenuItem();
      this.tsMenuRemoveItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tsRestoreRemovedItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripActions = new System.Windows.Forms.ToolStrip();
      this.tsBtnActions = new System.Windows.Forms.ToolStripDropDownButton();
      this.tsMenuSendNewDownloadLinks = new System.Windows.Forms.ToolStripMenuItem();
      this.tsChangeOrder = new System.Windows.Forms.ToolStripMenuItem();
      this.tsAddProduct = new System.Windows.Forms.ToolStripMenuItem();
      this.orderChangesControl = new Quaretix.InShop.Designer.Modules.Orders.OrderChanges.OrderChangesControl();
      this.ctxPaymentMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.tsFinishPayment = new System.Windows.Forms.ToolStripMenuItem();
      this.tsRevertOrRefundPayment = new System.Windows.Forms.ToolStripMenuItem();
      this.tsReturnPartOfPayment = new System.Windows.Forms.ToolStripMenuItem();
      this.tabControl1.SuspendLayout();
      this.tpOrder.SuspendLayout();
      this.gbRemark.SuspendLayout();
      this.gbContactAddress.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.gbDeliveryAddress.SuspendLayout();
      this.gbInvoiceAddress.SuspendLayout();
      this.gbPostage.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.panel4.SuspendLayout();
      this.panel5.SuspendLayout();
      this.pnlParcels.SuspendLayout();
      this.tsParcels.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numPackagesCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbParcelsState)).BeginInit();
      this.gbPayment.SuspendLayout();
      this.pnlEETDoc.SuspendLayout();
      this.pnlEETMessages.SuspendLayout();
      this.gbPrices.SuspendLayout();
      this.gbParams.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbVATInfo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAuctionProvider)).BeginInit();
      this.tpProducts.SuspendLayout();
      this.pnlChangeOrder.SuspendLayout();
      this.tpComment.SuspendLayout();
      this.tbExtraPay.SuspendLayout();
      this.panel6.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel7.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgwExtraPay)).BeginInit();
      this.stripExtraPay.SuspendLayout();
      this.tpPersonalData.SuspendLayout();
      this.tpHistory.SuspendLayout();
      this.ctxMenuEditItem.SuspendLayout();
      this.toolStripActions.SuspendLayout();
      this.ctxPaymentMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tpOrder);
      this.tabControl1.Controls.Add(this.tpProducts);
      this.tabControl1.Controls.Add(this.tpComment);
      this.tabControl1.Controls.Add(this.tbExtraPay);
      this.tabControl1.Controls.Add(this.tpOptionalFields);
      this.tabControl1.Controls.Add(this.tpPersonalData);
      this.tabControl1.Controls.Add(this.tpHistory);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.Location = new System.Drawing.Point(0, 83);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(1061, 765);
      this.tabControl1.TabIndex = 0;
      this.tabControl1.Move += new System.EventHandler(this.tabControl1_Move);
      // 
      // tpOrder
      // 
      this.tpOrder.AutoScroll = true;
      this.tpOrder.Controls.Add(this.gbRemark);
      this.tpOrder.Controls.Add(this.gbContactAddress);
      this.tpOrder.Controls.Add(this.gbDeliveryAddress);
      this.tpOrder.Controls.Add(this.gbInvoiceAddress);
      this.tpOrder.Controls.Add(this.gbPostage);
      this.tpOrder.Controls.Add(this.gbPayment);
      this.tpOrder.Controls.Add(this.gbPrices);
      this.tpOrder.Controls.Add(this.gbParams);
      this.tpOrder.Location = new System.Drawing.Point(4, 30);
      this.tpOrder.Name = "tpOrder";
      this.tpOrder.Padding = new System.Windows.Forms.Padding(3);
      this.tpOrder.Size = new System.Drawing.Size(1053, 731);
      this.tpOrder.TabIndex = 0;
      this.tpOrder.Text = "tpBacis";
      this.tpOrder.UseVisualStyleBackColor = true;
      this.tpOrder.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tpOrder_MouseDoubleClick);
      this.tpOrder.Resize += new System.EventHandler(this.tpOrder_Resize);
      // 
      // gbRemark
      // 
      this.gbRemark.Controls.Add(this.stateHistoryControl);
      this.gbRemark.Controls.Add(this.btnMaximizeComment);
      this.gbRemark.Controls.Add(this.tbComment2);
      this.gbRemark.Location = new System.Drawing.Point(801, 381);
      this.gbRemark.Name = "gbRemark";
      this.gbRemark.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.gbRemark.Size = new System.Drawing.Size(228, 286);
      this.gbRemark.TabIndex = 138;
      this.gbRemark.TabStop = false;
      this.gbRemark.Text = "Poznámka";
      // 
      // stateHistoryControl
      // 
      this.stateHistoryControl.Infrastructure = null;
      this.stateHistoryControl.Location = new System.Drawing.Point(29, 64);
      this.stateHistoryControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.stateHistoryControl.Name = "stateHistoryControl";
      this.stateHistoryControl.ObjectLog = null;
      this.stateHistoryControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.stateHistoryControl.Size = new System.Drawing.Size(967, 165);
      this.stateHistoryControl.TabIndex = 0;
      this.stateHistoryControl.Visible = false;
      // 
      // btnMaximizeComment
      // 
      this.btnMaximizeComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnMaximizeComment.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
      this.btnMaximizeComment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnMaximizeComment.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.arrow_out;
      this.btnMaximizeComment.Location = new System.Drawing.Point(207, 3);
      this.btnMaximizeComment.Name = "btnMaximizeComment";
      this.btnMaximizeComment.Size = new System.Drawing.Size(21, 21);
      this.btnMaximizeComment.TabIndex = 19;
      this.btnMaximizeComment.UseVisualStyleBackColor = true;
      this.btnMaximizeComment.Click += new System.EventHandler(this.btnMaximizeComment_Click);
      // 
      // tbComment2
      // 
      this.tbComment2.BackColor = System.Drawing.SystemColors.Window;
      this.tbComment2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbComment2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbComment2.Location = new System.Drawing.Point(3, 30);
      this.tbComment2.Multiline = true;
      this.tbComment2.Name = "tbComment2";
      this.tbComment2.ReadOnly = true;
      this.tbComment2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbComment2.Size = new System.Drawing.Size(222, 253);
      this.tbComment2.TabIndex = 18;
      // 
      // gbContactAddress
      // 
      this.gbContactAddress.Controls.Add(this.tableLayoutPanel1);
      this.gbContactAddress.Location = new System.Drawing.Point(769, 6);
      this.gbContactAddress.Name = "gbContactAddress";
      this.gbContactAddress.Size = new System.Drawing.Size(260, 368);
      this.gbContactAddress.TabIndex = 137;
      this.gbContactAddress.TabStop = false;
      this.gbContactAddress.Text = "Kontaktni adresa";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.oaecContactAddress, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.lbGoToAccount, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 23);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(254, 342);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // oaecContactAddress
      // 
      this.oaecContactAddress.Compact = false;
      this.oaecContactAddress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.oaecContactAddress.Enabled = false;
      this.oaecContactAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.oaecContactAddress.Location = new System.Drawing.Point(4, 5);
      this.oaecContactAddress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.oaecContactAddress.MinHeight = 319;
      this.oaecContactAddress.Name = "oaecContactAddress";
      this.oaecContactAddress.ReadOnly = false;
      this.oaecContactAddress.Size = new System.Drawing.Size(246, 315);
      this.oaecContactAddress.TabIndex = 0;
      // 
      // lbGoToAccount
      // 
      this.lbGoToAccount.AutoSize = true;
      this.lbGoToAccount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lbGoToAccount.Location = new System.Drawing.Point(3, 325);
      this.lbGoToAccount.Name = "lbGoToAccount";
      this.lbGoToAccount.Size = new System.Drawing.Size(83, 17);
      this.lbGoToAccount.TabIndex = 1;
      this.lbGoToAccount.TabStop = true;
      this.lbGoToAccount.Text = "linkLabel1";
      this.lbGoToAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbGoToAccount_LinkClicked);
      // 
      // gbDeliveryAddress
      // 
      this.gbDeliveryAddress.Controls.Add(this.oaecDeliveryAddress);
      this.gbDeliveryAddress.Location = new System.Drawing.Point(503, 6);
      this.gbDeliveryAddress.Name = "gbDeliveryAddress";
      this.gbDeliveryAddress.Size = new System.Drawing.Size(260, 368);
      this.gbDeliveryAddress.TabIndex = 1;
      this.gbDeliveryAddress.TabStop = false;
      this.gbDeliveryAddress.Text = "Dorucovaci adresa";
      // 
      // oaecDeliveryAddress
      // 
      this.oaecDeliveryAddress.Compact = false;
      this.oaecDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.oaecDeliveryAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.oaecDeliveryAddress.Location = new System.Drawing.Point(3, 23);
      this.oaecDeliveryAddress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.oaecDeliveryAddress.MinHeight = 319;
      this.oaecDeliveryAddress.Name = "oaecDeliveryAddress";
      this.oaecDeliveryAddress.ReadOnly = false;
      this.oaecDeliveryAddress.Size = new System.Drawing.Size(254, 342);
      this.oaecDeliveryAddress.TabIndex = 117;
      this.oaecDeliveryAddress.DataChanged += new System.EventHandler<System.EventArgs>(this.oaecDeliveryAddress_DataChanged);
      this.oaecDeliveryAddress.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oaecDeliveryAddress_MouseDoubleClick);
      // 
      // gbInvoiceAddress
      // 
      this.gbInvoiceAddress.Controls.Add(this.oaecInvoiceAddress);
      this.gbInvoiceAddress.Location = new System.Drawing.Point(237, 6);
      this.gbInvoiceAddress.Name = "gbInvoiceAddress";
      this.gbInvoiceAddress.Size = new System.Drawing.Size(260, 368);
      this.gbInvoiceAddress.TabIndex = 136;
      this.gbInvoiceAddress.TabStop = false;
      this.gbInvoiceAddress.Text = "Fakturacni adresa";
      // 
      // oaecInvoiceAddress
      // 
      this.oaecInvoiceAddress.Compact = false;
      this.oaecInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.oaecInvoiceAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.oaecInvoiceAddress.Location = new System.Drawing.Point(3, 23);
      this.oaecInvoiceAddress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.oaecInvoiceAddress.MinHeight = 319;
      this.oaecInvoiceAddress.Name = "oaecInvoiceAddress";
      this.oaecInvoiceAddress.ReadOnly = false;
      this.oaecInvoiceAddress.Size = new System.Drawing.Size(254, 342);
      this.oaecInvoiceAddress.TabIndex = 0;
      this.oaecInvoiceAddress.DataChanged += new System.EventHandler<System.EventArgs>(this.oaecInvoiceAddress_DataChanged);
      // 
      // gbPostage
      // 
      this.gbPostage.Controls.Add(this.tableLayoutPanel2);
      this.gbPostage.Location = new System.Drawing.Point(294, 455);
      this.gbPostage.Name = "gbPostage";
      this.gbPostage.Size = new System.Drawing.Size(501, 221);
      this.gbPostage.TabIndex = 16;
      this.gbPostage.TabStop = false;
      this.gbPostage.Text = "Dorucovaci metoda";
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.88235F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.11765F));
      this.tableLayoutPanel2.Controls.Add(this.panel4, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.panel5, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 23);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(495, 195);
      this.tableLayoutPanel2.TabIndex = 16;
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.btnChangeDelivery);
      this.panel4.Controls.Add(this.leDeliveryPoint);
      this.panel4.Controls.Add(this.lShippingCode);
      this.panel4.Controls.Add(this.btnResetDelivery);
      this.panel4.Controls.Add(this.cbDeliveryMethodStatus);
      this.panel4.Controls.Add(this.lblDeliveryMethodStatus);
      this.panel4.Controls.Add(this.ulPostage);
      this.panel4.Controls.Add(this.leDeliveryMethod);
      this.panel4.Controls.Add(this.lePostageVAT);
      this.panel4.Controls.Add(this.lePostagePriceVAT);
      this.panel4.Controls.Add(this.lePostagePrice);
      this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel4.Location = new System.Drawing.Point(0, 0);
      this.panel4.Margin = new System.Windows.Forms.Padding(0);
      this.panel4.Name = "panel4";
      this.panel4.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.panel4.Size = new System.Drawing.Size(276, 195);
      this.panel4.TabIndex = 0;
      // 
      // btnChangeDelivery
      // 
      this.btnChangeDelivery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnChangeDelivery.Location = new System.Drawing.Point(253, 3);
      this.btnChangeDelivery.Name = "btnChangeDelivery";
      this.btnChangeDelivery.Size = new System.Drawing.Size(20, 22);
      this.btnChangeDelivery.TabIndex = 124;
      this.btnChangeDelivery.Text = "…";
      this.btnChangeDelivery.UseVisualStyleBackColor = true;
      this.btnChangeDelivery.Visible = false;
      this.btnChangeDelivery.Click += new System.EventHandler(this.btnChangeDelivery_Click);
      // 
      // leDeliveryPoint
      // 
      this.leDeliveryPoint.AcceptsReturn = true;
      this.leDeliveryPoint.AcceptsTab = true;
      this.leDeliveryPoint.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.leDeliveryPoint.BackColor = System.Drawing.SystemColors.Control;
      this.leDeliveryPoint.ClearButtonVisible = false;
      this.leDeliveryPoint.ClearOnBack = false;
      this.leDeliveryPoint.EmptyText = "";
      this.leDeliveryPoint.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryPoint.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryPoint.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leDeliveryPoint.LabelSpacing = 8;
      this.leDeliveryPoint.LabelText = "Výdejní místo";
      this.leDeliveryPoint.Location = new System.Drawing.Point(95, 25);
      this.leDeliveryPoint.Name = "leDeliveryPoint";
      this.leDeliveryPoint.ReadOnly = true;
      this.leDeliveryPoint.Size = new System.Drawing.Size(174, 27);
      this.leDeliveryPoint.TabIndex = 117;
      this.leDeliveryPoint.Text = "Dobirka";
      this.leDeliveryPoint.Visible = false;
      // 
      // lShippingCode
      // 
      this.lShippingCode.AcceptsReturn = true;
      this.lShippingCode.AcceptsTab = true;
      this.lShippingCode.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.lShippingCode.BackColor = System.Drawing.SystemColors.Window;
      this.lShippingCode.ClearButtonVisible = false;
      this.lShippingCode.ClearOnBack = false;
      this.lShippingCode.EmptyText = "";
      this.lShippingCode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lShippingCode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lShippingCode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lShippingCode.LabelSpacing = 8;
      this.lShippingCode.LabelText = "Expediční kód";
      this.lShippingCode.Location = new System.Drawing.Point(93, 75);
      this.lShippingCode.Name = "lShippingCode";
      this.lShippingCode.Size = new System.Drawing.Size(176, 27);
      this.lShippingCode.TabIndex = 110;
      this.lShippingCode.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
      this.lShippingCode.Leave += new System.EventHandler(this.lShippingCode_Leave);
      // 
      // btnResetDelivery
      // 
      this.btnResetDelivery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnResetDelivery.Location = new System.Drawing.Point(250, 50);
      this.btnResetDelivery.Name = "btnResetDelivery";
      this.btnResetDelivery.Size = new System.Drawing.Size(20, 22);
      this.btnResetDelivery.TabIndex = 104;
      this.btnResetDelivery.Text = "٭";
      this.btnResetDelivery.UseVisualStyleBackColor = true;
      this.btnResetDelivery.Click += new System.EventHandler(this.btnResetDelivery_Click);
      // 
      // cbDeliveryMethodStatus
      // 
      this.cbDeliveryMethodStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbDeliveryMethodStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbDeliveryMethodStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbDeliveryMethodStatus.FormattingEnabled = true;
      this.cbDeliveryMethodStatus.Location = new System.Drawing.Point(93, 50);
      this.cbDeliveryMethodStatus.Name = "cbDeliveryMethodStatus";
      this.cbDeliveryMethodStatus.Size = new System.Drawing.Size(151, 28);
      this.cbDeliveryMethodStatus.TabIndex = 99;
      this.cbDeliveryMethodStatus.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbDeliveryMethodStatus_DrawItem);
      this.cbDeliveryMethodStatus.SelectedIndexChanged += new System.EventHandler(this.cbDeliveryMethodStatus_SelectedIndexChanged);
      // 
      // lblDeliveryMethodStatus
      // 
      this.lblDeliveryMethodStatus.Location = new System.Drawing.Point(6, 53);
      this.lblDeliveryMethodStatus.Name = "lblDeliveryMethodStatus";
      this.lblDeliveryMethodStatus.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
      this.lblDeliveryMethodStatus.Size = new System.Drawing.Size(87, 13);
      this.lblDeliveryMethodStatus.TabIndex = 98;
      this.lblDeliveryMethodStatus.Text = "Stav dopravy";
      this.lblDeliveryMethodStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ulPostage
      // 
      this.ulPostage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ulPostage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.ulPostage.GradientEndColor = System.Drawing.Color.Transparent;
      this.ulPostage.GradientHeight = 1;
      this.ulPostage.GradientLength = 80;
      this.ulPostage.GradientStartColor = System.Drawing.SystemColors.ControlDark;
      this.ulPostage.LineStartLeft = 0;
      this.ulPostage.LineStartTop = 14;
      this.ulPostage.Location = new System.Drawing.Point(3, 110);
      this.ulPostage.Name = "ulPostage";
      this.ulPostage.Size = new System.Drawing.Size(268, 15);
      this.ulPostage.TabIndex = 93;
      this.ulPostage.Text = "Postovne";
      // 
      // leDeliveryMethod
      // 
      this.leDeliveryMethod.AcceptsReturn = true;
      this.leDeliveryMethod.AcceptsTab = true;
      this.leDeliveryMethod.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.leDeliveryMethod.BackColor = System.Drawing.SystemColors.Control;
      this.leDeliveryMethod.ClearButtonVisible = false;
      this.leDeliveryMethod.ClearOnBack = false;
      this.leDeliveryMethod.EmptyText = "";
      this.leDeliveryMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryMethod.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryMethod.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leDeliveryMethod.LabelSpacing = 8;
      this.leDeliveryMethod.LabelText = "Zpusob dopravy";
      this.leDeliveryMethod.Location = new System.Drawing.Point(94, 3);
      this.leDeliveryMethod.Name = "leDeliveryMethod";
      this.leDeliveryMethod.ReadOnly = true;
      this.leDeliveryMethod.Size = new System.Drawing.Size(176, 27);
      this.leDeliveryMethod.TabIndex = 85;
      this.leDeliveryMethod.Text = "Dobirka";
      // 
      // lePostageVAT
      // 
      this.lePostageVAT.AcceptsReturn = true;
      this.lePostageVAT.AcceptsTab = true;
      this.lePostageVAT.BackColor = System.Drawing.SystemColors.Control;
      this.lePostageVAT.ClearButtonVisible = false;
      this.lePostageVAT.ClearOnBack = false;
      this.lePostageVAT.EmptyText = "";
      this.lePostageVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePostageVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePostageVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePostageVAT.LabelSpacing = 8;
      this.lePostageVAT.LabelText = "Sazba DPH";
      this.lePostageVAT.Location = new System.Drawing.Point(171, 174);
      this.lePostageVAT.Name = "lePostageVAT";
      this.lePostageVAT.ReadOnly = true;
      this.lePostageVAT.Size = new System.Drawing.Size(79, 27);
      this.lePostageVAT.TabIndex = 92;
      this.lePostageVAT.Text = "0%";
      this.lePostageVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lePostagePriceVAT
      // 
      this.lePostagePriceVAT.AcceptsReturn = true;
      this.lePostagePriceVAT.AcceptsTab = true;
      this.lePostagePriceVAT.BackColor = System.Drawing.SystemColors.Control;
      this.lePostagePriceVAT.ClearButtonVisible = false;
      this.lePostagePriceVAT.ClearOnBack = false;
      this.lePostagePriceVAT.EmptyText = "";
      this.lePostagePriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePostagePriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePostagePriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePostagePriceVAT.LabelSpacing = 8;
      this.lePostagePriceVAT.LabelText = "Postovne s DPH";
      this.lePostagePriceVAT.Location = new System.Drawing.Point(171, 151);
      this.lePostagePriceVAT.Name = "lePostagePriceVAT";
      this.lePostagePriceVAT.ReadOnly = true;
      this.lePostagePriceVAT.Size = new System.Drawing.Size(79, 27);
      this.lePostagePriceVAT.TabIndex = 91;
      this.lePostagePriceVAT.Text = "0 kc";
      this.lePostagePriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lePostagePrice
      // 
      this.lePostagePrice.AcceptsReturn = true;
      this.lePostagePrice.AcceptsTab = true;
      this.lePostagePrice.BackColor = System.Drawing.SystemColors.Control;
      this.lePostagePrice.ClearButtonVisible = false;
      this.lePostagePrice.ClearOnBack = false;
      this.lePostagePrice.EmptyText = "";
      this.lePostagePrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePostagePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePostagePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePostagePrice.LabelSpacing = 8;
      this.lePostagePrice.LabelText = "Postovne";
      this.lePostagePrice.Location = new System.Drawing.Point(171, 128);
      this.lePostagePrice.Name = "lePostagePrice";
      this.lePostagePrice.ReadOnly = true;
      this.lePostagePrice.Size = new System.Drawing.Size(79, 27);
      this.lePostagePrice.TabIndex = 90;
      this.lePostagePrice.Text = "9999 kc";
      this.lePostagePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // panel5
      // 
      this.panel5.Controls.Add(this.pnlParcels);
      this.panel5.Controls.Add(this.lePackingVAT);
      this.panel5.Controls.Add(this.lePackingPriceVAT);
      this.panel5.Controls.Add(this.leDeliveryMethodPrice);
      this.panel5.Controls.Add(this.leDeliveryMethodPriceVAT);
      this.panel5.Controls.Add(this.lePackingPrice);
      this.panel5.Controls.Add(this.btnShowFoldedParcels);
      this.panel5.Controls.Add(this.ulPacking);
      this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel5.Location = new System.Drawing.Point(276, 0);
      this.panel5.Margin = new System.Windows.Forms.Padding(0);
      this.panel5.Name = "panel5";
      this.panel5.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.panel5.Size = new System.Drawing.Size(219, 195);
      this.panel5.TabIndex = 1;
      // 
      // pnlParcels
      // 
      this.pnlParcels.Controls.Add(this.lblParcelsStatus);
      this.pnlParcels.Controls.Add(this.tsParcels);
      this.pnlParcels.Controls.Add(this.btnCreateDeliveringParcels);
      this.pnlParcels.Controls.Add(this.lblPackages);
      this.pnlParcels.Controls.Add(this.numPackagesCount);
      this.pnlParcels.Controls.Add(this.pbParcelsState);
      this.pnlParcels.Location = new System.Drawing.Point(1, 50);
      this.pnlParcels.Name = "pnlParcels";
      this.pnlParcels.Size = new System.Drawing.Size(218, 56);
      this.pnlParcels.TabIndex = 111;
      // 
      // lblParcelsStatus
      // 
      this.lblParcelsStatus.AutoSize = true;
      this.lblParcelsStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblParcelsStatus.Location = new System.Drawing.Point(41, 26);
      this.lblParcelsStatus.Name = "lblParcelsStatus";
      this.lblParcelsStatus.Size = new System.Drawing.Size(135, 21);
      this.lblParcelsStatus.TabIndex = 107;
      this.lblParcelsStatus.Text = "Balíky připraveny";
      this.lblParcelsStatus.Visible = false;
      // 
      // tsParcels
      // 
      this.tsParcels.Dock = System.Windows.Forms.DockStyle.None;
      this.tsParcels.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.tsParcels.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.tsParcels.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnParcelsRegistered});
      this.tsParcels.Location = new System.Drawing.Point(85, 0);
      this.tsParcels.Name = "tsParcels";
      this.tsParcels.Size = new System.Drawing.Size(166, 32);
      this.tsParcels.TabIndex = 105;
      this.tsParcels.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsParcels_ItemClicked);
      // 
      // tsBtnParcelsRegistered
      // 
      this.tsBtnParcelsRegistered.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnPrintLabels,
            this.tsBtnUploadAgain,
            this.tsBtnChangeParcelsCount,
            this.tsBtnEditParcel,
            this.tsBtnShowParcels,
            this.tsBtnCancelParcels,
            this.tsBtnTrackParcels,
            this.tsBtnCreateNewDeliveringParcels});
      this.tsBtnParcelsRegistered.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnParcelsRegistered.Image")));
      this.tsBtnParcelsRegistered.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsBtnParcelsRegistered.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsBtnParcelsRegistered.Name = "tsBtnParcelsRegistered";
      this.tsBtnParcelsRegistered.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this.tsBtnParcelsRegistered.Size = new System.Drawing.Size(163, 29);
      this.tsBtnParcelsRegistered.Text = "Tisknout štítky";
      this.tsBtnParcelsRegistered.ButtonClick += new System.EventHandler(this.tsBtnParcelsRegistered_ButtonClick);
      this.tsBtnParcelsRegistered.DefaultItemChanged += new System.EventHandler(this.tsBtnParcelsRegistered_DefaultItemChanged);
      this.tsBtnParcelsRegistered.Click += new System.EventHandler(this.tsBtnParcelsRegistered_Click);
      // 
      // tsBtnPrintLabels
      // 
      this.tsBtnPrintLabels.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.printer;
      this.tsBtnPrintLabels.Name = "tsBtnPrintLabels";
      this.tsBtnPrintLabels.Size = new System.Drawing.Size(271, 30);
      this.tsBtnPrintLabels.Text = "Tisknout štítky";
      this.tsBtnPrintLabels.Click += new System.EventHandler(this.tsBtnPrintLabels_Click);
      // 
      // tsBtnUploadAgain
      // 
      this.tsBtnUploadAgain.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.submit_modified_info;
      this.tsBtnUploadAgain.Name = "tsBtnUploadAgain";
      this.tsBtnUploadAgain.Size = new System.Drawing.Size(271, 30);
      this.tsBtnUploadAgain.Text = "Aktualizovat info";
      this.tsBtnUploadAgain.Visible = false;
      this.tsBtnUploadAgain.Click += new System.EventHandler(this.tsBtnUploadAgain_Click);
      // 
      // tsBtnChangeParcelsCount
      // 
      this.tsBtnChangeParcelsCount.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.baliky;
      this.tsBtnChangeParcelsCount.Name = "tsBtnChangeParcelsCount";
      this.tsBtnChangeParcelsCount.Size = new System.Drawing.Size(271, 30);
      this.tsBtnChangeParcelsCount.Text = "Změnit počet...";
      this.tsBtnChangeParcelsCount.Click += new System.EventHandler(this.tsBtnChangeParcelsCount_Click);
      // 
      // tsBtnEditParcel
      // 
      this.tsBtnEditParcel.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.EditInformation;
      this.tsBtnEditParcel.Name = "tsBtnEditParcel";
      this.tsBtnEditParcel.Size = new System.Drawing.Size(271, 30);
      this.tsBtnEditParcel.Text = "Upravit info...";
      this.tsBtnEditParcel.Click += new System.EventHandler(this.tsBtnEditParcel_Click);
      // 
      // tsBtnShowParcels
      // 
      this.tsBtnShowParcels.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.EditInformation;
      this.tsBtnShowParcels.Name = "tsBtnShowParcels";
      this.tsBtnShowParcels.Size = new System.Drawing.Size(271, 30);
      this.tsBtnShowParcels.Text = "Zobrazit/upravit...";
      this.tsBtnShowParcels.Click += new System.EventHandler(this.tsBtnShowParcels_Click);
      // 
      // tsBtnCancelParcels
      // 
      this.tsBtnCancelParcels.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.delete;
      this.tsBtnCancelParcels.Name = "tsBtnCancelParcels";
      this.tsBtnCancelParcels.Size = new System.Drawing.Size(271, 30);
      this.tsBtnCancelParcels.Text = "Zrušit balíky";
      this.tsBtnCancelParcels.Click += new System.EventHandler(this.tsBtnCancelParcels_Click);
      // 
      // tsBtnTrackParcels
      // 
      this.tsBtnTrackParcels.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.tracker;
      this.tsBtnTrackParcels.Name = "tsBtnTrackParcels";
      this.tsBtnTrackParcels.Size = new System.Drawing.Size(271, 30);
      this.tsBtnTrackParcels.Text = "Sledovat zásilku";
      this.tsBtnTrackParcels.Visible = false;
      this.tsBtnTrackParcels.Click += new System.EventHandler(this.tsBtnTrackParcels_Click);
      // 
      // tsBtnCreateNewDeliveringParcels
      // 
      this.tsBtnCreateNewDeliveringParcels.Name = "tsBtnCreateNewDeliveringParcels";
      this.tsBtnCreateNewDeliveringParcels.Size = new System.Drawing.Size(271, 30);
      this.tsBtnCreateNewDeliveringParcels.Text = "Vytvořit novou zásilku";
      this.tsBtnCreateNewDeliveringParcels.Click += new System.EventHandler(this.tsBtnCreateNewDeliveringParcels_Click);
      // 
      // btnCreateDeliveringParcels
      // 
      this.btnCreateDeliveringParcels.Location = new System.Drawing.Point(91, 2);
      this.btnCreateDeliveringParcels.Name = "btnCreateDeliveringParcels";
      this.btnCreateDeliveringParcels.Size = new System.Drawing.Size(75, 23);
      this.btnCreateDeliveringParcels.TabIndex = 104;
      this.btnCreateDeliveringParcels.Text = "Vytvořit";
      this.btnCreateDeliveringParcels.UseVisualStyleBackColor = true;
      this.btnCreateDeliveringParcels.Click += new System.EventHandler(this.btnCreateDeliveringParcels_Click);
      // 
      // lblPackages
      // 
      this.lblPackages.AutoSize = true;
      this.lblPackages.Location = new System.Drawing.Point(2, 3);
      this.lblPackages.Name = "lblPackages";
      this.lblPackages.Size = new System.Drawing.Size(59, 21);
      this.lblPackages.TabIndex = 103;
      this.lblPackages.Text = "Balíky:";
      // 
      // numPackagesCount
      // 
      this.numPackagesCount.Location = new System.Drawing.Point(40, 0);
      this.numPackagesCount.Name = "numPackagesCount";
      this.numPackagesCount.SelectAllOnFocus = false;
      this.numPackagesCount.Size = new System.Drawing.Size(41, 27);
      this.numPackagesCount.TabIndex = 102;
      // 
      // pbParcelsState
      // 
      this.pbParcelsState.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.dialog_ok_2;
      this.pbParcelsState.Location = new System.Drawing.Point(13, 19);
      this.pbParcelsState.Name = "pbParcelsState";
      this.pbParcelsState.Size = new System.Drawing.Size(24, 24);
      this.pbParcelsState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pbParcelsState.TabIndex = 106;
      this.pbParcelsState.TabStop = false;
      this.pbParcelsState.Visible = false;
      // 
      // lePackingVAT
      // 
      this.lePackingVAT.AcceptsReturn = true;
      this.lePackingVAT.AcceptsTab = true;
      this.lePackingVAT.BackColor = System.Drawing.SystemColors.Control;
      this.lePackingVAT.ClearButtonVisible = false;
      this.lePackingVAT.ClearOnBack = false;
      this.lePackingVAT.EmptyText = "";
      this.lePackingVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePackingVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePackingVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePackingVAT.LabelSpacing = 8;
      this.lePackingVAT.LabelText = "Sazba DPH";
      this.lePackingVAT.Location = new System.Drawing.Point(131, 174);
      this.lePackingVAT.Name = "lePackingVAT";
      this.lePackingVAT.ReadOnly = true;
      this.lePackingVAT.Size = new System.Drawing.Size(83, 27);
      this.lePackingVAT.TabIndex = 95;
      this.lePackingVAT.Text = "0%";
      this.lePackingVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lePackingPriceVAT
      // 
      this.lePackingPriceVAT.AcceptsReturn = true;
      this.lePackingPriceVAT.AcceptsTab = true;
      this.lePackingPriceVAT.BackColor = System.Drawing.SystemColors.Control;
      this.lePackingPriceVAT.ClearButtonVisible = false;
      this.lePackingPriceVAT.ClearOnBack = false;
      this.lePackingPriceVAT.EmptyText = "";
      this.lePackingPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePackingPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePackingPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePackingPriceVAT.LabelSpacing = 8;
      this.lePackingPriceVAT.LabelText = "Balne s DPH";
      this.lePackingPriceVAT.Location = new System.Drawing.Point(131, 151);
      this.lePackingPriceVAT.Name = "lePackingPriceVAT";
      this.lePackingPriceVAT.ReadOnly = true;
      this.lePackingPriceVAT.Size = new System.Drawing.Size(83, 27);
      this.lePackingPriceVAT.TabIndex = 94;
      this.lePackingPriceVAT.Text = "0 kc";
      this.lePackingPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // leDeliveryMethodPrice
      // 
      this.leDeliveryMethodPrice.AcceptsReturn = true;
      this.leDeliveryMethodPrice.AcceptsTab = true;
      this.leDeliveryMethodPrice.BackColor = System.Drawing.SystemColors.Control;
      this.leDeliveryMethodPrice.ClearButtonVisible = false;
      this.leDeliveryMethodPrice.ClearOnBack = false;
      this.leDeliveryMethodPrice.EmptyText = "";
      this.leDeliveryMethodPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryMethodPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryMethodPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leDeliveryMethodPrice.LabelSpacing = 8;
      this.leDeliveryMethodPrice.LabelText = "Celkova cena";
      this.leDeliveryMethodPrice.Location = new System.Drawing.Point(131, 3);
      this.leDeliveryMethodPrice.Name = "leDeliveryMethodPrice";
      this.leDeliveryMethodPrice.ReadOnly = true;
      this.leDeliveryMethodPrice.Size = new System.Drawing.Size(83, 27);
      this.leDeliveryMethodPrice.TabIndex = 86;
      this.leDeliveryMethodPrice.Text = "0 kc";
      this.leDeliveryMethodPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // leDeliveryMethodPriceVAT
      // 
      this.leDeliveryMethodPriceVAT.AcceptsReturn = true;
      this.leDeliveryMethodPriceVAT.AcceptsTab = true;
      this.leDeliveryMethodPriceVAT.BackColor = System.Drawing.SystemColors.Control;
      this.leDeliveryMethodPriceVAT.ClearButtonVisible = false;
      this.leDeliveryMethodPriceVAT.ClearOnBack = false;
      this.leDeliveryMethodPriceVAT.EmptyText = "";
      this.leDeliveryMethodPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryMethodPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leDeliveryMethodPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leDeliveryMethodPriceVAT.LabelSpacing = 8;
      this.leDeliveryMethodPriceVAT.LabelText = "Celkova cena s DPH";
      this.leDeliveryMethodPriceVAT.Location = new System.Drawing.Point(131, 25);
      this.leDeliveryMethodPriceVAT.Name = "leDeliveryMethodPriceVAT";
      this.leDeliveryMethodPriceVAT.ReadOnly = true;
      this.leDeliveryMethodPriceVAT.Size = new System.Drawing.Size(83, 27);
      this.leDeliveryMethodPriceVAT.TabIndex = 87;
      this.leDeliveryMethodPriceVAT.Text = "0 kc";
      this.leDeliveryMethodPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lePackingPrice
      // 
      this.lePackingPrice.AcceptsReturn = true;
      this.lePackingPrice.AcceptsTab = true;
      this.lePackingPrice.BackColor = System.Drawing.SystemColors.Control;
      this.lePackingPrice.ClearButtonVisible = false;
      this.lePackingPrice.ClearOnBack = false;
      this.lePackingPrice.EmptyText = "";
      this.lePackingPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePackingPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePackingPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePackingPrice.LabelSpacing = 8;
      this.lePackingPrice.LabelText = "Balne";
      this.lePackingPrice.Location = new System.Drawing.Point(131, 128);
      this.lePackingPrice.Name = "lePackingPrice";
      this.lePackingPrice.ReadOnly = true;
      this.lePackingPrice.Size = new System.Drawing.Size(83, 27);
      this.lePackingPrice.TabIndex = 93;
      this.lePackingPrice.Text = "0 kc";
      this.lePackingPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // btnShowFoldedParcels
      // 
      this.btnShowFoldedParcels.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.baliky;
      this.btnShowFoldedParcels.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnShowFoldedParcels.Location = new System.Drawing.Point(194, 105);
      this.btnShowFoldedParcels.Name = "btnShowFoldedParcels";
      this.btnShowFoldedParcels.Size = new System.Drawing.Size(22, 22);
      this.btnShowFoldedParcels.TabIndex = 123;
      this.btnShowFoldedParcels.UseVisualStyleBackColor = true;
      this.btnShowFoldedParcels.Visible = false;
      this.btnShowFoldedParcels.Click += new System.EventHandler(this.btnShowFoldedParcels_Click);
      // 
      // ulPacking
      // 
      this.ulPacking.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.ulPacking.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.ulPacking.GradientEndColor = System.Drawing.Color.Transparent;
      this.ulPacking.GradientHeight = 1;
      this.ulPacking.GradientLength = 80;
      this.ulPacking.GradientStartColor = System.Drawing.SystemColors.ControlDark;
      this.ulPacking.LineStartLeft = 0;
      this.ulPacking.LineStartTop = 14;
      this.ulPacking.Location = new System.Drawing.Point(12, 110);
      this.ulPacking.Name = "ulPacking";
      this.ulPacking.Size = new System.Drawing.Size(204, 15);
      this.ulPacking.TabIndex = 96;
      this.ulPacking.Text = "Balne";
      // 
      // gbPayment
      // 
      this.gbPayment.Controls.Add(this.lblAdditionalPaymentsStatus);
      this.gbPayment.Controls.Add(this.lblAdditionalPayments);
      this.gbPayment.Controls.Add(this.btnShowAdditionalPayments);
      this.gbPayment.Controls.Add(this.btnPaymentStateHistory);
      this.gbPayment.Controls.Add(this.lblEETIsPostponed);
      this.gbPayment.Controls.Add(this.pnlEETDoc);
      this.gbPayment.Controls.Add(this.btnResetPayment);
      this.gbPayment.Controls.Add(this.cbPaymentState);
      this.gbPayment.Controls.Add(this.leVarSymbol);
      this.gbPayment.Controls.Add(this.dtpPaymentAccepted);
      this.gbPayment.Controls.Add(this.dtpPaymentIssued);
      this.gbPayment.Controls.Add(this.lePaymentVAT);
      this.gbPayment.Controls.Add(this.lePaymentPriceVAT);
      this.gbPayment.Controls.Add(this.lePaymentPrice);
      this.gbPayment.Controls.Add(this.lePayment);
      this.gbPayment.Controls.Add(this.pnlEETMessages);
      this.gbPayment.Controls.Add(this.lblCaptionEET);
      this.gbPayment.Controls.Add(this.lblPaymentState);
      this.gbPayment.Controls.Add(this.btnFinishPayment);
      this.gbPayment.Location = new System.Drawing.Point(3, 380);
      this.gbPayment.Name = "gbPayment";
      this.gbPayment.Size = new System.Drawing.Size(282, 296);
      this.gbPayment.TabIndex = 15;
      this.gbPayment.TabStop = false;
      this.gbPayment.Text = "Platba";
      // 
      // lblAdditionalPaymentsStatus
      // 
      this.lblAdditionalPaymentsStatus.Location = new System.Drawing.Point(112, 185);
      this.lblAdditionalPaymentsStatus.Margin = new System.Windows.Forms.Padding(0);
      this.lblAdditionalPaymentsStatus.Name = "lblAdditionalPaymentsStatus";
      this.lblAdditionalPaymentsStatus.Size = new System.Drawing.Size(139, 20);
      this.lblAdditionalPaymentsStatus.TabIndex = 131;
      this.lblAdditionalPaymentsStatus.Text = "Přijato: 150 Kč, zbývá: 250 Kč";
      this.lblAdditionalPaymentsStatus.Visible = false;
      // 
      // lblAdditionalPayments
      // 
      this.lblAdditionalPayments.Location = new System.Drawing.Point(3, 185);
      this.lblAdditionalPayments.Margin = new System.Windows.Forms.Padding(0);
      this.lblAdditionalPayments.Name = "lblAdditionalPayments";
      this.lblAdditionalPayments.Size = new System.Drawing.Size(108, 20);
      this.lblAdditionalPayments.TabIndex = 131;
      this.lblAdditionalPayments.Text = "Dodatečné platby";
      this.lblAdditionalPayments.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.lblAdditionalPayments.Visible = false;
      // 
      // btnShowAdditionalPayments
      // 
      this.btnShowAdditionalPayments.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.arrow_down_8x8;
      this.btnShowAdditionalPayments.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnShowAdditionalPayments.Location = new System.Drawing.Point(254, 180);
      this.btnShowAdditionalPayments.Margin = new System.Windows.Forms.Padding(0);
      this.btnShowAdditionalPayments.Name = "btnShowAdditionalPayments";
      this.btnShowAdditionalPayments.Size = new System.Drawing.Size(22, 22);
      this.btnShowAdditionalPayments.TabIndex = 68;
      this.btnShowAdditionalPayments.UseVisualStyleBackColor = true;
      this.btnShowAdditionalPayments.Visible = false;
      this.btnShowAdditionalPayments.Click += new System.EventHandler(this.btnShowAdditionalPayments_Click);
      // 
      // btnPaymentStateHistory
      // 
      this.btnPaymentStateHistory.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.time1;
      this.btnPaymentStateHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnPaymentStateHistory.Location = new System.Drawing.Point(20, 93);
      this.btnPaymentStateHistory.Margin = new System.Windows.Forms.Padding(0);
      this.btnPaymentStateHistory.Name = "btnPaymentStateHistory";
      this.btnPaymentStateHistory.Size = new System.Drawing.Size(22, 22);
      this.btnPaymentStateHistory.TabIndex = 68;
      this.btnPaymentStateHistory.UseVisualStyleBackColor = true;
      this.btnPaymentStateHistory.Click += new System.EventHandler(this.btnPaymentStateHistory_Click);
      // 
      // lblEETIsPostponed
      // 
      this.lblEETIsPostponed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblEETIsPostponed.Location = new System.Drawing.Point(170, 207);
      this.lblEETIsPostponed.Margin = new System.Windows.Forms.Padding(0);
      this.lblEETIsPostponed.Name = "lblEETIsPostponed";
      this.lblEETIsPostponed.Size = new System.Drawing.Size(111, 14);
      this.lblEETIsPostponed.TabIndex = 107;
      this.lblEETIsPostponed.Text = "Odesláno dodatečně";
      this.lblEETIsPostponed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // pnlEETDoc
      // 
      this.pnlEETDoc.Controls.Add(this.lblEETFIKMissing);
      this.pnlEETDoc.Controls.Add(this.leEETBKP);
      this.pnlEETDoc.Controls.Add(this.leEETFIK);
      this.pnlEETDoc.Controls.Add(this.leEETDocNum);
      this.pnlEETDoc.Location = new System.Drawing.Point(3, 224);
      this.pnlEETDoc.Name = "pnlEETDoc";
      this.pnlEETDoc.Size = new System.Drawing.Size(279, 75);
      this.pnlEETDoc.TabIndex = 99;
      // 
      // lblEETFIKMissing
      // 
      this.lblEETFIKMissing.AutoSize = true;
      this.lblEETFIKMissing.Location = new System.Drawing.Point(8, 30);
      this.lblEETFIKMissing.Name = "lblEETFIKMissing";
      this.lblEETFIKMissing.Size = new System.Drawing.Size(78, 21);
      this.lblEETFIKMissing.TabIndex = 102;
      this.lblEETFIKMissing.Text = "FIK chybí";
      this.lblEETFIKMissing.Visible = false;
      // 
      // leEETBKP
      // 
      this.leEETBKP.AcceptsReturn = true;
      this.leEETBKP.AcceptsTab = true;
      this.leEETBKP.BackColor = System.Drawing.SystemColors.Control;
      this.leEETBKP.ClearButtonVisible = false;
      this.leEETBKP.ClearOnBack = false;
      this.leEETBKP.EmptyText = "";
      this.leEETBKP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leEETBKP.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leEETBKP.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leEETBKP.LabelSpacing = 8;
      this.leEETBKP.LabelText = "BKP";
      this.leEETBKP.Location = new System.Drawing.Point(47, 48);
      this.leEETBKP.Name = "leEETBKP";
      this.leEETBKP.ReadOnly = true;
      this.leEETBKP.Size = new System.Drawing.Size(226, 27);
      this.leEETBKP.TabIndex = 98;
      this.leEETBKP.Text = "-";
      // 
      // leEETFIK
      // 
      this.leEETFIK.AcceptsReturn = true;
      this.leEETFIK.AcceptsTab = true;
      this.leEETFIK.BackColor = System.Drawing.SystemColors.Control;
      this.leEETFIK.ClearButtonVisible = false;
      this.leEETFIK.ClearOnBack = false;
      this.leEETFIK.EmptyText = "";
      this.leEETFIK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leEETFIK.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leEETFIK.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leEETFIK.LabelSpacing = 8;
      this.leEETFIK.LabelText = "FIK";
      this.leEETFIK.Location = new System.Drawing.Point(47, 25);
      this.leEETFIK.Name = "leEETFIK";
      this.leEETFIK.ReadOnly = true;
      this.leEETFIK.Size = new System.Drawing.Size(226, 27);
      this.leEETFIK.TabIndex = 98;
      this.leEETFIK.Text = "-";
      // 
      // leEETDocNum
      // 
      this.leEETDocNum.AcceptsReturn = true;
      this.leEETDocNum.AcceptsTab = true;
      this.leEETDocNum.BackColor = System.Drawing.SystemColors.Control;
      this.leEETDocNum.ClearButtonVisible = false;
      this.leEETDocNum.ClearOnBack = false;
      this.leEETDocNum.EmptyText = "";
      this.leEETDocNum.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leEETDocNum.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leEETDocNum.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leEETDocNum.LabelSpacing = 8;
      this.leEETDocNum.LabelText = "Č. ú.:";
      this.leEETDocNum.Location = new System.Drawing.Point(47, 2);
      this.leEETDocNum.Name = "leEETDocNum";
      this.leEETDocNum.ReadOnly = true;
      this.leEETDocNum.Size = new System.Drawing.Size(226, 27);
      this.leEETDocNum.TabIndex = 95;
      this.leEETDocNum.Text = "-";
      // 
      // btnResetPayment
      // 
      this.btnResetPayment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnResetPayment.Location = new System.Drawing.Point(257, 91);
      this.btnResetPayment.Name = "btnResetPayment";
      this.btnResetPayment.Size = new System.Drawing.Size(20, 22);
      this.btnResetPayment.TabIndex = 72;
      this.btnResetPayment.Text = "٭";
      this.btnResetPayment.UseVisualStyleBackColor = true;
      this.btnResetPayment.Click += new System.EventHandler(this.btnResetPayment_Click);
      // 
      // cbPaymentState
      // 
      this.cbPaymentState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbPaymentState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbPaymentState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbPaymentState.FormattingEnabled = true;
      this.cbPaymentState.Location = new System.Drawing.Point(112, 92);
      this.cbPaymentState.Name = "cbPaymentState";
      this.cbPaymentState.Size = new System.Drawing.Size(145, 28);
      this.cbPaymentState.TabIndex = 64;
      this.cbPaymentState.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPaymentState_DrawItem);
      this.cbPaymentState.SelectedIndexChanged += new System.EventHandler(this.cbPaymentState_SelectedIndexChanged);
      // 
      // leVarSymbol
      // 
      this.leVarSymbol.AcceptsReturn = true;
      this.leVarSymbol.AcceptsTab = true;
      this.leVarSymbol.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.leVarSymbol.BackColor = System.Drawing.SystemColors.Window;
      this.leVarSymbol.ClearButtonVisible = false;
      this.leVarSymbol.ClearOnBack = false;
      this.leVarSymbol.EmptyText = "";
      this.leVarSymbol.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leVarSymbol.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leVarSymbol.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.leVarSymbol.LabelSpacing = 4;
      this.leVarSymbol.LabelText = "var symb";
      this.leVarSymbol.Location = new System.Drawing.Point(112, 115);
      this.leVarSymbol.Name = "leVarSymbol";
      this.leVarSymbol.ReadOnly = true;
      this.leVarSymbol.Size = new System.Drawing.Size(164, 27);
      this.leVarSymbol.TabIndex = 62;
      this.leVarSymbol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.leVarSymbol.Leave += new System.EventHandler(this.leVarSymbol_Leave);
      // 
      // dtpPaymentAccepted
      // 
      this.dtpPaymentAccepted.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.dtpPaymentAccepted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpPaymentAccepted.IsNull = false;
      this.dtpPaymentAccepted.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpPaymentAccepted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.dtpPaymentAccepted.LabelSpacing = 8;
      this.dtpPaymentAccepted.LabelText = "Prijata dne";
      this.dtpPaymentAccepted.Location = new System.Drawing.Point(112, 159);
      this.dtpPaymentAccepted.Name = "dtpPaymentAccepted";
      this.dtpPaymentAccepted.Size = new System.Drawing.Size(164, 27);
      this.dtpPaymentAccepted.TabIndex = 60;
      this.dtpPaymentAccepted.Value = new System.DateTime(2007, 7, 30, 10, 44, 58, 541);
      this.dtpPaymentAccepted.ValueChanged += new System.EventHandler(this.dtpPaymentAccepted_ValueChanged);
      // 
      // dtpPaymentIssued
      // 
      this.dtpPaymentIssued.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.dtpPaymentIssued.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpPaymentIssued.IsNull = false;
      this.dtpPaymentIssued.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpPaymentIssued.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.dtpPaymentIssued.LabelSpacing = 8;
      this.dtpPaymentIssued.LabelText = "Zadana dne";
      this.dtpPaymentIssued.Location = new System.Drawing.Point(112, 137);
      this.dtpPaymentIssued.Name = "dtpPaymentIssued";
      this.dtpPaymentIssued.Size = new System.Drawing.Size(164, 27);
      this.dtpPaymentIssued.TabIndex = 58;
      this.dtpPaymentIssued.Value = new System.DateTime(2007, 7, 30, 10, 44, 58, 557);
      this.dtpPaymentIssued.ValueChanged += new System.EventHandler(this.dtpPaymentIssued_ValueChanged);
      // 
      // lePaymentVAT
      // 
      this.lePaymentVAT.AcceptsReturn = true;
      this.lePaymentVAT.AcceptsTab = true;
      this.lePaymentVAT.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.lePaymentVAT.BackColor = System.Drawing.SystemColors.Control;
      this.lePaymentVAT.ClearButtonVisible = false;
      this.lePaymentVAT.ClearOnBack = false;
      this.lePaymentVAT.EmptyText = "";
      this.lePaymentVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePaymentVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePaymentVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePaymentVAT.LabelSpacing = 8;
      this.lePaymentVAT.LabelText = "Sazba DPH";
      this.lePaymentVAT.Location = new System.Drawing.Point(112, 65);
      this.lePaymentVAT.Name = "lePaymentVAT";
      this.lePaymentVAT.ReadOnly = true;
      this.lePaymentVAT.Size = new System.Drawing.Size(59, 27);
      this.lePaymentVAT.TabIndex = 56;
      this.lePaymentVAT.Text = "0 kc";
      this.lePaymentVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lePaymentPriceVAT
      // 
      this.lePaymentPriceVAT.AcceptsReturn = true;
      this.lePaymentPriceVAT.AcceptsTab = true;
      this.lePaymentPriceVAT.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.lePaymentPriceVAT.BackColor = System.Drawing.SystemColors.Control;
      this.lePaymentPriceVAT.ClearButtonVisible = false;
      this.lePaymentPriceVAT.ClearOnBack = false;
      this.lePaymentPriceVAT.EmptyText = "";
      this.lePaymentPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePaymentPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePaymentPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.lePaymentPriceVAT.LabelSpacing = 2;
      this.lePaymentPriceVAT.LabelText = "s DPH";
      this.lePaymentPriceVAT.Location = new System.Drawing.Point(217, 41);
      this.lePaymentPriceVAT.Name = "lePaymentPriceVAT";
      this.lePaymentPriceVAT.ReadOnly = true;
      this.lePaymentPriceVAT.Size = new System.Drawing.Size(59, 27);
      this.lePaymentPriceVAT.TabIndex = 55;
      this.lePaymentPriceVAT.Text = "0 kc";
      this.lePaymentPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.mkToolTip1.SetToolTip(this.lePaymentPriceVAT, "Poplatek s DPH");
      // 
      // lePaymentPrice
      // 
      this.lePaymentPrice.AcceptsReturn = true;
      this.lePaymentPrice.AcceptsTab = true;
      this.lePaymentPrice.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.lePaymentPrice.BackColor = System.Drawing.SystemColors.Control;
      this.lePaymentPrice.ClearButtonVisible = false;
      this.lePaymentPrice.ClearOnBack = false;
      this.lePaymentPrice.EmptyText = "";
      this.lePaymentPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePaymentPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePaymentPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePaymentPrice.LabelSpacing = 8;
      this.lePaymentPrice.LabelText = "Poplatek bez DPH";
      this.lePaymentPrice.Location = new System.Drawing.Point(112, 41);
      this.lePaymentPrice.Name = "lePaymentPrice";
      this.lePaymentPrice.ReadOnly = true;
      this.lePaymentPrice.Size = new System.Drawing.Size(59, 27);
      this.lePaymentPrice.TabIndex = 54;
      this.lePaymentPrice.Text = "1000 kc";
      this.lePaymentPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.mkToolTip1.SetToolTip(this.lePaymentPrice, "Poplatek bez DPH");
      // 
      // lePayment
      // 
      this.lePayment.AcceptsReturn = true;
      this.lePayment.AcceptsTab = true;
      this.lePayment.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.lePayment.BackColor = System.Drawing.SystemColors.Control;
      this.lePayment.ClearButtonVisible = false;
      this.lePayment.ClearOnBack = false;
      this.lePayment.EmptyText = "";
      this.lePayment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lePayment.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lePayment.LabelSpacing = 8;
      this.lePayment.LabelText = "Zpusob platby";
      this.lePayment.Location = new System.Drawing.Point(112, 17);
      this.lePayment.Name = "lePayment";
      this.lePayment.ReadOnly = true;
      this.lePayment.Size = new System.Drawing.Size(165, 27);
      this.lePayment.TabIndex = 53;
      this.lePayment.Text = "Posta";
      // 
      // pnlEETMessages
      // 
      this.pnlEETMessages.Controls.Add(this.lblEETMessage);
      this.pnlEETMessages.Location = new System.Drawing.Point(3, 243);
      this.pnlEETMessages.Name = "pnlEETMessages";
      this.pnlEETMessages.Size = new System.Drawing.Size(274, 49);
      this.pnlEETMessages.TabIndex = 100;
      // 
      // lblEETMessage
      // 
      this.lblEETMessage.AutoSize = true;
      this.lblEETMessage.Location = new System.Drawing.Point(17, 14);
      this.lblEETMessage.Name = "lblEETMessage";
      this.lblEETMessage.Size = new System.Drawing.Size(123, 21);
      this.lblEETMessage.TabIndex = 0;
      this.lblEETMessage.Text = "Nepodléhá EET";
      // 
      // lblCaptionEET
      // 
      this.lblCaptionEET.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblCaptionEET.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.lblCaptionEET.GradientEndColor = System.Drawing.Color.Transparent;
      this.lblCaptionEET.GradientHeight = 1;
      this.lblCaptionEET.GradientLength = 80;
      this.lblCaptionEET.GradientStartColor = System.Drawing.SystemColors.ControlDark;
      this.lblCaptionEET.LineStartLeft = 0;
      this.lblCaptionEET.LineStartTop = 14;
      this.lblCaptionEET.Location = new System.Drawing.Point(6, 207);
      this.lblCaptionEET.Name = "lblCaptionEET";
      this.lblCaptionEET.Size = new System.Drawing.Size(267, 15);
      this.lblCaptionEET.TabIndex = 96;
      this.lblCaptionEET.Text = "Účtenka EET - běžný režim";
      // 
      // lblPaymentState
      // 
      this.lblPaymentState.Location = new System.Drawing.Point(42, 98);
      this.lblPaymentState.Name = "lblPaymentState";
      this.lblPaymentState.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblPaymentState.Size = new System.Drawing.Size(69, 13);
      this.lblPaymentState.TabIndex = 63;
      this.lblPaymentState.Text = "Stav platby";
      this.lblPaymentState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // btnFinishPayment
      // 
      this.btnFinishPayment.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.cash_ok;
      this.btnFinishPayment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnFinishPayment.Location = new System.Drawing.Point(0, 93);
      this.btnFinishPayment.Name = "btnFinishPayment";
      this.btnFinishPayment.Size = new System.Drawing.Size(22, 22);
      this.btnFinishPayment.TabIndex = 123;
      this.btnFinishPayment.UseVisualStyleBackColor = true;
      this.btnFinishPayment.Visible = false;
      this.btnFinishPayment.Click += new System.EventHandler(this.btnFinishPayment_Click);
      // 
      // gbPrices
      // 
      this.gbPrices.Controls.Add(this.ceTotalPriceVAT);
      this.gbPrices.Controls.Add(this.ceTotalPrice);
      this.gbPrices.Controls.Add(this.cePriceVAT);
      this.gbPrices.Controls.Add(this.cePrice);
      this.gbPrices.Location = new System.Drawing.Point(294, 380);
      this.gbPrices.Name = "gbPrices";
      this.gbPrices.Size = new System.Drawing.Size(501, 69);
      this.gbPrices.TabIndex = 14;
      this.gbPrices.TabStop = false;
      this.gbPrices.Text = "Ceny";
      // 
      // ceTotalPriceVAT
      // 
      this.ceTotalPriceVAT.AcceptsReturn = true;
      this.ceTotalPriceVAT.AcceptsTab = true;
      this.ceTotalPriceVAT.ClearButtonVisible = false;
      this.ceTotalPriceVAT.ClearOnBack = false;
      this.ceTotalPriceVAT.EmptyText = "";
      this.ceTotalPriceVAT.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceTotalPriceVAT.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ceTotalPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.ceTotalPriceVAT.LabelSpacing = 8;
      this.ceTotalPriceVAT.LabelText = "Celkova cena s DPH";
      this.ceTotalPriceVAT.Location = new System.Drawing.Point(408, 39);
      this.ceTotalPriceVAT.MaxLength = 20;
      this.ceTotalPriceVAT.Name = "ceTotalPriceVAT";
      this.ceTotalPriceVAT.ReadOnly = true;
      this.ceTotalPriceVAT.Size = new System.Drawing.Size(87, 27);
      this.ceTotalPriceVAT.TabIndex = 7;
      this.ceTotalPriceVAT.Text = "(nezadáno)   ";
      this.ceTotalPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // ceTotalPrice
      // 
      this.ceTotalPrice.AcceptsReturn = true;
      this.ceTotalPrice.AcceptsTab = true;
      this.ceTotalPrice.ClearButtonVisible = false;
      this.ceTotalPrice.ClearOnBack = false;
      this.ceTotalPrice.EmptyText = "";
      this.ceTotalPrice.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceTotalPrice.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ceTotalPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.ceTotalPrice.LabelSpacing = 8;
      this.ceTotalPrice.LabelText = "Celkova cena";
      this.ceTotalPrice.Location = new System.Drawing.Point(408, 14);
      this.ceTotalPrice.MaxLength = 20;
      this.ceTotalPrice.Name = "ceTotalPrice";
      this.ceTotalPrice.ReadOnly = true;
      this.ceTotalPrice.Size = new System.Drawing.Size(87, 27);
      this.ceTotalPrice.TabIndex = 6;
      this.ceTotalPrice.Text = "(nezadáno)   ";
      this.ceTotalPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // cePriceVAT
      // 
      this.cePriceVAT.AcceptsReturn = true;
      this.cePriceVAT.AcceptsTab = true;
      this.cePriceVAT.ClearButtonVisible = false;
      this.cePriceVAT.ClearOnBack = false;
      this.cePriceVAT.EmptyText = "";
      this.cePriceVAT.ForeColor = System.Drawing.SystemColors.GrayText;
      this.cePriceVAT.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.cePriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.cePriceVAT.LabelSpacing = 8;
      this.cePriceVAT.LabelText = "Cena obsahu objednavky s DPH";
      this.cePriceVAT.Location = new System.Drawing.Point(174, 39);
      this.cePriceVAT.MaxLength = 20;
      this.cePriceVAT.Name = "cePriceVAT";
      this.cePriceVAT.ReadOnly = true;
      this.cePriceVAT.Size = new System.Drawing.Size(81, 27);
      this.cePriceVAT.TabIndex = 3;
      this.cePriceVAT.Text = "(nezadáno)   ";
      this.cePriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // cePrice
      // 
      this.cePrice.AcceptsReturn = true;
      this.cePrice.AcceptsTab = true;
      this.cePrice.ClearButtonVisible = false;
      this.cePrice.ClearOnBack = false;
      this.cePrice.EmptyText = "";
      this.cePrice.ForeColor = System.Drawing.SystemColors.GrayText;
      this.cePrice.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.cePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.cePrice.LabelSpacing = 8;
      this.cePrice.LabelText = "Cena obsahu objednavky";
      this.cePrice.Location = new System.Drawing.Point(174, 15);
      this.cePrice.MaxLength = 20;
      this.cePrice.Name = "cePrice";
      this.cePrice.ReadOnly = true;
      this.cePrice.Size = new System.Drawing.Size(81, 27);
      this.cePrice.TabIndex = 0;
      this.cePrice.Text = "(nezadáno)   ";
      this.cePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // gbParams
      // 
      this.gbParams.Controls.Add(this.btnStateHistory);
      this.gbParams.Controls.Add(this.pbVATInfo);
      this.gbParams.Controls.Add(this.cbVATFree);
      this.gbParams.Controls.Add(this.leVATCountry);
      this.gbParams.Controls.Add(this.pbAuctionProvider);
      this.gbParams.Controls.Add(this.lbAuctionTransaction);
      this.gbParams.Controls.Add(this.btnResetOrderState);
      this.gbParams.Controls.Add(this.cbPreorder);
      this.gbParams.Controls.Add(this.leOrderNumber);
      this.gbParams.Controls.Add(this.cbAccounted);
      this.gbParams.Controls.Add(this.cbCancelRequested);
      this.gbParams.Controls.Add(this.cbStatus);
      this.gbParams.Controls.Add(this.dtpCreatedOn);
      this.gbParams.Controls.Add(this.lblStatus);
      this.gbParams.Controls.Add(this.dtpAccepted);
      this.gbParams.Controls.Add(this.dtpExecuted);
      this.gbParams.Location = new System.Drawing.Point(6, 6);
      this.gbParams.Name = "gbParams";
      this.gbParams.Size = new System.Drawing.Size(225, 368);
      this.gbParams.TabIndex = 12;
      this.gbParams.TabStop = false;
      this.gbParams.Text = "Zakladni parametry";
      // 
      // btnStateHistory
      // 
      this.btnStateHistory.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.time1;
      this.btnStateHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnStateHistory.Location = new System.Drawing.Point(199, 172);
      this.btnStateHistory.Margin = new System.Windows.Forms.Padding(0);
      this.btnStateHistory.Name = "btnStateHistory";
      this.btnStateHistory.Size = new System.Drawing.Size(22, 22);
      this.btnStateHistory.TabIndex = 68;
      this.mkToolTip1.SetToolTip(this.btnStateHistory, "Historie změn");
      this.btnStateHistory.UseVisualStyleBackColor = true;
      this.btnStateHistory.Click += new System.EventHandler(this.btnStateHistory_Click);
      // 
      // pbVATInfo
      // 
      this.pbVATInfo.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.QuestionMark_16x16;
      this.pbVATInfo.Location = new System.Drawing.Point(197, 340);
      this.pbVATInfo.Name = "pbVATInfo";
      this.pbVATInfo.Size = new System.Drawing.Size(22, 23);
      this.pbVATInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pbVATInfo.TabIndex = 62;
      this.pbVATInfo.TabStop = false;
      this.pbVATInfo.Click += new System.EventHandler(this.pbVATInfo_Click);
      // 
      // cbVATFree
      // 
      this.cbVATFree.AutoSize = true;
      this.cbVATFree.Enabled = false;
      this.cbVATFree.Location = new System.Drawing.Point(6, 274);
      this.cbVATFree.Name = "cbVATFree";
      this.cbVATFree.Size = new System.Drawing.Size(148, 25);
      this.cbVATFree.TabIndex = 56;
      this.cbVATFree.Text = "Neúčtovat DPH";
      this.cbVATFree.UseVisualStyleBackColor = true;
      this.cbVATFree.CheckedChanged += new System.EventHandler(this.cbVATFree_CheckedChanged);
      // 
      // leVATCountry
      // 
      this.leVATCountry.AcceptsReturn = true;
      this.leVATCountry.AcceptsTab = true;
      this.leVATCountry.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.leVATCountry.BackColor = System.Drawing.SystemColors.Control;
      this.leVATCountry.ClearButtonVisible = false;
      this.leVATCountry.ClearOnBack = false;
      this.leVATCountry.EmptyText = "";
      this.leVATCountry.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leVATCountry.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leVATCountry.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
      this.leVATCountry.LabelSpacing = 2;
      this.leVATCountry.LabelText = "Země určující sazby DPH";
      this.leVATCountry.Location = new System.Drawing.Point(9, 340);
      this.leVATCountry.Name = "leVATCountry";
      this.leVATCountry.ReadOnly = true;
      this.leVATCountry.Size = new System.Drawing.Size(184, 27);
      this.leVATCountry.TabIndex = 55;
      // 
      // pbAuctionProvider
      // 
      this.pbAuctionProvider.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.aukro32x32;
      this.pbAuctionProvider.Location = new System.Drawing.Point(9, 290);
      this.pbAuctionProvider.Name = "pbAuctionProvider";
      this.pbAuctionProvider.Size = new System.Drawing.Size(32, 32);
      this.pbAuctionProvider.TabIndex = 27;
      this.pbAuctionProvider.TabStop = false;
      // 
      // lbAuctionTransaction
      // 
      this.lbAuctionTransaction.AutoSize = true;
      this.lbAuctionTransaction.Location = new System.Drawing.Point(47, 298);
      this.lbAuctionTransaction.Name = "lbAuctionTransaction";
      this.lbAuctionTransaction.Size = new System.Drawing.Size(83, 21);
      this.lbAuctionTransaction.TabIndex = 26;
      this.lbAuctionTransaction.TabStop = true;
      this.lbAuctionTransaction.Text = "linkLabel1";
      // 
      // btnResetOrderState
      // 
      this.btnResetOrderState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnResetOrderState.Location = new System.Drawing.Point(199, 192);
      this.btnResetOrderState.Name = "btnResetOrderState";
      this.btnResetOrderState.Size = new System.Drawing.Size(22, 22);
      this.btnResetOrderState.TabIndex = 20;
      this.btnResetOrderState.Text = "٭";
      this.btnResetOrderState.UseVisualStyleBackColor = true;
      this.btnResetOrderState.Click += new System.EventHandler(this.btnResetOrderState_Click);
      // 
      // cbPreorder
      // 
      this.cbPreorder.AutoSize = true;
      this.cbPreorder.Location = new System.Drawing.Point(6, 256);
      this.cbPreorder.Name = "cbPreorder";
      this.cbPreorder.Size = new System.Drawing.Size(99, 25);
      this.cbPreorder.TabIndex = 15;
      this.cbPreorder.Text = "Preorder";
      this.cbPreorder.UseVisualStyleBackColor = true;
      this.cbPreorder.CheckedChanged += new System.EventHandler(this.cbPreorder_CheckedChanged);
      // 
      // leOrderNumber
      // 
      this.leOrderNumber.AcceptsReturn = true;
      this.leOrderNumber.AcceptsTab = true;
      this.leOrderNumber.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.leOrderNumber.ClearButtonVisible = false;
      this.leOrderNumber.ClearOnBack = false;
      this.leOrderNumber.EmptyText = "";
      this.leOrderNumber.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leOrderNumber.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
      this.leOrderNumber.LabelSpacing = 0;
      this.leOrderNumber.LabelText = "Cislo objednavky";
      this.leOrderNumber.Location = new System.Drawing.Point(6, 33);
      this.leOrderNumber.Name = "leOrderNumber";
      this.leOrderNumber.ReadOnly = true;
      this.leOrderNumber.Size = new System.Drawing.Size(213, 27);
      this.leOrderNumber.TabIndex = 0;
      // 
      // cbAccounted
      // 
      this.cbAccounted.AutoSize = true;
      this.cbAccounted.Location = new System.Drawing.Point(6, 238);
      this.cbAccounted.Name = "cbAccounted";
      this.cbAccounted.Size = new System.Drawing.Size(113, 25);
      this.cbAccounted.TabIndex = 11;
      this.cbAccounted.Text = "Zuctovano";
      this.cbAccounted.UseVisualStyleBackColor = true;
      this.cbAccounted.CheckedChanged += new System.EventHandler(this.cbAccounted_CheckedChanged);
      // 
      // cbCancelRequested
      // 
      this.cbCancelRequested.AutoSize = true;
      this.cbCancelRequested.Location = new System.Drawing.Point(6, 220);
      this.cbCancelRequested.Name = "cbCancelRequested";
      this.cbCancelRequested.Size = new System.Drawing.Size(153, 25);
      this.cbCancelRequested.TabIndex = 10;
      this.cbCancelRequested.Text = "Zadost o storno";
      this.cbCancelRequested.UseVisualStyleBackColor = true;
      this.cbCancelRequested.CheckedChanged += new System.EventHandler(this.cbCancelRequested_CheckedChanged);
      // 
      // cbStatus
      // 
      this.cbStatus.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.cbStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbStatus.FormattingEnabled = true;
      this.cbStatus.ItemHeight = 16;
      this.cbStatus.Location = new System.Drawing.Point(6, 192);
      this.cbStatus.Name = "cbStatus";
      this.cbStatus.Size = new System.Drawing.Size(187, 22);
      this.cbStatus.TabIndex = 9;
      this.cbStatus.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbStatus_DrawItem);
      this.cbStatus.SelectedIndexChanged += new System.EventHandler(this.cbStatus_SelectedIndexChanged);
      // 
      // dtpCreatedOn
      // 
      this.dtpCreatedOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
      this.dtpCreatedOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpCreatedOn.IsNull = false;
      this.dtpCreatedOn.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpCreatedOn.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
      this.dtpCreatedOn.LabelSpacing = 0;
      this.dtpCreatedOn.LabelText = "Vytvorena dne";
      this.dtpCreatedOn.Location = new System.Drawing.Point(6, 72);
      this.dtpCreatedOn.Name = "dtpCreatedOn";
      this.dtpCreatedOn.Size = new System.Drawing.Size(213, 27);
      this.dtpCreatedOn.TabIndex = 2;
      this.dtpCreatedOn.Value = new System.DateTime(2007, 7, 30, 10, 44, 59, 260);
      this.dtpCreatedOn.ValueChanged += new System.EventHandler(this.dtpCreatedOn_ValueChanged);
      // 
      // lblStatus
      // 
      this.lblStatus.AutoSize = true;
      this.lblStatus.Location = new System.Drawing.Point(8, 177);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(130, 21);
      this.lblStatus.TabIndex = 8;
      this.lblStatus.Text = "Stav objednavky";
      // 
      // dtpAccepted
      // 
      this.dtpAccepted.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.dtpAccepted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpAccepted.IsNull = false;
      this.dtpAccepted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpAccepted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
      this.dtpAccepted.LabelSpacing = 0;
      this.dtpAccepted.LabelText = "Prijata dne";
      this.dtpAccepted.Location = new System.Drawing.Point(6, 111);
      this.dtpAccepted.Name = "dtpAccepted";
      this.dtpAccepted.Size = new System.Drawing.Size(213, 27);
      this.dtpAccepted.TabIndex = 5;
      this.dtpAccepted.Value = new System.DateTime(2007, 7, 30, 10, 44, 59, 275);
      this.dtpAccepted.ValueChanged += new System.EventHandler(this.dtpAccepted_ValueChanged);
      // 
      // dtpExecuted
      // 
      this.dtpExecuted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
      this.dtpExecuted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpExecuted.IsNull = false;
      this.dtpExecuted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpExecuted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
      this.dtpExecuted.LabelSpacing = 0;
      this.dtpExecuted.LabelText = "Vyrizena dne";
      this.dtpExecuted.Location = new System.Drawing.Point(6, 150);
      this.dtpExecuted.Name = "dtpExecuted";
      this.dtpExecuted.Size = new System.Drawing.Size(213, 27);
      this.dtpExecuted.TabIndex = 7;
      this.dtpExecuted.Value = new System.DateTime(2007, 7, 30, 10, 44, 59, 291);
      this.dtpExecuted.ValueChanged += new System.EventHandler(this.dtpExecuted_ValueChanged);
      // 
      // tpProducts
      // 
      this.tpProducts.AutoScroll = true;
      this.tpProducts.Controls.Add(this.wbOrderedProducts);
      this.tpProducts.Controls.Add(this.pnlChangeOrder);
      this.tpProducts.Location = new System.Drawing.Point(4, 30);
      this.tpProducts.Name = "tpProducts";
      this.tpProducts.Padding = new System.Windows.Forms.Padding(3);
      this.tpProducts.Size = new System.Drawing.Size(1053, 731);
      this.tpProducts.TabIndex = 1;
      this.tpProducts.Text = "tabPage2";
      this.tpProducts.UseVisualStyleBackColor = true;
      // 
      // wbOrderedProducts
      // 
      this.wbOrderedProducts.AllowWebBrowserDrop = false;
      this.wbOrderedProducts.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wbOrderedProducts.IsWebBrowserContextMenuEnabled = false;
      this.wbOrderedProducts.Location = new System.Drawing.Point(3, 3);
      this.wbOrderedProducts.MinimumSize = new System.Drawing.Size(20, 20);
      this.wbOrderedProducts.Name = "wbOrderedProducts";
      this.wbOrderedProducts.Size = new System.Drawing.Size(1047, 682);
      this.wbOrderedProducts.TabIndex = 15;
      this.wbOrderedProducts.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbOrderedProducts_Navigating);
      this.wbOrderedProducts.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.wbOrderedProducts_PreviewKeyDown);
      // 
      // pnlChangeOrder
      // 
      this.pnlChangeOrder.Controls.Add(this.btnAddItem);
      this.pnlChangeOrder.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlChangeOrder.Location = new System.Drawing.Point(3, 685);
      this.pnlChangeOrder.Name = "pnlChangeOrder";
      this.pnlChangeOrder.Size = new System.Drawing.Size(1047, 43);
      this.pnlChangeOrder.TabIndex = 16;
      this.pnlChangeOrder.Visible = false;
      // 
      // btnAddItem
      // 
      this.btnAddItem.Location = new System.Drawing.Point(20, 11);
      this.btnAddItem.Name = "btnAddItem";
      this.btnAddItem.Size = new System.Drawing.Size(121, 23);
      this.btnAddItem.TabIndex = 0;
      this.btnAddItem.Text = "Přidat produkt...";
      this.btnAddItem.UseVisualStyleBackColor = true;
      this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
      // 
      // tpComment
      // 
      this.tpComment.AutoScroll = true;
      this.tpComment.Controls.Add(this.tbComment);
      this.tpComment.Location = new System.Drawing.Point(4, 30);
      this.tpComment.Name = "tpComment";
      this.tpComment.Padding = new System.Windows.Forms.Padding(3);
      this.tpComment.Size = new System.Drawing.Size(1053, 731);
      this.tpComment.TabIndex = 3;
      this.tpComment.Text = "poznamka";
      this.tpComment.UseVisualStyleBackColor = true;
      // 
      // tbComment
      // 
      this.tbComment.BackColor = System.Drawing.SystemColors.Window;
      this.tbComment.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbComment.Location = new System.Drawing.Point(3, 3);
      this.tbComment.Multiline = true;
      this.tbComment.Name = "tbComment";
      this.tbComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbComment.Size = new System.Drawing.Size(1047, 725);
      this.tbComment.TabIndex = 17;
      this.tbComment.TextChanged += new System.EventHandler(this.tbComment_TextChanged);
      this.tbComment.Leave += new System.EventHandler(this.tbComment_Leave);
      // 
      // tbExtraPay
      // 
      this.tbExtraPay.Controls.Add(this.panel6);
      this.tbExtraPay.Location = new System.Drawing.Point(4, 30);
      this.tbExtraPay.Margin = new System.Windows.Forms.Padding(6);
      this.tbExtraPay.Name = "tbExtraPay";
      this.tbExtraPay.Padding = new System.Windows.Forms.Padding(3);
      this.tbExtraPay.Size = new System.Drawing.Size(1053, 731);
      this.tbExtraPay.TabIndex = 4;
      this.tbExtraPay.Text = "Příplatky";
      this.tbExtraPay.UseVisualStyleBackColor = true;
      // 
      // panel6
      // 
      this.panel6.Controls.Add(this.panel3);
      this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel6.Location = new System.Drawing.Point(3, 3);
      this.panel6.Name = "panel6";
      this.panel6.Size = new System.Drawing.Size(1047, 725);
      this.panel6.TabIndex = 16;
      // 
      // panel3
      // 
      this.panel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.panel3.Controls.Add(this.panel7);
      this.panel3.Controls.Add(this.stripExtraPay);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel3.Location = new System.Drawing.Point(0, 0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(1047, 725);
      this.panel3.TabIndex = 16;
      // 
      // panel7
      // 
      this.panel7.Controls.Add(this.dgwExtraPay);
      this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel7.Location = new System.Drawing.Point(0, 25);
      this.panel7.Name = "panel7";
      this.panel7.Size = new System.Drawing.Size(1047, 700);
      this.panel7.TabIndex = 2;
      // 
      // dgwExtraPay
      // 
      this.dgwExtraPay.AllowUserToAddRows = false;
      this.dgwExtraPay.AllowUserToDeleteRows = false;
      this.dgwExtraPay.AllowUserToResizeColumns = false;
      this.dgwExtraPay.AllowUserToResizeRows = false;
      this.dgwExtraPay.BackgroundColor = System.Drawing.Color.White;
      this.dgwExtraPay.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dgwExtraPay.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      this.dgwExtraPay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgwExtraPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colText,
            this.colValue,
            this.colValueWithVat});
      this.dgwExtraPay.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgwExtraPay.Location = new System.Drawing.Point(0, 0);
      this.dgwExtraPay.MultiSelect = false;
      this.dgwExtraPay.Name = "dgwExtraPay";
      this.dgwExtraPay.ReadOnly = true;
      this.dgwExtraPay.RowHeadersVisible = false;
      this.dgwExtraPay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgwExtraPay.Size = new System.Drawing.Size(1047, 700);
      this.dgwExtraPay.TabIndex = 0;
      this.dgwExtraPay.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgwExtraPay_CellPainting);
      // 
      // colText
      // 
      this.colText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.colText.DefaultCellStyle = dataGridViewCellStyle1;
      this.colText.HeaderText = "colExtraPayLabel";
      this.colText.Name = "colText";
      this.colText.ReadOnly = true;
      // 
      // colValue
      // 
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.colValue.DefaultCellStyle = dataGridViewCellStyle2;
      this.colValue.HeaderText = "bez DPH";
      this.colValue.Name = "colValue";
      this.colValue.ReadOnly = true;
      // 
      // colValueWithVat
      // 
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.colValueWithVat.DefaultCellStyle = dataGridViewCellStyle3;
      this.colValueWithVat.HeaderText = "s DPH";
      this.colValueWithVat.Name = "colValueWithVat";
      this.colValueWithVat.ReadOnly = true;
      // 
      // stripExtraPay
      // 
      this.stripExtraPay.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.stripExtraPay.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.stripExtraPay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripExtraPayLabel});
      this.stripExtraPay.Location = new System.Drawing.Point(0, 0);
      this.stripExtraPay.Name = "stripExtraPay";
      this.stripExtraPay.Size = new System.Drawing.Size(1047, 25);
      this.stripExtraPay.TabIndex = 1;
      this.stripExtraPay.Text = "toolStrip1";
      // 
      // toolStripExtraPayLabel
      // 
      this.toolStripExtraPayLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.toolStripExtraPayLabel.Name = "toolStripExtraPayLabel";
      this.toolStripExtraPayLabel.Size = new System.Drawing.Size(278, 22);
      this.toolStripExtraPayLabel.Text = "Zvláštní příplatky v objednávce";
      // 
      // tpOptionalFields
      // 
      this.tpOptionalFields.AutoScroll = true;
      this.tpOptionalFields.Location = new System.Drawing.Point(4, 30);
      this.tpOptionalFields.Name = "tpOptionalFields";
      this.tpOptionalFields.Padding = new System.Windows.Forms.Padding(3);
      this.tpOptionalFields.Size = new System.Drawing.Size(1053, 731);
      this.tpOptionalFields.TabIndex = 2;
      this.tpOptionalFields.Text = "Optional fields";
      this.tpOptionalFields.UseVisualStyleBackColor = true;
      // 
      // tpPersonalData
      // 
      this.tpPersonalData.Controls.Add(this.processingReasonsControl);
      this.tpPersonalData.Location = new System.Drawing.Point(4, 30);
      this.tpPersonalData.Name = "tpPersonalData";
      this.tpPersonalData.Padding = new System.Windows.Forms.Padding(3);
      this.tpPersonalData.Size = new System.Drawing.Size(1053, 731);
      this.tpPersonalData.TabIndex = 5;
      this.tpPersonalData.Text = "Osobní údaje";
      this.tpPersonalData.UseVisualStyleBackColor = true;
      // 
      // processingReasonsControl
      // 
      this.processingReasonsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.processingReasonsControl.AutoAssignSetting = ((bool?)(null));
      this.processingReasonsControl.AutoAssignSettingVisible = true;
      this.processingReasonsControl.AuxPersonalDataHolder = null;
      this.processingReasonsControl.Infrastructure = null;
      this.processingReasonsControl.Location = new System.Drawing.Point(6, 48);
      this.processingReasonsControl.MainPersonalDataHolder = null;
      this.processingReasonsControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.processingReasonsControl.Name = "processingReasonsControl";
      this.processingReasonsControl.Owner = null;
      this.processingReasonsControl.ReadOnly = false;
      this.processingReasonsControl.Size = new System.Drawing.Size(1043, 507);
      this.processingReasonsControl.TabIndex = 1;
      this.processingReasonsControl.DataChanged += new System.EventHandler(this.processingReasonsControl_DataChanged);
      // 
      // tpHistory
      // 
      this.tpHistory.Controls.Add(this.fullHistoryControl);
      this.tpHistory.Location = new System.Drawing.Point(4, 30);
      this.tpHistory.Name = "tpHistory";
      this.tpHistory.Padding = new System.Windows.Forms.Padding(3);
      this.tpHistory.Size = new System.Drawing.Size(1053, 731);
      this.tpHistory.TabIndex = 6;
      this.tpHistory.Text = "Historie";
      this.tpHistory.UseVisualStyleBackColor = true;
      // 
      // fullHistoryControl
      // 
      this.fullHistoryControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fullHistoryControl.Infrastructure = null;
      this.fullHistoryControl.Location = new System.Drawing.Point(3, 3);
      this.fullHistoryControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.fullHistoryControl.Name = "fullHistoryControl";
      this.fullHistoryControl.ObjectLog = null;
      this.fullHistoryControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.fullHistoryControl.Size = new System.Drawing.Size(1047, 725);
      this.fullHistoryControl.TabIndex = 0;
      // 
      // mkToolTip1
      // 
      this.mkToolTip1.AdjustSize = false;
      this.mkToolTip1.Image = null;
      this.mkToolTip1.OwnerDraw = true;
      this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
      this.mkToolTip1.TitleFontSize = ((float)(0));
      // 
      // ctxMenuEditItem
      // 
      this.ctxMenuEditItem.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.ctxMenuEditItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuEditItemCount,
            this.tsMenuRemoveItem,
            this.tsRestoreRemovedItem});
      this.ctxMenuEditItem.Name = "ctxMenuEditItem";
      this.ctxMenuEditItem.Size = new System.Drawing.Size(338, 94);
      this.ctxMenuEditItem.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxMenuEditItem_ItemClicked);
      // 
      // tsMenuEditItemCount
      // 
      this.tsMenuEditItemCount.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.EditInformation;
      this.tsMenuEditItemCount.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsMenuEditItemCount.Name = "tsMenuEditItemCount";
      this.tsMenuEditItemCount.Size = new System.Drawing.Size(337, 30);
      this.tsMenuEditItemCount.Text = "Změnit počet";
      // 
      // tsMenuRemoveItem
      // 
      this.tsMenuRemoveItem.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.delete;
      this.tsMenuRemoveItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsMenuRemoveItem.Name = "tsMenuRemoveItem";
      this.tsMenuRemoveItem.Size = new System.Drawing.Size(337, 30);
      this.tsMenuRemoveItem.Text = "Odstranit položku z objednávky";
      // 
      // tsRestoreRemovedItem
      // 
      this.tsRestoreRemovedItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsRestoreRemovedItem.Name = "tsRestoreRemovedItem";
      this.tsRestoreRemovedItem.Size = new System.Drawing.Size(337, 30);
      this.tsRestoreRemovedItem.Text = "Obnovit odstraněnou položku";
      this.tsRestoreRemovedItem.Visible = false;
      // 
      // toolStripActions
      // 
      this.toolStripActions.AutoSize = false;
      this.toolStripActions.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStripActions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripActions.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.toolStripActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnActions});
      this.toolStripActions.Location = new System.Drawing.Point(980, 77);
      this.toolStripActions.Name = "toolStripActions";
      this.toolStripActions.Size = new System.Drawing.Size(81, 25);
      this.toolStripActions.TabIndex = 1;
      this.toolStripActions.Text = "toolStrip1";
      // 
      // tsBtnActions
      // 
      this.tsBtnActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuSendNewDownloadLinks,
            this.tsChangeOrder,
            this.tsAddProduct});
      this.tsBtnActions.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.system_run_5;
      this.tsBtnActions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsBtnActions.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsBtnActions.Name = "tsBtnActions";
      this.tsBtnActions.Size = new System.Drawing.Size(90, 29);
      this.tsBtnActions.Text = "Akce";
      // 
      // tsMenuSendNewDownloadLinks
      // 
      this.tsMenuSendNewDownloadLinks.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.mail_send_3;
      this.tsMenuSendNewDownloadLinks.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsMenuSendNewDownloadLinks.Name = "tsMenuSendNewDownloadLinks";
      this.tsMenuSendNewDownloadLinks.Size = new System.Drawing.Size(468, 30);
      this.tsMenuSendNewDownloadLinks.Text = "Poslat zákazníkovi nové odkazy ke stažení";
      this.tsMenuSendNewDownloadLinks.Click += new System.EventHandler(this.tsMenuSendNewDownloadLinks_Click);
      this.tsMenuSendNewDownloadLinks.VisibleChanged += new System.EventHandler(this.tsActionsMenuItem_VisibleChanged);
      // 
      // tsChangeOrder
      // 
      this.tsChangeOrder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsChangeOrder.Name = "tsChangeOrder";
      this.tsChangeOrder.Size = new System.Drawing.Size(468, 30);
      this.tsChangeOrder.Text = "Změnit objednané zboží nebo způsob dopravy";
      this.tsChangeOrder.Click += new System.EventHandler(this.tsChangeOrder_Click);
      // 
      // tsAddProduct
      // 
      this.tsAddProduct.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsAddProduct.Name = "tsAddProduct";
      this.tsAddProduct.Size = new System.Drawing.Size(468, 30);
      this.tsAddProduct.Text = "Přidat produkt";
      this.tsAddProduct.Visible = false;
      this.tsAddProduct.Click += new System.EventHandler(this.tsAddProduct_Click);
      // 
      // orderChangesControl
      // 
      this.orderChangesControl.Dock = System.Windows.Forms.DockStyle.Top;
      this.orderChangesControl.Location = new System.Drawing.Point(0, 0);
      this.orderChangesControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.orderChangesControl.Name = "orderChangesControl";
      this.orderChangesControl.Size = new System.Drawing.Size(1061, 83);
      this.orderChangesControl.TabIndex = 68;
      this.orderChangesControl.Visible = false;
      this.orderChangesControl.OnCommitted += new System.EventHandler(this.orderChangesControl_OnCommitted);
      this.orderChangesControl.OnStateChanged += new System.EventHandler(this.orderChangesControl_OnStateChanged);
      this.orderChangesControl.VisibleChanged += new System.EventHandler(this.orderChangesControl_VisibleChanged);
      // 
      // ctxPaymentMenu
      // 
      this.ctxPaymentMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.ctxPaymentMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFinishPayment,
            this.tsRevertOrRefundPayment,
            this.tsReturnPartOfPayment});
      this.ctxPaymentMenu.Name = "ctxPaymentMenu";
      this.ctxPaymentMenu.Size = new System.Drawing.Size(283, 94);
      // 
      // tsFinishPayment
      // 
      this.tsFinishPayment.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.cash_ok;
      this.tsFinishPayment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsFinishPayment.Name = "tsFinishPayment";
      this.tsFinishPayment.Size = new System.Drawing.Size(282, 30);
      this.tsFinishPayment.Text = "Dokončit platbu...";
      this.tsFinishPayment.Click += new System.EventHandler(this.tsFinishPayment_Click);
      // 
      // tsRevertOrRefundPayment
      // 
      this.tsRevertOrRefundPayment.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.cash_cancel;
      this.tsRevertOrRefundPayment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsRevertOrRefundPayment.Name = "tsRevertOrRefundPayment";
      this.tsRevertOrRefundPayment.Size = new System.Drawing.Size(282, 30);
      this.tsRevertOrRefundPayment.Text = "Zrušit/vrátit celou platbu";
      this.tsRevertOrRefundPayment.Click += new System.EventHandler(this.tsRevertOrRefundPayment_Click);
      // 
      // tsReturnPartOfPayment
      // 
      this.tsReturnPartOfPayment.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.cash_part_back;
      this.tsReturnPartOfPayment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsReturnPartOfPayment.Name = "tsReturnPartOfPayment";
      this.tsReturnPartOfPayment.Size = new System.Drawing.Size(282, 30);
      this.tsReturnPartOfPayment.Text = "Vrátit část platby...";
      this.tsReturnPartOfPayment.Click += new System.EventHandler(this.tsReturnPartOfPayment_Click);
      // 
      // OrdersCodebookEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.toolStripActions);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.orderChangesControl);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "OrdersCodebookEdit";
      this.Size = new System.Drawing.Size(1061, 848);
      this.tabControl1.ResumeLayout(false);
      this.tpOrder.ResumeLayout(false);
      this.gbRemark.ResumeLayout(false);
      this.gbRemark.PerformLayout();
      this.gbContactAddress.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.gbDeliveryAddress.ResumeLayout(false);
      this.gbInvoiceAddress.ResumeLayout(false);
      this.gbPostage.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.panel4.PerformLayout();
      this.panel5.ResumeLayout(false);
      this.panel5.PerformLayout();
      this.pnlParcels.ResumeLayout(false);
      this.pnlParcels.PerformLayout();
      this.tsParcels.ResumeLayout(false);
      this.tsParcels.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numPackagesCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbParcelsState)).EndInit();
      this.gbPayment.ResumeLayout(false);
      this.gbPayment.PerformLayout();
      this.pnlEETDoc.ResumeLayout(false);
      this.pnlEETDoc.PerformLayout();
      this.pnlEETMessages.ResumeLayout(false);
      this.pnlEETMessages.PerformLayout();
      this.gbPrices.ResumeLayout(false);
      this.gbPrices.PerformLayout();
      this.gbParams.ResumeLayout(false);
      this.gbParams.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbVATInfo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAuctionProvider)).EndInit();
      this.tpProducts.ResumeLayout(false);
      this.pnlChangeOrder.ResumeLayout(false);
      this.tpComment.ResumeLayout(false);
      this.tpComment.PerformLayout();
      this.tbExtraPay.ResumeLayout(false);
      this.panel6.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      this.panel7.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgwExtraPay)).EndInit();
      this.stripExtraPay.ResumeLayout(false);
      this.stripExtraPay.PerformLayout();
      this.tpPersonalData.ResumeLayout(false);
      this.tpHistory.ResumeLayout(false);
      this.ctxMenuEditItem.ResumeLayout(false);
      this.toolStripActions.ResumeLayout(false);
      this.toolStripActions.PerformLayout();
      this.ctxPaymentMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }

  }
}
