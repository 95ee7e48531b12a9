namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    partial class ModuleControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.tsStrip = new System.Windows.Forms.ToolStrip();
            this.tsLabelProfile = new System.Windows.Forms.ToolStripLabel();
            this.cbProfiles = new System.Windows.Forms.ToolStripComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpConfig = new System.Windows.Forms.TabPage();
            this.pnlSenderEmail = new System.Windows.Forms.Panel();
            this.lblSMTP = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmailAddress = new System.Windows.Forms.TextBox();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.tbDisplayName = new System.Windows.Forms.TextBox();
            this.btnSenderEmail = new System.Windows.Forms.Button();
            this.lblBasicInfo = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.leDefaultPayment = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.button2 = new System.Windows.Forms.Button();
            this.leDefaultDelivery = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txMerchantReceiver = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txMerchantSender = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avThinPanelEmailForBusinessman = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.txShopName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avThinPanelBasicParameters = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.leDefaultLanguage = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectDefaultCategory = new System.Windows.Forms.Button();
            this.leDefaultCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectDefaultPriceList = new System.Windows.Forms.Button();
            this.leDefaultPriceList = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbWelcomePage = new System.Windows.Forms.TabPage();
            this.tbManageDomains = new System.Windows.Forms.TabPage();
            this.pnlSubAliases = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pnlAliasesTitle = new System.Windows.Forms.Panel();
            this.lblDomainsTitle = new System.Windows.Forms.Label();
            this.infoPanelAliases = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.pbSenderWarning = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbDomains = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.smtpCombo1 = new Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls.SMTPCombo();
            this.tsStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpConfig.SuspendLayout();
            this.pnlSenderEmail.SuspendLayout();
            this.tbManageDomains.SuspendLayout();
            this.pnlAliasesTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSenderWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDomains)).BeginInit();
            this.SuspendLayout();
            // 
            // tsStrip
            // 
            this.tsStrip.AutoSize = false;
            this.tsStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.tsLabelProfile,
            this.cbProfiles});
            this.tsStrip.Location = new System.Drawing.Point(0, 24);
            this.tsStrip.Name = "tsStrip";
            this.tsStrip.Size = new System.Drawing.Size(779, 25);
            this.tsStrip.TabIndex = 10;
            this.tsStrip.Text = "toolStrip2";
            // 
            // tsLabelProfile
            // 
            this.tsLabelProfile.Name = "tsLabelProfile";
            this.tsLabelProfile.Size = new System.Drawing.Size(85, 22);
            this.tsLabelProfile.Text = "Profil prodejny";
            // 
            // cbProfiles
            // 
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.Size = new System.Drawing.Size(121, 25);
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            this.cbProfiles.Click += new System.EventHandler(this.cbProfiles_Click);
            this.cbProfiles.Paint += new System.Windows.Forms.PaintEventHandler(this.cbProfiles_Paint);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 20, 3, 3);
            this.panel1.Size = new System.Drawing.Size(779, 479);
            this.panel1.TabIndex = 11;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpConfig);
            this.tabControl1.Controls.Add(this.tbWelcomePage);
            this.tabControl1.Controls.Add(this.tbManageDomains);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(10, 20);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(766, 456);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
            this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
            this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
            // 
            // tpConfig
            // 
            this.tpConfig.Controls.Add(this.pbSenderWarning);
            this.tpConfig.Controls.Add(this.pnlSenderEmail);
            this.tpConfig.Controls.Add(this.btnSenderEmail);
            this.tpConfig.Controls.Add(this.lblBasicInfo);
            this.tpConfig.Controls.Add(this.pictureBox1);
            this.tpConfig.Controls.Add(this.button3);
            this.tpConfig.Controls.Add(this.leDefaultPayment);
            this.tpConfig.Controls.Add(this.button2);
            this.tpConfig.Controls.Add(this.leDefaultDelivery);
            this.tpConfig.Controls.Add(this.txMerchantReceiver);
            this.tpConfig.Controls.Add(this.txMerchantSender);
            this.tpConfig.Controls.Add(this.avThinPanelEmailForBusinessman);
            this.tpConfig.Controls.Add(this.txShopName);
            this.tpConfig.Controls.Add(this.avThinPanelBasicParameters);
            this.tpConfig.Controls.Add(this.button1);
            this.tpConfig.Controls.Add(this.leDefaultLanguage);
            this.tpConfig.Controls.Add(this.btnSelectDefaultCategory);
            this.tpConfig.Controls.Add(this.leDefaultCategory);
            this.tpConfig.Controls.Add(this.btnSelectDefaultPriceList);
            this.tpConfig.Controls.Add(this.leDefaultPriceList);
            this.tpConfig.Location = new System.Drawing.Point(4, 22);
            this.tpConfig.Name = "tpConfig";
            this.tpConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfig.Size = new System.Drawing.Size(758, 430);
            this.tpConfig.TabIndex = 0;
            this.tpConfig.Text = "Základní konfigurace";
            this.tpConfig.UseVisualStyleBackColor = true;
            this.tpConfig.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // pnlSenderEmail
            // 
            this.pnlSenderEmail.Controls.Add(this.smtpCombo1);
            this.pnlSenderEmail.Controls.Add(this.lblSMTP);
            this.pnlSenderEmail.Controls.Add(this.lblEmail);
            this.pnlSenderEmail.Controls.Add(this.tbEmailAddress);
            this.pnlSenderEmail.Controls.Add(this.lblDisplayName);
            this.pnlSenderEmail.Controls.Add(this.tbDisplayName);
            this.pnlSenderEmail.Location = new System.Drawing.Point(375, 146);
            this.pnlSenderEmail.Name = "pnlSenderEmail";
            this.pnlSenderEmail.Size = new System.Drawing.Size(365, 103);
            this.pnlSenderEmail.TabIndex = 87;
            this.pnlSenderEmail.Visible = false;
            // 
            // lblSMTP
            // 
            this.lblSMTP.AutoSize = true;
            this.lblSMTP.Location = new System.Drawing.Point(9, 76);
            this.lblSMTP.Name = "lblSMTP";
            this.lblSMTP.Size = new System.Drawing.Size(64, 13);
            this.lblSMTP.TabIndex = 9;
            this.lblSMTP.Text = "SMTP účet:";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(10, 46);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(88, 13);
            this.lblEmail.TabIndex = 9;
            this.lblEmail.Text = "Emailová adresa:";
            // 
            // tbEmailAddress
            // 
            this.tbEmailAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbEmailAddress.Location = new System.Drawing.Point(117, 43);
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new System.Drawing.Size(245, 20);
            this.tbEmailAddress.TabIndex = 8;
            this.tbEmailAddress.TextChanged += new System.EventHandler(this.tbEmailAddress_TextChanged);
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Location = new System.Drawing.Point(9, 20);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new System.Drawing.Size(92, 13);
            this.lblDisplayName.TabIndex = 7;
            this.lblDisplayName.Text = "Zobrazené jméno:";
            // 
            // tbDisplayName
            // 
            this.tbDisplayName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbDisplayName.Location = new System.Drawing.Point(116, 15);
            this.tbDisplayName.Name = "tbDisplayName";
            this.tbDisplayName.Size = new System.Drawing.Size(246, 20);
            this.tbDisplayName.TabIndex = 6;
            // 
            // btnSenderEmail
            // 
            this.btnSenderEmail.Location = new System.Drawing.Point(375, 372);
            this.btnSenderEmail.Name = "btnSenderEmail";
            this.btnSenderEmail.Size = new System.Drawing.Size(31, 23);
            this.btnSenderEmail.TabIndex = 86;
            this.btnSenderEmail.Text = "...";
            this.btnSenderEmail.UseVisualStyleBackColor = true;
            this.btnSenderEmail.Click += new System.EventHandler(this.btnSenderEmail_Click);
            // 
            // lblBasicInfo
            // 
            this.lblBasicInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblBasicInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblBasicInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblBasicInfo.Location = new System.Drawing.Point(46, 0);
            this.lblBasicInfo.Name = "lblBasicInfo";
            this.lblBasicInfo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lblBasicInfo.Size = new System.Drawing.Size(706, 40);
            this.lblBasicInfo.TabIndex = 76;
            this.lblBasicInfo.Text = "zakladni konfigurace";
            this.lblBasicInfo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblBasicInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lblBasicInfo_MouseDoubleClick);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.SystemColors.Control;
            this.button3.Location = new System.Drawing.Point(345, 262);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(24, 21);
            this.button3.TabIndex = 66;
            this.button3.Text = "…";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // leDefaultPayment
            // 
            this.leDefaultPayment.AcceptsReturn = true;
            this.leDefaultPayment.AcceptsTab = true;
            this.leDefaultPayment.ClearButtonVisible = true;
            this.leDefaultPayment.ClearOnBack = true;
            this.leDefaultPayment.EmptyText = "";
            this.leDefaultPayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultPayment.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultPayment.LabelSpacing = 8;
            this.leDefaultPayment.LabelText = "Předvybraná platba";
            this.leDefaultPayment.Location = new System.Drawing.Point(131, 262);
            this.leDefaultPayment.Name = "leDefaultPayment";
            this.leDefaultPayment.ReadOnly = true;
            this.leDefaultPayment.Size = new System.Drawing.Size(208, 20);
            this.leDefaultPayment.TabIndex = 67;
            this.leDefaultPayment.TabStop = false;
            this.leDefaultPayment.Cleared += new System.EventHandler(this.leDefaultPayment_Cleared);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Location = new System.Drawing.Point(345, 229);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(24, 21);
            this.button2.TabIndex = 63;
            this.button2.Text = "…";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // leDefaultDelivery
            // 
            this.leDefaultDelivery.AcceptsReturn = true;
            this.leDefaultDelivery.AcceptsTab = true;
            this.leDefaultDelivery.ClearButtonVisible = true;
            this.leDefaultDelivery.ClearOnBack = true;
            this.leDefaultDelivery.EmptyText = "";
            this.leDefaultDelivery.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultDelivery.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultDelivery.LabelSpacing = 8;
            this.leDefaultDelivery.LabelText = "Předvybraná doprava";
            this.leDefaultDelivery.Location = new System.Drawing.Point(131, 229);
            this.leDefaultDelivery.Name = "leDefaultDelivery";
            this.leDefaultDelivery.ReadOnly = true;
            this.leDefaultDelivery.Size = new System.Drawing.Size(208, 20);
            this.leDefaultDelivery.TabIndex = 64;
            this.leDefaultDelivery.TabStop = false;
            this.leDefaultDelivery.Cleared += new System.EventHandler(this.leDefaultDelivery_Cleared);
            // 
            // txMerchantReceiver
            // 
            this.txMerchantReceiver.AcceptsReturn = true;
            this.txMerchantReceiver.AcceptsTab = true;
            this.txMerchantReceiver.ClearButtonVisible = false;
            this.txMerchantReceiver.ClearOnBack = false;
            this.txMerchantReceiver.EmptyText = "";
            this.txMerchantReceiver.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txMerchantReceiver.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txMerchantReceiver.LabelSpacing = 8;
            this.txMerchantReceiver.LabelText = "Adresa příjemce";
            this.txMerchantReceiver.Location = new System.Drawing.Point(131, 331);
            this.txMerchantReceiver.Name = "txMerchantReceiver";
            this.txMerchantReceiver.Size = new System.Drawing.Size(238, 20);
            this.txMerchantReceiver.TabIndex = 5;
            this.txMerchantReceiver.TextChanged += new System.EventHandler(this.txMerchantReceiver_TextChanged);
            // 
            // txMerchantSender
            // 
            this.txMerchantSender.AcceptsReturn = true;
            this.txMerchantSender.AcceptsTab = true;
            this.txMerchantSender.ClearButtonVisible = false;
            this.txMerchantSender.ClearOnBack = false;
            this.txMerchantSender.EmptyText = "";
            this.txMerchantSender.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txMerchantSender.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txMerchantSender.LabelSpacing = 8;
            this.txMerchantSender.LabelText = "Adresa odesílatele";
            this.txMerchantSender.Location = new System.Drawing.Point(131, 373);
            this.txMerchantSender.Name = "txMerchantSender";
            this.txMerchantSender.Size = new System.Drawing.Size(238, 20);
            this.txMerchantSender.TabIndex = 6;
            this.txMerchantSender.TextChanged += new System.EventHandler(this.txMerchantSender_TextChanged);
            // 
            // avThinPanelEmailForBusinessman
            // 
            this.avThinPanelEmailForBusinessman.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.avThinPanelEmailForBusinessman.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avThinPanelEmailForBusinessman.BackgroundImageEnabled = false;
            this.avThinPanelEmailForBusinessman.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanelEmailForBusinessman.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanelEmailForBusinessman.DoubleBufferedEnabled = true;
            this.avThinPanelEmailForBusinessman.DrawBottomLine = false;
            this.avThinPanelEmailForBusinessman.DrawGradient = true;
            this.avThinPanelEmailForBusinessman.DrawLeftLine = false;
            this.avThinPanelEmailForBusinessman.DrawRightLine = false;
            this.avThinPanelEmailForBusinessman.DrawTopLine = false;
            this.avThinPanelEmailForBusinessman.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanelEmailForBusinessman.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelEmailForBusinessman.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelEmailForBusinessman.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelEmailForBusinessman.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.avThinPanelEmailForBusinessman.GradientAngle = 90F;
            this.avThinPanelEmailForBusinessman.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanelEmailForBusinessman.Image = null;
            this.avThinPanelEmailForBusinessman.ImageXPos = 4;
            this.avThinPanelEmailForBusinessman.ImageYPos = 3;
            this.avThinPanelEmailForBusinessman.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelEmailForBusinessman.Location = new System.Drawing.Point(3, 295);
            this.avThinPanelEmailForBusinessman.Name = "avThinPanelEmailForBusinessman";
            this.avThinPanelEmailForBusinessman.Resizable = false;
            this.avThinPanelEmailForBusinessman.Size = new System.Drawing.Size(752, 20);
            this.avThinPanelEmailForBusinessman.TabIndex = 57;
            this.avThinPanelEmailForBusinessman.Text = "Emailové adresy obchodníka pro příjem a odesílání zpráv z prodejny";
            this.avThinPanelEmailForBusinessman.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelEmailForBusinessman.ThemesEnabled = true;
            this.avThinPanelEmailForBusinessman.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // txShopName
            // 
            this.txShopName.AcceptsReturn = true;
            this.txShopName.AcceptsTab = true;
            this.txShopName.ClearButtonVisible = false;
            this.txShopName.ClearOnBack = false;
            this.txShopName.EmptyText = "";
            this.txShopName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txShopName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txShopName.LabelSpacing = 8;
            this.txShopName.LabelText = "Název prodejny";
            this.txShopName.Location = new System.Drawing.Point(131, 78);
            this.txShopName.Name = "txShopName";
            this.txShopName.Size = new System.Drawing.Size(238, 20);
            this.txShopName.TabIndex = 1;
            this.txShopName.TextChanged += new System.EventHandler(this.txShopName_TextChanged);
            // 
            // avThinPanelBasicParameters
            // 
            this.avThinPanelBasicParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.avThinPanelBasicParameters.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avThinPanelBasicParameters.BackgroundImageEnabled = false;
            this.avThinPanelBasicParameters.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanelBasicParameters.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanelBasicParameters.DoubleBufferedEnabled = true;
            this.avThinPanelBasicParameters.DrawBottomLine = false;
            this.avThinPanelBasicParameters.DrawGradient = true;
            this.avThinPanelBasicParameters.DrawLeftLine = false;
            this.avThinPanelBasicParameters.DrawRightLine = false;
            this.avThinPanelBasicParameters.DrawTopLine = false;
            this.avThinPanelBasicParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanelBasicParameters.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelBasicParameters.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelBasicParameters.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelBasicParameters.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.avThinPanelBasicParameters.GradientAngle = 90F;
            this.avThinPanelBasicParameters.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanelBasicParameters.Image = null;
            this.avThinPanelBasicParameters.ImageXPos = 4;
            this.avThinPanelBasicParameters.ImageYPos = 3;
            this.avThinPanelBasicParameters.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelBasicParameters.Location = new System.Drawing.Point(3, 42);
            this.avThinPanelBasicParameters.Name = "avThinPanelBasicParameters";
            this.avThinPanelBasicParameters.Resizable = false;
            this.avThinPanelBasicParameters.Size = new System.Drawing.Size(752, 24);
            this.avThinPanelBasicParameters.TabIndex = 50;
            this.avThinPanelBasicParameters.Text = " Základní parametry stránky";
            this.avThinPanelBasicParameters.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelBasicParameters.ThemesEnabled = true;
            this.avThinPanelBasicParameters.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(345, 197);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 21);
            this.button1.TabIndex = 4;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // leDefaultLanguage
            // 
            this.leDefaultLanguage.AcceptsReturn = true;
            this.leDefaultLanguage.AcceptsTab = true;
            this.leDefaultLanguage.ClearButtonVisible = false;
            this.leDefaultLanguage.ClearOnBack = false;
            this.leDefaultLanguage.EmptyText = "";
            this.leDefaultLanguage.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultLanguage.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultLanguage.LabelSpacing = 8;
            this.leDefaultLanguage.LabelText = "Vstupní jazyk";
            this.leDefaultLanguage.Location = new System.Drawing.Point(131, 197);
            this.leDefaultLanguage.Name = "leDefaultLanguage";
            this.leDefaultLanguage.ReadOnly = true;
            this.leDefaultLanguage.Size = new System.Drawing.Size(208, 20);
            this.leDefaultLanguage.TabIndex = 42;
            this.leDefaultLanguage.TabStop = false;
            // 
            // btnSelectDefaultCategory
            // 
            this.btnSelectDefaultCategory.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultCategory.Location = new System.Drawing.Point(345, 156);
            this.btnSelectDefaultCategory.Name = "btnSelectDefaultCategory";
            this.btnSelectDefaultCategory.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDefaultCategory.TabIndex = 3;
            this.btnSelectDefaultCategory.Text = "…";
            this.btnSelectDefaultCategory.UseVisualStyleBackColor = false;
            this.btnSelectDefaultCategory.Click += new System.EventHandler(this.btnSelectDefaultCategory_Click);
            // 
            // leDefaultCategory
            // 
            this.leDefaultCategory.AcceptsReturn = true;
            this.leDefaultCategory.AcceptsTab = true;
            this.leDefaultCategory.ClearButtonVisible = true;
            this.leDefaultCategory.ClearOnBack = true;
            this.leDefaultCategory.EmptyText = "";
            this.leDefaultCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultCategory.LabelSpacing = 8;
            this.leDefaultCategory.LabelText = "Výchozí kategorie";
            this.leDefaultCategory.Location = new System.Drawing.Point(131, 157);
            this.leDefaultCategory.Name = "leDefaultCategory";
            this.leDefaultCategory.ReadOnly = true;
            this.leDefaultCategory.Size = new System.Drawing.Size(208, 20);
            this.leDefaultCategory.TabIndex = 40;
            this.leDefaultCategory.TabStop = false;
            this.leDefaultCategory.Cleared += new System.EventHandler(this.leDefaultCategory_Cleared);
            // 
            // btnSelectDefaultPriceList
            // 
            this.btnSelectDefaultPriceList.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultPriceList.Location = new System.Drawing.Point(345, 117);
            this.btnSelectDefaultPriceList.Name = "btnSelectDefaultPriceList";
            this.btnSelectDefaultPriceList.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDefaultPriceList.TabIndex = 2;
            this.btnSelectDefaultPriceList.Text = "…";
            this.btnSelectDefaultPriceList.UseVisualStyleBackColor = false;
            this.btnSelectDefaultPriceList.Click += new System.EventHandler(this.btnSelectDefaultPriceList_Click);
            // 
            // leDefaultPriceList
            // 
            this.leDefaultPriceList.AcceptsReturn = true;
            this.leDefaultPriceList.AcceptsTab = true;
            this.leDefaultPriceList.ClearButtonVisible = true;
            this.leDefaultPriceList.ClearOnBack = true;
            this.leDefaultPriceList.EmptyText = "";
            this.leDefaultPriceList.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultPriceList.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultPriceList.LabelSpacing = 8;
            this.leDefaultPriceList.LabelText = "Hlavní ceník";
            this.leDefaultPriceList.Location = new System.Drawing.Point(131, 117);
            this.leDefaultPriceList.Name = "leDefaultPriceList";
            this.leDefaultPriceList.ReadOnly = true;
            this.leDefaultPriceList.Size = new System.Drawing.Size(208, 20);
            this.leDefaultPriceList.TabIndex = 38;
            this.leDefaultPriceList.TabStop = false;
            this.leDefaultPriceList.Cleared += new System.EventHandler(this.leDefaultPriceList_Cleared);
            this.leDefaultPriceList.TextChanged += new System.EventHandler(this.leDefaultPriceList_TextChanged);
            // 
            // tbWelcomePage
            // 
            this.tbWelcomePage.Location = new System.Drawing.Point(4, 22);
            this.tbWelcomePage.Name = "tbWelcomePage";
            this.tbWelcomePage.Padding = new System.Windows.Forms.Padding(3);
            this.tbWelcomePage.Size = new System.Drawing.Size(758, 430);
            this.tbWelcomePage.TabIndex = 1;
            this.tbWelcomePage.Text = "Úvodní stránka";
            this.tbWelcomePage.UseVisualStyleBackColor = true;
            this.tbWelcomePage.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // tbManageDomains
            // 
            this.tbManageDomains.Controls.Add(this.pnlSubAliases);
            this.tbManageDomains.Controls.Add(this.pnlAliasesTitle);
            this.tbManageDomains.Controls.Add(this.infoPanelAliases);
            this.tbManageDomains.Location = new System.Drawing.Point(4, 22);
            this.tbManageDomains.Name = "tbManageDomains";
            this.tbManageDomains.Size = new System.Drawing.Size(758, 430);
            this.tbManageDomains.TabIndex = 2;
            this.tbManageDomains.Text = "Správa domén";
            this.tbManageDomains.UseVisualStyleBackColor = true;
            // 
            // pnlSubAliases
            // 
            this.pnlSubAliases.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.pnlSubAliases.BackgroundImageEnabled = false;
            this.pnlSubAliases.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlSubAliases.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlSubAliases.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSubAliases.DoubleBufferedEnabled = true;
            this.pnlSubAliases.DrawBottomLine = false;
            this.pnlSubAliases.DrawGradient = true;
            this.pnlSubAliases.DrawLeftLine = false;
            this.pnlSubAliases.DrawRightLine = false;
            this.pnlSubAliases.DrawTopLine = false;
            this.pnlSubAliases.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlSubAliases.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlSubAliases.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlSubAliases.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlSubAliases.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pnlSubAliases.GradientAngle = 90F;
            this.pnlSubAliases.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pnlSubAliases.Image = null;
            this.pnlSubAliases.ImageXPos = 4;
            this.pnlSubAliases.ImageYPos = 3;
            this.pnlSubAliases.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlSubAliases.Location = new System.Drawing.Point(0, 40);
            this.pnlSubAliases.Margin = new System.Windows.Forms.Padding(3, 3, 3, 7);
            this.pnlSubAliases.Name = "pnlSubAliases";
            this.pnlSubAliases.Resizable = false;
            this.pnlSubAliases.Size = new System.Drawing.Size(548, 24);
            this.pnlSubAliases.TabIndex = 51;
            this.pnlSubAliases.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlSubAliases.ThemesEnabled = true;
            this.pnlSubAliases.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlAliasesTitle
            // 
            this.pnlAliasesTitle.Controls.Add(this.lblDomainsTitle);
            this.pnlAliasesTitle.Controls.Add(this.pbDomains);
            this.pnlAliasesTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAliasesTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlAliasesTitle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAliasesTitle.Name = "pnlAliasesTitle";
            this.pnlAliasesTitle.Size = new System.Drawing.Size(548, 40);
            this.pnlAliasesTitle.TabIndex = 0;
            // 
            // lblDomainsTitle
            // 
            this.lblDomainsTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDomainsTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblDomainsTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblDomainsTitle.Location = new System.Drawing.Point(46, 0);
            this.lblDomainsTitle.Name = "lblDomainsTitle";
            this.lblDomainsTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lblDomainsTitle.Size = new System.Drawing.Size(465, 40);
            this.lblDomainsTitle.TabIndex = 78;
            this.lblDomainsTitle.Text = "Seznam domén a jejich nastavení";
            this.lblDomainsTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // infoPanelAliases
            // 
            this.infoPanelAliases.AutoHide = false;
            this.infoPanelAliases.BackgroundImageEnabled = true;
            this.infoPanelAliases.DefaultParagraphBottomMargin = 10F;
            this.infoPanelAliases.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanelAliases.HelpTopic = null;
            this.infoPanelAliases.LanguageManager = null;
            this.infoPanelAliases.Location = new System.Drawing.Point(548, 0);
            this.infoPanelAliases.Name = "infoPanelAliases";
            this.infoPanelAliases.Owner = null;
            this.infoPanelAliases.ResourceManager = null;
            this.infoPanelAliases.ShowButtonContainer = this.pnlAliasesTitle;
            this.infoPanelAliases.Size = new System.Drawing.Size(210, 430);
            this.infoPanelAliases.TabIndex = 1;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.tpHeader.BackgroundImageEnabled = false;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Resizable = false;
            this.tpHeader.Size = new System.Drawing.Size(779, 24);
            this.tpHeader.TabIndex = 9;
            this.tpHeader.Text = "Profil prodejny";
            this.tpHeader.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.ThemesEnabled = true;
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbSenderWarning
            // 
            this.pbSenderWarning.BackgroundImage = Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.dialog_warning_4;
            this.pbSenderWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbSenderWarning.Location = new System.Drawing.Point(410, 375);
            this.pbSenderWarning.Name = "pbSenderWarning";
            this.pbSenderWarning.Size = new System.Drawing.Size(20, 19);
            this.pbSenderWarning.TabIndex = 96;
            this.pbSenderWarning.TabStop = false;
            this.pbSenderWarning.Click += new System.EventHandler(this.pbSenderWarning_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 77;
            this.pictureBox1.TabStop = false;
            // 
            // pbDomains
            // 
            this.pbDomains.BackColor = System.Drawing.Color.Transparent;
            this.pbDomains.Image = Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.Globe_intl;
            this.pbDomains.Location = new System.Drawing.Point(0, 0);
            this.pbDomains.Name = "pbDomains";
            this.pbDomains.Size = new System.Drawing.Size(46, 40);
            this.pbDomains.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDomains.TabIndex = 79;
            this.pbDomains.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(133, 22);
            this.btnSave.Text = "Uložit změny profilu";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // smtpCombo1
            // 
            this.smtpCombo1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.smtpCombo1.Infrastructure = null;
            this.smtpCombo1.Location = new System.Drawing.Point(86, 69);
            this.smtpCombo1.Name = "smtpCombo1";
            this.smtpCombo1.Sender = null;
            this.smtpCombo1.Size = new System.Drawing.Size(276, 26);
            this.smtpCombo1.TabIndex = 10;
            this.smtpCombo1.SelectionChanged += new System.EventHandler(this.smtpCombo1_SelectionChanged);
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsStrip);
            this.Controls.Add(this.tpHeader);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(779, 528);
            this.tsStrip.ResumeLayout(false);
            this.tsStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpConfig.ResumeLayout(false);
            this.tpConfig.PerformLayout();
            this.pnlSenderEmail.ResumeLayout(false);
            this.pnlSenderEmail.PerformLayout();
            this.tbManageDomains.ResumeLayout(false);
            this.pnlAliasesTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSenderWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDomains)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsStrip;
        private System.Windows.Forms.ToolStripButton btnSave;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeader;
        private System.Windows.Forms.ToolStripLabel tsLabelProfile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpConfig;
        private System.Windows.Forms.TabPage tbWelcomePage;
        private System.Windows.Forms.ToolStripComboBox cbProfiles;
        private System.Windows.Forms.Button button1;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultLanguage;
        private System.Windows.Forms.Button btnSelectDefaultCategory;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultCategory;
        private System.Windows.Forms.Button btnSelectDefaultPriceList;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultPriceList;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanelBasicParameters;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txShopName;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txMerchantReceiver;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txMerchantSender;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanelEmailForBusinessman;
        private System.Windows.Forms.Button button3;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultPayment;
        private System.Windows.Forms.Button button2;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultDelivery;
        private System.Windows.Forms.Label lblBasicInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnSenderEmail;
        private System.Windows.Forms.Panel pnlSenderEmail;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox tbEmailAddress;
        private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.TextBox tbDisplayName;
        private System.Windows.Forms.TabPage tbManageDomains;
        private System.Windows.Forms.Panel pnlAliasesTitle;
        private System.Windows.Forms.Label lblDomainsTitle;
        private System.Windows.Forms.PictureBox pbDomains;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanelAliases;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pnlSubAliases;
        private System.Windows.Forms.Label lblSMTP;
        private Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls.SMTPCombo smtpCombo1;
        private System.Windows.Forms.PictureBox pbSenderWarning;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
    }
}
