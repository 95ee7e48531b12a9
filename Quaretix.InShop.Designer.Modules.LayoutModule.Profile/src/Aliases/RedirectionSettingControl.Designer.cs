namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases
{
    partial class RedirectionSettingControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedirectionSettingControl));
            this.gbName = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbCommonProtocolWarning = new System.Windows.Forms.PictureBox();
            this.pnlProtocolCustom = new System.Windows.Forms.Panel();
            this.pbHTTPSWarning = new System.Windows.Forms.PictureBox();
            this.rbProtocolRedirectToHTTPS = new System.Windows.Forms.RadioButton();
            this.rbProtocolNoRedirection = new System.Windows.Forms.RadioButton();
            this.lblProtocolDefaultSetting = new System.Windows.Forms.Label();
            this.rbProtocolUseCustom = new System.Windows.Forms.RadioButton();
            this.rbProtocolUseDefault = new System.Windows.Forms.RadioButton();
            this.gpProtocolRedirectionTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpName = new System.Windows.Forms.PictureBox();
            this.lblName = new System.Windows.Forms.Label();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbCommonDomainWarning = new System.Windows.Forms.PictureBox();
            this.pnlDomainCustom = new System.Windows.Forms.Panel();
            this.pbTargetDomainWarning = new System.Windows.Forms.PictureBox();
            this.pbWWWWarning = new System.Windows.Forms.PictureBox();
            this.tbTargetDomain = new System.Windows.Forms.TextBox();
            this.rbDomainRedirection3 = new System.Windows.Forms.RadioButton();
            this.rbDomainRedirection2 = new System.Windows.Forms.RadioButton();
            this.rbDomainRedirection1 = new System.Windows.Forms.RadioButton();
            this.rbDomainRedirection0 = new System.Windows.Forms.RadioButton();
            this.lblDomainDefaultSetting = new System.Windows.Forms.Label();
            this.rbDomainUseCustom = new System.Windows.Forms.RadioButton();
            this.rbDomainUseDefault = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.grDomainRedirectionTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gbName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCommonProtocolWarning)).BeginInit();
            this.pnlProtocolCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHTTPSWarning)).BeginInit();
            this.gpProtocolRedirectionTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).BeginInit();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCommonDomainWarning)).BeginInit();
            this.pnlDomainCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTargetDomainWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWWWWarning)).BeginInit();
            this.grDomainRedirectionTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbName
            // 
            this.gbName.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gbName.BackgroundImageEnabled = false;
            this.gbName.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbName.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbName.Controls.Add(this.pbCommonProtocolWarning);
            this.gbName.Controls.Add(this.pnlProtocolCustom);
            this.gbName.Controls.Add(this.lblProtocolDefaultSetting);
            this.gbName.Controls.Add(this.rbProtocolUseCustom);
            this.gbName.Controls.Add(this.rbProtocolUseDefault);
            this.gbName.Controls.Add(this.gpProtocolRedirectionTitle);
            this.gbName.Controls.Add(this.lblName);
            this.gbName.DoubleBufferedEnabled = true;
            this.gbName.DrawBottomLine = true;
            this.gbName.DrawGradient = false;
            this.gbName.DrawLeftLine = true;
            this.gbName.DrawRightLine = true;
            this.gbName.DrawTopLine = false;
            this.gbName.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.GradientAngle = 90F;
            this.gbName.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbName.Image = null;
            this.gbName.ImageXPos = 4;
            this.gbName.ImageYPos = 3;
            this.gbName.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbName.Location = new System.Drawing.Point(14, 16);
            this.gbName.Margin = new System.Windows.Forms.Padding(0);
            this.gbName.Name = "gbName";
            this.gbName.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbName.Size = new System.Drawing.Size(423, 190);
            this.gbName.TabIndex = 55;
            this.gbName.Text = " ";
            this.gbName.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbName.ThemesEnabled = false;
            this.gbName.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbCommonProtocolWarning
            // 
            this.pbCommonProtocolWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.warning;
            this.pbCommonProtocolWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbCommonProtocolWarning.Location = new System.Drawing.Point(24, 76);
            this.pbCommonProtocolWarning.Name = "pbCommonProtocolWarning";
            this.pbCommonProtocolWarning.Size = new System.Drawing.Size(16, 16);
            this.pbCommonProtocolWarning.TabIndex = 19;
            this.pbCommonProtocolWarning.TabStop = false;
            this.pbCommonProtocolWarning.Visible = false;
            // 
            // pnlProtocolCustom
            // 
            this.pnlProtocolCustom.Controls.Add(this.pbHTTPSWarning);
            this.pnlProtocolCustom.Controls.Add(this.rbProtocolRedirectToHTTPS);
            this.pnlProtocolCustom.Controls.Add(this.rbProtocolNoRedirection);
            this.pnlProtocolCustom.Location = new System.Drawing.Point(19, 124);
            this.pnlProtocolCustom.Name = "pnlProtocolCustom";
            this.pnlProtocolCustom.Size = new System.Drawing.Size(387, 56);
            this.pnlProtocolCustom.TabIndex = 18;
            // 
            // pbHTTPSWarning
            // 
            this.pbHTTPSWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.warning;
            this.pbHTTPSWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbHTTPSWarning.Location = new System.Drawing.Point(5, 26);
            this.pbHTTPSWarning.Name = "pbHTTPSWarning";
            this.pbHTTPSWarning.Size = new System.Drawing.Size(18, 18);
            this.pbHTTPSWarning.TabIndex = 19;
            this.pbHTTPSWarning.TabStop = false;
            this.pbHTTPSWarning.Visible = false;
            // 
            // rbProtocolRedirectToHTTPS
            // 
            this.rbProtocolRedirectToHTTPS.AutoSize = true;
            this.rbProtocolRedirectToHTTPS.Location = new System.Drawing.Point(25, 27);
            this.rbProtocolRedirectToHTTPS.Name = "rbProtocolRedirectToHTTPS";
            this.rbProtocolRedirectToHTTPS.Size = new System.Drawing.Size(359, 17);
            this.rbProtocolRedirectToHTTPS.TabIndex = 1;
            this.rbProtocolRedirectToHTTPS.TabStop = true;
            this.rbProtocolRedirectToHTTPS.Text = "Z protokolu HTTP vždy přesměrovat na zabezpečený protokol HTTPS";
            this.rbProtocolRedirectToHTTPS.UseVisualStyleBackColor = true;
            this.rbProtocolRedirectToHTTPS.CheckedChanged += new System.EventHandler(this.rbProtocolRedirectToHTTPS_CheckedChanged);
            // 
            // rbProtocolNoRedirection
            // 
            this.rbProtocolNoRedirection.AutoSize = true;
            this.rbProtocolNoRedirection.Location = new System.Drawing.Point(25, 7);
            this.rbProtocolNoRedirection.Name = "rbProtocolNoRedirection";
            this.rbProtocolNoRedirection.Size = new System.Drawing.Size(264, 17);
            this.rbProtocolNoRedirection.TabIndex = 0;
            this.rbProtocolNoRedirection.TabStop = true;
            this.rbProtocolNoRedirection.Text = "Nepřesměrovávat - ponechat protokol beze změny";
            this.rbProtocolNoRedirection.UseVisualStyleBackColor = true;
            this.rbProtocolNoRedirection.CheckedChanged += new System.EventHandler(this.rbProtocolNoRedirection_CheckedChanged);
            // 
            // lblProtocolDefaultSetting
            // 
            this.lblProtocolDefaultSetting.AutoSize = true;
            this.lblProtocolDefaultSetting.Location = new System.Drawing.Point(41, 76);
            this.lblProtocolDefaultSetting.Name = "lblProtocolDefaultSetting";
            this.lblProtocolDefaultSetting.Size = new System.Drawing.Size(35, 13);
            this.lblProtocolDefaultSetting.TabIndex = 17;
            this.lblProtocolDefaultSetting.Text = "label2";
            // 
            // rbProtocolUseCustom
            // 
            this.rbProtocolUseCustom.AutoSize = true;
            this.rbProtocolUseCustom.Location = new System.Drawing.Point(24, 105);
            this.rbProtocolUseCustom.Name = "rbProtocolUseCustom";
            this.rbProtocolUseCustom.Size = new System.Drawing.Size(166, 17);
            this.rbProtocolUseCustom.TabIndex = 1;
            this.rbProtocolUseCustom.TabStop = true;
            this.rbProtocolUseCustom.Text = "Použít následující nastavení:";
            this.rbProtocolUseCustom.UseVisualStyleBackColor = true;
            this.rbProtocolUseCustom.CheckedChanged += new System.EventHandler(this.rbProtocolUseDefault_CheckedChanged);
            // 
            // rbProtocolUseDefault
            // 
            this.rbProtocolUseDefault.AutoSize = true;
            this.rbProtocolUseDefault.Location = new System.Drawing.Point(24, 56);
            this.rbProtocolUseDefault.Name = "rbProtocolUseDefault";
            this.rbProtocolUseDefault.Size = new System.Drawing.Size(164, 17);
            this.rbProtocolUseDefault.TabIndex = 1;
            this.rbProtocolUseDefault.TabStop = true;
            this.rbProtocolUseDefault.Text = "Podle společného nastavení:";
            this.rbProtocolUseDefault.UseVisualStyleBackColor = true;
            this.rbProtocolUseDefault.CheckedChanged += new System.EventHandler(this.rbProtocolUseDefault_CheckedChanged);
            // 
            // gpProtocolRedirectionTitle
            // 
            this.gpProtocolRedirectionTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpProtocolRedirectionTitle.BackgroundImageEnabled = false;
            this.gpProtocolRedirectionTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpProtocolRedirectionTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpProtocolRedirectionTitle.Controls.Add(this.hlpName);
            this.gpProtocolRedirectionTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpProtocolRedirectionTitle.DoubleBufferedEnabled = true;
            this.gpProtocolRedirectionTitle.DrawBottomLine = true;
            this.gpProtocolRedirectionTitle.DrawGradient = true;
            this.gpProtocolRedirectionTitle.DrawLeftLine = true;
            this.gpProtocolRedirectionTitle.DrawRightLine = false;
            this.gpProtocolRedirectionTitle.DrawTopLine = false;
            this.gpProtocolRedirectionTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpProtocolRedirectionTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpProtocolRedirectionTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpProtocolRedirectionTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpProtocolRedirectionTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpProtocolRedirectionTitle.GradientAngle = 0F;
            this.gpProtocolRedirectionTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpProtocolRedirectionTitle.Image = null;
            this.gpProtocolRedirectionTitle.ImageXPos = 4;
            this.gpProtocolRedirectionTitle.ImageYPos = 3;
            this.gpProtocolRedirectionTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpProtocolRedirectionTitle.Location = new System.Drawing.Point(0, 1);
            this.gpProtocolRedirectionTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpProtocolRedirectionTitle.Name = "gpProtocolRedirectionTitle";
            this.gpProtocolRedirectionTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpProtocolRedirectionTitle.Size = new System.Drawing.Size(423, 16);
            this.gpProtocolRedirectionTitle.TabIndex = 16;
            this.gpProtocolRedirectionTitle.Text = "Přesměrování protokolu";
            this.gpProtocolRedirectionTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpProtocolRedirectionTitle.ThemesEnabled = false;
            this.gpProtocolRedirectionTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpName
            // 
            this.hlpName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpName.Image = ((System.Drawing.Image)(resources.GetObject("hlpName.Image")));
            this.hlpName.Location = new System.Drawing.Point(408, 1);
            this.hlpName.Margin = new System.Windows.Forms.Padding(0);
            this.hlpName.Name = "hlpName";
            this.hlpName.Size = new System.Drawing.Size(14, 14);
            this.hlpName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpName.TabIndex = 13;
            this.hlpName.TabStop = false;
            this.hlpName.Visible = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblName.Location = new System.Drawing.Point(20, 32);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(305, 13);
            this.lblName.TabIndex = 15;
            this.lblName.Text = "Zvolte, zda přesměrovávat na zabezpečený protokol";
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.pbCommonDomainWarning);
            this.avGradientPanel1.Controls.Add(this.pnlDomainCustom);
            this.avGradientPanel1.Controls.Add(this.lblDomainDefaultSetting);
            this.avGradientPanel1.Controls.Add(this.rbDomainUseCustom);
            this.avGradientPanel1.Controls.Add(this.rbDomainUseDefault);
            this.avGradientPanel1.Controls.Add(this.label2);
            this.avGradientPanel1.Controls.Add(this.grDomainRedirectionTitle);
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = false;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(14, 223);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.avGradientPanel1.Size = new System.Drawing.Size(423, 236);
            this.avGradientPanel1.TabIndex = 55;
            this.avGradientPanel1.Text = " ";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = false;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbCommonDomainWarning
            // 
            this.pbCommonDomainWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.warning;
            this.pbCommonDomainWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbCommonDomainWarning.Location = new System.Drawing.Point(24, 80);
            this.pbCommonDomainWarning.Name = "pbCommonDomainWarning";
            this.pbCommonDomainWarning.Size = new System.Drawing.Size(16, 16);
            this.pbCommonDomainWarning.TabIndex = 19;
            this.pbCommonDomainWarning.TabStop = false;
            this.pbCommonDomainWarning.Visible = false;
            // 
            // pnlDomainCustom
            // 
            this.pnlDomainCustom.Controls.Add(this.pbTargetDomainWarning);
            this.pnlDomainCustom.Controls.Add(this.pbWWWWarning);
            this.pnlDomainCustom.Controls.Add(this.tbTargetDomain);
            this.pnlDomainCustom.Controls.Add(this.rbDomainRedirection3);
            this.pnlDomainCustom.Controls.Add(this.rbDomainRedirection2);
            this.pnlDomainCustom.Controls.Add(this.rbDomainRedirection1);
            this.pnlDomainCustom.Controls.Add(this.rbDomainRedirection0);
            this.pnlDomainCustom.Location = new System.Drawing.Point(15, 132);
            this.pnlDomainCustom.Name = "pnlDomainCustom";
            this.pnlDomainCustom.Size = new System.Drawing.Size(399, 94);
            this.pnlDomainCustom.TabIndex = 22;
            // 
            // pbTargetDomainWarning
            // 
            this.pbTargetDomainWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.warning;
            this.pbTargetDomainWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbTargetDomainWarning.Location = new System.Drawing.Point(8, 71);
            this.pbTargetDomainWarning.Name = "pbTargetDomainWarning";
            this.pbTargetDomainWarning.Size = new System.Drawing.Size(18, 18);
            this.pbTargetDomainWarning.TabIndex = 41;
            this.pbTargetDomainWarning.TabStop = false;
            this.pbTargetDomainWarning.Visible = false;
            this.pbTargetDomainWarning.VisibleChanged += new System.EventHandler(this.pbTargetDomainWarning_VisibleChanged);
            // 
            // pbWWWWarning
            // 
            this.pbWWWWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.warning;
            this.pbWWWWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbWWWWarning.Location = new System.Drawing.Point(8, 49);
            this.pbWWWWarning.Name = "pbWWWWarning";
            this.pbWWWWarning.Size = new System.Drawing.Size(18, 18);
            this.pbWWWWarning.TabIndex = 41;
            this.pbWWWWarning.TabStop = false;
            this.pbWWWWarning.Visible = false;
            // 
            // tbTargetDomain
            // 
            this.tbTargetDomain.AllowDrop = true;
            this.tbTargetDomain.CausesValidation = false;
            this.tbTargetDomain.Location = new System.Drawing.Point(211, 72);
            this.tbTargetDomain.MaxLength = 4096;
            this.tbTargetDomain.Name = "tbTargetDomain";
            this.tbTargetDomain.Size = new System.Drawing.Size(175, 20);
            this.tbTargetDomain.TabIndex = 40;
            this.tbTargetDomain.TextChanged += new System.EventHandler(this.tbTargetDomain_TextChanged);
            this.tbTargetDomain.Leave += new System.EventHandler(this.tbTargetDomain_Leave);
            // 
            // rbDomainRedirection3
            // 
            this.rbDomainRedirection3.AutoSize = true;
            this.rbDomainRedirection3.Location = new System.Drawing.Point(28, 72);
            this.rbDomainRedirection3.Name = "rbDomainRedirection3";
            this.rbDomainRedirection3.Size = new System.Drawing.Size(178, 17);
            this.rbDomainRedirection3.TabIndex = 39;
            this.rbDomainRedirection3.TabStop = true;
            this.rbDomainRedirection3.Text = "Vždy přesměrovávat na doménu";
            this.rbDomainRedirection3.UseVisualStyleBackColor = true;
            this.rbDomainRedirection3.CheckedChanged += new System.EventHandler(this.rbDomainRedirection0_CheckedChanged);
            // 
            // rbDomainRedirection2
            // 
            this.rbDomainRedirection2.AutoSize = true;
            this.rbDomainRedirection2.Location = new System.Drawing.Point(28, 49);
            this.rbDomainRedirection2.Name = "rbDomainRedirection2";
            this.rbDomainRedirection2.Size = new System.Drawing.Size(302, 17);
            this.rbDomainRedirection2.TabIndex = 38;
            this.rbDomainRedirection2.TabStop = true;
            this.rbDomainRedirection2.Text = "Z domény bez WWW přesměrovávat na doménu s WWW";
            this.rbDomainRedirection2.UseVisualStyleBackColor = true;
            this.rbDomainRedirection2.CheckedChanged += new System.EventHandler(this.rbDomainRedirection0_CheckedChanged);
            // 
            // rbDomainRedirection1
            // 
            this.rbDomainRedirection1.AutoSize = true;
            this.rbDomainRedirection1.Location = new System.Drawing.Point(28, 26);
            this.rbDomainRedirection1.Name = "rbDomainRedirection1";
            this.rbDomainRedirection1.Size = new System.Drawing.Size(302, 17);
            this.rbDomainRedirection1.TabIndex = 37;
            this.rbDomainRedirection1.TabStop = true;
            this.rbDomainRedirection1.Text = "Z domény s WWW přesměrovávat na doménu bez WWW";
            this.rbDomainRedirection1.UseVisualStyleBackColor = true;
            this.rbDomainRedirection1.CheckedChanged += new System.EventHandler(this.rbDomainRedirection0_CheckedChanged);
            // 
            // rbDomainRedirection0
            // 
            this.rbDomainRedirection0.AutoSize = true;
            this.rbDomainRedirection0.Location = new System.Drawing.Point(28, 3);
            this.rbDomainRedirection0.Name = "rbDomainRedirection0";
            this.rbDomainRedirection0.Size = new System.Drawing.Size(172, 17);
            this.rbDomainRedirection0.TabIndex = 36;
            this.rbDomainRedirection0.TabStop = true;
            this.rbDomainRedirection0.Text = "Nechávat doménu beze změny";
            this.rbDomainRedirection0.UseVisualStyleBackColor = true;
            this.rbDomainRedirection0.CheckedChanged += new System.EventHandler(this.rbDomainRedirection0_CheckedChanged);
            // 
            // lblDomainDefaultSetting
            // 
            this.lblDomainDefaultSetting.AutoSize = true;
            this.lblDomainDefaultSetting.Location = new System.Drawing.Point(41, 81);
            this.lblDomainDefaultSetting.Name = "lblDomainDefaultSetting";
            this.lblDomainDefaultSetting.Size = new System.Drawing.Size(35, 13);
            this.lblDomainDefaultSetting.TabIndex = 21;
            this.lblDomainDefaultSetting.Text = "label2";
            // 
            // rbDomainUseCustom
            // 
            this.rbDomainUseCustom.AutoSize = true;
            this.rbDomainUseCustom.Location = new System.Drawing.Point(24, 109);
            this.rbDomainUseCustom.Name = "rbDomainUseCustom";
            this.rbDomainUseCustom.Size = new System.Drawing.Size(166, 17);
            this.rbDomainUseCustom.TabIndex = 19;
            this.rbDomainUseCustom.TabStop = true;
            this.rbDomainUseCustom.Text = "Použít následující nastavení:";
            this.rbDomainUseCustom.UseVisualStyleBackColor = true;
            this.rbDomainUseCustom.CheckedChanged += new System.EventHandler(this.rbDomainUseDefault_CheckedChanged);
            // 
            // rbDomainUseDefault
            // 
            this.rbDomainUseDefault.AutoSize = true;
            this.rbDomainUseDefault.Location = new System.Drawing.Point(24, 61);
            this.rbDomainUseDefault.Name = "rbDomainUseDefault";
            this.rbDomainUseDefault.Size = new System.Drawing.Size(164, 17);
            this.rbDomainUseDefault.TabIndex = 18;
            this.rbDomainUseDefault.TabStop = true;
            this.rbDomainUseDefault.Text = "Podle společného nastavení:";
            this.rbDomainUseDefault.UseVisualStyleBackColor = true;
            this.rbDomainUseDefault.CheckedChanged += new System.EventHandler(this.rbDomainUseDefault_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(20, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(339, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Zvolte, zda přesměrovávat na jinou variantu nebo doménu";
            // 
            // grDomainRedirectionTitle
            // 
            this.grDomainRedirectionTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.grDomainRedirectionTitle.BackgroundImageEnabled = false;
            this.grDomainRedirectionTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.grDomainRedirectionTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grDomainRedirectionTitle.Controls.Add(this.pictureBox1);
            this.grDomainRedirectionTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.grDomainRedirectionTitle.DoubleBufferedEnabled = true;
            this.grDomainRedirectionTitle.DrawBottomLine = true;
            this.grDomainRedirectionTitle.DrawGradient = true;
            this.grDomainRedirectionTitle.DrawLeftLine = true;
            this.grDomainRedirectionTitle.DrawRightLine = false;
            this.grDomainRedirectionTitle.DrawTopLine = false;
            this.grDomainRedirectionTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grDomainRedirectionTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.grDomainRedirectionTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.grDomainRedirectionTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.grDomainRedirectionTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.grDomainRedirectionTitle.GradientAngle = 0F;
            this.grDomainRedirectionTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grDomainRedirectionTitle.Image = null;
            this.grDomainRedirectionTitle.ImageXPos = 4;
            this.grDomainRedirectionTitle.ImageYPos = 3;
            this.grDomainRedirectionTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grDomainRedirectionTitle.Location = new System.Drawing.Point(0, 1);
            this.grDomainRedirectionTitle.Margin = new System.Windows.Forms.Padding(1);
            this.grDomainRedirectionTitle.Name = "grDomainRedirectionTitle";
            this.grDomainRedirectionTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.grDomainRedirectionTitle.Size = new System.Drawing.Size(423, 16);
            this.grDomainRedirectionTitle.TabIndex = 16;
            this.grDomainRedirectionTitle.Text = "Přesměrování domény";
            this.grDomainRedirectionTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.grDomainRedirectionTitle.ThemesEnabled = false;
            this.grDomainRedirectionTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(408, 1);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 14);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // RedirectionSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.avGradientPanel1);
            this.Controls.Add(this.gbName);
            this.Name = "RedirectionSettingControl";
            this.Size = new System.Drawing.Size(450, 475);
            this.gbName.ResumeLayout(false);
            this.gbName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCommonProtocolWarning)).EndInit();
            this.pnlProtocolCustom.ResumeLayout(false);
            this.pnlProtocolCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHTTPSWarning)).EndInit();
            this.gpProtocolRedirectionTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).EndInit();
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCommonDomainWarning)).EndInit();
            this.pnlDomainCustom.ResumeLayout(false);
            this.pnlDomainCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTargetDomainWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWWWWarning)).EndInit();
            this.grDomainRedirectionTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbName;
        private System.Windows.Forms.Panel pnlProtocolCustom;
        private System.Windows.Forms.RadioButton rbProtocolRedirectToHTTPS;
        private System.Windows.Forms.RadioButton rbProtocolNoRedirection;
        private System.Windows.Forms.Label lblProtocolDefaultSetting;
        private System.Windows.Forms.RadioButton rbProtocolUseCustom;
        private System.Windows.Forms.RadioButton rbProtocolUseDefault;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpProtocolRedirectionTitle;
        private System.Windows.Forms.PictureBox hlpName;
        private System.Windows.Forms.Label lblName;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private System.Windows.Forms.Panel pnlDomainCustom;
        private System.Windows.Forms.TextBox tbTargetDomain;
        private System.Windows.Forms.RadioButton rbDomainRedirection3;
        private System.Windows.Forms.RadioButton rbDomainRedirection2;
        private System.Windows.Forms.RadioButton rbDomainRedirection1;
        private System.Windows.Forms.RadioButton rbDomainRedirection0;
        private System.Windows.Forms.Label lblDomainDefaultSetting;
        private System.Windows.Forms.RadioButton rbDomainUseCustom;
        private System.Windows.Forms.RadioButton rbDomainUseDefault;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grDomainRedirectionTitle;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pbCommonProtocolWarning;
        private System.Windows.Forms.PictureBox pbHTTPSWarning;
        private System.Windows.Forms.PictureBox pbWWWWarning;
        private System.Windows.Forms.PictureBox pbTargetDomainWarning;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pbCommonDomainWarning;
    }
}
