namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
    partial class ModuleControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlClientArea = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlGA = new System.Windows.Forms.Panel();
            this.pGASettings = new System.Windows.Forms.Panel();
            this.pnlMainSettingGA = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbVersion = new System.Windows.Forms.ComboBox();
            this.txGACode = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.chbGAOrdersEnabled = new System.Windows.Forms.CheckBox();
            this.cbCurrencies = new System.Windows.Forms.ComboBox();
            this.rbLanguageCurrency = new System.Windows.Forms.RadioButton();
            this.rbOnlyCurrency = new System.Windows.Forms.RadioButton();
            this.lblOtherLanguages = new System.Windows.Forms.Label();
            this.dgvOtherLanguages = new System.Windows.Forms.DataGridView();
            this.chbGAEnabled = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkTagManagerEnabled = new System.Windows.Forms.CheckBox();
            this.leTagManagerCode = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.doubleBufferedPanel1 = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tsGAHome = new System.Windows.Forms.ToolStripButton();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlClientArea.SuspendLayout();
            this.pnlGA.SuspendLayout();
            this.pGASettings.SuspendLayout();
            this.pnlMainSettingGA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOtherLanguages)).BeginInit();
            this.panel3.SuspendLayout();
            this.doubleBufferedPanel1.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(833, 574);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.pnlClientArea);
            this.panel2.Controls.Add(this.doubleBufferedPanel1);
            this.panel2.Controls.Add(this.infoPanel1);
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Controls.Add(this.tpMain);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 572);
            this.panel2.TabIndex = 0;
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.BackColor = System.Drawing.SystemColors.Window;
            this.pnlClientArea.Controls.Add(this.pnlGA);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(0, 169);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Padding = new System.Windows.Forms.Padding(10);
            this.pnlClientArea.Size = new System.Drawing.Size(831, 403);
            this.pnlClientArea.TabIndex = 2;
            // 
            // pnlGA
            // 
            this.pnlGA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGA.Controls.Add(this.pGASettings);
            this.pnlGA.Controls.Add(this.chbGAEnabled);
            this.pnlGA.Controls.Add(this.panel3);
            this.pnlGA.Location = new System.Drawing.Point(3, 13);
            this.pnlGA.Name = "pnlGA";
            this.pnlGA.Size = new System.Drawing.Size(823, 385);
            this.pnlGA.TabIndex = 10;
            // 
            // pGASettings
            // 
            this.pGASettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pGASettings.AutoScroll = true;
            this.pGASettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pGASettings.Controls.Add(this.pnlMainSettingGA);
            this.pGASettings.Controls.Add(this.lblOtherLanguages);
            this.pGASettings.Controls.Add(this.dgvOtherLanguages);
            this.pGASettings.Location = new System.Drawing.Point(3, 37);
            this.pGASettings.Name = "pGASettings";
            this.pGASettings.Size = new System.Drawing.Size(811, 269);
            this.pGASettings.TabIndex = 11;
            // 
            // pnlMainSettingGA
            // 
            this.pnlMainSettingGA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMainSettingGA.Controls.Add(this.label1);
            this.pnlMainSettingGA.Controls.Add(this.cbVersion);
            this.pnlMainSettingGA.Controls.Add(this.txGACode);
            this.pnlMainSettingGA.Controls.Add(this.chbGAOrdersEnabled);
            this.pnlMainSettingGA.Controls.Add(this.cbCurrencies);
            this.pnlMainSettingGA.Controls.Add(this.rbLanguageCurrency);
            this.pnlMainSettingGA.Controls.Add(this.rbOnlyCurrency);
            this.pnlMainSettingGA.Location = new System.Drawing.Point(3, 3);
            this.pnlMainSettingGA.Name = "pnlMainSettingGA";
            this.pnlMainSettingGA.Size = new System.Drawing.Size(786, 84);
            this.pnlMainSettingGA.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(325, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Verze:";
            // 
            // cbVersion
            // 
            this.cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersion.FormattingEnabled = true;
            this.cbVersion.Items.AddRange(new object[] {
            "3",
            "4"});
            this.cbVersion.Location = new System.Drawing.Point(368, 2);
            this.cbVersion.Name = "cbVersion";
            this.cbVersion.Size = new System.Drawing.Size(70, 21);
            this.cbVersion.TabIndex = 15;
            this.cbVersion.SelectedIndexChanged += new System.EventHandler(this.cbVersion_SelectedIndexChanged);
            // 
            // txGACode
            // 
            this.txGACode.AcceptsReturn = true;
            this.txGACode.AcceptsTab = true;
            this.txGACode.ClearButtonVisible = false;
            this.txGACode.ClearOnBack = false;
            this.txGACode.EmptyText = "";
            this.txGACode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txGACode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txGACode.LabelSpacing = 4;
            this.txGACode.LabelText = "Hlavni ID:";
            this.txGACode.Location = new System.Drawing.Point(117, 2);
            this.txGACode.Name = "txGACode";
            this.txGACode.Size = new System.Drawing.Size(202, 20);
            this.txGACode.TabIndex = 7;
            this.txGACode.TextChanged += new System.EventHandler(this.txGACode_TextChanged);
            // 
            // chbGAOrdersEnabled
            // 
            this.chbGAOrdersEnabled.AutoSize = true;
            this.chbGAOrdersEnabled.Location = new System.Drawing.Point(5, 33);
            this.chbGAOrdersEnabled.Name = "chbGAOrdersEnabled";
            this.chbGAOrdersEnabled.Size = new System.Drawing.Size(335, 17);
            this.chbGAOrdersEnabled.TabIndex = 9;
            this.chbGAOrdersEnabled.Text = "Povolit sledování objednávek prostřednictvím Google E-komerce";
            this.chbGAOrdersEnabled.UseVisualStyleBackColor = true;
            this.chbGAOrdersEnabled.CheckedChanged += new System.EventHandler(this.chbGAOrdersEnabled_CheckedChanged);
            // 
            // cbCurrencies
            // 
            this.cbCurrencies.Enabled = false;
            this.cbCurrencies.FormattingEnabled = true;
            this.cbCurrencies.Location = new System.Drawing.Point(488, 56);
            this.cbCurrencies.Name = "cbCurrencies";
            this.cbCurrencies.Size = new System.Drawing.Size(255, 21);
            this.cbCurrencies.TabIndex = 14;
            this.cbCurrencies.SelectedIndexChanged += new System.EventHandler(this.cbCurrencies_SelectedIndexChanged);
            // 
            // rbLanguageCurrency
            // 
            this.rbLanguageCurrency.AutoSize = true;
            this.rbLanguageCurrency.Checked = true;
            this.rbLanguageCurrency.Location = new System.Drawing.Point(470, 6);
            this.rbLanguageCurrency.Name = "rbLanguageCurrency";
            this.rbLanguageCurrency.Size = new System.Drawing.Size(117, 17);
            this.rbLanguageCurrency.TabIndex = 12;
            this.rbLanguageCurrency.TabStop = true;
            this.rbLanguageCurrency.Text = "Mena podle jazyka.";
            this.rbLanguageCurrency.UseVisualStyleBackColor = true;
            this.rbLanguageCurrency.CheckedChanged += new System.EventHandler(this.rbLanguageCurrency_CheckedChanged);
            // 
            // rbOnlyCurrency
            // 
            this.rbOnlyCurrency.AutoSize = true;
            this.rbOnlyCurrency.Location = new System.Drawing.Point(470, 33);
            this.rbOnlyCurrency.Name = "rbOnlyCurrency";
            this.rbOnlyCurrency.Size = new System.Drawing.Size(160, 17);
            this.rbOnlyCurrency.TabIndex = 13;
            this.rbOnlyCurrency.Text = "Pro vsechny jednotná mena:";
            this.rbOnlyCurrency.UseVisualStyleBackColor = true;
            this.rbOnlyCurrency.CheckedChanged += new System.EventHandler(this.rbOnlyCurrency_CheckedChanged);
            // 
            // lblOtherLanguages
            // 
            this.lblOtherLanguages.AutoSize = true;
            this.lblOtherLanguages.Location = new System.Drawing.Point(5, 94);
            this.lblOtherLanguages.Name = "lblOtherLanguages";
            this.lblOtherLanguages.Size = new System.Drawing.Size(189, 13);
            this.lblOtherLanguages.TabIndex = 11;
            this.lblOtherLanguages.Text = "Zadané kody se pouziji misto hlavniho:";
            // 
            // dgvOtherLanguages
            // 
            this.dgvOtherLanguages.AllowUserToAddRows = false;
            this.dgvOtherLanguages.AllowUserToDeleteRows = false;
            this.dgvOtherLanguages.AllowUserToOrderColumns = true;
            this.dgvOtherLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvOtherLanguages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOtherLanguages.Location = new System.Drawing.Point(3, 115);
            this.dgvOtherLanguages.MinimumSize = new System.Drawing.Size(0, 100);
            this.dgvOtherLanguages.Name = "dgvOtherLanguages";
            this.dgvOtherLanguages.Size = new System.Drawing.Size(788, 145);
            this.dgvOtherLanguages.TabIndex = 10;
            this.dgvOtherLanguages.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvOtherLanguages_CellEndEdit);
            // 
            // chbGAEnabled
            // 
            this.chbGAEnabled.AutoSize = true;
            this.chbGAEnabled.Checked = true;
            this.chbGAEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbGAEnabled.Location = new System.Drawing.Point(7, 14);
            this.chbGAEnabled.Name = "chbGAEnabled";
            this.chbGAEnabled.Size = new System.Drawing.Size(199, 17);
            this.chbGAEnabled.TabIndex = 6;
            this.chbGAEnabled.Text = "Povolit sledování Google E-komerce";
            this.chbGAEnabled.UseVisualStyleBackColor = true;
            this.chbGAEnabled.CheckedChanged += new System.EventHandler(this.chbGAEnabled_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.chkTagManagerEnabled);
            this.panel3.Controls.Add(this.leTagManagerCode);
            this.panel3.Location = new System.Drawing.Point(2, 311);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(816, 72);
            this.panel3.TabIndex = 13;
            // 
            // chkTagManagerEnabled
            // 
            this.chkTagManagerEnabled.AutoSize = true;
            this.chkTagManagerEnabled.Checked = true;
            this.chkTagManagerEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTagManagerEnabled.Location = new System.Drawing.Point(7, 3);
            this.chkTagManagerEnabled.Name = "chkTagManagerEnabled";
            this.chkTagManagerEnabled.Size = new System.Drawing.Size(125, 17);
            this.chkTagManagerEnabled.TabIndex = 6;
            this.chkTagManagerEnabled.Text = "Povolit Tag Manager";
            this.chkTagManagerEnabled.UseVisualStyleBackColor = true;
            this.chkTagManagerEnabled.CheckedChanged += new System.EventHandler(this.chkTagManagerEnabled_CheckedChanged);
            // 
            // leTagManagerCode
            // 
            this.leTagManagerCode.AcceptsReturn = true;
            this.leTagManagerCode.AcceptsTab = true;
            this.leTagManagerCode.ClearButtonVisible = false;
            this.leTagManagerCode.ClearOnBack = false;
            this.leTagManagerCode.EmptyText = "";
            this.leTagManagerCode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leTagManagerCode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leTagManagerCode.LabelSpacing = 8;
            this.leTagManagerCode.LabelText = "ID Tag Manageru:";
            this.leTagManagerCode.Location = new System.Drawing.Point(127, 24);
            this.leTagManagerCode.Name = "leTagManagerCode";
            this.leTagManagerCode.Size = new System.Drawing.Size(202, 20);
            this.leTagManagerCode.TabIndex = 7;
            this.leTagManagerCode.TextChanged += new System.EventHandler(this.leTagManagerCode_TextChanged);
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Controls.Add(this.pnlDescription);
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 130);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(831, 39);
            this.doubleBufferedPanel1.TabIndex = 12;
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblTabDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Size = new System.Drawing.Size(831, 32);
            this.pnlDescription.TabIndex = 5;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(48, 0);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(783, 32);
            this.lblTabDesc.TabIndex = 3;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Image = global::Quaretix.InShop.Designer.Modules.GoogleAnalytics.Properties.Resources.google_nadpis;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(48, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 50);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.tpMain;
            this.infoPanel1.Size = new System.Drawing.Size(831, 80);
            this.infoPanel1.TabIndex = 11;
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Resizable = false;
            this.tpMain.Size = new System.Drawing.Size(831, 25);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "avThickPanel1";
            this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.ThemesEnabled = true;
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges,
            this.tsGAHome});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(831, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // tsGAHome
            // 
            this.tsGAHome.Image = global::Quaretix.InShop.Designer.Modules.GoogleAnalytics.Properties.Resources.google_strom;
            this.tsGAHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGAHome.Name = "tsGAHome";
            this.tsGAHome.Size = new System.Drawing.Size(114, 22);
            this.tsGAHome.Text = "toolStripButton1";
            this.tsGAHome.Click += new System.EventHandler(this.tsGAHome_Click);
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(833, 574);
            this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlClientArea.ResumeLayout(false);
            this.pnlGA.ResumeLayout(false);
            this.pnlGA.PerformLayout();
            this.pGASettings.ResumeLayout(false);
            this.pGASettings.PerformLayout();
            this.pnlMainSettingGA.ResumeLayout(false);
            this.pnlMainSettingGA.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOtherLanguages)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.pnlDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlClientArea;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.Panel pnlGA;
        private System.Windows.Forms.CheckBox chbGAEnabled;
        private System.Windows.Forms.CheckBox chbGAOrdersEnabled;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txGACode;
        private System.Windows.Forms.Panel pGASettings;
        private System.Windows.Forms.ToolStripButton tsGAHome;
        private System.Windows.Forms.DataGridView dgvOtherLanguages;
        private System.Windows.Forms.Label lblOtherLanguages;
        private System.Windows.Forms.RadioButton rbOnlyCurrency;
        private System.Windows.Forms.RadioButton rbLanguageCurrency;
        private System.Windows.Forms.ComboBox cbCurrencies;
        private System.Windows.Forms.Panel pnlMainSettingGA;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel doubleBufferedPanel1;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbVersion;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkTagManagerEnabled;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTagManagerCode;
    }
}
