namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    partial class LoyaltyProductEditTab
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoyaltyProductEditTab));
            this.lblBuingForPointsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.chkBuyForPointsEnabled = new System.Windows.Forms.CheckBox();
            this.chkBuyForPointsDisabled = new System.Windows.Forms.CheckBox();
            this.helpPointsGainFromOrderPrice = new System.Windows.Forms.PictureBox();
            this.cePriceInPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblPriceInPoints = new System.Windows.Forms.Label();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.cePointsGain = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblGainingPointsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.rbGainDisabled = new System.Windows.Forms.RadioButton();
            this.rbGainGiven = new System.Windows.Forms.RadioButton();
            this.rbGainAuto = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBuingForPointsTitle
            // 
            this.lblBuingForPointsTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Cover;
            this.lblBuingForPointsTitle.BackgroundImageEnabled = false;
            this.lblBuingForPointsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.lblBuingForPointsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.DoubleBufferedEnabled = true;
            this.lblBuingForPointsTitle.DrawBottomLine = true;
            this.lblBuingForPointsTitle.DrawGradient = true;
            this.lblBuingForPointsTitle.DrawLeftLine = true;
            this.lblBuingForPointsTitle.DrawRightLine = false;
            this.lblBuingForPointsTitle.DrawTopLine = false;
            this.lblBuingForPointsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblBuingForPointsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblBuingForPointsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblBuingForPointsTitle.GradientAngle = 0F;
            this.lblBuingForPointsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblBuingForPointsTitle.Image = null;
            this.lblBuingForPointsTitle.ImageXPos = 1;
            this.lblBuingForPointsTitle.ImageYPos = 0;
            this.lblBuingForPointsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblBuingForPointsTitle.Location = new System.Drawing.Point(16, 31);
            this.lblBuingForPointsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.lblBuingForPointsTitle.Name = "lblBuingForPointsTitle";
            this.lblBuingForPointsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblBuingForPointsTitle.Size = new System.Drawing.Size(288, 16);
            this.lblBuingForPointsTitle.TabIndex = 16;
            this.lblBuingForPointsTitle.Text = "Nákup za body";
            this.lblBuingForPointsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblBuingForPointsTitle.ThemesEnabled = false;
            this.lblBuingForPointsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chkBuyForPointsEnabled
            // 
            this.chkBuyForPointsEnabled.AutoSize = true;
            this.chkBuyForPointsEnabled.Location = new System.Drawing.Point(31, 56);
            this.chkBuyForPointsEnabled.Name = "chkBuyForPointsEnabled";
            this.chkBuyForPointsEnabled.Size = new System.Drawing.Size(71, 17);
            this.chkBuyForPointsEnabled.TabIndex = 17;
            this.chkBuyForPointsEnabled.Text = "Povoleno";
            this.chkBuyForPointsEnabled.UseVisualStyleBackColor = true;
            this.chkBuyForPointsEnabled.CheckedChanged += new System.EventHandler(this.chkBuyForPointsEnabled_CheckedChanged);
            // 
            // chkBuyForPointsDisabled
            // 
            this.chkBuyForPointsDisabled.AutoSize = true;
            this.chkBuyForPointsDisabled.Location = new System.Drawing.Point(31, 56);
            this.chkBuyForPointsDisabled.Name = "chkBuyForPointsDisabled";
            this.chkBuyForPointsDisabled.Size = new System.Drawing.Size(74, 17);
            this.chkBuyForPointsDisabled.TabIndex = 18;
            this.chkBuyForPointsDisabled.Text = "Zakázáno";
            this.chkBuyForPointsDisabled.UseVisualStyleBackColor = true;
            this.chkBuyForPointsDisabled.CheckedChanged += new System.EventHandler(this.chkBuyForPointsDisabled_CheckedChanged);
            // 
            // helpPointsGainFromOrderPrice
            // 
            this.helpPointsGainFromOrderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpPointsGainFromOrderPrice.Image = ((System.Drawing.Image)(resources.GetObject("helpPointsGainFromOrderPrice.Image")));
            this.helpPointsGainFromOrderPrice.Location = new System.Drawing.Point(273, 1);
            this.helpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.helpPointsGainFromOrderPrice.Name = "helpPointsGainFromOrderPrice";
            this.helpPointsGainFromOrderPrice.Size = new System.Drawing.Size(14, 14);
            this.helpPointsGainFromOrderPrice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpPointsGainFromOrderPrice.TabIndex = 13;
            this.helpPointsGainFromOrderPrice.TabStop = false;
            // 
            // cePriceInPoints
            // 
            this.cePriceInPoints.AutoUpdateInterval = 1500;
            this.cePriceInPoints.AutoUpdateValue = false;
            this.cePriceInPoints.CurrencyFormat = "{0} Kč";
            this.cePriceInPoints.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePriceInPoints.IgnoreDecimalSeparator = false;
            this.cePriceInPoints.Location = new System.Drawing.Point(147, 88);
            this.cePriceInPoints.MaxLength = 20;
            this.cePriceInPoints.MinusValueEnabled = false;
            this.cePriceInPoints.Name = "cePriceInPoints";
            this.cePriceInPoints.NullString = "(nezadáno)";
            this.cePriceInPoints.NumberFormat = "#,##0.00";
            this.cePriceInPoints.Size = new System.Drawing.Size(100, 20);
            this.cePriceInPoints.TabIndex = 19;
            this.cePriceInPoints.Text = "(nezadáno)       ";
            this.cePriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePriceInPoints.TruncateNumberFormat = "#,##0.";
            this.cePriceInPoints.Value = -2147483648D;
            this.cePriceInPoints.TextChanged += new System.EventHandler(this.cePriceInPoints_TextChanged);
            // 
            // lblPriceInPoints
            // 
            this.lblPriceInPoints.AutoSize = true;
            this.lblPriceInPoints.Location = new System.Drawing.Point(47, 91);
            this.lblPriceInPoints.Name = "lblPriceInPoints";
            this.lblPriceInPoints.Size = new System.Drawing.Size(83, 13);
            this.lblPriceInPoints.TabIndex = 20;
            this.lblPriceInPoints.Text = "Cena v bodech:";
            // 
            // warningPanel1
            // 
            this.warningPanel1.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Vertical;
            this.warningPanel1.AutoChange = false;
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.CanClose = true;
            this.warningPanel1.CloseLastEnabled = true;
            this.warningPanel1.CounterVisible = false;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.H1Color = System.Drawing.Color.Black;
            this.warningPanel1.H1Size = 14F;
            this.warningPanel1.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Medium;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Owner = this;
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.Period = 300;
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(382, 30);
            this.warningPanel1.SoundForAnnouncementEnabled = false;
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundForOfferEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Info;
            this.warningPanel1.TabIndex = 21;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.TopMargin = 7;
            this.warningPanel1.Visible = false;
            // 
            // cePointsGain
            // 
            this.cePointsGain.AutoUpdateInterval = 1500;
            this.cePointsGain.AutoUpdateValue = false;
            this.cePointsGain.CurrencyFormat = "{0} Kč";
            this.cePointsGain.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePointsGain.IgnoreDecimalSeparator = false;
            this.cePointsGain.Location = new System.Drawing.Point(204, 206);
            this.cePointsGain.MaxLength = 20;
            this.cePointsGain.MinusValueEnabled = false;
            this.cePointsGain.Name = "cePointsGain";
            this.cePointsGain.NullString = "(nezadáno)";
            this.cePointsGain.NumberFormat = "#,##0.00";
            this.cePointsGain.Size = new System.Drawing.Size(100, 20);
            this.cePointsGain.TabIndex = 25;
            this.cePointsGain.Text = "(nezadáno)       ";
            this.cePointsGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePointsGain.TruncateNumberFormat = "#,##0.";
            this.cePointsGain.Value = -2147483648D;
            this.cePointsGain.OnValueChanged += new System.EventHandler(this.rbGainDisabled_CheckedChanged);
            // 
            // lblGainingPointsTitle
            // 
            this.lblGainingPointsTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Cover;
            this.lblGainingPointsTitle.BackgroundImageEnabled = false;
            this.lblGainingPointsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.lblGainingPointsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblGainingPointsTitle.DoubleBufferedEnabled = true;
            this.lblGainingPointsTitle.DrawBottomLine = true;
            this.lblGainingPointsTitle.DrawGradient = true;
            this.lblGainingPointsTitle.DrawLeftLine = true;
            this.lblGainingPointsTitle.DrawRightLine = false;
            this.lblGainingPointsTitle.DrawTopLine = false;
            this.lblGainingPointsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblGainingPointsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.lblGainingPointsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.lblGainingPointsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblGainingPointsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblGainingPointsTitle.GradientAngle = 0F;
            this.lblGainingPointsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblGainingPointsTitle.Image = null;
            this.lblGainingPointsTitle.ImageXPos = 1;
            this.lblGainingPointsTitle.ImageYPos = 0;
            this.lblGainingPointsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblGainingPointsTitle.Location = new System.Drawing.Point(16, 155);
            this.lblGainingPointsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.lblGainingPointsTitle.Name = "lblGainingPointsTitle";
            this.lblGainingPointsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblGainingPointsTitle.Size = new System.Drawing.Size(288, 16);
            this.lblGainingPointsTitle.TabIndex = 22;
            this.lblGainingPointsTitle.Text = "Zisk bodů na věrnostní účet";
            this.lblGainingPointsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblGainingPointsTitle.ThemesEnabled = false;
            this.lblGainingPointsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // rbGainDisabled
            // 
            this.rbGainDisabled.AutoSize = true;
            this.rbGainDisabled.Location = new System.Drawing.Point(31, 184);
            this.rbGainDisabled.Name = "rbGainDisabled";
            this.rbGainDisabled.Size = new System.Drawing.Size(143, 17);
            this.rbGainDisabled.TabIndex = 27;
            this.rbGainDisabled.TabStop = true;
            this.rbGainDisabled.Text = "Žádné body nepřipisovat";
            this.rbGainDisabled.UseVisualStyleBackColor = true;
            this.rbGainDisabled.CheckedChanged += new System.EventHandler(this.rbGainDisabled_CheckedChanged);
            // 
            // rbGainGiven
            // 
            this.rbGainGiven.AutoSize = true;
            this.rbGainGiven.Location = new System.Drawing.Point(31, 207);
            this.rbGainGiven.Name = "rbGainGiven";
            this.rbGainGiven.Size = new System.Drawing.Size(172, 17);
            this.rbGainGiven.TabIndex = 27;
            this.rbGainGiven.TabStop = true;
            this.rbGainGiven.Text = "Připsat zadané množství bodů:";
            this.rbGainGiven.UseVisualStyleBackColor = true;
            this.rbGainGiven.CheckedChanged += new System.EventHandler(this.rbGainDisabled_CheckedChanged);
            // 
            // rbGainAuto
            // 
            this.rbGainAuto.AutoSize = true;
            this.rbGainAuto.Location = new System.Drawing.Point(31, 230);
            this.rbGainAuto.Name = "rbGainAuto";
            this.rbGainAuto.Size = new System.Drawing.Size(131, 17);
            this.rbGainAuto.TabIndex = 27;
            this.rbGainAuto.TabStop = true;
            this.rbGainAuto.Text = "Automaticky vypočítat";
            this.rbGainAuto.UseVisualStyleBackColor = true;
            this.rbGainAuto.CheckedChanged += new System.EventHandler(this.rbGainDisabled_CheckedChanged);
            // 
            // LoyaltyProductEditTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbGainAuto);
            this.Controls.Add(this.rbGainGiven);
            this.Controls.Add(this.rbGainDisabled);
            this.Controls.Add(this.cePointsGain);
            this.Controls.Add(this.lblGainingPointsTitle);
            this.Controls.Add(this.warningPanel1);
            this.Controls.Add(this.lblPriceInPoints);
            this.Controls.Add(this.cePriceInPoints);
            this.Controls.Add(this.lblBuingForPointsTitle);
            this.Controls.Add(this.chkBuyForPointsEnabled);
            this.Controls.Add(this.chkBuyForPointsDisabled);
            this.Name = "LoyaltyProductEditTab";
            this.Size = new System.Drawing.Size(382, 290);
            this.Enter += new System.EventHandler(this.LoyaltyProductEditTab_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblBuingForPointsTitle;
        private System.Windows.Forms.PictureBox helpPointsGainFromOrderPrice;
        private System.Windows.Forms.CheckBox chkBuyForPointsEnabled;
        private System.Windows.Forms.CheckBox chkBuyForPointsDisabled;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit cePriceInPoints;
        private System.Windows.Forms.Label lblPriceInPoints;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
        private System.Windows.Forms.RadioButton rbGainAuto;
        private System.Windows.Forms.RadioButton rbGainGiven;
        private System.Windows.Forms.RadioButton rbGainDisabled;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit cePointsGain;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblGainingPointsTitle;

    }
}
