namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	partial class ServerComunicationSettings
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.tcServerComunicationSettings = new System.Windows.Forms.TabControl();
			this.tpBasicServerComunicationSettings = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnDeactivateHTTPS = new System.Windows.Forms.Button();
			this.lblHttpsWarning2 = new System.Windows.Forms.Label();
			this.pbHttpsWarning2 = new System.Windows.Forms.PictureBox();
			this.pbDomain = new System.Windows.Forms.PictureBox();
			this.btnInsertReport = new System.Windows.Forms.Button();
			this.btnCreateNewInShop = new System.Windows.Forms.Button();
			this.leFTPAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leWWWAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leServerPWD = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.leFTPUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leFTPPWD = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leServerUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tpExtendedServerComunicationSettings = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chbDisableExpect100Continue = new System.Windows.Forms.CheckBox();
			this.chbPassiveMode = new System.Windows.Forms.CheckBox();
			this.chbLongNames = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblHttpsWarning = new System.Windows.Forms.Label();
			this.pbHTTPSWarning = new System.Windows.Forms.PictureBox();
			this.chkHTTPSEnabled = new System.Windows.Forms.CheckBox();
			this.chkFTPSEnabled = new System.Windows.Forms.CheckBox();
			this.groupBoxProxyLogSetting = new System.Windows.Forms.GroupBox();
			this.leProxyUsername = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leProxyPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leProxyDomain = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.rbDefaultCredentials = new System.Windows.Forms.RadioButton();
			this.rbNoCredentials = new System.Windows.Forms.RadioButton();
			this.groupBoxProxySetting = new System.Windows.Forms.GroupBox();
			this.leWwwProxyPort = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leWwwProxyHost = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblAdresa = new System.Windows.Forms.Label();
			this.leFtpProxyPort = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leFtpProxyHost = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.rb3UserDefine = new System.Windows.Forms.RadioButton();
			this.rb2ForbiddenProxi = new System.Windows.Forms.RadioButton();
			this.chbProxyServer = new System.Windows.Forms.CheckBox();
			this.rb1IE = new System.Windows.Forms.RadioButton();
			this.chbOptimizeFilesUpload = new System.Windows.Forms.CheckBox();
			this.tcServerComunicationSettings.SuspendLayout();
			this.tpBasicServerComunicationSettings.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHttpsWarning2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbDomain)).BeginInit();
			this.tpExtendedServerComunicationSettings.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHTTPSWarning)).BeginInit();
			this.groupBoxProxyLogSetting.SuspendLayout();
			this.groupBoxProxySetting.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcServerComunicationSettings
			// 
			this.tcServerComunicationSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tcServerComunicationSettings.Controls.Add(this.tpBasicServerComunicationSettings);
			this.tcServerComunicationSettings.Controls.Add(this.tpExtendedServerComunicationSettings);
			this.tcServerComunicationSettings.Location = new System.Drawing.Point(3, 3);
			this.tcServerComunicationSettings.Name = "tcServerComunicationSettings";
			this.tcServerComunicationSettings.SelectedIndex = 0;
			this.tcServerComunicationSettings.Size = new System.Drawing.Size(796, 618);
			this.tcServerComunicationSettings.TabIndex = 27;
			// 
			// tpBasicServerComunicationSettings
			// 
			this.tpBasicServerComunicationSettings.AutoScroll = true;
			this.tpBasicServerComunicationSettings.AutoScrollMargin = new System.Drawing.Size(5, 5);
			this.tpBasicServerComunicationSettings.Controls.Add(this.panel1);
			this.tpBasicServerComunicationSettings.Location = new System.Drawing.Point(4, 22);
			this.tpBasicServerComunicationSettings.Name = "tpBasicServerComunicationSettings";
			this.tpBasicServerComunicationSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tpBasicServerComunicationSettings.Size = new System.Drawing.Size(788, 592);
			this.tpBasicServerComunicationSettings.TabIndex = 0;
			this.tpBasicServerComunicationSettings.Text = "zakladni";
			this.tpBasicServerComunicationSettings.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.AllowDrop = true;
			this.panel1.Controls.Add(this.btnDeactivateHTTPS);
			this.panel1.Controls.Add(this.lblHttpsWarning2);
			this.panel1.Controls.Add(this.pbHttpsWarning2);
			this.panel1.Controls.Add(this.pbDomain);
			this.panel1.Controls.Add(this.btnInsertReport);
			this.panel1.Controls.Add(this.btnCreateNewInShop);
			this.panel1.Controls.Add(this.leFTPAddress);
			this.panel1.Controls.Add(this.leWWWAddress);
			this.panel1.Controls.Add(this.leServerPWD);
			this.panel1.Controls.Add(this.btnTestConnection);
			this.panel1.Controls.Add(this.leFTPUID);
			this.panel1.Controls.Add(this.leFTPPWD);
			this.panel1.Controls.Add(this.leServerUID);
			this.panel1.Location = new System.Drawing.Point(8, 20);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(752, 275);
			this.panel1.TabIndex = 27;
			this.panel1.DragDrop += new System.Windows.Forms.DragEventHandler(this.panel1_DragDrop);
			this.panel1.DragEnter += new System.Windows.Forms.DragEventHandler(this.panel1_DragEnter);
			// 
			// btnDeactivateHTTPS
			// 
			this.btnDeactivateHTTPS.Location = new System.Drawing.Point(543, 75);
			this.btnDeactivateHTTPS.Name = "btnDeactivateHTTPS";
			this.btnDeactivateHTTPS.Size = new System.Drawing.Size(160, 24);
			this.btnDeactivateHTTPS.TabIndex = 43;
			this.btnDeactivateHTTPS.Text = "Vypnout HTTPS komunikaci";
			this.btnDeactivateHTTPS.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDeactivateHTTPS.UseVisualStyleBackColor = true;
			this.btnDeactivateHTTPS.Visible = false;
			this.btnDeactivateHTTPS.Click += new System.EventHandler(this.btnDeactivateHTTPS_Click);
			// 
			// lblHttpsWarning2
			// 
			this.lblHttpsWarning2.AutoSize = true;
			this.lblHttpsWarning2.Location = new System.Drawing.Point(248, 101);
			this.lblHttpsWarning2.Name = "lblHttpsWarning2";
			this.lblHttpsWarning2.Size = new System.Drawing.Size(0, 13);
			this.lblHttpsWarning2.TabIndex = 42;
			this.lblHttpsWarning2.Visible = false;
			// 
			// pbHttpsWarning2
			// 
			this.pbHttpsWarning2.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.progress_circle_anim;
			this.pbHttpsWarning2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.pbHttpsWarning2.Location = new System.Drawing.Point(521, 80);
			this.pbHttpsWarning2.Name = "pbHttpsWarning2";
			this.pbHttpsWarning2.Size = new System.Drawing.Size(16, 16);
			this.pbHttpsWarning2.TabIndex = 41;
			this.pbHttpsWarning2.TabStop = false;
			this.pbHttpsWarning2.Visible = false;
			// 
			// pbDomain
			// 
			this.pbDomain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.pbDomain.Location = new System.Drawing.Point(502, 80);
			this.pbDomain.Name = "pbDomain";
			this.pbDomain.Size = new System.Drawing.Size(16, 16);
			this.pbDomain.TabIndex = 34;
			this.pbDomain.TabStop = false;
			this.pbDomain.Visible = false;
			// 
			// btnInsertReport
			// 
			this.btnInsertReport.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.arrow_right;
			this.btnInsertReport.Location = new System.Drawing.Point(201, 214);
			this.btnInsertReport.Name = "btnInsertReport";
			this.btnInsertReport.Size = new System.Drawing.Size(177, 24);
			this.btnInsertReport.TabIndex = 27;
			this.btnInsertReport.Text = "Vložit závěrečnou zprávu";
			this.btnInsertReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnInsertReport.UseVisualStyleBackColor = true;
			this.btnInsertReport.Click += new System.EventHandler(this.button1_Click);
			// 
			// btnCreateNewInShop
			// 
			this.btnCreateNewInShop.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.zprovoznit_serverovou_cast;
			this.btnCreateNewInShop.Location = new System.Drawing.Point(18, 214);
			this.btnCreateNewInShop.Name = "btnCreateNewInShop";
			this.btnCreateNewInShop.Size = new System.Drawing.Size(177, 24);
			this.btnCreateNewInShop.TabIndex = 20;
			this.btnCreateNewInShop.Text = "Vytvorit novou prodejnu";
			this.btnCreateNewInShop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCreateNewInShop.UseVisualStyleBackColor = true;
			this.btnCreateNewInShop.Click += new System.EventHandler(this.btnCreateNewInShop_Click);
			this.btnCreateNewInShop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// leFTPAddress
			// 
			this.leFTPAddress.AcceptsReturn = true;
			this.leFTPAddress.AcceptsTab = true;
			this.leFTPAddress.ClearButtonVisible = false;
			this.leFTPAddress.ClearOnBack = false;
			this.leFTPAddress.EmptyText = "";
			this.leFTPAddress.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leFTPAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leFTPAddress.LabelSpacing = 8;
			this.leFTPAddress.LabelText = "Adresa FTP serveru   ftp://";
			this.leFTPAddress.Location = new System.Drawing.Point(244, 3);
			this.leFTPAddress.Name = "leFTPAddress";
			this.leFTPAddress.Size = new System.Drawing.Size(252, 20);
			this.leFTPAddress.TabIndex = 1;
			this.leFTPAddress.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leFTPAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leFTPAddress.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leWWWAddress
			// 
			this.leWWWAddress.AcceptsReturn = true;
			this.leWWWAddress.AcceptsTab = true;
			this.leWWWAddress.ClearButtonVisible = false;
			this.leWWWAddress.ClearOnBack = false;
			this.leWWWAddress.EmptyText = "";
			this.leWWWAddress.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leWWWAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leWWWAddress.LabelSpacing = 8;
			this.leWWWAddress.LabelText = "WWW adresa   http://";
			this.leWWWAddress.Location = new System.Drawing.Point(244, 78);
			this.leWWWAddress.Name = "leWWWAddress";
			this.leWWWAddress.Size = new System.Drawing.Size(252, 20);
			this.leWWWAddress.TabIndex = 4;
			this.leWWWAddress.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leWWWAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leWWWAddress.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leServerPWD
			// 
			this.leServerPWD.AcceptsReturn = true;
			this.leServerPWD.AcceptsTab = true;
			this.leServerPWD.ClearButtonVisible = false;
			this.leServerPWD.ClearOnBack = false;
			this.leServerPWD.EmptyText = "";
			this.leServerPWD.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leServerPWD.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leServerPWD.LabelSpacing = 8;
			this.leServerPWD.LabelText = "Heslo";
			this.leServerPWD.Location = new System.Drawing.Point(244, 152);
			this.leServerPWD.Name = "leServerPWD";
			this.leServerPWD.PasswordChar = '●';
			this.leServerPWD.Size = new System.Drawing.Size(93, 20);
			this.leServerPWD.TabIndex = 6;
			this.leServerPWD.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leServerPWD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leServerPWD.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// btnTestConnection
			// 
			this.btnTestConnection.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.stranky_produktu;
			this.btnTestConnection.Location = new System.Drawing.Point(384, 214);
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnTestConnection.Size = new System.Drawing.Size(177, 24);
			this.btnTestConnection.TabIndex = 7;
			this.btnTestConnection.Text = "Overit spojeni se serverem";
			this.btnTestConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			this.btnTestConnection.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// leFTPUID
			// 
			this.leFTPUID.AcceptsReturn = true;
			this.leFTPUID.AcceptsTab = true;
			this.leFTPUID.ClearButtonVisible = false;
			this.leFTPUID.ClearOnBack = false;
			this.leFTPUID.EmptyText = "";
			this.leFTPUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leFTPUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leFTPUID.LabelSpacing = 8;
			this.leFTPUID.LabelText = "Prihlasovaci jmeno";
			this.leFTPUID.Location = new System.Drawing.Point(244, 27);
			this.leFTPUID.Name = "leFTPUID";
			this.leFTPUID.Size = new System.Drawing.Size(141, 20);
			this.leFTPUID.TabIndex = 2;
			this.leFTPUID.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leFTPUID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leFTPUID.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leFTPPWD
			// 
			this.leFTPPWD.AcceptsReturn = true;
			this.leFTPPWD.AcceptsTab = true;
			this.leFTPPWD.ClearButtonVisible = false;
			this.leFTPPWD.ClearOnBack = false;
			this.leFTPPWD.EmptyText = "";
			this.leFTPPWD.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leFTPPWD.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leFTPPWD.LabelSpacing = 8;
			this.leFTPPWD.LabelText = "Heslo";
			this.leFTPPWD.Location = new System.Drawing.Point(244, 51);
			this.leFTPPWD.Name = "leFTPPWD";
			this.leFTPPWD.PasswordChar = '●';
			this.leFTPPWD.Size = new System.Drawing.Size(93, 20);
			this.leFTPPWD.TabIndex = 3;
			this.leFTPPWD.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leFTPPWD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// leServerUID
			// 
			this.leServerUID.AcceptsReturn = true;
			this.leServerUID.AcceptsTab = true;
			this.leServerUID.ClearButtonVisible = false;
			this.leServerUID.ClearOnBack = false;
			this.leServerUID.EmptyText = "";
			this.leServerUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leServerUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leServerUID.LabelSpacing = 8;
			this.leServerUID.LabelText = "Prihlasovaci jmeno k serveru";
			this.leServerUID.Location = new System.Drawing.Point(244, 128);
			this.leServerUID.Name = "leServerUID";
			this.leServerUID.Size = new System.Drawing.Size(141, 20);
			this.leServerUID.TabIndex = 5;
			this.leServerUID.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leServerUID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leServerUID.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// tpExtendedServerComunicationSettings
			// 
			this.tpExtendedServerComunicationSettings.AutoScroll = true;
			this.tpExtendedServerComunicationSettings.AutoScrollMargin = new System.Drawing.Size(5, 5);
			this.tpExtendedServerComunicationSettings.Controls.Add(this.groupBox2);
			this.tpExtendedServerComunicationSettings.Controls.Add(this.groupBox1);
			this.tpExtendedServerComunicationSettings.Controls.Add(this.groupBoxProxyLogSetting);
			this.tpExtendedServerComunicationSettings.Controls.Add(this.groupBoxProxySetting);
			this.tpExtendedServerComunicationSettings.Location = new System.Drawing.Point(4, 22);
			this.tpExtendedServerComunicationSettings.Name = "tpExtendedServerComunicationSettings";
			this.tpExtendedServerComunicationSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tpExtendedServerComunicationSettings.Size = new System.Drawing.Size(788, 592);
			this.tpExtendedServerComunicationSettings.TabIndex = 1;
			this.tpExtendedServerComunicationSettings.Text = "rozsirene";
			this.tpExtendedServerComunicationSettings.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chbOptimizeFilesUpload);
			this.groupBox2.Controls.Add(this.chbDisableExpect100Continue);
			this.groupBox2.Controls.Add(this.chbPassiveMode);
			this.groupBox2.Controls.Add(this.chbLongNames);
			this.groupBox2.Location = new System.Drawing.Point(17, 22);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(356, 117);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Možnosti";
			// 
			// chbDisableExpect100Continue
			// 
			this.chbDisableExpect100Continue.AutoSize = true;
			this.chbDisableExpect100Continue.Location = new System.Drawing.Point(15, 68);
			this.chbDisableExpect100Continue.Name = "chbDisableExpect100Continue";
			this.chbDisableExpect100Continue.Size = new System.Drawing.Size(119, 17);
			this.chbDisableExpect100Continue.TabIndex = 7;
			this.chbDisableExpect100Continue.Text = "Expect100Continue";
			this.chbDisableExpect100Continue.UseVisualStyleBackColor = true;
			this.chbDisableExpect100Continue.CheckedChanged += new System.EventHandler(this.chbDisableExpect100Continue_CheckedChanged);
			this.chbDisableExpect100Continue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// chbPassiveMode
			// 
			this.chbPassiveMode.AutoSize = true;
			this.chbPassiveMode.Location = new System.Drawing.Point(15, 22);
			this.chbPassiveMode.Name = "chbPassiveMode";
			this.chbPassiveMode.Size = new System.Drawing.Size(164, 17);
			this.chbPassiveMode.TabIndex = 5;
			this.chbPassiveMode.Text = "Použít pasivní režim přenosu";
			this.chbPassiveMode.UseVisualStyleBackColor = true;
			this.chbPassiveMode.CheckedChanged += new System.EventHandler(this.chbPassiveMode_CheckedChanged);
			this.chbPassiveMode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// chbLongNames
			// 
			this.chbLongNames.AutoSize = true;
			this.chbLongNames.Location = new System.Drawing.Point(15, 45);
			this.chbLongNames.Name = "chbLongNames";
			this.chbLongNames.Size = new System.Drawing.Size(133, 17);
			this.chbLongNames.TabIndex = 6;
			this.chbLongNames.Text = "Použivat dlouhé názvy";
			this.chbLongNames.UseVisualStyleBackColor = true;
			this.chbLongNames.CheckedChanged += new System.EventHandler(this.chbLongNames_CheckedChanged);
			this.chbLongNames.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblHttpsWarning);
			this.groupBox1.Controls.Add(this.pbHTTPSWarning);
			this.groupBox1.Controls.Add(this.chkHTTPSEnabled);
			this.groupBox1.Controls.Add(this.chkFTPSEnabled);
			this.groupBox1.Location = new System.Drawing.Point(392, 22);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(362, 117);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zabezpečení komunikace";
			// 
			// lblHttpsWarning
			// 
			this.lblHttpsWarning.AutoSize = true;
			this.lblHttpsWarning.Location = new System.Drawing.Point(131, 33);
			this.lblHttpsWarning.Name = "lblHttpsWarning";
			this.lblHttpsWarning.Size = new System.Drawing.Size(0, 13);
			this.lblHttpsWarning.TabIndex = 10;
			this.lblHttpsWarning.Visible = false;
			// 
			// pbHTTPSWarning
			// 
			this.pbHTTPSWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.progress_circle_anim;
			this.pbHTTPSWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.pbHTTPSWarning.Location = new System.Drawing.Point(108, 31);
			this.pbHTTPSWarning.Name = "pbHTTPSWarning";
			this.pbHTTPSWarning.Size = new System.Drawing.Size(16, 16);
			this.pbHTTPSWarning.TabIndex = 9;
			this.pbHTTPSWarning.TabStop = false;
			this.pbHTTPSWarning.Visible = false;
			// 
			// chkHTTPSEnabled
			// 
			this.chkHTTPSEnabled.AutoSize = true;
			this.chkHTTPSEnabled.Location = new System.Drawing.Point(13, 32);
			this.chkHTTPSEnabled.Name = "chkHTTPSEnabled";
			this.chkHTTPSEnabled.Size = new System.Drawing.Size(86, 17);
			this.chkHTTPSEnabled.TabIndex = 8;
			this.chkHTTPSEnabled.Text = "přes HTTPS";
			this.chkHTTPSEnabled.UseVisualStyleBackColor = true;
			this.chkHTTPSEnabled.CheckedChanged += new System.EventHandler(this.chkHTTPSEnabled_CheckedChanged);
			// 
			// chkFTPSEnabled
			// 
			this.chkFTPSEnabled.AutoSize = true;
			this.chkFTPSEnabled.Location = new System.Drawing.Point(13, 55);
			this.chkFTPSEnabled.Name = "chkFTPSEnabled";
			this.chkFTPSEnabled.Size = new System.Drawing.Size(77, 17);
			this.chkFTPSEnabled.TabIndex = 8;
			this.chkFTPSEnabled.Text = "přes FTPS";
			this.chkFTPSEnabled.UseVisualStyleBackColor = true;
			this.chkFTPSEnabled.CheckedChanged += new System.EventHandler(this.chkFTPSEnabled_CheckedChanged);
			// 
			// groupBoxProxyLogSetting
			// 
			this.groupBoxProxyLogSetting.Controls.Add(this.leProxyUsername);
			this.groupBoxProxyLogSetting.Controls.Add(this.leProxyPassword);
			this.groupBoxProxyLogSetting.Controls.Add(this.leProxyDomain);
			this.groupBoxProxyLogSetting.Controls.Add(this.rbCustom);
			this.groupBoxProxyLogSetting.Controls.Add(this.rbDefaultCredentials);
			this.groupBoxProxyLogSetting.Controls.Add(this.rbNoCredentials);
			this.groupBoxProxyLogSetting.Location = new System.Drawing.Point(392, 145);
			this.groupBoxProxyLogSetting.Name = "groupBoxProxyLogSetting";
			this.groupBoxProxyLogSetting.Size = new System.Drawing.Size(362, 217);
			this.groupBoxProxyLogSetting.TabIndex = 4;
			this.groupBoxProxyLogSetting.TabStop = false;
			this.groupBoxProxyLogSetting.Text = "Nastavení přihlašovacích údajů k proxy";
			// 
			// leProxyUsername
			// 
			this.leProxyUsername.AcceptsReturn = true;
			this.leProxyUsername.AcceptsTab = true;
			this.leProxyUsername.ClearButtonVisible = false;
			this.leProxyUsername.ClearOnBack = false;
			this.leProxyUsername.EmptyText = "";
			this.leProxyUsername.Enabled = false;
			this.leProxyUsername.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leProxyUsername.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leProxyUsername.LabelSpacing = 8;
			this.leProxyUsername.LabelText = "Uživatel ";
			this.leProxyUsername.Location = new System.Drawing.Point(80, 98);
			this.leProxyUsername.Name = "leProxyUsername";
			this.leProxyUsername.Size = new System.Drawing.Size(268, 20);
			this.leProxyUsername.TabIndex = 18;
			this.leProxyUsername.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leProxyUsername.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leProxyUsername.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leProxyPassword
			// 
			this.leProxyPassword.AcceptsReturn = true;
			this.leProxyPassword.AcceptsTab = true;
			this.leProxyPassword.ClearButtonVisible = false;
			this.leProxyPassword.ClearOnBack = false;
			this.leProxyPassword.EmptyText = "";
			this.leProxyPassword.Enabled = false;
			this.leProxyPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leProxyPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leProxyPassword.LabelSpacing = 8;
			this.leProxyPassword.LabelText = "Heslo ";
			this.leProxyPassword.Location = new System.Drawing.Point(80, 124);
			this.leProxyPassword.Name = "leProxyPassword";
			this.leProxyPassword.Size = new System.Drawing.Size(268, 20);
			this.leProxyPassword.TabIndex = 19;
			this.leProxyPassword.UseSystemPasswordChar = true;
			this.leProxyPassword.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leProxyPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leProxyPassword.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leProxyDomain
			// 
			this.leProxyDomain.AcceptsReturn = true;
			this.leProxyDomain.AcceptsTab = true;
			this.leProxyDomain.ClearButtonVisible = false;
			this.leProxyDomain.ClearOnBack = false;
			this.leProxyDomain.EmptyText = "";
			this.leProxyDomain.Enabled = false;
			this.leProxyDomain.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leProxyDomain.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leProxyDomain.LabelSpacing = 8;
			this.leProxyDomain.LabelText = "Doména ";
			this.leProxyDomain.Location = new System.Drawing.Point(80, 150);
			this.leProxyDomain.Name = "leProxyDomain";
			this.leProxyDomain.Size = new System.Drawing.Size(268, 20);
			this.leProxyDomain.TabIndex = 20;
			this.leProxyDomain.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leProxyDomain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leProxyDomain.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// rbCustom
			// 
			this.rbCustom.AutoSize = true;
			this.rbCustom.Location = new System.Drawing.Point(10, 75);
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.Size = new System.Drawing.Size(208, 17);
			this.rbCustom.TabIndex = 17;
			this.rbCustom.Text = "Přihlašovací údaje zadané uživatelem.";
			this.rbCustom.UseVisualStyleBackColor = true;
			this.rbCustom.CheckedChanged += new System.EventHandler(this.rbGroup2_CheckedChanged);
			this.rbCustom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// rbDefaultCredentials
			// 
			this.rbDefaultCredentials.AutoSize = true;
			this.rbDefaultCredentials.Location = new System.Drawing.Point(10, 52);
			this.rbDefaultCredentials.Name = "rbDefaultCredentials";
			this.rbDefaultCredentials.Size = new System.Drawing.Size(326, 17);
			this.rbDefaultCredentials.TabIndex = 16;
			this.rbDefaultCredentials.Text = "Použijí se stejné údaje, jako pro přihlášení k místnímu počítači.";
			this.rbDefaultCredentials.UseVisualStyleBackColor = true;
			this.rbDefaultCredentials.CheckedChanged += new System.EventHandler(this.rbGroup2_CheckedChanged);
			this.rbDefaultCredentials.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// rbNoCredentials
			// 
			this.rbNoCredentials.AutoSize = true;
			this.rbNoCredentials.Checked = true;
			this.rbNoCredentials.Location = new System.Drawing.Point(10, 29);
			this.rbNoCredentials.Name = "rbNoCredentials";
			this.rbNoCredentials.Size = new System.Drawing.Size(244, 17);
			this.rbNoCredentials.TabIndex = 15;
			this.rbNoCredentials.TabStop = true;
			this.rbNoCredentials.Text = "Nebudou se posílat žádné přihlašovací údaje.";
			this.rbNoCredentials.UseVisualStyleBackColor = true;
			this.rbNoCredentials.CheckedChanged += new System.EventHandler(this.rbGroup2_CheckedChanged);
			this.rbNoCredentials.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// groupBoxProxySetting
			// 
			this.groupBoxProxySetting.Controls.Add(this.leWwwProxyPort);
			this.groupBoxProxySetting.Controls.Add(this.leWwwProxyHost);
			this.groupBoxProxySetting.Controls.Add(this.lblPort);
			this.groupBoxProxySetting.Controls.Add(this.lblAdresa);
			this.groupBoxProxySetting.Controls.Add(this.leFtpProxyPort);
			this.groupBoxProxySetting.Controls.Add(this.leFtpProxyHost);
			this.groupBoxProxySetting.Controls.Add(this.rb3UserDefine);
			this.groupBoxProxySetting.Controls.Add(this.rb2ForbiddenProxi);
			this.groupBoxProxySetting.Controls.Add(this.chbProxyServer);
			this.groupBoxProxySetting.Controls.Add(this.rb1IE);
			this.groupBoxProxySetting.Location = new System.Drawing.Point(17, 145);
			this.groupBoxProxySetting.Name = "groupBoxProxySetting";
			this.groupBoxProxySetting.Size = new System.Drawing.Size(356, 217);
			this.groupBoxProxySetting.TabIndex = 3;
			this.groupBoxProxySetting.TabStop = false;
			this.groupBoxProxySetting.Text = "Nastavení použití proxy";
			// 
			// leWwwProxyPort
			// 
			this.leWwwProxyPort.AcceptsReturn = true;
			this.leWwwProxyPort.AcceptsTab = true;
			this.leWwwProxyPort.ClearButtonVisible = false;
			this.leWwwProxyPort.ClearOnBack = false;
			this.leWwwProxyPort.EmptyText = "";
			this.leWwwProxyPort.Enabled = false;
			this.leWwwProxyPort.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leWwwProxyPort.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leWwwProxyPort.LabelSpacing = 8;
			this.leWwwProxyPort.LabelText = ":";
			this.leWwwProxyPort.Location = new System.Drawing.Point(268, 135);
			this.leWwwProxyPort.Name = "leWwwProxyPort";
			this.leWwwProxyPort.Size = new System.Drawing.Size(80, 20);
			this.leWwwProxyPort.TabIndex = 12;
			this.leWwwProxyPort.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leWwwProxyPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leWwwProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.leProxyPort_KeyPress);
			this.leWwwProxyPort.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leWwwProxyHost
			// 
			this.leWwwProxyHost.AcceptsReturn = true;
			this.leWwwProxyHost.AcceptsTab = true;
			this.leWwwProxyHost.ClearButtonVisible = false;
			this.leWwwProxyHost.ClearOnBack = false;
			this.leWwwProxyHost.EmptyText = "";
			this.leWwwProxyHost.Enabled = false;
			this.leWwwProxyHost.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leWwwProxyHost.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leWwwProxyHost.LabelSpacing = 8;
			this.leWwwProxyHost.LabelText = "HTTP";
			this.leWwwProxyHost.Location = new System.Drawing.Point(80, 135);
			this.leWwwProxyHost.Name = "leWwwProxyHost";
			this.leWwwProxyHost.Size = new System.Drawing.Size(182, 20);
			this.leWwwProxyHost.TabIndex = 11;
			this.leWwwProxyHost.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leWwwProxyHost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leWwwProxyHost.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(278, 119);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(26, 13);
			this.lblPort.TabIndex = 20;
			this.lblPort.Text = "Port";
			// 
			// lblAdresa
			// 
			this.lblAdresa.AutoSize = true;
			this.lblAdresa.Location = new System.Drawing.Point(146, 119);
			this.lblAdresa.Name = "lblAdresa";
			this.lblAdresa.Size = new System.Drawing.Size(40, 13);
			this.lblAdresa.TabIndex = 19;
			this.lblAdresa.Text = "Adresa";
			// 
			// leFtpProxyPort
			// 
			this.leFtpProxyPort.AcceptsReturn = true;
			this.leFtpProxyPort.AcceptsTab = true;
			this.leFtpProxyPort.ClearButtonVisible = false;
			this.leFtpProxyPort.ClearOnBack = false;
			this.leFtpProxyPort.EmptyText = "";
			this.leFtpProxyPort.Enabled = false;
			this.leFtpProxyPort.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leFtpProxyPort.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leFtpProxyPort.LabelSpacing = 8;
			this.leFtpProxyPort.LabelText = ":";
			this.leFtpProxyPort.Location = new System.Drawing.Point(268, 161);
			this.leFtpProxyPort.Name = "leFtpProxyPort";
			this.leFtpProxyPort.Size = new System.Drawing.Size(80, 20);
			this.leFtpProxyPort.TabIndex = 14;
			this.leFtpProxyPort.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leFtpProxyPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leFtpProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.leProxyPort_KeyPress);
			this.leFtpProxyPort.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// leFtpProxyHost
			// 
			this.leFtpProxyHost.AcceptsReturn = true;
			this.leFtpProxyHost.AcceptsTab = true;
			this.leFtpProxyHost.ClearButtonVisible = false;
			this.leFtpProxyHost.ClearOnBack = false;
			this.leFtpProxyHost.EmptyText = "";
			this.leFtpProxyHost.Enabled = false;
			this.leFtpProxyHost.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leFtpProxyHost.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leFtpProxyHost.LabelSpacing = 8;
			this.leFtpProxyHost.LabelText = "FTP";
			this.leFtpProxyHost.Location = new System.Drawing.Point(80, 161);
			this.leFtpProxyHost.Name = "leFtpProxyHost";
			this.leFtpProxyHost.Size = new System.Drawing.Size(182, 20);
			this.leFtpProxyHost.TabIndex = 13;
			this.leFtpProxyHost.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leFtpProxyHost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.leFtpProxyHost.Leave += new System.EventHandler(this.TextBoxesLeave);
			// 
			// rb3UserDefine
			// 
			this.rb3UserDefine.AutoSize = true;
			this.rb3UserDefine.Location = new System.Drawing.Point(10, 99);
			this.rb3UserDefine.Name = "rb3UserDefine";
			this.rb3UserDefine.Size = new System.Drawing.Size(163, 17);
			this.rb3UserDefine.TabIndex = 10;
			this.rb3UserDefine.Text = "Proxy definovaná uživatelem.";
			this.rb3UserDefine.UseVisualStyleBackColor = true;
			this.rb3UserDefine.CheckedChanged += new System.EventHandler(this.rbGroup1_CheckedChanged);
			this.rb3UserDefine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// rb2ForbiddenProxi
			// 
			this.rb2ForbiddenProxi.AutoSize = true;
			this.rb2ForbiddenProxi.Location = new System.Drawing.Point(10, 76);
			this.rb2ForbiddenProxi.Name = "rb2ForbiddenProxi";
			this.rb2ForbiddenProxi.Size = new System.Drawing.Size(138, 17);
			this.rb2ForbiddenProxi.TabIndex = 9;
			this.rb2ForbiddenProxi.Text = "Zákaz používání proxy.";
			this.rb2ForbiddenProxi.UseVisualStyleBackColor = true;
			this.rb2ForbiddenProxi.CheckedChanged += new System.EventHandler(this.rbGroup1_CheckedChanged);
			this.rb2ForbiddenProxi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// chbProxyServer
			// 
			this.chbProxyServer.AutoSize = true;
			this.chbProxyServer.Location = new System.Drawing.Point(46, 53);
			this.chbProxyServer.Name = "chbProxyServer";
			this.chbProxyServer.Size = new System.Drawing.Size(275, 17);
			this.chbProxyServer.TabIndex = 8;
			this.chbProxyServer.Text = "Automaticky detekovat proxy server při FTP přenosu";
			this.chbProxyServer.UseVisualStyleBackColor = true;
			this.chbProxyServer.CheckedChanged += new System.EventHandler(this.chbProxyServer_CheckedChanged);
			this.chbProxyServer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// rb1IE
			// 
			this.rb1IE.AutoSize = true;
			this.rb1IE.Checked = true;
			this.rb1IE.Location = new System.Drawing.Point(10, 30);
			this.rb1IE.Name = "rb1IE";
			this.rb1IE.Size = new System.Drawing.Size(176, 17);
			this.rb1IE.TabIndex = 7;
			this.rb1IE.TabStop = true;
			this.rb1IE.Text = "Použije se nastavení proxy z IE.";
			this.rb1IE.UseVisualStyleBackColor = true;
			this.rb1IE.CheckedChanged += new System.EventHandler(this.rbGroup1_CheckedChanged);
			this.rb1IE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			// 
			// chbOptimizeFilesUpload
			// 
			this.chbOptimizeFilesUpload.AutoSize = true;
			this.chbOptimizeFilesUpload.Location = new System.Drawing.Point(15, 91);
			this.chbOptimizeFilesUpload.Name = "chbOptimizeFilesUpload";
			this.chbOptimizeFilesUpload.Size = new System.Drawing.Size(196, 17);
			this.chbOptimizeFilesUpload.TabIndex = 7;
			this.chbOptimizeFilesUpload.Text = "Upload souborů zároveň s exportem";
			this.chbOptimizeFilesUpload.UseVisualStyleBackColor = true;
			this.chbOptimizeFilesUpload.CheckedChanged += new System.EventHandler(this.chbOptimizeFilesUpload_CheckedChanged);
			// 
			// ServerComunicationSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tcServerComunicationSettings);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ServerComunicationSettings";
			this.Size = new System.Drawing.Size(802, 624);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
			this.tcServerComunicationSettings.ResumeLayout(false);
			this.tpBasicServerComunicationSettings.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHttpsWarning2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbDomain)).EndInit();
			this.tpExtendedServerComunicationSettings.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHTTPSWarning)).EndInit();
			this.groupBoxProxyLogSetting.ResumeLayout(false);
			this.groupBoxProxyLogSetting.PerformLayout();
			this.groupBoxProxySetting.ResumeLayout(false);
			this.groupBoxProxySetting.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFTPAddress;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFTPUID;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFTPPWD;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leWWWAddress;
		private System.Windows.Forms.Button btnTestConnection;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leServerPWD;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leServerUID;
		private System.Windows.Forms.Button btnCreateNewInShop;
		private System.Windows.Forms.TabControl tcServerComunicationSettings;
		private System.Windows.Forms.TabPage tpBasicServerComunicationSettings;
		private System.Windows.Forms.TabPage tpExtendedServerComunicationSettings;
		private System.Windows.Forms.GroupBox groupBoxProxyLogSetting;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leProxyUsername;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leProxyPassword;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leProxyDomain;
		private System.Windows.Forms.RadioButton rbCustom;
		private System.Windows.Forms.RadioButton rbDefaultCredentials;
		private System.Windows.Forms.RadioButton rbNoCredentials;
		private System.Windows.Forms.GroupBox groupBoxProxySetting;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblAdresa;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFtpProxyPort;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFtpProxyHost;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leWwwProxyPort;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leWwwProxyHost;
		private System.Windows.Forms.RadioButton rb3UserDefine;
		private System.Windows.Forms.RadioButton rb2ForbiddenProxi;
		private System.Windows.Forms.CheckBox chbProxyServer;
		private System.Windows.Forms.RadioButton rb1IE;
		private System.Windows.Forms.CheckBox chbPassiveMode;
		private System.Windows.Forms.CheckBox chbLongNames;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chbDisableExpect100Continue;
		private System.Windows.Forms.Button btnInsertReport;
		private System.Windows.Forms.CheckBox chkFTPSEnabled;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkHTTPSEnabled;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.PictureBox pbHTTPSWarning;
		private System.Windows.Forms.Label lblHttpsWarning;
		private System.Windows.Forms.PictureBox pbDomain;
		private System.Windows.Forms.Label lblHttpsWarning2;
		private System.Windows.Forms.PictureBox pbHttpsWarning2;
		private System.Windows.Forms.Button btnDeactivateHTTPS;
		private System.Windows.Forms.CheckBox chbOptimizeFilesUpload;
	}
}
