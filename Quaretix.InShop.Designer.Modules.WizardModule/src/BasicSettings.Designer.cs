namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class BasicSettings
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicSettings));
            this.btnDefaultLanguage = new System.Windows.Forms.Button();
            this.lblTitleShop = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblTitleCommunication = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblTitleDefaults = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tbShopName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDefaultLanguage = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDefaultCurrency = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txMerchantReceiver = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txMerchantSender = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbSenderWarning = new System.Windows.Forms.PictureBox();
            this.pnlSenderEmail = new System.Windows.Forms.Panel();
            this.lblOptional = new System.Windows.Forms.Label();
            this.lblSmtpAccount = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmailAddress = new System.Windows.Forms.TextBox();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.tbDisplayName = new System.Windows.Forms.TextBox();
            this.btnSenderEmail = new System.Windows.Forms.Button();
            this.hlpMerchantSender = new System.Windows.Forms.PictureBox();
            this.hlpMerchantReceiver = new System.Windows.Forms.PictureBox();
            this.hlpDefaultCurrency = new System.Windows.Forms.PictureBox();
            this.hlpDefaultLanguage = new System.Windows.Forms.PictureBox();
            this.hlpShopName = new System.Windows.Forms.PictureBox();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.smtpCombo1 = new Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls.SMTPCombo();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSenderWarning)).BeginInit();
            this.pnlSenderEmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMerchantSender)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMerchantReceiver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpDefaultCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpDefaultLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShopName)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDefaultLanguage
            // 
            this.btnDefaultLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.btnDefaultLanguage.Location = new System.Drawing.Point(319, 130);
            this.btnDefaultLanguage.Name = "btnDefaultLanguage";
            this.btnDefaultLanguage.Size = new System.Drawing.Size(24, 21);
            this.btnDefaultLanguage.TabIndex = 44;
            this.btnDefaultLanguage.Text = "…";
            this.btnDefaultLanguage.UseVisualStyleBackColor = false;
            this.btnDefaultLanguage.Click += new System.EventHandler(this.btnDefaultLanguage_Click);
            // 
            // lblTitleShop
            // 
            this.lblTitleShop.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleShop.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.lblTitleShop.BackgroundImageEnabled = false;
            this.lblTitleShop.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.lblTitleShop.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblTitleShop.DoubleBufferedEnabled = true;
            this.lblTitleShop.DrawBottomLine = false;
            this.lblTitleShop.DrawGradient = true;
            this.lblTitleShop.DrawLeftLine = false;
            this.lblTitleShop.DrawRightLine = false;
            this.lblTitleShop.DrawTopLine = false;
            this.lblTitleShop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitleShop.FrameBottomColor = System.Drawing.Color.Gray;
            this.lblTitleShop.FrameLeftColor = System.Drawing.Color.Gray;
            this.lblTitleShop.FrameRightColor = System.Drawing.Color.Gray;
            this.lblTitleShop.FrameTopColor = System.Drawing.Color.Gray;
            this.lblTitleShop.GradientAngle = 0F;
            this.lblTitleShop.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblTitleShop.Image = null;
            this.lblTitleShop.ImageXPos = 1;
            this.lblTitleShop.ImageYPos = 0;
            this.lblTitleShop.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblTitleShop.Location = new System.Drawing.Point(14, 15);
            this.lblTitleShop.Name = "lblTitleShop";
            this.lblTitleShop.Resizable = false;
            this.lblTitleShop.Size = new System.Drawing.Size(552, 18);
            this.lblTitleShop.TabIndex = 62;
            this.lblTitleShop.Text = "Prodejna";
            this.lblTitleShop.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitleShop.ThemesEnabled = true;
            this.lblTitleShop.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblTitleCommunication
            // 
            this.lblTitleCommunication.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleCommunication.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.lblTitleCommunication.BackgroundImageEnabled = false;
            this.lblTitleCommunication.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.lblTitleCommunication.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblTitleCommunication.DoubleBufferedEnabled = true;
            this.lblTitleCommunication.DrawBottomLine = false;
            this.lblTitleCommunication.DrawGradient = true;
            this.lblTitleCommunication.DrawLeftLine = false;
            this.lblTitleCommunication.DrawRightLine = false;
            this.lblTitleCommunication.DrawTopLine = false;
            this.lblTitleCommunication.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitleCommunication.FrameBottomColor = System.Drawing.Color.Gray;
            this.lblTitleCommunication.FrameLeftColor = System.Drawing.Color.Gray;
            this.lblTitleCommunication.FrameRightColor = System.Drawing.Color.Gray;
            this.lblTitleCommunication.FrameTopColor = System.Drawing.Color.Gray;
            this.lblTitleCommunication.GradientAngle = 0F;
            this.lblTitleCommunication.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblTitleCommunication.Image = null;
            this.lblTitleCommunication.ImageXPos = 1;
            this.lblTitleCommunication.ImageYPos = 0;
            this.lblTitleCommunication.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblTitleCommunication.Location = new System.Drawing.Point(14, 206);
            this.lblTitleCommunication.Name = "lblTitleCommunication";
            this.lblTitleCommunication.Resizable = false;
            this.lblTitleCommunication.Size = new System.Drawing.Size(552, 18);
            this.lblTitleCommunication.TabIndex = 62;
            this.lblTitleCommunication.Text = "Nastavení komunikace";
            this.lblTitleCommunication.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitleCommunication.ThemesEnabled = true;
            this.lblTitleCommunication.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblTitleDefaults
            // 
            this.lblTitleDefaults.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleDefaults.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.lblTitleDefaults.BackgroundImageEnabled = false;
            this.lblTitleDefaults.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.lblTitleDefaults.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblTitleDefaults.DoubleBufferedEnabled = true;
            this.lblTitleDefaults.DrawBottomLine = false;
            this.lblTitleDefaults.DrawGradient = true;
            this.lblTitleDefaults.DrawLeftLine = false;
            this.lblTitleDefaults.DrawRightLine = false;
            this.lblTitleDefaults.DrawTopLine = false;
            this.lblTitleDefaults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitleDefaults.FrameBottomColor = System.Drawing.Color.Gray;
            this.lblTitleDefaults.FrameLeftColor = System.Drawing.Color.Gray;
            this.lblTitleDefaults.FrameRightColor = System.Drawing.Color.Gray;
            this.lblTitleDefaults.FrameTopColor = System.Drawing.Color.Gray;
            this.lblTitleDefaults.GradientAngle = 0F;
            this.lblTitleDefaults.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblTitleDefaults.Image = null;
            this.lblTitleDefaults.ImageXPos = 1;
            this.lblTitleDefaults.ImageYPos = 0;
            this.lblTitleDefaults.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblTitleDefaults.Location = new System.Drawing.Point(14, 97);
            this.lblTitleDefaults.Name = "lblTitleDefaults";
            this.lblTitleDefaults.Resizable = false;
            this.lblTitleDefaults.Size = new System.Drawing.Size(552, 18);
            this.lblTitleDefaults.TabIndex = 61;
            this.lblTitleDefaults.Text = "Jazyky a měny";
            this.lblTitleDefaults.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitleDefaults.ThemesEnabled = true;
            this.lblTitleDefaults.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tbShopName
            // 
            this.tbShopName.AcceptsReturn = true;
            this.tbShopName.AcceptsTab = true;
            this.tbShopName.BackColor = System.Drawing.Color.LightSalmon;
            this.tbShopName.ClearButtonVisible = false;
            this.tbShopName.ClearOnBack = false;
            this.tbShopName.EmptyText = "";
            this.tbShopName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbShopName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbShopName.LabelSpacing = 8;
            this.tbShopName.LabelText = "Název prodejny";
            this.tbShopName.Location = new System.Drawing.Point(152, 52);
            this.tbShopName.Name = "tbShopName";
            this.tbShopName.Size = new System.Drawing.Size(271, 20);
            this.tbShopName.TabIndex = 10;
            this.tbShopName.TextChanged += new System.EventHandler(this.avle_TextChanged);
            // 
            // leDefaultLanguage
            // 
            this.leDefaultLanguage.AcceptsReturn = true;
            this.leDefaultLanguage.AcceptsTab = true;
            this.leDefaultLanguage.BackColor = System.Drawing.Color.LightSalmon;
            this.leDefaultLanguage.ClearButtonVisible = false;
            this.leDefaultLanguage.ClearOnBack = false;
            this.leDefaultLanguage.EmptyText = "";
            this.leDefaultLanguage.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultLanguage.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultLanguage.LabelSpacing = 8;
            this.leDefaultLanguage.LabelText = "Hlavní jazyk";
            this.leDefaultLanguage.Location = new System.Drawing.Point(152, 130);
            this.leDefaultLanguage.Name = "leDefaultLanguage";
            this.leDefaultLanguage.ReadOnly = true;
            this.leDefaultLanguage.Size = new System.Drawing.Size(161, 20);
            this.leDefaultLanguage.TabIndex = 47;
            this.leDefaultLanguage.TabStop = false;
            this.leDefaultLanguage.TextChanged += new System.EventHandler(this.avle_TextChanged);
            // 
            // leDefaultCurrency
            // 
            this.leDefaultCurrency.AcceptsReturn = true;
            this.leDefaultCurrency.AcceptsTab = true;
            this.leDefaultCurrency.BackColor = System.Drawing.Color.LightSalmon;
            this.leDefaultCurrency.ClearButtonVisible = false;
            this.leDefaultCurrency.ClearOnBack = false;
            this.leDefaultCurrency.EmptyText = "";
            this.leDefaultCurrency.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultCurrency.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefaultCurrency.LabelSpacing = 8;
            this.leDefaultCurrency.LabelText = "Hlavní měna";
            this.leDefaultCurrency.Location = new System.Drawing.Point(152, 156);
            this.leDefaultCurrency.Name = "leDefaultCurrency";
            this.leDefaultCurrency.ReadOnly = true;
            this.leDefaultCurrency.Size = new System.Drawing.Size(161, 20);
            this.leDefaultCurrency.TabIndex = 50;
            this.leDefaultCurrency.TabStop = false;
            this.leDefaultCurrency.TextChanged += new System.EventHandler(this.avle_TextChanged);
            // 
            // txMerchantReceiver
            // 
            this.txMerchantReceiver.AcceptsReturn = true;
            this.txMerchantReceiver.AcceptsTab = true;
            this.txMerchantReceiver.BackColor = System.Drawing.Color.LightSalmon;
            this.txMerchantReceiver.ClearButtonVisible = false;
            this.txMerchantReceiver.ClearOnBack = false;
            this.txMerchantReceiver.EmptyText = "";
            this.txMerchantReceiver.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txMerchantReceiver.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txMerchantReceiver.LabelSpacing = 8;
            this.txMerchantReceiver.LabelText = "Adresa příjemce";
            this.txMerchantReceiver.Location = new System.Drawing.Point(152, 239);
            this.txMerchantReceiver.Name = "txMerchantReceiver";
            this.txMerchantReceiver.Size = new System.Drawing.Size(191, 20);
            this.txMerchantReceiver.TabIndex = 45;
            this.txMerchantReceiver.TextChanged += new System.EventHandler(this.avle_TextChanged);
            // 
            // txMerchantSender
            // 
            this.txMerchantSender.AcceptsReturn = true;
            this.txMerchantSender.AcceptsTab = true;
            this.txMerchantSender.BackColor = System.Drawing.Color.LightSalmon;
            this.txMerchantSender.ClearButtonVisible = false;
            this.txMerchantSender.ClearOnBack = false;
            this.txMerchantSender.EmptyText = "";
            this.txMerchantSender.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txMerchantSender.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txMerchantSender.LabelSpacing = 8;
            this.txMerchantSender.LabelText = "Adresa odesílatele";
            this.txMerchantSender.Location = new System.Drawing.Point(152, 265);
            this.txMerchantSender.Name = "txMerchantSender";
            this.txMerchantSender.Size = new System.Drawing.Size(191, 20);
            this.txMerchantSender.TabIndex = 46;
            this.txMerchantSender.TextChanged += new System.EventHandler(this.txMerchantSender_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pbSenderWarning);
            this.panel1.Controls.Add(this.pnlSenderEmail);
            this.panel1.Controls.Add(this.btnSenderEmail);
            this.panel1.Controls.Add(this.hlpMerchantSender);
            this.panel1.Controls.Add(this.hlpMerchantReceiver);
            this.panel1.Controls.Add(this.hlpDefaultCurrency);
            this.panel1.Controls.Add(this.hlpDefaultLanguage);
            this.panel1.Controls.Add(this.hlpShopName);
            this.panel1.Controls.Add(this.lblTitleShop);
            this.panel1.Controls.Add(this.lblTitleCommunication);
            this.panel1.Controls.Add(this.lblTitleDefaults);
            this.panel1.Controls.Add(this.tbShopName);
            this.panel1.Controls.Add(this.btnDefaultLanguage);
            this.panel1.Controls.Add(this.leDefaultLanguage);
            this.panel1.Controls.Add(this.leDefaultCurrency);
            this.panel1.Controls.Add(this.txMerchantReceiver);
            this.panel1.Controls.Add(this.txMerchantSender);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 399);
            this.panel1.TabIndex = 78;
            // 
            // pbSenderWarning
            // 
            this.pbSenderWarning.BackgroundImage = global::WizardModule.Properties.Resources.dialog_warning_4;
            this.pbSenderWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbSenderWarning.Location = new System.Drawing.Point(369, 265);
            this.pbSenderWarning.Name = "pbSenderWarning";
            this.pbSenderWarning.Size = new System.Drawing.Size(20, 19);
            this.pbSenderWarning.TabIndex = 94;
            this.pbSenderWarning.TabStop = false;
            this.pbSenderWarning.Click += new System.EventHandler(this.pbSenderWarning_Click);
            // 
            // pnlSenderEmail
            // 
            this.pnlSenderEmail.Controls.Add(this.smtpCombo1);
            this.pnlSenderEmail.Controls.Add(this.lblOptional);
            this.pnlSenderEmail.Controls.Add(this.lblSmtpAccount);
            this.pnlSenderEmail.Controls.Add(this.lblEmail);
            this.pnlSenderEmail.Controls.Add(this.tbEmailAddress);
            this.pnlSenderEmail.Controls.Add(this.lblDisplayName);
            this.pnlSenderEmail.Controls.Add(this.tbDisplayName);
            this.pnlSenderEmail.Location = new System.Drawing.Point(56, 294);
            this.pnlSenderEmail.Name = "pnlSenderEmail";
            this.pnlSenderEmail.Size = new System.Drawing.Size(440, 102);
            this.pnlSenderEmail.TabIndex = 88;
            this.pnlSenderEmail.Visible = false;
            // 
            // lblOptional
            // 
            this.lblOptional.AutoSize = true;
            this.lblOptional.Location = new System.Drawing.Point(326, 20);
            this.lblOptional.Name = "lblOptional";
            this.lblOptional.Size = new System.Drawing.Size(63, 13);
            this.lblOptional.TabIndex = 10;
            this.lblOptional.Text = "(nepovinné)";
            // 
            // lblSmtpAccount
            // 
            this.lblSmtpAccount.AutoSize = true;
            this.lblSmtpAccount.Location = new System.Drawing.Point(10, 74);
            this.lblSmtpAccount.Name = "lblSmtpAccount";
            this.lblSmtpAccount.Size = new System.Drawing.Size(64, 13);
            this.lblSmtpAccount.TabIndex = 9;
            this.lblSmtpAccount.Text = "SMTP účet:";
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
            this.tbEmailAddress.Location = new System.Drawing.Point(117, 43);
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new System.Drawing.Size(208, 20);
            this.tbEmailAddress.TabIndex = 8;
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
            this.tbDisplayName.Location = new System.Drawing.Point(116, 15);
            this.tbDisplayName.Name = "tbDisplayName";
            this.tbDisplayName.Size = new System.Drawing.Size(208, 20);
            this.tbDisplayName.TabIndex = 6;
            // 
            // btnSenderEmail
            // 
            this.btnSenderEmail.Location = new System.Drawing.Point(344, 265);
            this.btnSenderEmail.Name = "btnSenderEmail";
            this.btnSenderEmail.Size = new System.Drawing.Size(24, 21);
            this.btnSenderEmail.TabIndex = 87;
            this.btnSenderEmail.Text = "…";
            this.btnSenderEmail.UseVisualStyleBackColor = true;
            this.btnSenderEmail.Click += new System.EventHandler(this.btnSenderEmail_Click);
            // 
            // hlpMerchantSender
            // 
            this.hlpMerchantSender.Image = ((System.Drawing.Image)(resources.GetObject("hlpMerchantSender.Image")));
            this.hlpMerchantSender.Location = new System.Drawing.Point(394, 265);
            this.hlpMerchantSender.Margin = new System.Windows.Forms.Padding(0);
            this.hlpMerchantSender.Name = "hlpMerchantSender";
            this.hlpMerchantSender.Size = new System.Drawing.Size(14, 14);
            this.hlpMerchantSender.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpMerchantSender.TabIndex = 72;
            this.hlpMerchantSender.TabStop = false;
            this.hlpMerchantSender.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpMerchantSender.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpMerchantReceiver
            // 
            this.hlpMerchantReceiver.Image = ((System.Drawing.Image)(resources.GetObject("hlpMerchantReceiver.Image")));
            this.hlpMerchantReceiver.Location = new System.Drawing.Point(394, 239);
            this.hlpMerchantReceiver.Margin = new System.Windows.Forms.Padding(0);
            this.hlpMerchantReceiver.Name = "hlpMerchantReceiver";
            this.hlpMerchantReceiver.Size = new System.Drawing.Size(14, 14);
            this.hlpMerchantReceiver.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpMerchantReceiver.TabIndex = 71;
            this.hlpMerchantReceiver.TabStop = false;
            this.hlpMerchantReceiver.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpMerchantReceiver.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpDefaultCurrency
            // 
            this.hlpDefaultCurrency.Image = ((System.Drawing.Image)(resources.GetObject("hlpDefaultCurrency.Image")));
            this.hlpDefaultCurrency.Location = new System.Drawing.Point(394, 156);
            this.hlpDefaultCurrency.Margin = new System.Windows.Forms.Padding(0);
            this.hlpDefaultCurrency.Name = "hlpDefaultCurrency";
            this.hlpDefaultCurrency.Size = new System.Drawing.Size(14, 14);
            this.hlpDefaultCurrency.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpDefaultCurrency.TabIndex = 70;
            this.hlpDefaultCurrency.TabStop = false;
            this.hlpDefaultCurrency.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpDefaultCurrency.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpDefaultLanguage
            // 
            this.hlpDefaultLanguage.Image = ((System.Drawing.Image)(resources.GetObject("hlpDefaultLanguage.Image")));
            this.hlpDefaultLanguage.Location = new System.Drawing.Point(394, 130);
            this.hlpDefaultLanguage.Margin = new System.Windows.Forms.Padding(0);
            this.hlpDefaultLanguage.Name = "hlpDefaultLanguage";
            this.hlpDefaultLanguage.Size = new System.Drawing.Size(14, 14);
            this.hlpDefaultLanguage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpDefaultLanguage.TabIndex = 69;
            this.hlpDefaultLanguage.TabStop = false;
            this.hlpDefaultLanguage.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpDefaultLanguage.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpShopName
            // 
            this.hlpShopName.Image = ((System.Drawing.Image)(resources.GetObject("hlpShopName.Image")));
            this.hlpShopName.Location = new System.Drawing.Point(435, 52);
            this.hlpShopName.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShopName.Name = "hlpShopName";
            this.hlpShopName.Size = new System.Drawing.Size(14, 14);
            this.hlpShopName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShopName.TabIndex = 68;
            this.hlpShopName.TabStop = false;
            this.hlpShopName.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpShopName.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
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
            this.smtpCombo1.Infrastructure = null;
            this.smtpCombo1.Location = new System.Drawing.Point(114, 70);
            this.smtpCombo1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.smtpCombo1.Name = "smtpCombo1";
            this.smtpCombo1.Sender = null;
            this.smtpCombo1.Size = new System.Drawing.Size(272, 26);
            this.smtpCombo1.TabIndex = 11;
            this.smtpCombo1.SelectionChanged += new System.EventHandler(this.smtpCombo1_SelectionChanged);
            // 
            // BasicSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "BasicSettings";
            this.Size = new System.Drawing.Size(592, 399);
            this.Load += new System.EventHandler(this.WizardPageStart_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSenderWarning)).EndInit();
            this.pnlSenderEmail.ResumeLayout(false);
            this.pnlSenderEmail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMerchantSender)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpMerchantReceiver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpDefaultCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpDefaultLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShopName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbShopName;
        private System.Windows.Forms.Button btnDefaultLanguage;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblTitleDefaults;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblTitleShop;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultLanguage;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultCurrency;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblTitleCommunication;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txMerchantReceiver;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txMerchantSender;
        private System.Windows.Forms.PictureBox hlpShopName;
        private System.Windows.Forms.PictureBox hlpDefaultLanguage;
        private System.Windows.Forms.PictureBox hlpDefaultCurrency;
        private System.Windows.Forms.PictureBox hlpMerchantReceiver;
        private System.Windows.Forms.PictureBox hlpMerchantSender;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSenderEmail;
        private System.Windows.Forms.Panel pnlSenderEmail;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox tbEmailAddress;
        private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.TextBox tbDisplayName;
        private System.Windows.Forms.Label lblOptional;
        private Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls.SMTPCombo smtpCombo1;
        private System.Windows.Forms.Label lblSmtpAccount;
        private System.Windows.Forms.PictureBox pbSenderWarning;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
    }
}
