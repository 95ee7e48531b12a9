namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    partial class OrdersWidgetControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblNewCancelRequestCount = new System.Windows.Forms.Label();
            this.lblCancelRequests = new System.Windows.Forms.Label();
            this.pnlNoNewOrders = new System.Windows.Forms.Panel();
            this.label39 = new System.Windows.Forms.Label();
            this.lblAllUnexecutedPrice = new System.Windows.Forms.Label();
            this.lblAllUnexecuted = new System.Windows.Forms.Label();
            this.lblAllUnexecutedCount = new System.Windows.Forms.Label();
            this.lblYesterdayUnexecutedPrice = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.eSearchByCustomer = new Quaretix.InShop.Designer.GUI.Components.MKTransparentTextBox();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.eSearchNum = new Quaretix.InShop.Designer.GUI.Components.MKTransparentTextBox();
            this.lblToday1 = new System.Windows.Forms.Label();
            this.lblAvgPriceWithVat = new System.Windows.Forms.Label();
            this.lblAvgPrice = new System.Windows.Forms.Label();
            this.lblYesterdayPrice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDailyAvg3 = new System.Windows.Forms.Label();
            this.lblYesterday3 = new System.Windows.Forms.Label();
            this.lblToday3 = new System.Windows.Forms.Label();
            this.lblUnregisteredCustomers = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblRegisteredCustomers = new System.Windows.Forms.Label();
            this.lblCustomersSection = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblTodayUnexecutedCount = new System.Windows.Forms.Label();
            this.lblUnexecutedSum = new System.Windows.Forms.Label();
            this.lblUnexecutedCount = new System.Windows.Forms.Label();
            this.lblYesterday2 = new System.Windows.Forms.Label();
            this.lblYesterdayUnexecutedCount = new System.Windows.Forms.Label();
            this.lblTodayUnexecutedPrice = new System.Windows.Forms.Label();
            this.lblToday2 = new System.Windows.Forms.Label();
            this.lblUnexecutedSection = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblAvgCount = new System.Windows.Forms.Label();
            this.linkLblShowPast = new System.Windows.Forms.LinkLabel();
            this.linkLblShowYesterday = new System.Windows.Forms.LinkLabel();
            this.lblTodayCount = new System.Windows.Forms.Label();
            this.lblDailyAvg1 = new System.Windows.Forms.Label();
            this.lblYesterday1 = new System.Windows.Forms.Label();
            this.lblLast = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblTodayPriceWithVat = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblTodayPrice = new System.Windows.Forms.Label();
            this.linkLblShowToday = new System.Windows.Forms.LinkLabel();
            this.lblYesterdayCount = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblNewWithoutWithVat = new System.Windows.Forms.Label();
            this.lblNewPriceWithVat = new System.Windows.Forms.Label();
            this.lblNewPriceWithoutVat = new System.Windows.Forms.Label();
            this.lblNewOrdersPrices = new System.Windows.Forms.Label();
            this.linkLblDownload = new System.Windows.Forms.LinkLabel();
            this.lblNewOrdersCount = new System.Windows.Forms.Label();
            this.lblNewOrders = new System.Windows.Forms.Label();
            this.lblNewSection = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblYesterdayPriceWithVat = new System.Windows.Forms.Label();
            this.lblSummarySection = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.linkLblShowTodayUnexecuted = new System.Windows.Forms.LinkLabel();
            this.linkLblShowYesterdayUnexecuted = new System.Windows.Forms.LinkLabel();
            this.linkLblAllUnexecuted = new System.Windows.Forms.LinkLabel();
            this.lblCancelRequestsCount1 = new System.Windows.Forms.Label();
            this.pnlCancelRequests = new System.Windows.Forms.Panel();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.linkLblSetupEET = new System.Windows.Forms.LinkLabel();
            this.lblEETQueueLen = new System.Windows.Forms.Label();
            this.pbNewOrdersState = new System.Windows.Forms.PictureBox();
            this.btnScheduleOrders = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.pnlEETDetail = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.lblEETErrors = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.lblEETWaiting = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblEET = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblEETCaption = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.pnlEET = new System.Windows.Forms.Panel();
            this.pbEETShowList = new System.Windows.Forms.PictureBox();
            this.pbEETShowDetail = new System.Windows.Forms.PictureBox();
            this.lblEETStatusMessage = new System.Windows.Forms.Label();
            this.lblEETStatus = new System.Windows.Forms.Label();
            this.pbEETStatus = new System.Windows.Forms.PictureBox();
            this.ctxMenuEETShowTransfers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsEETShowAllTransfers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEETShowSucceededTransfers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEETShowErrorsTransfers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEETShowQueuedTransfers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEETShowSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            this.pnlNoNewOrders.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            this.pnlCancelRequests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNewOrdersState)).BeginInit();
            this.pnlEETDetail.SuspendLayout();
            this.pnlEET.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEETShowList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEETShowDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEETStatus)).BeginInit();
            this.ctxMenuEETShowTransfers.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.pnlCancelRequests);
            this.mainPanel.Controls.Add(this.pnlEET);
            this.mainPanel.Controls.Add(this.pnlEETDetail);
            this.mainPanel.Controls.Add(this.btnScheduleOrders);
            this.mainPanel.Controls.Add(this.pbNewOrdersState);
            this.mainPanel.Controls.Add(this.lblTodayPrice);
            this.mainPanel.Controls.Add(this.lblTodayPriceWithVat);
            this.mainPanel.Controls.Add(this.pnlNoNewOrders);
            this.mainPanel.Controls.Add(this.linkLblDownload);
            this.mainPanel.Controls.Add(this.lblAllUnexecutedPrice);
            this.mainPanel.Controls.Add(this.lblAllUnexecuted);
            this.mainPanel.Controls.Add(this.lblAllUnexecutedCount);
            this.mainPanel.Controls.Add(this.lblYesterdayUnexecutedPrice);
            this.mainPanel.Controls.Add(this.label30);
            this.mainPanel.Controls.Add(this.label31);
            this.mainPanel.Controls.Add(this.avGradientPanel1);
            this.mainPanel.Controls.Add(this.lblToday1);
            this.mainPanel.Controls.Add(this.lblAvgPrice);
            this.mainPanel.Controls.Add(this.lblYesterdayPrice);
            this.mainPanel.Controls.Add(this.label1);
            this.mainPanel.Controls.Add(this.label2);
            this.mainPanel.Controls.Add(this.lblDailyAvg3);
            this.mainPanel.Controls.Add(this.lblYesterday3);
            this.mainPanel.Controls.Add(this.lblToday3);
            this.mainPanel.Controls.Add(this.lblUnregisteredCustomers);
            this.mainPanel.Controls.Add(this.label14);
            this.mainPanel.Controls.Add(this.label15);
            this.mainPanel.Controls.Add(this.lblRegisteredCustomers);
            this.mainPanel.Controls.Add(this.lblTodayUnexecutedCount);
            this.mainPanel.Controls.Add(this.lblUnexecutedSum);
            this.mainPanel.Controls.Add(this.lblUnexecutedCount);
            this.mainPanel.Controls.Add(this.lblYesterday2);
            this.mainPanel.Controls.Add(this.lblYesterdayUnexecutedCount);
            this.mainPanel.Controls.Add(this.lblTodayUnexecutedPrice);
            this.mainPanel.Controls.Add(this.lblToday2);
            this.mainPanel.Controls.Add(this.lblAvgCount);
            this.mainPanel.Controls.Add(this.linkLblAllUnexecuted);
            this.mainPanel.Controls.Add(this.linkLblShowYesterdayUnexecuted);
            this.mainPanel.Controls.Add(this.linkLblShowTodayUnexecuted);
            this.mainPanel.Controls.Add(this.linkLblShowPast);
            this.mainPanel.Controls.Add(this.linkLblShowYesterday);
            this.mainPanel.Controls.Add(this.lblTodayCount);
            this.mainPanel.Controls.Add(this.lblDailyAvg1);
            this.mainPanel.Controls.Add(this.lblYesterday1);
            this.mainPanel.Controls.Add(this.lblLast);
            this.mainPanel.Controls.Add(this.label7);
            this.mainPanel.Controls.Add(this.label9);
            this.mainPanel.Controls.Add(this.linkLblShowToday);
            this.mainPanel.Controls.Add(this.lblYesterdayCount);
            this.mainPanel.Controls.Add(this.label13);
            this.mainPanel.Controls.Add(this.lblNewWithoutWithVat);
            this.mainPanel.Controls.Add(this.lblNewPriceWithVat);
            this.mainPanel.Controls.Add(this.lblNewPriceWithoutVat);
            this.mainPanel.Controls.Add(this.lblNewOrdersPrices);
            this.mainPanel.Controls.Add(this.lblNewOrdersCount);
            this.mainPanel.Controls.Add(this.lblNewOrders);
            this.mainPanel.Controls.Add(this.lblNewSection);
            this.mainPanel.Controls.Add(this.lblYesterdayPriceWithVat);
            this.mainPanel.Controls.Add(this.lblSummarySection);
            this.mainPanel.Controls.Add(this.lblCustomersSection);
            this.mainPanel.Controls.Add(this.lblUnexecutedSection);
            this.mainPanel.Controls.Add(this.lblCancelRequestsCount1);
            this.mainPanel.Controls.Add(this.lblAvgPriceWithVat);
            this.mainPanel.FrameLeftColor = System.Drawing.Color.LightGray;
            this.mainPanel.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.mainPanel.Size = new System.Drawing.Size(434, 657);
            this.mainPanel.Text = " ";
            // 
            // pbLoading
            // 
            this.pbLoading.Location = new System.Drawing.Point(252, 106);
            this.pbLoading.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            // 
            // pnlError
            // 
            this.pnlError.Location = new System.Drawing.Point(412, 98);
            this.pnlError.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.pnlError.Size = new System.Drawing.Size(428, 220);
            // 
            // lblNewCancelRequestCount
            // 
            this.lblNewCancelRequestCount.BackColor = System.Drawing.Color.Transparent;
            this.lblNewCancelRequestCount.Location = new System.Drawing.Point(208, 6);
            this.lblNewCancelRequestCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewCancelRequestCount.Name = "lblNewCancelRequestCount";
            this.lblNewCancelRequestCount.Size = new System.Drawing.Size(72, 20);
            this.lblNewCancelRequestCount.TabIndex = 98;
            this.lblNewCancelRequestCount.Text = "0";
            this.lblNewCancelRequestCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCancelRequests
            // 
            this.lblCancelRequests.AutoSize = true;
            this.lblCancelRequests.BackColor = System.Drawing.Color.Transparent;
            this.lblCancelRequests.Location = new System.Drawing.Point(20, 6);
            this.lblCancelRequests.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCancelRequests.Name = "lblCancelRequests";
            this.lblCancelRequests.Size = new System.Drawing.Size(122, 20);
            this.lblCancelRequests.TabIndex = 97;
            this.lblCancelRequests.Text = "Požadují storno:";
            // 
            // pnlNoNewOrders
            // 
            this.pnlNoNewOrders.BackColor = System.Drawing.Color.White;
            this.pnlNoNewOrders.Controls.Add(this.label39);
            this.pnlNoNewOrders.Location = new System.Drawing.Point(424, 98);
            this.pnlNoNewOrders.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlNoNewOrders.Name = "pnlNoNewOrders";
            this.pnlNoNewOrders.Size = new System.Drawing.Size(424, 72);
            this.pnlNoNewOrders.TabIndex = 96;
            this.pnlNoNewOrders.Visible = false;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.BackColor = System.Drawing.Color.Transparent;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label39.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label39.Location = new System.Drawing.Point(8, 11);
            this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(376, 20);
            this.label39.TabIndex = 55;
            this.label39.Text = "Nemáte žádné nové dosud nestažené objednávky";
            // 
            // lblAllUnexecutedPrice
            // 
            this.lblAllUnexecutedPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblAllUnexecutedPrice.Location = new System.Drawing.Point(195, 422);
            this.lblAllUnexecutedPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAllUnexecutedPrice.Name = "lblAllUnexecutedPrice";
            this.lblAllUnexecutedPrice.Size = new System.Drawing.Size(117, 20);
            this.lblAllUnexecutedPrice.TabIndex = 94;
            this.lblAllUnexecutedPrice.Text = "999 000 Kč";
            this.lblAllUnexecutedPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblAllUnexecuted
            // 
            this.lblAllUnexecuted.AutoSize = true;
            this.lblAllUnexecuted.BackColor = System.Drawing.Color.Transparent;
            this.lblAllUnexecuted.Location = new System.Drawing.Point(9, 422);
            this.lblAllUnexecuted.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAllUnexecuted.Name = "lblAllUnexecuted";
            this.lblAllUnexecuted.Size = new System.Drawing.Size(95, 20);
            this.lblAllUnexecuted.TabIndex = 93;
            this.lblAllUnexecuted.Text = "Za 3 měsíce";
            // 
            // lblAllUnexecutedCount
            // 
            this.lblAllUnexecutedCount.BackColor = System.Drawing.Color.Transparent;
            this.lblAllUnexecutedCount.Location = new System.Drawing.Point(128, 422);
            this.lblAllUnexecutedCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAllUnexecutedCount.Name = "lblAllUnexecutedCount";
            this.lblAllUnexecutedCount.Size = new System.Drawing.Size(64, 20);
            this.lblAllUnexecutedCount.TabIndex = 92;
            this.lblAllUnexecutedCount.Text = "–";
            this.lblAllUnexecutedCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblYesterdayUnexecutedPrice
            // 
            this.lblYesterdayUnexecutedPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterdayUnexecutedPrice.Location = new System.Drawing.Point(195, 391);
            this.lblYesterdayUnexecutedPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterdayUnexecutedPrice.Name = "lblYesterdayUnexecutedPrice";
            this.lblYesterdayUnexecutedPrice.Size = new System.Drawing.Size(117, 20);
            this.lblYesterdayUnexecutedPrice.TabIndex = 89;
            this.lblYesterdayUnexecutedPrice.Text = "999 000 Kč";
            this.lblYesterdayUnexecutedPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.BackColor = System.Drawing.Color.Transparent;
            this.label30.Location = new System.Drawing.Point(351, 534);
            this.label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(15, 20);
            this.label30.TabIndex = 88;
            this.label30.Text = "–";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Location = new System.Drawing.Point(258, 534);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(15, 20);
            this.label31.TabIndex = 87;
            this.label31.Text = "–";
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlDark;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.eSearchByCustomer);
            this.avGradientPanel1.Controls.Add(this.pbSearch);
            this.avGradientPanel1.Controls.Add(this.eSearchNum);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.White;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Silver;
            this.avGradientPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDark;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Silver;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(4, 15, 4, 5);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(434, 54);
            this.avGradientPanel1.TabIndex = 86;
            this.avGradientPanel1.Text = " ";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // eSearchByCustomer
            // 
            this.eSearchByCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.eSearchByCustomer.BackColor = System.Drawing.Color.Transparent;
            this.eSearchByCustomer.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eSearchByCustomer.Location = new System.Drawing.Point(232, 15);
            this.eSearchByCustomer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.eSearchByCustomer.Name = "eSearchByCustomer";
            this.eSearchByCustomer.Size = new System.Drawing.Size(190, 26);
            this.eSearchByCustomer.TabIndex = 47;
            this.eSearchByCustomer.Text = "Podle zákazníka";
            this.eSearchByCustomer.Enter += new System.EventHandler(this.eSearchByCustomer_Enter);
            this.eSearchByCustomer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.eSearchByCustomer_KeyPress);
            this.eSearchByCustomer.Leave += new System.EventHandler(this.eSearchByCustomer_Leave);
            // 
            // pbSearch
            // 
            this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbSearch.BackColor = System.Drawing.Color.Transparent;
            this.pbSearch.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Search;
            this.pbSearch.Location = new System.Drawing.Point(8, 17);
            this.pbSearch.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(36, 28);
            this.pbSearch.TabIndex = 44;
            this.pbSearch.TabStop = false;
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            // 
            // eSearchNum
            // 
            this.eSearchNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.eSearchNum.BackColor = System.Drawing.Color.Transparent;
            this.eSearchNum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eSearchNum.Location = new System.Drawing.Point(46, 15);
            this.eSearchNum.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.eSearchNum.Name = "eSearchNum";
            this.eSearchNum.Size = new System.Drawing.Size(175, 26);
            this.eSearchNum.TabIndex = 46;
            this.eSearchNum.Text = "Hledat číslo obj.";
            this.eSearchNum.Enter += new System.EventHandler(this.eSearchNum_Enter);
            this.eSearchNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.eSearchNum_KeyPress);
            this.eSearchNum.Leave += new System.EventHandler(this.eSearchNum_Leave);
            // 
            // lblToday1
            // 
            this.lblToday1.AutoSize = true;
            this.lblToday1.BackColor = System.Drawing.Color.Transparent;
            this.lblToday1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblToday1.Location = new System.Drawing.Point(152, 177);
            this.lblToday1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblToday1.Name = "lblToday1";
            this.lblToday1.Size = new System.Drawing.Size(47, 20);
            this.lblToday1.TabIndex = 85;
            this.lblToday1.Text = "Dnes";
            // 
            // lblAvgPriceWithVat
            // 
            this.lblAvgPriceWithVat.BackColor = System.Drawing.Color.Transparent;
            this.lblAvgPriceWithVat.Location = new System.Drawing.Point(310, 249);
            this.lblAvgPriceWithVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAvgPriceWithVat.Name = "lblAvgPriceWithVat";
            this.lblAvgPriceWithVat.Size = new System.Drawing.Size(108, 20);
            this.lblAvgPriceWithVat.TabIndex = 84;
            this.lblAvgPriceWithVat.Text = "112 500 Kč";
            this.lblAvgPriceWithVat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblAvgPriceWithVat.Visible = false;
            // 
            // lblAvgPrice
            // 
            this.lblAvgPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblAvgPrice.Location = new System.Drawing.Point(315, 246);
            this.lblAvgPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAvgPrice.Name = "lblAvgPrice";
            this.lblAvgPrice.Size = new System.Drawing.Size(104, 20);
            this.lblAvgPrice.TabIndex = 83;
            this.lblAvgPrice.Text = "0 Kč";
            this.lblAvgPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblYesterdayPrice
            // 
            this.lblYesterdayPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterdayPrice.Location = new System.Drawing.Point(204, 246);
            this.lblYesterdayPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterdayPrice.Name = "lblYesterdayPrice";
            this.lblYesterdayPrice.Size = new System.Drawing.Size(104, 20);
            this.lblYesterdayPrice.TabIndex = 81;
            this.lblYesterdayPrice.Text = "0 Kč";
            this.lblYesterdayPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(351, 506);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 20);
            this.label1.TabIndex = 80;
            this.label1.Text = "–";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(171, 508);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 20);
            this.label2.TabIndex = 79;
            this.label2.Text = "–";
            // 
            // lblDailyAvg3
            // 
            this.lblDailyAvg3.AutoSize = true;
            this.lblDailyAvg3.BackColor = System.Drawing.Color.Transparent;
            this.lblDailyAvg3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblDailyAvg3.Location = new System.Drawing.Point(340, 466);
            this.lblDailyAvg3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDailyAvg3.Name = "lblDailyAvg3";
            this.lblDailyAvg3.Size = new System.Drawing.Size(80, 20);
            this.lblDailyAvg3.TabIndex = 78;
            this.lblDailyAvg3.Text = "Ø za 7 dní";
            this.lblDailyAvg3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblYesterday3
            // 
            this.lblYesterday3.AutoSize = true;
            this.lblYesterday3.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterday3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblYesterday3.Location = new System.Drawing.Point(243, 466);
            this.lblYesterday3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterday3.Name = "lblYesterday3";
            this.lblYesterday3.Size = new System.Drawing.Size(51, 20);
            this.lblYesterday3.TabIndex = 77;
            this.lblYesterday3.Text = "Včera";
            // 
            // lblToday3
            // 
            this.lblToday3.AutoSize = true;
            this.lblToday3.BackColor = System.Drawing.Color.Transparent;
            this.lblToday3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblToday3.Location = new System.Drawing.Point(159, 466);
            this.lblToday3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblToday3.Name = "lblToday3";
            this.lblToday3.Size = new System.Drawing.Size(47, 20);
            this.lblToday3.TabIndex = 76;
            this.lblToday3.Text = "Dnes";
            // 
            // lblUnregisteredCustomers
            // 
            this.lblUnregisteredCustomers.AutoSize = true;
            this.lblUnregisteredCustomers.BackColor = System.Drawing.Color.Transparent;
            this.lblUnregisteredCustomers.Location = new System.Drawing.Point(9, 537);
            this.lblUnregisteredCustomers.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnregisteredCustomers.Name = "lblUnregisteredCustomers";
            this.lblUnregisteredCustomers.Size = new System.Drawing.Size(114, 20);
            this.lblUnregisteredCustomers.TabIndex = 75;
            this.lblUnregisteredCustomers.Text = "Neregistrovaní:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(171, 537);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 20);
            this.label14.TabIndex = 74;
            this.label14.Text = "–";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(258, 506);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(15, 20);
            this.label15.TabIndex = 73;
            this.label15.Text = "–";
            // 
            // lblRegisteredCustomers
            // 
            this.lblRegisteredCustomers.AutoSize = true;
            this.lblRegisteredCustomers.BackColor = System.Drawing.Color.Transparent;
            this.lblRegisteredCustomers.Location = new System.Drawing.Point(8, 506);
            this.lblRegisteredCustomers.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRegisteredCustomers.Name = "lblRegisteredCustomers";
            this.lblRegisteredCustomers.Size = new System.Drawing.Size(101, 20);
            this.lblRegisteredCustomers.TabIndex = 72;
            this.lblRegisteredCustomers.Text = "Registrovaní:";
            // 
            // lblCustomersSection
            // 
            this.lblCustomersSection.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomersSection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCustomersSection.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblCustomersSection.GradientEndColor = System.Drawing.Color.White;
            this.lblCustomersSection.GradientHeight = 1;
            this.lblCustomersSection.GradientLength = 80;
            this.lblCustomersSection.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblCustomersSection.LineStartLeft = 0;
            this.lblCustomersSection.LineStartTop = 16;
            this.lblCustomersSection.Location = new System.Drawing.Point(12, 469);
            this.lblCustomersSection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomersSection.Name = "lblCustomersSection";
            this.lblCustomersSection.Size = new System.Drawing.Size(399, 28);
            this.lblCustomersSection.TabIndex = 71;
            this.lblCustomersSection.Text = "Zákazníci";
            // 
            // lblTodayUnexecutedCount
            // 
            this.lblTodayUnexecutedCount.BackColor = System.Drawing.Color.Transparent;
            this.lblTodayUnexecutedCount.Location = new System.Drawing.Point(128, 362);
            this.lblTodayUnexecutedCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTodayUnexecutedCount.Name = "lblTodayUnexecutedCount";
            this.lblTodayUnexecutedCount.Size = new System.Drawing.Size(64, 20);
            this.lblTodayUnexecutedCount.TabIndex = 69;
            this.lblTodayUnexecutedCount.Text = "0";
            this.lblTodayUnexecutedCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblUnexecutedSum
            // 
            this.lblUnexecutedSum.AutoSize = true;
            this.lblUnexecutedSum.BackColor = System.Drawing.Color.Transparent;
            this.lblUnexecutedSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblUnexecutedSum.Location = new System.Drawing.Point(216, 320);
            this.lblUnexecutedSum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnexecutedSum.Name = "lblUnexecutedSum";
            this.lblUnexecutedSum.Size = new System.Drawing.Size(119, 20);
            this.lblUnexecutedSum.TabIndex = 67;
            this.lblUnexecutedSum.Text = "Suma bez DPH";
            // 
            // lblUnexecutedCount
            // 
            this.lblUnexecutedCount.AutoSize = true;
            this.lblUnexecutedCount.BackColor = System.Drawing.Color.Transparent;
            this.lblUnexecutedCount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblUnexecutedCount.Location = new System.Drawing.Point(152, 320);
            this.lblUnexecutedCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnexecutedCount.Name = "lblUnexecutedCount";
            this.lblUnexecutedCount.Size = new System.Drawing.Size(50, 20);
            this.lblUnexecutedCount.TabIndex = 66;
            this.lblUnexecutedCount.Text = "Počet";
            // 
            // lblYesterday2
            // 
            this.lblYesterday2.AutoSize = true;
            this.lblYesterday2.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterday2.Location = new System.Drawing.Point(9, 391);
            this.lblYesterday2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterday2.Name = "lblYesterday2";
            this.lblYesterday2.Size = new System.Drawing.Size(55, 20);
            this.lblYesterday2.TabIndex = 65;
            this.lblYesterday2.Text = "Včera:";
            // 
            // lblYesterdayUnexecutedCount
            // 
            this.lblYesterdayUnexecutedCount.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterdayUnexecutedCount.Location = new System.Drawing.Point(128, 391);
            this.lblYesterdayUnexecutedCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterdayUnexecutedCount.Name = "lblYesterdayUnexecutedCount";
            this.lblYesterdayUnexecutedCount.Size = new System.Drawing.Size(64, 20);
            this.lblYesterdayUnexecutedCount.TabIndex = 64;
            this.lblYesterdayUnexecutedCount.Text = "–";
            this.lblYesterdayUnexecutedCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTodayUnexecutedPrice
            // 
            this.lblTodayUnexecutedPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblTodayUnexecutedPrice.Location = new System.Drawing.Point(195, 360);
            this.lblTodayUnexecutedPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTodayUnexecutedPrice.Name = "lblTodayUnexecutedPrice";
            this.lblTodayUnexecutedPrice.Size = new System.Drawing.Size(117, 20);
            this.lblTodayUnexecutedPrice.TabIndex = 63;
            this.lblTodayUnexecutedPrice.Text = "999 000 Kč";
            this.lblTodayUnexecutedPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblToday2
            // 
            this.lblToday2.AutoSize = true;
            this.lblToday2.BackColor = System.Drawing.Color.Transparent;
            this.lblToday2.Location = new System.Drawing.Point(8, 360);
            this.lblToday2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblToday2.Name = "lblToday2";
            this.lblToday2.Size = new System.Drawing.Size(51, 20);
            this.lblToday2.TabIndex = 62;
            this.lblToday2.Text = "Dnes:";
            // 
            // lblUnexecutedSection
            // 
            this.lblUnexecutedSection.BackColor = System.Drawing.Color.Transparent;
            this.lblUnexecutedSection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblUnexecutedSection.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblUnexecutedSection.GradientEndColor = System.Drawing.Color.White;
            this.lblUnexecutedSection.GradientHeight = 1;
            this.lblUnexecutedSection.GradientLength = 80;
            this.lblUnexecutedSection.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblUnexecutedSection.LineStartLeft = 0;
            this.lblUnexecutedSection.LineStartTop = 16;
            this.lblUnexecutedSection.Location = new System.Drawing.Point(12, 323);
            this.lblUnexecutedSection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnexecutedSection.Name = "lblUnexecutedSection";
            this.lblUnexecutedSection.Size = new System.Drawing.Size(399, 28);
            this.lblUnexecutedSection.TabIndex = 61;
            this.lblUnexecutedSection.Text = "Nevyřízené";
            // 
            // lblAvgCount
            // 
            this.lblAvgCount.BackColor = System.Drawing.Color.Transparent;
            this.lblAvgCount.Location = new System.Drawing.Point(314, 217);
            this.lblAvgCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAvgCount.Name = "lblAvgCount";
            this.lblAvgCount.Size = new System.Drawing.Size(82, 20);
            this.lblAvgCount.TabIndex = 60;
            this.lblAvgCount.Text = "0";
            this.lblAvgCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // linkLblShowPast
            // 
            this.linkLblShowPast.AutoSize = true;
            this.linkLblShowPast.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowPast.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowPast.Location = new System.Drawing.Point(354, 275);
            this.linkLblShowPast.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowPast.Name = "linkLblShowPast";
            this.linkLblShowPast.Size = new System.Drawing.Size(60, 20);
            this.linkLblShowPast.TabIndex = 59;
            this.linkLblShowPast.TabStop = true;
            this.linkLblShowPast.Text = "Ukázat";
            this.mkToolTip1.SetToolTip(this.linkLblShowPast, "Zobrazit všechny objednávky \r\nza posledních 7 dní");
            this.linkLblShowPast.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowPast_LinkClicked);
            // 
            // linkLblShowYesterday
            // 
            this.linkLblShowYesterday.AutoSize = true;
            this.linkLblShowYesterday.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowYesterday.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowYesterday.Location = new System.Drawing.Point(244, 275);
            this.linkLblShowYesterday.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowYesterday.Name = "linkLblShowYesterday";
            this.linkLblShowYesterday.Size = new System.Drawing.Size(60, 20);
            this.linkLblShowYesterday.TabIndex = 58;
            this.linkLblShowYesterday.TabStop = true;
            this.linkLblShowYesterday.Text = "Ukázat";
            this.mkToolTip1.SetToolTip(this.linkLblShowYesterday, "Zobrazit všechny včerejší objednávky");
            this.linkLblShowYesterday.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowYesterday_LinkClicked);
            // 
            // lblTodayCount
            // 
            this.lblTodayCount.BackColor = System.Drawing.Color.Transparent;
            this.lblTodayCount.Location = new System.Drawing.Point(128, 218);
            this.lblTodayCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTodayCount.Name = "lblTodayCount";
            this.lblTodayCount.Size = new System.Drawing.Size(57, 20);
            this.lblTodayCount.TabIndex = 57;
            this.lblTodayCount.Text = "0";
            this.lblTodayCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDailyAvg1
            // 
            this.lblDailyAvg1.AutoSize = true;
            this.lblDailyAvg1.BackColor = System.Drawing.Color.Transparent;
            this.lblDailyAvg1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblDailyAvg1.Location = new System.Drawing.Point(340, 177);
            this.lblDailyAvg1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDailyAvg1.Name = "lblDailyAvg1";
            this.lblDailyAvg1.Size = new System.Drawing.Size(86, 20);
            this.lblDailyAvg1.TabIndex = 56;
            this.lblDailyAvg1.Text = "Ø za 7 dnů";
            this.lblDailyAvg1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblYesterday1
            // 
            this.lblYesterday1.AutoSize = true;
            this.lblYesterday1.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterday1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblYesterday1.Location = new System.Drawing.Point(244, 177);
            this.lblYesterday1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterday1.Name = "lblYesterday1";
            this.lblYesterday1.Size = new System.Drawing.Size(51, 20);
            this.lblYesterday1.TabIndex = 55;
            this.lblYesterday1.Text = "Včera";
            // 
            // lblLast
            // 
            this.lblLast.AutoSize = true;
            this.lblLast.BackColor = System.Drawing.Color.Transparent;
            this.lblLast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLast.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblLast.Location = new System.Drawing.Point(178, 63);
            this.lblLast.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLast.Name = "lblLast";
            this.lblLast.Size = new System.Drawing.Size(214, 20);
            this.lblLast.TabIndex = 54;
            this.lblLast.Text = "Staženo 15.12.2014 v 15:20";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(14, 248);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 20);
            this.label7.TabIndex = 53;
            this.label7.Text = "bez DPH";
            // 
            // lblTodayPriceWithVat
            // 
            this.lblTodayPriceWithVat.BackColor = System.Drawing.Color.Transparent;
            this.lblTodayPriceWithVat.Location = new System.Drawing.Point(99, 251);
            this.lblTodayPriceWithVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTodayPriceWithVat.Name = "lblTodayPriceWithVat";
            this.lblTodayPriceWithVat.Size = new System.Drawing.Size(108, 20);
            this.lblTodayPriceWithVat.TabIndex = 52;
            this.lblTodayPriceWithVat.Text = "112 500 Kč";
            this.lblTodayPriceWithVat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblTodayPriceWithVat.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(15, 251);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 20);
            this.label9.TabIndex = 51;
            this.label9.Text = "s DPH:";
            this.label9.Visible = false;
            // 
            // lblTodayPrice
            // 
            this.lblTodayPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblTodayPrice.Location = new System.Drawing.Point(104, 248);
            this.lblTodayPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTodayPrice.Name = "lblTodayPrice";
            this.lblTodayPrice.Size = new System.Drawing.Size(104, 20);
            this.lblTodayPrice.TabIndex = 50;
            this.lblTodayPrice.Text = "0 Kč";
            this.lblTodayPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // linkLblShowToday
            // 
            this.linkLblShowToday.AutoSize = true;
            this.linkLblShowToday.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowToday.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowToday.Location = new System.Drawing.Point(141, 275);
            this.linkLblShowToday.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowToday.Name = "linkLblShowToday";
            this.linkLblShowToday.Size = new System.Drawing.Size(60, 20);
            this.linkLblShowToday.TabIndex = 48;
            this.linkLblShowToday.TabStop = true;
            this.linkLblShowToday.Text = "Ukázat";
            this.mkToolTip1.SetToolTip(this.linkLblShowToday, "Zobrazit všechny dnešní objednávky");
            this.linkLblShowToday.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowToday_LinkClicked);
            // 
            // lblYesterdayCount
            // 
            this.lblYesterdayCount.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterdayCount.Location = new System.Drawing.Point(213, 217);
            this.lblYesterdayCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterdayCount.Name = "lblYesterdayCount";
            this.lblYesterdayCount.Size = new System.Drawing.Size(72, 20);
            this.lblYesterdayCount.TabIndex = 47;
            this.lblYesterdayCount.Text = "0";
            this.lblYesterdayCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(9, 217);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(83, 20);
            this.label13.TabIndex = 46;
            this.label13.Text = "Počet obj.:";
            // 
            // lblNewWithoutWithVat
            // 
            this.lblNewWithoutWithVat.AutoSize = true;
            this.lblNewWithoutWithVat.BackColor = System.Drawing.Color.Transparent;
            this.lblNewWithoutWithVat.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblNewWithoutWithVat.Location = new System.Drawing.Point(78, 134);
            this.lblNewWithoutWithVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewWithoutWithVat.Name = "lblNewWithoutWithVat";
            this.lblNewWithoutWithVat.Size = new System.Drawing.Size(85, 20);
            this.lblNewWithoutWithVat.TabIndex = 44;
            this.lblNewWithoutWithVat.Text = "bez/s DPH";
            // 
            // lblNewPriceWithVat
            // 
            this.lblNewPriceWithVat.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPriceWithVat.Location = new System.Drawing.Point(333, 134);
            this.lblNewPriceWithVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewPriceWithVat.Name = "lblNewPriceWithVat";
            this.lblNewPriceWithVat.Size = new System.Drawing.Size(88, 20);
            this.lblNewPriceWithVat.TabIndex = 43;
            this.lblNewPriceWithVat.Text = "120000 Kč";
            this.lblNewPriceWithVat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNewPriceWithoutVat
            // 
            this.lblNewPriceWithoutVat.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPriceWithoutVat.Location = new System.Drawing.Point(190, 134);
            this.lblNewPriceWithoutVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewPriceWithoutVat.Name = "lblNewPriceWithoutVat";
            this.lblNewPriceWithoutVat.Size = new System.Drawing.Size(117, 20);
            this.lblNewPriceWithoutVat.TabIndex = 41;
            this.lblNewPriceWithoutVat.Text = "0 Kč";
            this.lblNewPriceWithoutVat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNewOrdersPrices
            // 
            this.lblNewOrdersPrices.AutoSize = true;
            this.lblNewOrdersPrices.BackColor = System.Drawing.Color.Transparent;
            this.lblNewOrdersPrices.Location = new System.Drawing.Point(24, 134);
            this.lblNewOrdersPrices.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewOrdersPrices.Name = "lblNewOrdersPrices";
            this.lblNewOrdersPrices.Size = new System.Drawing.Size(63, 20);
            this.lblNewOrdersPrices.TabIndex = 40;
            this.lblNewOrdersPrices.Text = "V ceně:";
            // 
            // linkLblDownload
            // 
            this.linkLblDownload.AutoSize = true;
            this.linkLblDownload.BackColor = System.Drawing.Color.Transparent;
            this.linkLblDownload.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblDownload.Location = new System.Drawing.Point(350, 103);
            this.linkLblDownload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblDownload.Name = "linkLblDownload";
            this.linkLblDownload.Size = new System.Drawing.Size(75, 20);
            this.linkLblDownload.TabIndex = 39;
            this.linkLblDownload.TabStop = true;
            this.linkLblDownload.Text = "Stáhnout";
            this.mkToolTip1.SetToolTip(this.linkLblDownload, "Stáhnout nové objednávky ze serveru\r\na zobrazit jejich seznam za 7 dní");
            this.linkLblDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblDownload_LinkClicked);
            // 
            // lblNewOrdersCount
            // 
            this.lblNewOrdersCount.BackColor = System.Drawing.Color.Transparent;
            this.lblNewOrdersCount.Location = new System.Drawing.Point(212, 103);
            this.lblNewOrdersCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewOrdersCount.Name = "lblNewOrdersCount";
            this.lblNewOrdersCount.Size = new System.Drawing.Size(72, 20);
            this.lblNewOrdersCount.TabIndex = 38;
            this.lblNewOrdersCount.Text = "0";
            this.lblNewOrdersCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNewOrders
            // 
            this.lblNewOrders.AutoSize = true;
            this.lblNewOrders.BackColor = System.Drawing.Color.Transparent;
            this.lblNewOrders.Location = new System.Drawing.Point(22, 103);
            this.lblNewOrders.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewOrders.Name = "lblNewOrders";
            this.lblNewOrders.Size = new System.Drawing.Size(132, 20);
            this.lblNewOrders.TabIndex = 37;
            this.lblNewOrders.Text = "Nové objednávky:";
            // 
            // lblNewSection
            // 
            this.lblNewSection.BackColor = System.Drawing.Color.Transparent;
            this.lblNewSection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblNewSection.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblNewSection.GradientEndColor = System.Drawing.Color.White;
            this.lblNewSection.GradientHeight = 1;
            this.lblNewSection.GradientLength = 80;
            this.lblNewSection.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblNewSection.LineStartLeft = 0;
            this.lblNewSection.LineStartTop = 15;
            this.lblNewSection.Location = new System.Drawing.Point(30, 66);
            this.lblNewSection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNewSection.Name = "lblNewSection";
            this.lblNewSection.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.lblNewSection.Size = new System.Drawing.Size(392, 28);
            this.lblNewSection.TabIndex = 36;
            this.lblNewSection.Text = "Nestažené";
            // 
            // lblYesterdayPriceWithVat
            // 
            this.lblYesterdayPriceWithVat.BackColor = System.Drawing.Color.Transparent;
            this.lblYesterdayPriceWithVat.Location = new System.Drawing.Point(200, 249);
            this.lblYesterdayPriceWithVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYesterdayPriceWithVat.Name = "lblYesterdayPriceWithVat";
            this.lblYesterdayPriceWithVat.Size = new System.Drawing.Size(108, 20);
            this.lblYesterdayPriceWithVat.TabIndex = 82;
            this.lblYesterdayPriceWithVat.Text = "112 500 Kč";
            this.lblYesterdayPriceWithVat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblYesterdayPriceWithVat.Visible = false;
            // 
            // lblSummarySection
            // 
            this.lblSummarySection.BackColor = System.Drawing.Color.Transparent;
            this.lblSummarySection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSummarySection.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblSummarySection.GradientEndColor = System.Drawing.Color.White;
            this.lblSummarySection.GradientHeight = 1;
            this.lblSummarySection.GradientLength = 80;
            this.lblSummarySection.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblSummarySection.LineStartLeft = 0;
            this.lblSummarySection.LineStartTop = 16;
            this.lblSummarySection.Location = new System.Drawing.Point(14, 180);
            this.lblSummarySection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSummarySection.Name = "lblSummarySection";
            this.lblSummarySection.Size = new System.Drawing.Size(408, 28);
            this.lblSummarySection.TabIndex = 45;
            this.lblSummarySection.Text = "Přehled";
            // 
            // linkLblShowTodayUnexecuted
            // 
            this.linkLblShowTodayUnexecuted.AutoSize = true;
            this.linkLblShowTodayUnexecuted.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowTodayUnexecuted.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowTodayUnexecuted.Location = new System.Drawing.Point(354, 358);
            this.linkLblShowTodayUnexecuted.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowTodayUnexecuted.Name = "linkLblShowTodayUnexecuted";
            this.linkLblShowTodayUnexecuted.Size = new System.Drawing.Size(60, 20);
            this.linkLblShowTodayUnexecuted.TabIndex = 59;
            this.linkLblShowTodayUnexecuted.TabStop = true;
            this.linkLblShowTodayUnexecuted.Text = "Ukázat";
            this.linkLblShowTodayUnexecuted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowTodayUnexecuted_LinkClicked);
            // 
            // linkLblShowYesterdayUnexecuted
            // 
            this.linkLblShowYesterdayUnexecuted.AutoSize = true;
            this.linkLblShowYesterdayUnexecuted.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowYesterdayUnexecuted.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowYesterdayUnexecuted.Location = new System.Drawing.Point(354, 389);
            this.linkLblShowYesterdayUnexecuted.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowYesterdayUnexecuted.Name = "linkLblShowYesterdayUnexecuted";
            this.linkLblShowYesterdayUnexecuted.Size = new System.Drawing.Size(60, 20);
            this.linkLblShowYesterdayUnexecuted.TabIndex = 59;
            this.linkLblShowYesterdayUnexecuted.TabStop = true;
            this.linkLblShowYesterdayUnexecuted.Text = "Ukázat";
            this.linkLblShowYesterdayUnexecuted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowYesterdayUnexecuted_LinkClicked);
            // 
            // linkLblAllUnexecuted
            // 
            this.linkLblAllUnexecuted.AutoSize = true;
            this.linkLblAllUnexecuted.BackColor = System.Drawing.Color.Transparent;
            this.linkLblAllUnexecuted.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblAllUnexecuted.Location = new System.Drawing.Point(354, 420);
            this.linkLblAllUnexecuted.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblAllUnexecuted.Name = "linkLblAllUnexecuted";
            this.linkLblAllUnexecuted.Size = new System.Drawing.Size(60, 20);
            this.linkLblAllUnexecuted.TabIndex = 59;
            this.linkLblAllUnexecuted.TabStop = true;
            this.linkLblAllUnexecuted.Text = "Ukázat";
            this.linkLblAllUnexecuted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblAllUnexecuted_LinkClicked);
            // 
            // lblCancelRequestsCount1
            // 
            this.lblCancelRequestsCount1.AutoSize = true;
            this.lblCancelRequestsCount1.BackColor = System.Drawing.Color.Transparent;
            this.lblCancelRequestsCount1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCancelRequestsCount1.Location = new System.Drawing.Point(278, 103);
            this.lblCancelRequestsCount1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCancelRequestsCount1.Name = "lblCancelRequestsCount1";
            this.lblCancelRequestsCount1.Size = new System.Drawing.Size(27, 20);
            this.lblCancelRequestsCount1.TabIndex = 99;
            this.lblCancelRequestsCount1.Text = "+2";
            this.lblCancelRequestsCount1.MouseEnter += new System.EventHandler(this.label8_MouseEnter);
            this.lblCancelRequestsCount1.MouseLeave += new System.EventHandler(this.label8_MouseLeave);
            this.lblCancelRequestsCount1.MouseHover += new System.EventHandler(this.label8_MouseHover);
            // 
            // pnlCancelRequests
            // 
            this.pnlCancelRequests.BackColor = System.Drawing.Color.White;
            this.pnlCancelRequests.Controls.Add(this.lblNewCancelRequestCount);
            this.pnlCancelRequests.Controls.Add(this.lblCancelRequests);
            this.pnlCancelRequests.Location = new System.Drawing.Point(4, 125);
            this.pnlCancelRequests.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlCancelRequests.Name = "pnlCancelRequests";
            this.pnlCancelRequests.Size = new System.Drawing.Size(420, 46);
            this.pnlCancelRequests.TabIndex = 100;
            this.pnlCancelRequests.Visible = false;
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // linkLblSetupEET
            // 
            this.linkLblSetupEET.AutoSize = true;
            this.linkLblSetupEET.BackColor = System.Drawing.Color.Transparent;
            this.linkLblSetupEET.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblSetupEET.Location = new System.Drawing.Point(354, 38);
            this.linkLblSetupEET.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblSetupEET.Name = "linkLblSetupEET";
            this.linkLblSetupEET.Size = new System.Drawing.Size(66, 20);
            this.linkLblSetupEET.TabIndex = 109;
            this.linkLblSetupEET.TabStop = true;
            this.linkLblSetupEET.Text = "Nastavit";
            this.mkToolTip1.SetToolTip(this.linkLblSetupEET, "Přejít k nastavení EET");
            this.linkLblSetupEET.Visible = false;
            this.linkLblSetupEET.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblSetupEET_LinkClicked);
            this.linkLblSetupEET.VisibleChanged += new System.EventHandler(this.linkLblSetupEET_VisibleChanged);
            // 
            // lblEETQueueLen
            // 
            this.lblEETQueueLen.AutoSize = true;
            this.lblEETQueueLen.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblEETQueueLen.Location = new System.Drawing.Point(64, 9);
            this.lblEETQueueLen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEETQueueLen.Name = "lblEETQueueLen";
            this.lblEETQueueLen.Size = new System.Drawing.Size(28, 20);
            this.lblEETQueueLen.TabIndex = 106;
            this.lblEETQueueLen.Text = "(0)";
            this.mkToolTip1.SetToolTip(this.lblEETQueueLen, "Čeká na odeslání");
            // 
            // pbNewOrdersState
            // 
            this.pbNewOrdersState.BackColor = System.Drawing.Color.Transparent;
            this.pbNewOrdersState.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ok_green_16x16;
            this.pbNewOrdersState.Location = new System.Drawing.Point(6, 68);
            this.pbNewOrdersState.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbNewOrdersState.Name = "pbNewOrdersState";
            this.pbNewOrdersState.Size = new System.Drawing.Size(21, 22);
            this.pbNewOrdersState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbNewOrdersState.TabIndex = 101;
            this.pbNewOrdersState.TabStop = false;
            // 
            // btnScheduleOrders
            // 
            this.btnScheduleOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScheduleOrders.BackColor = System.Drawing.Color.Transparent;
            this.btnScheduleOrders.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnScheduleOrders.FlatAppearance.BorderSize = 0;
            this.btnScheduleOrders.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnScheduleOrders.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleOrders.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.time;
            this.btnScheduleOrders.Location = new System.Drawing.Point(398, 57);
            this.btnScheduleOrders.Margin = new System.Windows.Forms.Padding(0);
            this.btnScheduleOrders.Name = "btnScheduleOrders";
            this.btnScheduleOrders.Size = new System.Drawing.Size(33, 34);
            this.btnScheduleOrders.TabIndex = 102;
            this.btnScheduleOrders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnScheduleOrders.UseVisualStyleBackColor = false;
            this.btnScheduleOrders.Click += new System.EventHandler(this.btnScheduleOrders_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // pnlEETDetail
            // 
            this.pnlEETDetail.Controls.Add(this.label29);
            this.pnlEETDetail.Controls.Add(this.label32);
            this.pnlEETDetail.Controls.Add(this.label33);
            this.pnlEETDetail.Controls.Add(this.lblEETErrors);
            this.pnlEETDetail.Controls.Add(this.label24);
            this.pnlEETDetail.Controls.Add(this.label25);
            this.pnlEETDetail.Controls.Add(this.label27);
            this.pnlEETDetail.Controls.Add(this.lblEETWaiting);
            this.pnlEETDetail.Controls.Add(this.label8);
            this.pnlEETDetail.Controls.Add(this.label11);
            this.pnlEETDetail.Controls.Add(this.label12);
            this.pnlEETDetail.Controls.Add(this.label17);
            this.pnlEETDetail.Controls.Add(this.label18);
            this.pnlEETDetail.Controls.Add(this.label19);
            this.pnlEETDetail.Controls.Add(this.label20);
            this.pnlEETDetail.Controls.Add(this.lblEET);
            this.pnlEETDetail.Location = new System.Drawing.Point(4, 597);
            this.pnlEETDetail.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlEETDetail.Name = "pnlEETDetail";
            this.pnlEETDetail.Size = new System.Drawing.Size(422, 120);
            this.pnlEETDetail.TabIndex = 103;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.BackColor = System.Drawing.Color.Transparent;
            this.label29.Location = new System.Drawing.Point(351, 94);
            this.label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(15, 20);
            this.label29.TabIndex = 96;
            this.label29.Text = "–";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.BackColor = System.Drawing.Color.Transparent;
            this.label32.Location = new System.Drawing.Point(171, 95);
            this.label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(15, 20);
            this.label32.TabIndex = 95;
            this.label32.Text = "–";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.BackColor = System.Drawing.Color.Transparent;
            this.label33.Location = new System.Drawing.Point(258, 94);
            this.label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(15, 20);
            this.label33.TabIndex = 94;
            this.label33.Text = "–";
            // 
            // lblEETErrors
            // 
            this.lblEETErrors.AutoSize = true;
            this.lblEETErrors.BackColor = System.Drawing.Color.Transparent;
            this.lblEETErrors.Location = new System.Drawing.Point(9, 68);
            this.lblEETErrors.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEETErrors.Name = "lblEETErrors";
            this.lblEETErrors.Size = new System.Drawing.Size(56, 20);
            this.lblEETErrors.TabIndex = 93;
            this.lblEETErrors.Text = "Chyby:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.Location = new System.Drawing.Point(351, 68);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(15, 20);
            this.label24.TabIndex = 92;
            this.label24.Text = "–";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Location = new System.Drawing.Point(171, 69);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(15, 20);
            this.label25.TabIndex = 91;
            this.label25.Text = "–";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.BackColor = System.Drawing.Color.Transparent;
            this.label27.Location = new System.Drawing.Point(258, 68);
            this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(15, 20);
            this.label27.TabIndex = 90;
            this.label27.Text = "–";
            // 
            // lblEETWaiting
            // 
            this.lblEETWaiting.AutoSize = true;
            this.lblEETWaiting.BackColor = System.Drawing.Color.Transparent;
            this.lblEETWaiting.Location = new System.Drawing.Point(9, 95);
            this.lblEETWaiting.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEETWaiting.Name = "lblEETWaiting";
            this.lblEETWaiting.Size = new System.Drawing.Size(60, 20);
            this.lblEETWaiting.TabIndex = 89;
            this.lblEETWaiting.Text = "Fronta:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(351, 43);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 20);
            this.label8.TabIndex = 88;
            this.label8.Text = "–";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(171, 45);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(15, 20);
            this.label11.TabIndex = 87;
            this.label11.Text = "–";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label12.Location = new System.Drawing.Point(340, 5);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(51, 20);
            this.label12.TabIndex = 86;
            this.label12.Text = "Včera";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label17.Location = new System.Drawing.Point(250, 5);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(47, 20);
            this.label17.TabIndex = 85;
            this.label17.Text = "Dnes";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label18.Location = new System.Drawing.Point(140, 5);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 20);
            this.label18.TabIndex = 84;
            this.label18.Text = "Aktuálně";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(258, 43);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(15, 20);
            this.label19.TabIndex = 83;
            this.label19.Text = "–";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(8, 43);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(66, 20);
            this.label20.TabIndex = 82;
            this.label20.Text = "Hlášení:";
            // 
            // lblEET
            // 
            this.lblEET.BackColor = System.Drawing.Color.Transparent;
            this.lblEET.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblEET.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.lblEET.GradientEndColor = System.Drawing.Color.White;
            this.lblEET.GradientHeight = 1;
            this.lblEET.GradientLength = 80;
            this.lblEET.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblEET.LineStartLeft = 0;
            this.lblEET.LineStartTop = 16;
            this.lblEET.Location = new System.Drawing.Point(12, 6);
            this.lblEET.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEET.Name = "lblEET";
            this.lblEET.Size = new System.Drawing.Size(399, 28);
            this.lblEET.TabIndex = 81;
            this.lblEET.Text = "EET";
            // 
            // lblEETCaption
            // 
            this.lblEETCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblEETCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblEETCaption.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblEETCaption.GradientEndColor = System.Drawing.Color.White;
            this.lblEETCaption.GradientHeight = 1;
            this.lblEETCaption.GradientLength = 80;
            this.lblEETCaption.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblEETCaption.LineStartLeft = 0;
            this.lblEETCaption.LineStartTop = 16;
            this.lblEETCaption.Location = new System.Drawing.Point(27, 6);
            this.lblEETCaption.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEETCaption.Name = "lblEETCaption";
            this.lblEETCaption.Size = new System.Drawing.Size(387, 28);
            this.lblEETCaption.TabIndex = 104;
            this.lblEETCaption.Text = "EET";
            // 
            // pnlEET
            // 
            this.pnlEET.Controls.Add(this.linkLblSetupEET);
            this.pnlEET.Controls.Add(this.pbEETShowList);
            this.pnlEET.Controls.Add(this.pbEETShowDetail);
            this.pnlEET.Controls.Add(this.lblEETStatusMessage);
            this.pnlEET.Controls.Add(this.lblEETQueueLen);
            this.pnlEET.Controls.Add(this.lblEETStatus);
            this.pnlEET.Controls.Add(this.pbEETStatus);
            this.pnlEET.Controls.Add(this.lblEETCaption);
            this.pnlEET.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlEET.Location = new System.Drawing.Point(0, 562);
            this.pnlEET.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlEET.Name = "pnlEET";
            this.pnlEET.Size = new System.Drawing.Size(434, 95);
            this.pnlEET.TabIndex = 105;
            // 
            // pbEETShowList
            // 
            this.pbEETShowList.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.List_BulletsHS;
            this.pbEETShowList.Location = new System.Drawing.Point(394, 6);
            this.pbEETShowList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbEETShowList.Name = "pbEETShowList";
            this.pbEETShowList.Size = new System.Drawing.Size(27, 28);
            this.pbEETShowList.TabIndex = 108;
            this.pbEETShowList.TabStop = false;
            this.pbEETShowList.Click += new System.EventHandler(this.pbEETShowList_Click);
            this.pbEETShowList.DoubleClick += new System.EventHandler(this.pbEETShowList_DoubleClick);
            // 
            // pbEETShowDetail
            // 
            this.pbEETShowDetail.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Info;
            this.pbEETShowDetail.Location = new System.Drawing.Point(399, 6);
            this.pbEETShowDetail.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbEETShowDetail.Name = "pbEETShowDetail";
            this.pbEETShowDetail.Size = new System.Drawing.Size(27, 28);
            this.pbEETShowDetail.TabIndex = 107;
            this.pbEETShowDetail.TabStop = false;
            this.pbEETShowDetail.Visible = false;
            // 
            // lblEETStatusMessage
            // 
            this.lblEETStatusMessage.Location = new System.Drawing.Point(8, 38);
            this.lblEETStatusMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEETStatusMessage.Name = "lblEETStatusMessage";
            this.lblEETStatusMessage.Size = new System.Drawing.Size(418, 52);
            this.lblEETStatusMessage.TabIndex = 106;
            this.lblEETStatusMessage.Text = "Všechna hlášení jsou odesílána ihned";
            // 
            // lblEETStatus
            // 
            this.lblEETStatus.AutoSize = true;
            this.lblEETStatus.Location = new System.Drawing.Point(130, 9);
            this.lblEETStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEETStatus.Name = "lblEETStatus";
            this.lblEETStatus.Size = new System.Drawing.Size(156, 20);
            this.lblEETStatus.TabIndex = 106;
            this.lblEETStatus.Text = "provoz bez problémů";
            // 
            // pbEETStatus
            // 
            this.pbEETStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbEETStatus.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ok_green_16x16;
            this.pbEETStatus.Location = new System.Drawing.Point(4, 9);
            this.pbEETStatus.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbEETStatus.Name = "pbEETStatus";
            this.pbEETStatus.Size = new System.Drawing.Size(21, 22);
            this.pbEETStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbEETStatus.TabIndex = 105;
            this.pbEETStatus.TabStop = false;
            // 
            // ctxMenuEETShowTransfers
            // 
            this.ctxMenuEETShowTransfers.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ctxMenuEETShowTransfers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEETShowAllTransfers,
            this.tsEETShowSucceededTransfers,
            this.tsEETShowErrorsTransfers,
            this.tsEETShowQueuedTransfers,
            this.toolStripSeparator1,
            this.tsEETShowSetting});
            this.ctxMenuEETShowTransfers.Name = "ctxMenuEETShowTransfers";
            this.ctxMenuEETShowTransfers.Size = new System.Drawing.Size(281, 160);
            this.ctxMenuEETShowTransfers.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenuEETShowTransfers_Opening);
            // 
            // tsEETShowAllTransfers
            // 
            this.tsEETShowAllTransfers.Name = "tsEETShowAllTransfers";
            this.tsEETShowAllTransfers.Size = new System.Drawing.Size(280, 30);
            this.tsEETShowAllTransfers.Text = "Všechna poslední hlášení";
            // 
            // tsEETShowSucceededTransfers
            // 
            this.tsEETShowSucceededTransfers.Name = "tsEETShowSucceededTransfers";
            this.tsEETShowSucceededTransfers.Size = new System.Drawing.Size(280, 30);
            this.tsEETShowSucceededTransfers.Text = "Úspěšná";
            // 
            // tsEETShowErrorsTransfers
            // 
            this.tsEETShowErrorsTransfers.Name = "tsEETShowErrorsTransfers";
            this.tsEETShowErrorsTransfers.Size = new System.Drawing.Size(280, 30);
            this.tsEETShowErrorsTransfers.Text = "Chybná hlášení";
            // 
            // tsEETShowQueuedTransfers
            // 
            this.tsEETShowQueuedTransfers.Name = "tsEETShowQueuedTransfers";
            this.tsEETShowQueuedTransfers.Size = new System.Drawing.Size(280, 30);
            this.tsEETShowQueuedTransfers.Text = "Frontu";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(277, 6);
            // 
            // tsEETShowSetting
            // 
            this.tsEETShowSetting.Name = "tsEETShowSetting";
            this.tsEETShowSetting.Size = new System.Drawing.Size(280, 30);
            this.tsEETShowSetting.Text = "Přejít do nastavení";
            this.tsEETShowSetting.Click += new System.EventHandler(this.tsEETShowSetting_Click);
            // 
            // OrdersWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.Name = "OrdersWidgetControl";
            this.Size = new System.Drawing.Size(434, 657);
            this.Controls.SetChildIndex(this.mainPanel, 0);
            this.Controls.SetChildIndex(this.pbLoading, 0);
            this.Controls.SetChildIndex(this.pnlError, 0);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            this.pnlNoNewOrders.ResumeLayout(false);
            this.pnlNoNewOrders.PerformLayout();
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            this.pnlCancelRequests.ResumeLayout(false);
            this.pnlCancelRequests.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNewOrdersState)).EndInit();
            this.pnlEETDetail.ResumeLayout(false);
            this.pnlEETDetail.PerformLayout();
            this.pnlEET.ResumeLayout(false);
            this.pnlEET.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEETShowList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEETShowDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEETStatus)).EndInit();
            this.ctxMenuEETShowTransfers.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblNewSection;
        private System.Windows.Forms.Label lblNewWithoutWithVat;
        private System.Windows.Forms.Label lblNewPriceWithVat;
        private System.Windows.Forms.Label lblNewPriceWithoutVat;
        private System.Windows.Forms.Label lblNewOrdersPrices;
        private System.Windows.Forms.LinkLabel linkLblDownload;
        private System.Windows.Forms.Label lblNewOrdersCount;
        private System.Windows.Forms.Label lblNewOrders;
        private System.Windows.Forms.Label lblTodayCount;
        private System.Windows.Forms.Label lblDailyAvg1;
        private System.Windows.Forms.Label lblYesterday1;
        private System.Windows.Forms.Label lblLast;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblTodayPriceWithVat;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblTodayPrice;
        private System.Windows.Forms.LinkLabel linkLblShowToday;
        private System.Windows.Forms.Label lblYesterdayCount;
        private System.Windows.Forms.Label label13;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblSummarySection;
        private System.Windows.Forms.Label lblTodayUnexecutedCount;
        private System.Windows.Forms.Label lblUnexecutedSum;
        private System.Windows.Forms.Label lblUnexecutedCount;
        private System.Windows.Forms.Label lblYesterday2;
        private System.Windows.Forms.Label lblYesterdayUnexecutedCount;
        private System.Windows.Forms.Label lblTodayUnexecutedPrice;
        private System.Windows.Forms.Label lblToday2;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblUnexecutedSection;
        private System.Windows.Forms.Label lblAvgCount;
        private System.Windows.Forms.LinkLabel linkLblShowPast;
        private System.Windows.Forms.LinkLabel linkLblShowYesterday;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDailyAvg3;
        private System.Windows.Forms.Label lblYesterday3;
        private System.Windows.Forms.Label lblToday3;
        private System.Windows.Forms.Label lblUnregisteredCustomers;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblRegisteredCustomers;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblCustomersSection;
        private System.Windows.Forms.Label lblAvgPriceWithVat;
        private System.Windows.Forms.Label lblAvgPrice;
        private System.Windows.Forms.Label lblYesterdayPriceWithVat;
        private System.Windows.Forms.Label lblYesterdayPrice;
        private System.Windows.Forms.Label lblToday1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private System.Windows.Forms.PictureBox pbSearch;
        private Quaretix.InShop.Designer.GUI.Components.MKTransparentTextBox eSearchNum;
        private System.Windows.Forms.Label lblYesterdayUnexecutedPrice;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lblAllUnexecutedPrice;
        private System.Windows.Forms.Label lblAllUnexecuted;
        private System.Windows.Forms.Label lblAllUnexecutedCount;
        private Quaretix.InShop.Designer.GUI.Components.MKTransparentTextBox eSearchByCustomer;
        private System.Windows.Forms.Panel pnlNoNewOrders;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label lblNewCancelRequestCount;
        private System.Windows.Forms.Label lblCancelRequests;
        private System.Windows.Forms.LinkLabel linkLblAllUnexecuted;
        private System.Windows.Forms.LinkLabel linkLblShowYesterdayUnexecuted;
        private System.Windows.Forms.LinkLabel linkLblShowTodayUnexecuted;
        private System.Windows.Forms.Panel pnlCancelRequests;
        private System.Windows.Forms.Label lblCancelRequestsCount1;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
        private System.Windows.Forms.PictureBox pbNewOrdersState;
        private Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnScheduleOrders;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Panel pnlEET;
        private System.Windows.Forms.Label lblEETStatus;
        private System.Windows.Forms.PictureBox pbEETStatus;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblEETCaption;
        private System.Windows.Forms.Panel pnlEETDetail;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label lblEETErrors;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label lblEETWaiting;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblEET;
        private System.Windows.Forms.PictureBox pbEETShowDetail;
        private System.Windows.Forms.Label lblEETStatusMessage;
        private System.Windows.Forms.PictureBox pbEETShowList;
        private System.Windows.Forms.ContextMenuStrip ctxMenuEETShowTransfers;
        private System.Windows.Forms.ToolStripMenuItem tsEETShowAllTransfers;
        private System.Windows.Forms.ToolStripMenuItem tsEETShowErrorsTransfers;
        private System.Windows.Forms.ToolStripMenuItem tsEETShowQueuedTransfers;
        private System.Windows.Forms.ToolStripMenuItem tsEETShowSucceededTransfers;
        private System.Windows.Forms.LinkLabel linkLblSetupEET;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsEETShowSetting;
        private System.Windows.Forms.Label lblEETQueueLen;
    }
}
