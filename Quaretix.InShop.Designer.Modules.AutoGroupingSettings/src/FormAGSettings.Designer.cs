namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
	partial class FormAGSettings
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSaveAndClose = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnCheckStatus = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpRules = new System.Windows.Forms.TabPage();
			this.pnlRules = new System.Windows.Forms.Panel();
			this.pnlDetail = new System.Windows.Forms.Panel();
			this.btnDeleteRule = new System.Windows.Forms.Button();
			this.btnEditRule = new System.Windows.Forms.Button();
			this.btnAddRule = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.dgRules = new System.Windows.Forms.DataGridView();
			this.colRuleEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.tpAvailability = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.cbUseMinMaxAvailability = new System.Windows.Forms.ComboBox();
			this.cbUpdateMainAvailability = new System.Windows.Forms.ComboBox();
			this.lblUpdateMainAvailability = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbUpdateMainStoreAmount = new System.Windows.Forms.ComboBox();
			this.lblUpdateMainStoreAmount = new System.Windows.Forms.Label();
			this.cbUpdateMainStoreState = new System.Windows.Forms.ComboBox();
			this.lblUpdateMainStoreState = new System.Windows.Forms.Label();
			this.tpOptions = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.chkDebugEnabled = new System.Windows.Forms.CheckBox();
			this.btnDoGrouping = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.chkManualMode = new System.Windows.Forms.CheckBox();
			this.chkEnabled = new System.Windows.Forms.CheckBox();
			this.pnlNoRules = new System.Windows.Forms.Panel();
			this.lblNoRules = new System.Windows.Forms.Label();
			this.btnCreateNewRule = new System.Windows.Forms.Button();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.detailGrid = new Quaretix.InShop.Designer.GUI.Components.AVPropertyGrid();
			this.colRuleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRuleDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gridAggregableSigns = new Quaretix.InShop.Designer.GUI.Components.AVPropertyGrid();
			this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
			this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpRules.SuspendLayout();
			this.pnlRules.SuspendLayout();
			this.pnlDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgRules)).BeginInit();
			this.tpAvailability.SuspendLayout();
			this.tpOptions.SuspendLayout();
			this.pnlNoRules.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 77);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(799, 27);
			this.pnlTop.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Controls.Add(this.btnSaveAndClose);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 477);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(799, 49);
			this.panel2.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(667, 14);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(106, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnSaveAndClose
			// 
			this.btnSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveAndClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSaveAndClose.Location = new System.Drawing.Point(523, 14);
			this.btnSaveAndClose.Name = "btnSaveAndClose";
			this.btnSaveAndClose.Size = new System.Drawing.Size(114, 23);
			this.btnSaveAndClose.TabIndex = 0;
			this.btnSaveAndClose.Text = "Uložit a zavřít";
			this.btnSaveAndClose.UseVisualStyleBackColor = true;
			this.btnSaveAndClose.Click += new System.EventHandler(this.button1_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnCheckStatus);
			this.panel3.Controls.Add(this.tabControl1);
			this.panel3.Controls.Add(this.chkEnabled);
			this.panel3.Controls.Add(this.pnlNoRules);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 104);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(799, 373);
			this.panel3.TabIndex = 3;
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
			// 
			// btnCheckStatus
			// 
			this.btnCheckStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCheckStatus.BackgroundImage = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.Service_unknown_32x32;
			this.btnCheckStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnCheckStatus.Location = new System.Drawing.Point(749, 2);
			this.btnCheckStatus.Name = "btnCheckStatus";
			this.btnCheckStatus.Size = new System.Drawing.Size(34, 34);
			this.btnCheckStatus.TabIndex = 6;
			this.mkToolTip1.SetToolTip(this.btnCheckStatus, "Zjistit stav na serveru");
			this.btnCheckStatus.UseVisualStyleBackColor = true;
			this.btnCheckStatus.Click += new System.EventHandler(this.btnCheckStatus_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpRules);
			this.tabControl1.Controls.Add(this.tpAvailability);
			this.tabControl1.Controls.Add(this.tpOptions);
			this.tabControl1.Location = new System.Drawing.Point(12, 35);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(775, 305);
			this.tabControl1.TabIndex = 6;
			// 
			// tpRules
			// 
			this.tpRules.Controls.Add(this.pnlRules);
			this.tpRules.Location = new System.Drawing.Point(4, 22);
			this.tpRules.Name = "tpRules";
			this.tpRules.Padding = new System.Windows.Forms.Padding(3);
			this.tpRules.Size = new System.Drawing.Size(767, 279);
			this.tpRules.TabIndex = 0;
			this.tpRules.Text = "Pravidla";
			this.tpRules.UseVisualStyleBackColor = true;
			// 
			// pnlRules
			// 
			this.pnlRules.Controls.Add(this.pnlDetail);
			this.pnlRules.Controls.Add(this.splitter1);
			this.pnlRules.Controls.Add(this.dgRules);
			this.pnlRules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlRules.Location = new System.Drawing.Point(3, 3);
			this.pnlRules.Name = "pnlRules";
			this.pnlRules.Size = new System.Drawing.Size(761, 273);
			this.pnlRules.TabIndex = 3;
			// 
			// pnlDetail
			// 
			this.pnlDetail.Controls.Add(this.detailGrid);
			this.pnlDetail.Controls.Add(this.btnDeleteRule);
			this.pnlDetail.Controls.Add(this.btnEditRule);
			this.pnlDetail.Controls.Add(this.btnAddRule);
			this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDetail.Location = new System.Drawing.Point(0, 86);
			this.pnlDetail.Name = "pnlDetail";
			this.pnlDetail.Size = new System.Drawing.Size(761, 187);
			this.pnlDetail.TabIndex = 3;
			// 
			// btnDeleteRule
			// 
			this.btnDeleteRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDeleteRule.Location = new System.Drawing.Point(652, 70);
			this.btnDeleteRule.Name = "btnDeleteRule";
			this.btnDeleteRule.Size = new System.Drawing.Size(106, 23);
			this.btnDeleteRule.TabIndex = 6;
			this.btnDeleteRule.Text = "Odstranit pravidlo...";
			this.btnDeleteRule.UseVisualStyleBackColor = true;
			this.btnDeleteRule.Click += new System.EventHandler(this.btnDeleteRule_Click);
			// 
			// btnEditRule
			// 
			this.btnEditRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEditRule.Location = new System.Drawing.Point(652, 41);
			this.btnEditRule.Name = "btnEditRule";
			this.btnEditRule.Size = new System.Drawing.Size(106, 23);
			this.btnEditRule.TabIndex = 5;
			this.btnEditRule.Text = "Upravit pravidlo...";
			this.btnEditRule.UseVisualStyleBackColor = true;
			this.btnEditRule.Click += new System.EventHandler(this.btnEditRule_Click);
			// 
			// btnAddRule
			// 
			this.btnAddRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddRule.Location = new System.Drawing.Point(652, 12);
			this.btnAddRule.Name = "btnAddRule";
			this.btnAddRule.Size = new System.Drawing.Size(106, 23);
			this.btnAddRule.TabIndex = 4;
			this.btnAddRule.Text = "Nové pravidlo...";
			this.btnAddRule.UseVisualStyleBackColor = true;
			this.btnAddRule.Click += new System.EventHandler(this.btnAddRule_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 81);
			this.splitter1.MinExtra = 50;
			this.splitter1.MinSize = 50;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(761, 5);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// dgRules
			// 
			this.dgRules.AllowUserToAddRows = false;
			this.dgRules.AllowUserToDeleteRows = false;
			this.dgRules.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgRules.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgRules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgRules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colRuleEnabled,
			this.colRuleName,
			this.colRuleDesc,
			this.colCondition});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgRules.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgRules.Dock = System.Windows.Forms.DockStyle.Top;
			this.dgRules.Location = new System.Drawing.Point(0, 0);
			this.dgRules.Name = "dgRules";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgRules.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgRules.RowHeadersWidth = 23;
			this.dgRules.Size = new System.Drawing.Size(761, 81);
			this.dgRules.TabIndex = 0;
			this.dgRules.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRules_CellDoubleClick);
			this.dgRules.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRules_CellEndEdit);
			this.dgRules.CurrentCellChanged += new System.EventHandler(this.dgRules_CurrentCellChanged);
			this.dgRules.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgRules_CurrentCellDirtyStateChanged);
			// 
			// colRuleEnabled
			// 
			this.colRuleEnabled.HeaderText = "";
			this.colRuleEnabled.Name = "colRuleEnabled";
			this.colRuleEnabled.ToolTipText = "Aktivní";
			this.colRuleEnabled.Width = 25;
			// 
			// tpAvailability
			// 
			this.tpAvailability.Controls.Add(this.gridAggregableSigns);
			this.tpAvailability.Controls.Add(this.label2);
			this.tpAvailability.Controls.Add(this.cbUseMinMaxAvailability);
			this.tpAvailability.Controls.Add(this.cbUpdateMainAvailability);
			this.tpAvailability.Controls.Add(this.lblUpdateMainAvailability);
			this.tpAvailability.Controls.Add(this.label1);
			this.tpAvailability.Controls.Add(this.cbUpdateMainStoreAmount);
			this.tpAvailability.Controls.Add(this.lblUpdateMainStoreAmount);
			this.tpAvailability.Controls.Add(this.cbUpdateMainStoreState);
			this.tpAvailability.Controls.Add(this.lblUpdateMainStoreState);
			this.tpAvailability.Location = new System.Drawing.Point(4, 22);
			this.tpAvailability.Name = "tpAvailability";
			this.tpAvailability.Padding = new System.Windows.Forms.Padding(3);
			this.tpAvailability.Size = new System.Drawing.Size(767, 279);
			this.tpAvailability.TabIndex = 1;
			this.tpAvailability.Text = "Stav skladu a dostupnost";
			this.tpAvailability.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(87, 26);
			this.label2.TabIndex = 8;
			this.label2.Text = "Ostatní příznaky\r\na vlastní čísla";
			// 
			// cbUseMinMaxAvailability
			// 
			this.cbUseMinMaxAvailability.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUseMinMaxAvailability.FormattingEnabled = true;
			this.cbUseMinMaxAvailability.Items.AddRange(new object[] {
			"nejkratší",
			"nejdelší"});
			this.cbUseMinMaxAvailability.Location = new System.Drawing.Point(459, 104);
			this.cbUseMinMaxAvailability.Name = "cbUseMinMaxAvailability";
			this.cbUseMinMaxAvailability.Size = new System.Drawing.Size(121, 21);
			this.cbUseMinMaxAvailability.TabIndex = 7;
			// 
			// cbUpdateMainAvailability
			// 
			this.cbUpdateMainAvailability.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUpdateMainAvailability.FormattingEnabled = true;
			this.cbUpdateMainAvailability.Items.AddRange(new object[] {
			"nenastavovat",
			"podle viditelných položek",
			"podle všech položek"});
			this.cbUpdateMainAvailability.Location = new System.Drawing.Point(194, 104);
			this.cbUpdateMainAvailability.Name = "cbUpdateMainAvailability";
			this.cbUpdateMainAvailability.Size = new System.Drawing.Size(259, 21);
			this.cbUpdateMainAvailability.TabIndex = 6;
			this.cbUpdateMainAvailability.SelectedIndexChanged += new System.EventHandler(this.cbUpdateMainAvailability_SelectedIndexChanged);
			this.cbUpdateMainAvailability.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbUpdateMainAvailability_Format);
			// 
			// lblUpdateMainAvailability
			// 
			this.lblUpdateMainAvailability.AutoSize = true;
			this.lblUpdateMainAvailability.Location = new System.Drawing.Point(31, 107);
			this.lblUpdateMainAvailability.Name = "lblUpdateMainAvailability";
			this.lblUpdateMainAvailability.Size = new System.Drawing.Size(70, 13);
			this.lblUpdateMainAvailability.TabIndex = 5;
			this.lblUpdateMainAvailability.Text = "Doba dodání";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(21, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(165, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Hlavním výrobkům nastavit:";
			// 
			// cbUpdateMainStoreAmount
			// 
			this.cbUpdateMainStoreAmount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUpdateMainStoreAmount.FormattingEnabled = true;
			this.cbUpdateMainStoreAmount.Items.AddRange(new object[] {
			"nenastavovat",
			"součet stavu jen viditelných položek",
			"součet stavu všech položek"});
			this.cbUpdateMainStoreAmount.Location = new System.Drawing.Point(194, 77);
			this.cbUpdateMainStoreAmount.Name = "cbUpdateMainStoreAmount";
			this.cbUpdateMainStoreAmount.Size = new System.Drawing.Size(259, 21);
			this.cbUpdateMainStoreAmount.TabIndex = 3;
			this.cbUpdateMainStoreAmount.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbUpdateMainStoreAmount_Format);
			// 
			// lblUpdateMainStoreAmount
			// 
			this.lblUpdateMainStoreAmount.AutoSize = true;
			this.lblUpdateMainStoreAmount.Location = new System.Drawing.Point(31, 80);
			this.lblUpdateMainStoreAmount.Name = "lblUpdateMainStoreAmount";
			this.lblUpdateMainStoreAmount.Size = new System.Drawing.Size(100, 13);
			this.lblUpdateMainStoreAmount.TabIndex = 2;
			this.lblUpdateMainStoreAmount.Text = "Množství na skladě";
			// 
			// cbUpdateMainStoreState
			// 
			this.cbUpdateMainStoreState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUpdateMainStoreState.FormattingEnabled = true;
			this.cbUpdateMainStoreState.Items.AddRange(new object[] {
			"nenastavovat",
			"má-li nastaven alespoň jedna položka",
			"má-li nastaven alespoň jedna z viditelných položek",
			"mají-li nastaveny všechny viditelné položky",
			"mají-li nastaveny všechny položky"});
			this.cbUpdateMainStoreState.Location = new System.Drawing.Point(194, 50);
			this.cbUpdateMainStoreState.Name = "cbUpdateMainStoreState";
			this.cbUpdateMainStoreState.Size = new System.Drawing.Size(259, 21);
			this.cbUpdateMainStoreState.TabIndex = 1;
			this.cbUpdateMainStoreState.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbUpdateMainStoreState_Format);
			// 
			// lblUpdateMainStoreState
			// 
			this.lblUpdateMainStoreState.AutoSize = true;
			this.lblUpdateMainStoreState.Location = new System.Drawing.Point(30, 53);
			this.lblUpdateMainStoreState.Name = "lblUpdateMainStoreState";
			this.lblUpdateMainStoreState.Size = new System.Drawing.Size(131, 13);
			this.lblUpdateMainStoreState.TabIndex = 0;
			this.lblUpdateMainStoreState.Text = "Příznak \"Není na skladě\"";
			// 
			// tpOptions
			// 
			this.tpOptions.Controls.Add(this.label4);
			this.tpOptions.Controls.Add(this.chkDebugEnabled);
			this.tpOptions.Controls.Add(this.btnDoGrouping);
			this.tpOptions.Controls.Add(this.label3);
			this.tpOptions.Controls.Add(this.chkManualMode);
			this.tpOptions.Location = new System.Drawing.Point(4, 22);
			this.tpOptions.Name = "tpOptions";
			this.tpOptions.Padding = new System.Windows.Forms.Padding(3);
			this.tpOptions.Size = new System.Drawing.Size(767, 279);
			this.tpOptions.TabIndex = 2;
			this.tpOptions.Text = "Možnosti";
			this.tpOptions.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(74, 143);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(420, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "V debug módu se do logu na serveru detailně zapisuje vše, co se při seskupování děje.";
			// 
			// chkDebugEnabled
			// 
			this.chkDebugEnabled.AutoSize = true;
			this.chkDebugEnabled.Location = new System.Drawing.Point(56, 120);
			this.chkDebugEnabled.Name = "chkDebugEnabled";
			this.chkDebugEnabled.Size = new System.Drawing.Size(81, 17);
			this.chkDebugEnabled.TabIndex = 3;
			this.chkDebugEnabled.Text = "Debug mód";
			this.chkDebugEnabled.UseVisualStyleBackColor = true;
			// 
			// btnDoGrouping
			// 
			this.btnDoGrouping.Location = new System.Drawing.Point(571, 46);
			this.btnDoGrouping.Name = "btnDoGrouping";
			this.btnDoGrouping.Size = new System.Drawing.Size(75, 23);
			this.btnDoGrouping.TabIndex = 2;
			this.btnDoGrouping.Text = "Seskupit";
			this.btnDoGrouping.UseVisualStyleBackColor = true;
			this.btnDoGrouping.Click += new System.EventHandler(this.btnDoGrouping_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(71, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(450, 26);
			this.label3.TabIndex = 1;
			this.label3.Text = "V manuálním režimu se seskupování neprovádí automaticky, ale jen při  manuálním vyvolání.\r\nV normálním režimu se seskupování provádí po každém odeslání katalogu.";
			// 
			// chkManualMode
			// 
			this.chkManualMode.AutoSize = true;
			this.chkManualMode.Location = new System.Drawing.Point(54, 48);
			this.chkManualMode.Name = "chkManualMode";
			this.chkManualMode.Size = new System.Drawing.Size(98, 17);
			this.chkManualMode.TabIndex = 0;
			this.chkManualMode.Text = "Manuální režim";
			this.chkManualMode.UseVisualStyleBackColor = true;
			// 
			// chkEnabled
			// 
			this.chkEnabled.AutoSize = true;
			this.chkEnabled.Location = new System.Drawing.Point(17, 12);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.Size = new System.Drawing.Size(213, 17);
			this.chkEnabled.TabIndex = 1;
			this.chkEnabled.Text = "Povolit automatické seskupování zboží";
			this.chkEnabled.UseVisualStyleBackColor = true;
			this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
			// 
			// pnlNoRules
			// 
			this.pnlNoRules.Controls.Add(this.lblNoRules);
			this.pnlNoRules.Controls.Add(this.btnCreateNewRule);
			this.pnlNoRules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlNoRules.Location = new System.Drawing.Point(0, 0);
			this.pnlNoRules.Margin = new System.Windows.Forms.Padding(3, 30, 3, 3);
			this.pnlNoRules.Name = "pnlNoRules";
			this.pnlNoRules.Size = new System.Drawing.Size(799, 373);
			this.pnlNoRules.TabIndex = 5;
			this.pnlNoRules.Visible = false;
			this.pnlNoRules.Resize += new System.EventHandler(this.pnlNoRules_Resize);
			// 
			// lblNoRules
			// 
			this.lblNoRules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNoRules.Location = new System.Drawing.Point(169, 63);
			this.lblNoRules.Name = "lblNoRules";
			this.lblNoRules.Size = new System.Drawing.Size(450, 27);
			this.lblNoRules.TabIndex = 5;
			this.lblNoRules.Text = "Nejsou nadefinována žádná seskupovací pravidla";
			this.lblNoRules.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnCreateNewRule
			// 
			this.btnCreateNewRule.Location = new System.Drawing.Point(268, 99);
			this.btnCreateNewRule.Name = "btnCreateNewRule";
			this.btnCreateNewRule.Size = new System.Drawing.Size(167, 50);
			this.btnCreateNewRule.TabIndex = 4;
			this.btnCreateNewRule.Text = "Vytvořit pravidlo seskupení";
			this.btnCreateNewRule.UseVisualStyleBackColor = true;
			this.btnCreateNewRule.Click += new System.EventHandler(this.btnCreateNewRule_Click);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Název pravidla";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 250;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.FillWeight = 80F;
			this.dataGridViewTextBoxColumn2.HeaderText = "Pravidlo";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.HeaderText = "Podmínka";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Width = 200;
			// 
			// detailGrid
			// 
			this.detailGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.detailGrid.AutoScroll = true;
			this.detailGrid.BackColor = System.Drawing.SystemColors.Window;
			this.detailGrid.EvenBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			this.detailGrid.FocusedColor = System.Drawing.SystemColors.Info;
			this.detailGrid.GridColor = System.Drawing.SystemColors.ControlLight;
			this.detailGrid.ItemHeight = 24;
			this.detailGrid.LabelColumnSizeType = System.Windows.Forms.SizeType.Percent;
			this.detailGrid.LabelColumnWidth = 50F;
			this.detailGrid.Location = new System.Drawing.Point(3, 3);
			this.detailGrid.Name = "detailGrid";
			this.detailGrid.OddBackColor = System.Drawing.SystemColors.ControlLight;
			this.detailGrid.Size = new System.Drawing.Size(630, 157);
			this.detailGrid.TabIndex = 3;
			this.detailGrid.ValueColumnSizeType = System.Windows.Forms.SizeType.Percent;
			// 
			// colRuleName
			// 
			this.colRuleName.HeaderText = "Název pravidla.";
			this.colRuleName.Name = "colRuleName";
			this.colRuleName.Width = 250;
			// 
			// colRuleDesc
			// 
			this.colRuleDesc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colRuleDesc.FillWeight = 80F;
			this.colRuleDesc.HeaderText = "Pravidlo.";
			this.colRuleDesc.Name = "colRuleDesc";
			this.colRuleDesc.ReadOnly = true;
			// 
			// colCondition
			// 
			this.colCondition.HeaderText = "Podmínka.";
			this.colCondition.Name = "colCondition";
			this.colCondition.ReadOnly = true;
			this.colCondition.Width = 200;
			// 
			// gridAggregableSigns
			// 
			this.gridAggregableSigns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gridAggregableSigns.AutoScroll = true;
			this.gridAggregableSigns.BackColor = System.Drawing.SystemColors.Window;
			this.gridAggregableSigns.EvenBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			this.gridAggregableSigns.FocusedColor = System.Drawing.SystemColors.Info;
			this.gridAggregableSigns.GridColor = System.Drawing.SystemColors.ControlDark;
			this.gridAggregableSigns.ItemHeight = 24;
			this.gridAggregableSigns.LabelColumnSizeType = System.Windows.Forms.SizeType.Absolute;
			this.gridAggregableSigns.LabelColumnWidth = 150F;
			this.gridAggregableSigns.Location = new System.Drawing.Point(123, 144);
			this.gridAggregableSigns.Name = "gridAggregableSigns";
			this.gridAggregableSigns.OddBackColor = System.Drawing.SystemColors.ControlLight;
			this.gridAggregableSigns.Size = new System.Drawing.Size(634, 129);
			this.gridAggregableSigns.TabIndex = 9;
			this.gridAggregableSigns.ValueColumnSizeType = System.Windows.Forms.SizeType.AutoSize;
			this.gridAggregableSigns.ComboBoxFormat += new Quaretix.InShop.Designer.GUI.Components.AVPropertyGrid.OnComboBoxFormat(this.gridAggregableSigns_ComboBoxFormat);
			// 
			// infoPanel1
			// 
			this.infoPanel1.AutoHide = false;
			this.infoPanel1.BackgroundImageEnabled = false;
			this.infoPanel1.DefaultParagraphBottomMargin = 10F;
			this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.infoPanel1.HelpTopic = null;
			this.infoPanel1.LanguageManager = null;
			this.infoPanel1.Location = new System.Drawing.Point(0, 0);
			this.infoPanel1.Name = "infoPanel1";
			this.infoPanel1.Owner = null;
			this.infoPanel1.ResourceManager = null;
			this.infoPanel1.ShowButtonContainer = this.pnlTop;
			this.infoPanel1.Size = new System.Drawing.Size(799, 77);
			this.infoPanel1.TabIndex = 6;
			// 
			// mkToolTip1
			// 
			this.mkToolTip1.AdjustSize = false;
			this.mkToolTip1.AutoPopDelay = 10000;
			this.mkToolTip1.Image = null;
			this.mkToolTip1.InitialDelay = 500;
			this.mkToolTip1.OwnerDraw = true;
			this.mkToolTip1.ReshowDelay = 100;
			this.mkToolTip1.TitleColor = System.Drawing.Color.SkyBlue;
			this.mkToolTip1.TitleFontSize = 13F;
			// 
			// FormAGSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(799, 526);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.infoPanel1);
			this.MinimumSize = new System.Drawing.Size(635, 456);
			this.Name = "FormAGSettings";
			this.Text = "FormAGSettings";
			this.Load += new System.EventHandler(this.FormAGSettings_Load);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tpRules.ResumeLayout(false);
			this.pnlRules.ResumeLayout(false);
			this.pnlDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgRules)).EndInit();
			this.tpAvailability.ResumeLayout(false);
			this.tpAvailability.PerformLayout();
			this.tpOptions.ResumeLayout(false);
			this.tpOptions.PerformLayout();
			this.pnlNoRules.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.CheckBox chkEnabled;
		private System.Windows.Forms.DataGridView dgRules;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSaveAndClose;
		private System.Windows.Forms.Panel pnlRules;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlDetail;
		private Quaretix.InShop.Designer.GUI.Components.AVPropertyGrid detailGrid;
		private System.Windows.Forms.Button btnDeleteRule;
		private System.Windows.Forms.Button btnEditRule;
		private System.Windows.Forms.Button btnAddRule;
		private System.Windows.Forms.Panel pnlNoRules;
		private System.Windows.Forms.Label lblNoRules;
		private System.Windows.Forms.Button btnCreateNewRule;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colRuleEnabled;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRuleName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRuleDesc;
		private System.Windows.Forms.DataGridViewTextBoxColumn colCondition;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpRules;
		private System.Windows.Forms.TabPage tpAvailability;
		private System.Windows.Forms.ComboBox cbUpdateMainStoreState;
		private System.Windows.Forms.Label lblUpdateMainStoreState;
		private System.Windows.Forms.ComboBox cbUpdateMainStoreAmount;
		private System.Windows.Forms.Label lblUpdateMainStoreAmount;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbUpdateMainAvailability;
		private System.Windows.Forms.Label lblUpdateMainAvailability;
		private System.Windows.Forms.ComboBox cbUseMinMaxAvailability;
		private System.Windows.Forms.Label label2;
		private Quaretix.InShop.Designer.GUI.Components.AVPropertyGrid gridAggregableSigns;
		private System.Windows.Forms.TabPage tpOptions;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chkDebugEnabled;
		private System.Windows.Forms.Button btnDoGrouping;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkManualMode;
		private System.Windows.Forms.Button btnCheckStatus;
		private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
		private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
	}
}
