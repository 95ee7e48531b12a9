namespace Quaretix.InShop.Designer.Modules.Frames
{
    partial class PersonFrame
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.tpOptionalFields = new System.Windows.Forms.TabPage();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbMailingEnabled = new System.Windows.Forms.CheckBox();
            this.chbPublicEmail = new System.Windows.Forms.CheckBox();
            this.chbAccountEnabled = new System.Windows.Forms.CheckBox();
            this.tbLastAccess = new System.Windows.Forms.TextBox();
            this.ulLastAccess = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.ulNote = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.btnChagnePassword = new System.Windows.Forms.Button();
            this.lblLogin = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.ulName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnOrders = new System.Windows.Forms.Button();
            this.leOrdersSum = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.leOrdersFullCount = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leOrdersCount = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leOrders = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ulDefaultSettings = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ceDiscount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblDiscount = new System.Windows.Forms.Label();
            this.btnSelectDeliveryMethod = new System.Windows.Forms.Button();
            this.tbDefaultDeliveryMethod = new System.Windows.Forms.TextBox();
            this.lblDefaultDeliveryMethod = new System.Windows.Forms.Label();
            this.btnSelectPaymentMethod = new System.Windows.Forms.Button();
            this.tbDefaultPaymentMethod = new System.Windows.Forms.TextBox();
            this.lblDefaultPaymentMethod = new System.Windows.Forms.Label();
            this.btnSelectPriceList = new System.Windows.Forms.Button();
            this.tbDefaultPriceList = new System.Windows.Forms.TextBox();
            this.lblDefaultPriceList = new System.Windows.Forms.Label();
            this.btnSelectCurrency = new System.Windows.Forms.Button();
            this.tbDefaultCurrency = new System.Windows.Forms.TextBox();
            this.lblDefaultCurrency = new System.Windows.Forms.Label();
            this.btnSelectLanguage = new System.Windows.Forms.Button();
            this.tbDefaultLanguage = new System.Windows.Forms.TextBox();
            this.lblDefaultLanguage = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlAddress = new System.Windows.Forms.Panel();
            this.pnlDockedAddressPanel = new System.Windows.Forms.Panel();
            this.cbSameAddress = new System.Windows.Forms.CheckBox();
            this.cbInfoType = new System.Windows.Forms.ComboBox();
            this.ulDetailInfo = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbAccountGroups = new System.Windows.Forms.CheckedListBox();
            this.ulAccountGroups = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tpPersonalData = new System.Windows.Forms.TabPage();
            this.processingReasonsControl = new Quaretix.InShop.Designer.Codebooks.GDPR.AssignedProcessingReasonsControl();
            this.tabControl1.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.gpClientArea.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlAddress.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tpPersonalData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpMain);
            this.tabControl1.Controls.Add(this.tpOptionalFields);
            this.tabControl1.Controls.Add(this.tpPersonalData);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(10, 10);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(701, 671);
            this.tabControl1.TabIndex = 5;
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.pnlMain);
            this.tpMain.Location = new System.Drawing.Point(4, 22);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new System.Windows.Forms.Padding(3);
            this.tpMain.Size = new System.Drawing.Size(693, 645);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "Vseobecne info";
            this.tpMain.UseVisualStyleBackColor = true;
            // 
            // tpOptionalFields
            // 
            this.tpOptionalFields.Location = new System.Drawing.Point(4, 22);
            this.tpOptionalFields.Name = "tpOptionalFields";
            this.tpOptionalFields.Padding = new System.Windows.Forms.Padding(3);
            this.tpOptionalFields.Size = new System.Drawing.Size(693, 645);
            this.tpOptionalFields.TabIndex = 1;
            this.tpOptionalFields.Text = "Volitelna pole";
            this.tpOptionalFields.UseVisualStyleBackColor = true;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.AutoScrollMargin = new System.Drawing.Size(16, 16);
            this.pnlMain.AutoScrollMinSize = new System.Drawing.Size(640, 620);
            this.pnlMain.Controls.Add(this.gpClientArea);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(687, 639);
            this.pnlMain.TabIndex = 4;
            // 
            // gpClientArea
            // 
            this.gpClientArea.AutoSize = true;
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Window;
            this.gpClientArea.Controls.Add(this.tableLayoutPanel1);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.Location = new System.Drawing.Point(0, 0);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(687, 639);
            this.gpClientArea.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(681, 633);
            this.tableLayoutPanel1.TabIndex = 36;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chbMailingEnabled);
            this.panel1.Controls.Add(this.chbPublicEmail);
            this.panel1.Controls.Add(this.chbAccountEnabled);
            this.panel1.Controls.Add(this.tbLastAccess);
            this.panel1.Controls.Add(this.ulLastAccess);
            this.panel1.Controls.Add(this.tbNote);
            this.panel1.Controls.Add(this.ulNote);
            this.panel1.Controls.Add(this.btnChagnePassword);
            this.panel1.Controls.Add(this.lblLogin);
            this.panel1.Controls.Add(this.tbLogin);
            this.panel1.Controls.Add(this.ulName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(343, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(335, 344);
            this.panel1.TabIndex = 13;
            // 
            // chbMailingEnabled
            // 
            this.chbMailingEnabled.AutoSize = true;
            this.chbMailingEnabled.Location = new System.Drawing.Point(9, 87);
            this.chbMailingEnabled.Name = "chbMailingEnabled";
            this.chbMailingEnabled.Size = new System.Drawing.Size(167, 17);
            this.chbMailingEnabled.TabIndex = 62;
            this.chbMailingEnabled.Text = "Zasílat informace o novinkách";
            this.chbMailingEnabled.UseVisualStyleBackColor = true;
            this.chbMailingEnabled.CheckedChanged += new System.EventHandler(this.chbMailingEnabled_CheckedChanged);
            // 
            // chbPublicEmail
            // 
            this.chbPublicEmail.AutoSize = true;
            this.chbPublicEmail.Location = new System.Drawing.Point(9, 110);
            this.chbPublicEmail.Name = "chbPublicEmail";
            this.chbPublicEmail.Size = new System.Drawing.Size(154, 17);
            this.chbPublicEmail.TabIndex = 61;
            this.chbPublicEmail.Text = "Používání adresy povoleno";
            this.chbPublicEmail.UseVisualStyleBackColor = true;
            this.chbPublicEmail.CheckedChanged += new System.EventHandler(this.chbPublicEmail_CheckedChanged);
            // 
            // chbAccountEnabled
            // 
            this.chbAccountEnabled.AutoSize = true;
            this.chbAccountEnabled.Location = new System.Drawing.Point(9, 65);
            this.chbAccountEnabled.Name = "chbAccountEnabled";
            this.chbAccountEnabled.Size = new System.Drawing.Size(161, 17);
            this.chbAccountEnabled.TabIndex = 55;
            this.chbAccountEnabled.Text = "Zakázán přístup do obchodu";
            this.chbAccountEnabled.UseVisualStyleBackColor = true;
            this.chbAccountEnabled.CheckedChanged += new System.EventHandler(this.chbAccountEnabled_CheckedChanged);
            // 
            // tbLastAccess
            // 
            this.tbLastAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLastAccess.BackColor = System.Drawing.SystemColors.Control;
            this.tbLastAccess.Location = new System.Drawing.Point(9, 309);
            this.tbLastAccess.Name = "tbLastAccess";
            this.tbLastAccess.ReadOnly = true;
            this.tbLastAccess.Size = new System.Drawing.Size(313, 21);
            this.tbLastAccess.TabIndex = 54;
            // 
            // ulLastAccess
            // 
            this.ulLastAccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLastAccess.GradientEndColor = System.Drawing.Color.White;
            this.ulLastAccess.GradientHeight = 1;
            this.ulLastAccess.GradientLength = 80;
            this.ulLastAccess.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.ulLastAccess.LineStartLeft = 0;
            this.ulLastAccess.LineStartTop = 14;
            this.ulLastAccess.Location = new System.Drawing.Point(0, 288);
            this.ulLastAccess.Name = "ulLastAccess";
            this.ulLastAccess.Size = new System.Drawing.Size(346, 15);
            this.ulLastAccess.TabIndex = 53;
            this.ulLastAccess.Text = "Note";
            this.ulLastAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNote
            // 
            this.tbNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNote.Location = new System.Drawing.Point(9, 151);
            this.tbNote.Multiline = true;
            this.tbNote.Name = "tbNote";
            this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNote.Size = new System.Drawing.Size(313, 136);
            this.tbNote.TabIndex = 6;
            this.tbNote.TextChanged += new System.EventHandler(this.tbLogin_TextChanged);
            this.tbNote.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // ulNote
            // 
            this.ulNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulNote.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulNote.GradientHeight = 1;
            this.ulNote.GradientLength = 80;
            this.ulNote.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.ulNote.LineStartLeft = 0;
            this.ulNote.LineStartTop = 14;
            this.ulNote.Location = new System.Drawing.Point(3, 130);
            this.ulNote.Name = "ulNote";
            this.ulNote.Size = new System.Drawing.Size(329, 18);
            this.ulNote.TabIndex = 52;
            this.ulNote.Text = "Note";
            this.ulNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnChagnePassword
            // 
            this.btnChagnePassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChagnePassword.BackColor = System.Drawing.SystemColors.Control;
            this.btnChagnePassword.Location = new System.Drawing.Point(210, 33);
            this.btnChagnePassword.Name = "btnChagnePassword";
            this.btnChagnePassword.Size = new System.Drawing.Size(114, 21);
            this.btnChagnePassword.TabIndex = 5;
            this.btnChagnePassword.Text = "Zmenit heslo...";
            this.btnChagnePassword.UseVisualStyleBackColor = false;
            this.btnChagnePassword.Click += new System.EventHandler(this.btnChagnePassword_Click);
            // 
            // lblLogin
            // 
            this.lblLogin.Location = new System.Drawing.Point(9, 18);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(206, 12);
            this.lblLogin.TabIndex = 50;
            this.lblLogin.Text = "Prihlasovaci jmeno";
            // 
            // tbLogin
            // 
            this.tbLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLogin.Location = new System.Drawing.Point(9, 33);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new System.Drawing.Size(195, 21);
            this.tbLogin.TabIndex = 4;
            this.tbLogin.TextChanged += new System.EventHandler(this.tbLogin_TextChanged);
            this.tbLogin.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // ulName
            // 
            this.ulName.Dock = System.Windows.Forms.DockStyle.Top;
            this.ulName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulName.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulName.GradientHeight = 1;
            this.ulName.GradientLength = 80;
            this.ulName.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.ulName.LineStartLeft = 0;
            this.ulName.LineStartTop = 14;
            this.ulName.Location = new System.Drawing.Point(0, 0);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(335, 15);
            this.ulName.TabIndex = 0;
            this.ulName.Text = "Name";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 353);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(334, 277);
            this.panel2.TabIndex = 16;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnOrders);
            this.panel5.Controls.Add(this.leOrdersSum);
            this.panel5.Controls.Add(this.leOrdersFullCount);
            this.panel5.Controls.Add(this.leOrdersCount);
            this.panel5.Controls.Add(this.leOrders);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 169);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(334, 66);
            this.panel5.TabIndex = 88;
            // 
            // btnOrders
            // 
            this.btnOrders.Location = new System.Drawing.Point(219, 42);
            this.btnOrders.Name = "btnOrders";
            this.btnOrders.Size = new System.Drawing.Size(100, 23);
            this.btnOrders.TabIndex = 72;
            this.btnOrders.TabStop = false;
            this.btnOrders.Text = "Ukázat...";
            this.btnOrders.UseVisualStyleBackColor = true;
            this.btnOrders.Click += new System.EventHandler(this.btnOrders_Click);
            // 
            // leOrdersSum
            // 
            this.leOrdersSum.AcceptsReturn = true;
            this.leOrdersSum.AcceptsTab = true;
            this.leOrdersSum.AutoUpdateInterval = 1500;
            this.leOrdersSum.AutoUpdateValue = true;
            this.leOrdersSum.CurrencyFormat = "{0} Kč";
            this.leOrdersSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leOrdersSum.IgnoreDecimalSeparator = false;
            this.leOrdersSum.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leOrdersSum.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leOrdersSum.LabelSpacing = 4;
            this.leOrdersSum.LabelText = "za";
            this.leOrdersSum.Location = new System.Drawing.Point(219, 20);
            this.leOrdersSum.MaxLength = 20;
            this.leOrdersSum.MinusValueEnabled = false;
            this.leOrdersSum.Name = "leOrdersSum";
            this.leOrdersSum.NullString = "(nezjištěno)";
            this.leOrdersSum.NumberFormat = "#,##0.00";
            this.leOrdersSum.ReadOnly = true;
            this.leOrdersSum.Size = new System.Drawing.Size(100, 21);
            this.leOrdersSum.TabIndex = 55;
            this.leOrdersSum.Text = "(nezjištěno)      ";
            this.leOrdersSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leOrdersSum.TruncateNumberFormat = "#,##0.";
            this.leOrdersSum.Value = -2147483648D;
            // 
            // leOrdersFullCount
            // 
            this.leOrdersFullCount.AcceptsReturn = true;
            this.leOrdersFullCount.AcceptsTab = true;
            this.leOrdersFullCount.ClearButtonVisible = false;
            this.leOrdersFullCount.ClearOnBack = false;
            this.leOrdersFullCount.EmptyText = "";
            this.leOrdersFullCount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leOrdersFullCount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leOrdersFullCount.LabelSpacing = 4;
            this.leOrdersFullCount.LabelText = "z";
            this.leOrdersFullCount.Location = new System.Drawing.Point(130, 20);
            this.leOrdersFullCount.Name = "leOrdersFullCount";
            this.leOrdersFullCount.ReadOnly = true;
            this.leOrdersFullCount.Size = new System.Drawing.Size(59, 21);
            this.leOrdersFullCount.TabIndex = 55;
            // 
            // leOrdersCount
            // 
            this.leOrdersCount.AcceptsReturn = true;
            this.leOrdersCount.AcceptsTab = true;
            this.leOrdersCount.ClearButtonVisible = false;
            this.leOrdersCount.ClearOnBack = false;
            this.leOrdersCount.EmptyText = "";
            this.leOrdersCount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leOrdersCount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leOrdersCount.LabelSpacing = 4;
            this.leOrdersCount.LabelText = "Platné";
            this.leOrdersCount.Location = new System.Drawing.Point(49, 20);
            this.leOrdersCount.Name = "leOrdersCount";
            this.leOrdersCount.ReadOnly = true;
            this.leOrdersCount.Size = new System.Drawing.Size(59, 21);
            this.leOrdersCount.TabIndex = 55;
            // 
            // leOrders
            // 
            this.leOrders.Dock = System.Windows.Forms.DockStyle.Top;
            this.leOrders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.leOrders.GradientEndColor = System.Drawing.Color.Transparent;
            this.leOrders.GradientHeight = 1;
            this.leOrders.GradientLength = 80;
            this.leOrders.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.leOrders.LineStartLeft = 0;
            this.leOrders.LineStartTop = 14;
            this.leOrders.Location = new System.Drawing.Point(0, 0);
            this.leOrders.Name = "leOrders";
            this.leOrders.Size = new System.Drawing.Size(334, 15);
            this.leOrders.TabIndex = 54;
            this.leOrders.Text = "Objednávky";
            this.leOrders.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.ulDefaultSettings);
            this.panel6.Controls.Add(this.ceDiscount);
            this.panel6.Controls.Add(this.lblDiscount);
            this.panel6.Controls.Add(this.btnSelectDeliveryMethod);
            this.panel6.Controls.Add(this.tbDefaultDeliveryMethod);
            this.panel6.Controls.Add(this.lblDefaultDeliveryMethod);
            this.panel6.Controls.Add(this.btnSelectPaymentMethod);
            this.panel6.Controls.Add(this.tbDefaultPaymentMethod);
            this.panel6.Controls.Add(this.lblDefaultPaymentMethod);
            this.panel6.Controls.Add(this.btnSelectPriceList);
            this.panel6.Controls.Add(this.tbDefaultPriceList);
            this.panel6.Controls.Add(this.lblDefaultPriceList);
            this.panel6.Controls.Add(this.btnSelectCurrency);
            this.panel6.Controls.Add(this.tbDefaultCurrency);
            this.panel6.Controls.Add(this.lblDefaultCurrency);
            this.panel6.Controls.Add(this.btnSelectLanguage);
            this.panel6.Controls.Add(this.tbDefaultLanguage);
            this.panel6.Controls.Add(this.lblDefaultLanguage);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(334, 169);
            this.panel6.TabIndex = 89;
            // 
            // ulDefaultSettings
            // 
            this.ulDefaultSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.ulDefaultSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulDefaultSettings.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulDefaultSettings.GradientHeight = 1;
            this.ulDefaultSettings.GradientLength = 80;
            this.ulDefaultSettings.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.ulDefaultSettings.LineStartLeft = 0;
            this.ulDefaultSettings.LineStartTop = 14;
            this.ulDefaultSettings.Location = new System.Drawing.Point(0, 0);
            this.ulDefaultSettings.Name = "ulDefaultSettings";
            this.ulDefaultSettings.Size = new System.Drawing.Size(334, 15);
            this.ulDefaultSettings.TabIndex = 72;
            this.ulDefaultSettings.Text = "DefaultSettings";
            this.ulDefaultSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceDiscount
            // 
            this.ceDiscount.AutoUpdateInterval = 1500;
            this.ceDiscount.AutoUpdateValue = false;
            this.ceDiscount.CurrencyFormat = "{0}%";
            this.ceDiscount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceDiscount.IgnoreDecimalSeparator = false;
            this.ceDiscount.Location = new System.Drawing.Point(114, 141);
            this.ceDiscount.MaxLength = 20;
            this.ceDiscount.MinusValueEnabled = false;
            this.ceDiscount.Name = "ceDiscount";
            this.ceDiscount.NullString = "(nezadáno)";
            this.ceDiscount.NumberFormat = "#,##0.00";
            this.ceDiscount.Size = new System.Drawing.Size(57, 21);
            this.ceDiscount.TabIndex = 70;
            this.ceDiscount.Text = "(nezadáno)";
            this.ceDiscount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceDiscount.TruncateNumberFormat = "#,##0.";
            this.ceDiscount.Value = -2147483648D;
            this.ceDiscount.OnValueChanged += new System.EventHandler(this.ceDiscount_OnValueChanged);
            // 
            // lblDiscount
            // 
            this.lblDiscount.AutoSize = true;
            this.lblDiscount.Location = new System.Drawing.Point(12, 144);
            this.lblDiscount.Name = "lblDiscount";
            this.lblDiscount.Size = new System.Drawing.Size(33, 13);
            this.lblDiscount.TabIndex = 69;
            this.lblDiscount.Text = "Sleva";
            // 
            // btnSelectDeliveryMethod
            // 
            this.btnSelectDeliveryMethod.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDeliveryMethod.Location = new System.Drawing.Point(281, 117);
            this.btnSelectDeliveryMethod.Name = "btnSelectDeliveryMethod";
            this.btnSelectDeliveryMethod.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDeliveryMethod.TabIndex = 68;
            this.btnSelectDeliveryMethod.Text = "…";
            this.btnSelectDeliveryMethod.UseVisualStyleBackColor = false;
            this.btnSelectDeliveryMethod.Click += new System.EventHandler(this.btnSelectDeliveryMethod_Click);
            // 
            // tbDefaultDeliveryMethod
            // 
            this.tbDefaultDeliveryMethod.Location = new System.Drawing.Point(114, 117);
            this.tbDefaultDeliveryMethod.Name = "tbDefaultDeliveryMethod";
            this.tbDefaultDeliveryMethod.ReadOnly = true;
            this.tbDefaultDeliveryMethod.Size = new System.Drawing.Size(165, 21);
            this.tbDefaultDeliveryMethod.TabIndex = 67;
            this.tbDefaultDeliveryMethod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDefaultDeliveryMethod_KeyDown);
            // 
            // lblDefaultDeliveryMethod
            // 
            this.lblDefaultDeliveryMethod.AutoSize = true;
            this.lblDefaultDeliveryMethod.Location = new System.Drawing.Point(12, 120);
            this.lblDefaultDeliveryMethod.Name = "lblDefaultDeliveryMethod";
            this.lblDefaultDeliveryMethod.Size = new System.Drawing.Size(73, 13);
            this.lblDefaultDeliveryMethod.TabIndex = 66;
            this.lblDefaultDeliveryMethod.Text = "Druh dopravy";
            // 
            // btnSelectPaymentMethod
            // 
            this.btnSelectPaymentMethod.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectPaymentMethod.Location = new System.Drawing.Point(281, 93);
            this.btnSelectPaymentMethod.Name = "btnSelectPaymentMethod";
            this.btnSelectPaymentMethod.Size = new System.Drawing.Size(24, 21);
            this.btnSelectPaymentMethod.TabIndex = 65;
            this.btnSelectPaymentMethod.Text = "…";
            this.btnSelectPaymentMethod.UseVisualStyleBackColor = false;
            this.btnSelectPaymentMethod.Click += new System.EventHandler(this.btnSelectPaymentMethod_Click);
            // 
            // tbDefaultPaymentMethod
            // 
            this.tbDefaultPaymentMethod.Location = new System.Drawing.Point(114, 93);
            this.tbDefaultPaymentMethod.Name = "tbDefaultPaymentMethod";
            this.tbDefaultPaymentMethod.ReadOnly = true;
            this.tbDefaultPaymentMethod.Size = new System.Drawing.Size(165, 21);
            this.tbDefaultPaymentMethod.TabIndex = 64;
            this.tbDefaultPaymentMethod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDefaultPaymentMethod_KeyDown);
            // 
            // lblDefaultPaymentMethod
            // 
            this.lblDefaultPaymentMethod.AutoSize = true;
            this.lblDefaultPaymentMethod.Location = new System.Drawing.Point(12, 96);
            this.lblDefaultPaymentMethod.Name = "lblDefaultPaymentMethod";
            this.lblDefaultPaymentMethod.Size = new System.Drawing.Size(63, 13);
            this.lblDefaultPaymentMethod.TabIndex = 63;
            this.lblDefaultPaymentMethod.Text = "Druh platby";
            // 
            // btnSelectPriceList
            // 
            this.btnSelectPriceList.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectPriceList.Location = new System.Drawing.Point(281, 69);
            this.btnSelectPriceList.Name = "btnSelectPriceList";
            this.btnSelectPriceList.Size = new System.Drawing.Size(24, 21);
            this.btnSelectPriceList.TabIndex = 62;
            this.btnSelectPriceList.Text = "…";
            this.btnSelectPriceList.UseVisualStyleBackColor = false;
            this.btnSelectPriceList.Click += new System.EventHandler(this.btnSelectPriceList_Click);
            // 
            // tbDefaultPriceList
            // 
            this.tbDefaultPriceList.Location = new System.Drawing.Point(114, 69);
            this.tbDefaultPriceList.Name = "tbDefaultPriceList";
            this.tbDefaultPriceList.ReadOnly = true;
            this.tbDefaultPriceList.Size = new System.Drawing.Size(165, 21);
            this.tbDefaultPriceList.TabIndex = 61;
            this.tbDefaultPriceList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDefaultPriceList_KeyDown);
            // 
            // lblDefaultPriceList
            // 
            this.lblDefaultPriceList.AutoSize = true;
            this.lblDefaultPriceList.Location = new System.Drawing.Point(12, 72);
            this.lblDefaultPriceList.Name = "lblDefaultPriceList";
            this.lblDefaultPriceList.Size = new System.Drawing.Size(33, 13);
            this.lblDefaultPriceList.TabIndex = 60;
            this.lblDefaultPriceList.Text = "Cenik";
            // 
            // btnSelectCurrency
            // 
            this.btnSelectCurrency.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectCurrency.Location = new System.Drawing.Point(281, 45);
            this.btnSelectCurrency.Name = "btnSelectCurrency";
            this.btnSelectCurrency.Size = new System.Drawing.Size(24, 21);
            this.btnSelectCurrency.TabIndex = 59;
            this.btnSelectCurrency.Text = "…";
            this.btnSelectCurrency.UseVisualStyleBackColor = false;
            this.btnSelectCurrency.Click += new System.EventHandler(this.btnSelectCurrency_Click);
            // 
            // tbDefaultCurrency
            // 
            this.tbDefaultCurrency.Location = new System.Drawing.Point(114, 45);
            this.tbDefaultCurrency.Name = "tbDefaultCurrency";
            this.tbDefaultCurrency.ReadOnly = true;
            this.tbDefaultCurrency.Size = new System.Drawing.Size(165, 21);
            this.tbDefaultCurrency.TabIndex = 58;
            this.tbDefaultCurrency.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDefaultCurrency_KeyDown);
            // 
            // lblDefaultCurrency
            // 
            this.lblDefaultCurrency.AutoSize = true;
            this.lblDefaultCurrency.Location = new System.Drawing.Point(12, 48);
            this.lblDefaultCurrency.Name = "lblDefaultCurrency";
            this.lblDefaultCurrency.Size = new System.Drawing.Size(33, 13);
            this.lblDefaultCurrency.TabIndex = 57;
            this.lblDefaultCurrency.Text = "Mena";
            // 
            // btnSelectLanguage
            // 
            this.btnSelectLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectLanguage.Location = new System.Drawing.Point(281, 21);
            this.btnSelectLanguage.Name = "btnSelectLanguage";
            this.btnSelectLanguage.Size = new System.Drawing.Size(24, 21);
            this.btnSelectLanguage.TabIndex = 56;
            this.btnSelectLanguage.Text = "…";
            this.btnSelectLanguage.UseVisualStyleBackColor = false;
            this.btnSelectLanguage.Click += new System.EventHandler(this.btnSelectLanguage_Click);
            // 
            // tbDefaultLanguage
            // 
            this.tbDefaultLanguage.Location = new System.Drawing.Point(114, 21);
            this.tbDefaultLanguage.Name = "tbDefaultLanguage";
            this.tbDefaultLanguage.ReadOnly = true;
            this.tbDefaultLanguage.Size = new System.Drawing.Size(165, 21);
            this.tbDefaultLanguage.TabIndex = 55;
            this.tbDefaultLanguage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDefaultLanguage_KeyDown);
            // 
            // lblDefaultLanguage
            // 
            this.lblDefaultLanguage.AutoSize = true;
            this.lblDefaultLanguage.Location = new System.Drawing.Point(12, 24);
            this.lblDefaultLanguage.Name = "lblDefaultLanguage";
            this.lblDefaultLanguage.Size = new System.Drawing.Size(90, 13);
            this.lblDefaultLanguage.TabIndex = 54;
            this.lblDefaultLanguage.Text = "Jazykova mutace";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pnlAddress);
            this.panel3.Controls.Add(this.cbInfoType);
            this.panel3.Controls.Add(this.ulDetailInfo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(334, 344);
            this.panel3.TabIndex = 15;
            // 
            // pnlAddress
            // 
            this.pnlAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAddress.Controls.Add(this.pnlDockedAddressPanel);
            this.pnlAddress.Controls.Add(this.cbSameAddress);
            this.pnlAddress.Location = new System.Drawing.Point(12, 48);
            this.pnlAddress.Name = "pnlAddress";
            this.pnlAddress.Size = new System.Drawing.Size(311, 287);
            this.pnlAddress.TabIndex = 3;
            // 
            // pnlDockedAddressPanel
            // 
            this.pnlDockedAddressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDockedAddressPanel.Location = new System.Drawing.Point(0, 17);
            this.pnlDockedAddressPanel.Name = "pnlDockedAddressPanel";
            this.pnlDockedAddressPanel.Size = new System.Drawing.Size(311, 270);
            this.pnlDockedAddressPanel.TabIndex = 3;
            // 
            // cbSameAddress
            // 
            this.cbSameAddress.AutoSize = true;
            this.cbSameAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbSameAddress.Location = new System.Drawing.Point(0, 0);
            this.cbSameAddress.Name = "cbSameAddress";
            this.cbSameAddress.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.cbSameAddress.Size = new System.Drawing.Size(311, 17);
            this.cbSameAddress.TabIndex = 2;
            this.cbSameAddress.Text = "same address";
            this.cbSameAddress.CheckedChanged += new System.EventHandler(this.cbSameAddress_CheckedChanged);
            // 
            // cbInfoType
            // 
            this.cbInfoType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbInfoType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInfoType.FormattingEnabled = true;
            this.cbInfoType.Items.AddRange(new object[] {
            "Kontaktni informace",
            "Dorucovaci informace",
            "Fakturacni informace"});
            this.cbInfoType.Location = new System.Drawing.Point(12, 21);
            this.cbInfoType.Name = "cbInfoType";
            this.cbInfoType.Size = new System.Drawing.Size(309, 21);
            this.cbInfoType.TabIndex = 0;
            this.cbInfoType.SelectedIndexChanged += new System.EventHandler(this.cbInfoType_SelectedIndexChanged);
            // 
            // ulDetailInfo
            // 
            this.ulDetailInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.ulDetailInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulDetailInfo.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulDetailInfo.GradientHeight = 1;
            this.ulDetailInfo.GradientLength = 80;
            this.ulDetailInfo.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.ulDetailInfo.LineStartLeft = 0;
            this.ulDetailInfo.LineStartTop = 14;
            this.ulDetailInfo.Location = new System.Drawing.Point(0, 0);
            this.ulDetailInfo.Name = "ulDetailInfo";
            this.ulDetailInfo.Size = new System.Drawing.Size(334, 15);
            this.ulDetailInfo.TabIndex = 1;
            this.ulDetailInfo.Text = "Name";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbAccountGroups);
            this.panel4.Controls.Add(this.ulAccountGroups);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(343, 353);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(335, 277);
            this.panel4.TabIndex = 17;
            // 
            // lbAccountGroups
            // 
            this.lbAccountGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAccountGroups.FormattingEnabled = true;
            this.lbAccountGroups.IntegralHeight = false;
            this.lbAccountGroups.Location = new System.Drawing.Point(9, 21);
            this.lbAccountGroups.Name = "lbAccountGroups";
            this.lbAccountGroups.Size = new System.Drawing.Size(313, 232);
            this.lbAccountGroups.TabIndex = 76;
            this.lbAccountGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbAccountGroups_ItemCheck);
            this.lbAccountGroups.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbAccountGroups_Format);
            // 
            // ulAccountGroups
            // 
            this.ulAccountGroups.Dock = System.Windows.Forms.DockStyle.Top;
            this.ulAccountGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulAccountGroups.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulAccountGroups.GradientHeight = 1;
            this.ulAccountGroups.GradientLength = 80;
            this.ulAccountGroups.GradientStartColor = System.Drawing.SystemColors.AppWorkspace;
            this.ulAccountGroups.LineStartLeft = 0;
            this.ulAccountGroups.LineStartTop = 14;
            this.ulAccountGroups.Location = new System.Drawing.Point(0, 0);
            this.ulAccountGroups.Name = "ulAccountGroups";
            this.ulAccountGroups.Size = new System.Drawing.Size(335, 15);
            this.ulAccountGroups.TabIndex = 75;
            this.ulAccountGroups.Text = "AccountGroups";
            this.ulAccountGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpPersonalData
            // 
            this.tpPersonalData.Controls.Add(this.processingReasonsControl);
            this.tpPersonalData.Location = new System.Drawing.Point(4, 22);
            this.tpPersonalData.Name = "tpPersonalData";
            this.tpPersonalData.Padding = new System.Windows.Forms.Padding(3);
            this.tpPersonalData.Size = new System.Drawing.Size(682, 606);
            this.tpPersonalData.TabIndex = 2;
            this.tpPersonalData.Text = "Osobní údaje";
            this.tpPersonalData.UseVisualStyleBackColor = true;
            // 
            // processingReasonsControl
            // 
            this.processingReasonsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.processingReasonsControl.AuxPersonalDataHolder = null;
            this.processingReasonsControl.Infrastructure = null;
            this.processingReasonsControl.Location = new System.Drawing.Point(6, 48);
            this.processingReasonsControl.MainPersonalDataHolder = null;
            this.processingReasonsControl.Name = "processingReasonsControl";
            this.processingReasonsControl.Size = new System.Drawing.Size(670, 511);
            this.processingReasonsControl.TabIndex = 1;
            this.processingReasonsControl.DataChanged += new System.EventHandler(this.processingReasonsControl_DataChanged);
            // 
            // PersonFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "PersonFrame";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(721, 691);
            this.tabControl1.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.gpClientArea.ResumeLayout(false);
            this.gpClientArea.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.pnlAddress.ResumeLayout(false);
            this.pnlAddress.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.tpPersonalData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpMain;
        private System.Windows.Forms.TabPage tpOptionalFields;
        private System.Windows.Forms.CheckBox chbAccountEnabled;
        private System.Windows.Forms.CheckBox chbMailingEnabled;
        private System.Windows.Forms.CheckBox chbPublicEmail;
        private System.Windows.Forms.Panel panel5;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit leOrdersSum;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leOrdersCount;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel leOrders;
        private System.Windows.Forms.Panel panel6;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulDefaultSettings;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leOrdersFullCount;
        private System.Windows.Forms.Button btnOrders;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel gpClientArea;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbLastAccess;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLastAccess;
        private System.Windows.Forms.TextBox tbNote;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulNote;
        private System.Windows.Forms.Button btnChagnePassword;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox tbLogin;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulName;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSelectDeliveryMethod;
        private System.Windows.Forms.TextBox tbDefaultDeliveryMethod;
        private System.Windows.Forms.Label lblDefaultDeliveryMethod;
        private System.Windows.Forms.Button btnSelectPaymentMethod;
        private System.Windows.Forms.TextBox tbDefaultPaymentMethod;
        private System.Windows.Forms.Label lblDefaultPaymentMethod;
        private System.Windows.Forms.Button btnSelectPriceList;
        private System.Windows.Forms.TextBox tbDefaultPriceList;
        private System.Windows.Forms.Label lblDefaultPriceList;
        private System.Windows.Forms.Button btnSelectCurrency;
        private System.Windows.Forms.TextBox tbDefaultCurrency;
        private System.Windows.Forms.Label lblDefaultCurrency;
        private System.Windows.Forms.Button btnSelectLanguage;
        private System.Windows.Forms.TextBox tbDefaultLanguage;
        private System.Windows.Forms.Label lblDefaultLanguage;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlAddress;
        private System.Windows.Forms.CheckBox cbSameAddress;
        private System.Windows.Forms.ComboBox cbInfoType;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulDetailInfo;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckedListBox lbAccountGroups;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulAccountGroups;
        private System.Windows.Forms.Panel pnlDockedAddressPanel;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceDiscount;
        private System.Windows.Forms.Label lblDiscount;
        private System.Windows.Forms.TabPage tpPersonalData;
        private Quaretix.InShop.Designer.Codebooks.GDPR.AssignedProcessingReasonsControl processingReasonsControl;
    }
}
