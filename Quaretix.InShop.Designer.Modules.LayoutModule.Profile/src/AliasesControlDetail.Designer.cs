namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    partial class AliasesControlDetail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AliasesControlDetail));
            this.lblSettingDomain = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.cmbCurrency = new System.Windows.Forms.ComboBox();
            this.btnSendSetting = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tbCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.button3 = new System.Windows.Forms.Button();
            this.leDefaultPayment = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.button2 = new System.Windows.Forms.Button();
            this.leDefaultDelivery = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lblTargetCountry = new System.Windows.Forms.Label();
            this.cmbTargetCountry = new System.Windows.Forms.ComboBox();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.lblSkin = new System.Windows.Forms.Label();
            this.cmbSkin = new System.Windows.Forms.ComboBox();
            this.chkFilterByCategory = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSettingDomain
            // 
            this.lblSettingDomain.AutoSize = true;
            this.lblSettingDomain.BackColor = System.Drawing.Color.Transparent;
            this.lblSettingDomain.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSettingDomain.Location = new System.Drawing.Point(59, 11);
            this.lblSettingDomain.Name = "lblSettingDomain";
            this.lblSettingDomain.Size = new System.Drawing.Size(159, 19);
            this.lblSettingDomain.TabIndex = 0;
            this.lblSettingDomain.Text = "Nastavení domény";
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDomain.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDomain.Location = new System.Drawing.Point(60, 35);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(68, 18);
            this.lblDomain.TabIndex = 1;
            this.lblDomain.Text = "Doména";
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(42, 85);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(104, 13);
            this.lblCountry.TabIndex = 2;
            this.lblCountry.Text = "Země (obchodníka):";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(91, 153);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(37, 13);
            this.lblLanguage.TabIndex = 3;
            this.lblLanguage.Text = "Jazyk:";
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(91, 190);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(37, 13);
            this.lblCurrency.TabIndex = 4;
            this.lblCurrency.Text = "Měna:";
            // 
            // cmbCountry
            // 
            this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Location = new System.Drawing.Point(153, 82);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(229, 21);
            this.cmbCountry.TabIndex = 6;
            this.cmbCountry.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbCountry_Format);
            this.cmbCountry.SelectedValueChanged += new System.EventHandler(this.cmbCountry_SelectedValueChanged);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(152, 150);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(229, 21);
            this.cmbLanguage.TabIndex = 7;
            this.cmbLanguage.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbLanguage_Format);
            this.cmbLanguage.SelectedValueChanged += new System.EventHandler(this.cmbLanguage_SelectedValueChanged);
            // 
            // cmbCurrency
            // 
            this.cmbCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCurrency.FormattingEnabled = true;
            this.cmbCurrency.Location = new System.Drawing.Point(152, 187);
            this.cmbCurrency.Name = "cmbCurrency";
            this.cmbCurrency.Size = new System.Drawing.Size(229, 21);
            this.cmbCurrency.TabIndex = 8;
            this.cmbCurrency.SelectedIndexChanged += new System.EventHandler(this.cmbCurrency_SelectedIndexChanged);
            this.cmbCurrency.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbCurrency_Format);
            this.cmbCurrency.SelectedValueChanged += new System.EventHandler(this.cmbCurrency_SelectedValueChanged);
            // 
            // btnSendSetting
            // 
            this.btnSendSetting.Location = new System.Drawing.Point(147, 382);
            this.btnSendSetting.Name = "btnSendSetting";
            this.btnSendSetting.Size = new System.Drawing.Size(75, 23);
            this.btnSendSetting.TabIndex = 12;
            this.btnSendSetting.Text = "Odeslat";
            this.btnSendSetting.UseVisualStyleBackColor = true;
            this.btnSendSetting.Click += new System.EventHandler(this.btnSendSetting_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(247, 382);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // tbCategory
            // 
            this.tbCategory.AcceptsReturn = true;
            this.tbCategory.AcceptsTab = true;
            this.tbCategory.ClearButtonVisible = true;
            this.tbCategory.ClearOnBack = true;
            this.tbCategory.EmptyText = "- nevyplněno -";
            this.tbCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.tbCategory.LabelSpacing = 4;
            this.tbCategory.LabelText = "Kategorie:";
            this.tbCategory.Location = new System.Drawing.Point(152, 227);
            this.tbCategory.Name = "tbCategory";
            this.tbCategory.ReadOnly = true;
            this.tbCategory.Size = new System.Drawing.Size(227, 20);
            this.tbCategory.TabIndex = 79;
            this.tbCategory.Cleared += new System.EventHandler(this.tbCategory_Cleared);
            this.tbCategory.TextChanged += new System.EventHandler(this.tbCategory_TextChanged);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.SystemColors.Control;
            this.button3.Location = new System.Drawing.Point(381, 306);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(24, 21);
            this.button3.TabIndex = 86;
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
            this.leDefaultPayment.EmptyText = "- nevyplněno -";
            this.leDefaultPayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultPayment.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leDefaultPayment.LabelSpacing = 4;
            this.leDefaultPayment.LabelText = "Předvybraná platba";
            this.leDefaultPayment.Location = new System.Drawing.Point(152, 307);
            this.leDefaultPayment.Name = "leDefaultPayment";
            this.leDefaultPayment.ReadOnly = true;
            this.leDefaultPayment.Size = new System.Drawing.Size(227, 20);
            this.leDefaultPayment.TabIndex = 87;
            this.leDefaultPayment.TabStop = false;
            this.leDefaultPayment.Cleared += new System.EventHandler(this.leDefaultPayment_Cleared);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Location = new System.Drawing.Point(381, 273);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(24, 21);
            this.button2.TabIndex = 84;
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
            this.leDefaultDelivery.EmptyText = "- nevyplněno -";
            this.leDefaultDelivery.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultDelivery.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leDefaultDelivery.LabelSpacing = 4;
            this.leDefaultDelivery.LabelText = "Předvybraná doprava";
            this.leDefaultDelivery.Location = new System.Drawing.Point(152, 274);
            this.leDefaultDelivery.Name = "leDefaultDelivery";
            this.leDefaultDelivery.ReadOnly = true;
            this.leDefaultDelivery.Size = new System.Drawing.Size(227, 20);
            this.leDefaultDelivery.TabIndex = 85;
            this.leDefaultDelivery.TabStop = false;
            this.leDefaultDelivery.Cleared += new System.EventHandler(this.leDefaultDelivery_Cleared);
            // 
            // lblTargetCountry
            // 
            this.lblTargetCountry.AutoSize = true;
            this.lblTargetCountry.Location = new System.Drawing.Point(19, 119);
            this.lblTargetCountry.Name = "lblTargetCountry";
            this.lblTargetCountry.Size = new System.Drawing.Size(128, 13);
            this.lblTargetCountry.TabIndex = 2;
            this.lblTargetCountry.Text = "Cílová země (zákazníka):";
            // 
            // cmbTargetCountry
            // 
            this.cmbTargetCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetCountry.FormattingEnabled = true;
            this.cmbTargetCountry.Location = new System.Drawing.Point(153, 116);
            this.cmbTargetCountry.Name = "cmbTargetCountry";
            this.cmbTargetCountry.Size = new System.Drawing.Size(229, 21);
            this.cmbTargetCountry.TabIndex = 6;
            this.cmbTargetCountry.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbCountry_Format);
            this.cmbTargetCountry.SelectedValueChanged += new System.EventHandler(this.cmbTargetCountry_SelectedValueChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.folder_flat;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(381, 227);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(42, 21);
            this.btnSelectLevel.TabIndex = 80;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(7, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 78;
            this.pictureBox1.TabStop = false;
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // lblSkin
            // 
            this.lblSkin.AutoSize = true;
            this.lblSkin.Location = new System.Drawing.Point(59, 342);
            this.lblSkin.Name = "lblSkin";
            this.lblSkin.Size = new System.Drawing.Size(83, 13);
            this.lblSkin.TabIndex = 4;
            this.lblSkin.Text = "Výchozí vzhled:";
            // 
            // cmbSkin
            // 
            this.cmbSkin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkin.FormattingEnabled = true;
            this.cmbSkin.Location = new System.Drawing.Point(150, 343);
            this.cmbSkin.Name = "cmbSkin";
            this.cmbSkin.Size = new System.Drawing.Size(229, 21);
            this.cmbSkin.TabIndex = 8;
            this.cmbSkin.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbSkin_Format);
            this.cmbSkin.SelectedValueChanged += new System.EventHandler(this.cmbSkin_SelectedValueChanged);
            // 
            // chkFilterByCategory
            // 
            this.chkFilterByCategory.AutoSize = true;
            this.chkFilterByCategory.Location = new System.Drawing.Point(152, 248);
            this.chkFilterByCategory.Name = "chkFilterByCategory";
            this.chkFilterByCategory.Size = new System.Drawing.Size(65, 17);
            this.chkFilterByCategory.TabIndex = 91;
            this.chkFilterByCategory.Text = "Jako filtr";
            this.chkFilterByCategory.UseVisualStyleBackColor = true;
            this.chkFilterByCategory.CheckedChanged += new System.EventHandler(this.chkFilterByCategory_CheckedChanged);
            // 
            // AliasesControlDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkFilterByCategory);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.leDefaultPayment);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.leDefaultDelivery);
            this.Controls.Add(this.btnSelectLevel);
            this.Controls.Add(this.tbCategory);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSendSetting);
            this.Controls.Add(this.cmbSkin);
            this.Controls.Add(this.cmbCurrency);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.cmbTargetCountry);
            this.Controls.Add(this.lblSkin);
            this.Controls.Add(this.cmbCountry);
            this.Controls.Add(this.lblCurrency);
            this.Controls.Add(this.lblTargetCountry);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.lblSettingDomain);
            this.Name = "AliasesControlDetail";
            this.Size = new System.Drawing.Size(461, 436);
            this.Load += new System.EventHandler(this.AliasesControlDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSettingDomain;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.ComboBox cmbCountry;
        private System.Windows.Forms.ComboBox cmbLanguage;
        //datasource pro comboboxy cmbCountry a cmbTargetCountry
        private Quaretix.InShop.BusinessLayer.CountryCollection countries = null;
        //datasource pro combobox cmbLanguage
        private Quaretix.InShop.BusinessLayer.LanguageCollection langs = null;
        //datasource pro combobox cmbCurrency
        private Quaretix.InShop.BusinessLayer.CurrencyCollection currencies = null;
        private Quaretix.InShop.LayoutModule.SkinCollection skins = null;
        private Quaretix.InShop.BusinessLayer.Level rootLevel = null;
        private Quaretix.InShop.BusinessLayer.Level _selectedCategory = null;
        private System.Windows.Forms.ComboBox cmbCurrency;
        private System.Windows.Forms.Button btnSendSetting;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnClose;
        private GUI.Components.AVLabeledEdit tbCategory;
        private System.Windows.Forms.Button btnSelectLevel;
        private System.Windows.Forms.Button button3;
        private GUI.Components.AVLabeledEdit leDefaultPayment;
        private System.Windows.Forms.Button button2;
        private GUI.Components.AVLabeledEdit leDefaultDelivery;
        private System.Windows.Forms.Label lblTargetCountry;
        private System.Windows.Forms.ComboBox cmbTargetCountry;
        private GUI.Components.MKToolTip mkToolTip1;
        private System.Windows.Forms.Label lblSkin;
        private System.Windows.Forms.ComboBox cmbSkin;
        private System.Windows.Forms.CheckBox chkFilterByCategory;
    }
}
