namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    partial class NewMainProductPage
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
            this.lblNewMainSource = new System.Windows.Forms.Label();
            this.cbNewMainSource = new System.Windows.Forms.ComboBox();
            this.lblSigningMark = new System.Windows.Forms.Label();
            this.cbSigningMark = new System.Windows.Forms.ComboBox();
            this.lblNoSigningMark = new System.Windows.Forms.Label();
            this.rbDontGroupWhenSignMissing = new System.Windows.Forms.RadioButton();
            this.rbUseAnyWhenSignMissing = new System.Windows.Forms.RadioButton();
            this.eRemoveSuffixFromName = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.eCatalogueNumberPrefix = new System.Windows.Forms.TextBox();
            this.chkUseCatalogueNumberPrefix = new System.Windows.Forms.CheckBox();
            this.lblNewMainName = new System.Windows.Forms.Label();
            this.cbNewMainName = new System.Windows.Forms.ComboBox();
            this.pnlNameCommonPart = new System.Windows.Forms.Panel();
            this.btnBalastWords = new System.Windows.Forms.Button();
            this.chkNewMainRemoveBalastWords = new System.Windows.Forms.CheckBox();
            this.tbBalastWords = new System.Windows.Forms.TextBox();
            this.pnlNameCommonPart.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNewMainSource
            // 
            this.lblNewMainSource.AutoSize = true;
            this.lblNewMainSource.Location = new System.Drawing.Point(43, 73);
            this.lblNewMainSource.Name = "lblNewMainSource";
            this.lblNewMainSource.Size = new System.Drawing.Size(303, 13);
            this.lblNewMainSource.TabIndex = 0;
            this.lblNewMainSource.Text = "Položka seskupení, z níž se mají brát údaje hlavního výrobku:";
            // 
            // cbNewMainSource
            // 
            this.cbNewMainSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNewMainSource.FormattingEnabled = true;
            this.cbNewMainSource.Items.AddRange(new object[] {
            "libovolná položka v seskupení",
            "položka označená příznakem",
            "položka s nejnižší cenou",
            "první položka podle kat.čísla"});
            this.cbNewMainSource.Location = new System.Drawing.Point(46, 89);
            this.cbNewMainSource.Name = "cbNewMainSource";
            this.cbNewMainSource.Size = new System.Drawing.Size(324, 21);
            this.cbNewMainSource.TabIndex = 1;
            this.cbNewMainSource.SelectedIndexChanged += new System.EventHandler(this.cbNewMainSource_SelectedIndexChanged);
            // 
            // lblSigningMark
            // 
            this.lblSigningMark.AutoSize = true;
            this.lblSigningMark.Location = new System.Drawing.Point(48, 119);
            this.lblSigningMark.Name = "lblSigningMark";
            this.lblSigningMark.Size = new System.Drawing.Size(186, 13);
            this.lblSigningMark.TabIndex = 2;
            this.lblSigningMark.Text = "Příznak označující vzorovou položku";
            // 
            // cbSigningMark
            // 
            this.cbSigningMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSigningMark.FormattingEnabled = true;
            this.cbSigningMark.Items.AddRange(new object[] {
            "Tip",
            "Akce",
            "Novinka",
            "Výprodej",
            "Připravuje se",
            "Vlastní příznak 1",
            "Vlastní příznak 2",
            "Vlastní příznak 3",
            "Vlastní příznak 4",
            "Vlastní příznak 5"});
            this.cbSigningMark.Location = new System.Drawing.Point(246, 114);
            this.cbSigningMark.Name = "cbSigningMark";
            this.cbSigningMark.Size = new System.Drawing.Size(121, 21);
            this.cbSigningMark.TabIndex = 3;
            this.cbSigningMark.SelectedIndexChanged += new System.EventHandler(this.cbSigningMark_SelectedIndexChanged);
            // 
            // lblNoSigningMark
            // 
            this.lblNoSigningMark.AutoSize = true;
            this.lblNoSigningMark.Location = new System.Drawing.Point(60, 144);
            this.lblNoSigningMark.Name = "lblNoSigningMark";
            this.lblNoSigningMark.Size = new System.Drawing.Size(217, 13);
            this.lblNoSigningMark.TabIndex = 4;
            this.lblNoSigningMark.Text = "Není-li žádná položka označena příznakem:";
            // 
            // rbDontGroupWhenSignMissing
            // 
            this.rbDontGroupWhenSignMissing.AutoSize = true;
            this.rbDontGroupWhenSignMissing.Location = new System.Drawing.Point(110, 163);
            this.rbDontGroupWhenSignMissing.Name = "rbDontGroupWhenSignMissing";
            this.rbDontGroupWhenSignMissing.Size = new System.Drawing.Size(129, 17);
            this.rbDontGroupWhenSignMissing.TabIndex = 5;
            this.rbDontGroupWhenSignMissing.TabStop = true;
            this.rbDontGroupWhenSignMissing.Text = "nevytvářet seskupení";
            this.rbDontGroupWhenSignMissing.UseVisualStyleBackColor = true;
            this.rbDontGroupWhenSignMissing.CheckedChanged += new System.EventHandler(this.rbDontGroupWhenSignMissing_CheckedChanged);
            // 
            // rbUseAnyWhenSignMissing
            // 
            this.rbUseAnyWhenSignMissing.AutoSize = true;
            this.rbUseAnyWhenSignMissing.Location = new System.Drawing.Point(110, 184);
            this.rbUseAnyWhenSignMissing.Name = "rbUseAnyWhenSignMissing";
            this.rbUseAnyWhenSignMissing.Size = new System.Drawing.Size(192, 17);
            this.rbUseAnyWhenSignMissing.TabIndex = 6;
            this.rbUseAnyWhenSignMissing.TabStop = true;
            this.rbUseAnyWhenSignMissing.Text = "jako vzor použít libovolnou položku";
            this.rbUseAnyWhenSignMissing.UseVisualStyleBackColor = true;
            this.rbUseAnyWhenSignMissing.CheckedChanged += new System.EventHandler(this.rbDontGroupWhenSignMissing_CheckedChanged);
            // 
            // eRemoveSuffixFromName
            // 
            this.eRemoveSuffixFromName.Location = new System.Drawing.Point(387, 240);
            this.eRemoveSuffixFromName.Name = "eRemoveSuffixFromName";
            this.eRemoveSuffixFromName.Size = new System.Drawing.Size(107, 20);
            this.eRemoveSuffixFromName.TabIndex = 8;
            this.eRemoveSuffixFromName.Visible = false;
            this.eRemoveSuffixFromName.TextChanged += new System.EventHandler(this.eRemoveSuffixFromName_TextChanged);
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(43, 21);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(438, 40);
            this.lblCaption.TabIndex = 9;
            this.lblCaption.Text = "Pro prezentaci skupiny výrobků se vytvoří nový hlavní výrobek. Jeho údaje se vytvoří podle jedné ze seskupených položek.";
            // 
            // eCatalogueNumberPrefix
            // 
            this.eCatalogueNumberPrefix.Location = new System.Drawing.Point(268, 210);
            this.eCatalogueNumberPrefix.Name = "eCatalogueNumberPrefix";
            this.eCatalogueNumberPrefix.Size = new System.Drawing.Size(107, 20);
            this.eCatalogueNumberPrefix.TabIndex = 11;
            this.eCatalogueNumberPrefix.TextChanged += new System.EventHandler(this.eCatalogueNumberPrefix_TextChanged);
            // 
            // chkUseCatalogueNumberPrefix
            // 
            this.chkUseCatalogueNumberPrefix.AutoSize = true;
            this.chkUseCatalogueNumberPrefix.Location = new System.Drawing.Point(51, 212);
            this.chkUseCatalogueNumberPrefix.Name = "chkUseCatalogueNumberPrefix";
            this.chkUseCatalogueNumberPrefix.Size = new System.Drawing.Size(173, 17);
            this.chkUseCatalogueNumberPrefix.TabIndex = 10;
            this.chkUseCatalogueNumberPrefix.Text = "Katalogové číslo začínat vždy ";
            this.chkUseCatalogueNumberPrefix.UseVisualStyleBackColor = true;
            this.chkUseCatalogueNumberPrefix.CheckedChanged += new System.EventHandler(this.chkUseCatalogueNumberPrefix_CheckedChanged);
            // 
            // lblNewMainName
            // 
            this.lblNewMainName.AutoSize = true;
            this.lblNewMainName.Location = new System.Drawing.Point(43, 243);
            this.lblNewMainName.Name = "lblNewMainName";
            this.lblNewMainName.Size = new System.Drawing.Size(41, 13);
            this.lblNewMainName.TabIndex = 2;
            this.lblNewMainName.Text = "Název:";
            // 
            // cbNewMainName
            // 
            this.cbNewMainName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNewMainName.FormattingEnabled = true;
            this.cbNewMainName.Items.AddRange(new object[] {
            "oříznout počínaje znakem/textem",
            "společný začátek",
            "společná slova",
            "ponechat beze změny"});
            this.cbNewMainName.Location = new System.Drawing.Point(90, 240);
            this.cbNewMainName.Name = "cbNewMainName";
            this.cbNewMainName.Size = new System.Drawing.Size(277, 21);
            this.cbNewMainName.TabIndex = 3;
            this.cbNewMainName.SelectedIndexChanged += new System.EventHandler(this.cbNewMainName_SelectedIndexChanged);
            // 
            // pnlNameCommonPart
            // 
            this.pnlNameCommonPart.Controls.Add(this.btnBalastWords);
            this.pnlNameCommonPart.Controls.Add(this.chkNewMainRemoveBalastWords);
            this.pnlNameCommonPart.Location = new System.Drawing.Point(90, 268);
            this.pnlNameCommonPart.Name = "pnlNameCommonPart";
            this.pnlNameCommonPart.Size = new System.Drawing.Size(403, 32);
            this.pnlNameCommonPart.TabIndex = 12;
            // 
            // btnBalastWords
            // 
            this.btnBalastWords.Image = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.arrow_down_8x8;
            this.btnBalastWords.Location = new System.Drawing.Point(208, 6);
            this.btnBalastWords.Name = "btnBalastWords";
            this.btnBalastWords.Size = new System.Drawing.Size(26, 23);
            this.btnBalastWords.TabIndex = 11;
            this.btnBalastWords.UseVisualStyleBackColor = true;
            this.btnBalastWords.Click += new System.EventHandler(this.btnBalastWords_Click);
            // 
            // chkNewMainRemoveBalastWords
            // 
            this.chkNewMainRemoveBalastWords.AutoSize = true;
            this.chkNewMainRemoveBalastWords.Location = new System.Drawing.Point(3, 12);
            this.chkNewMainRemoveBalastWords.Name = "chkNewMainRemoveBalastWords";
            this.chkNewMainRemoveBalastWords.Size = new System.Drawing.Size(162, 17);
            this.chkNewMainRemoveBalastWords.TabIndex = 10;
            this.chkNewMainRemoveBalastWords.Text = "odstranit zbylá balastní slova";
            this.chkNewMainRemoveBalastWords.UseVisualStyleBackColor = true;
            this.chkNewMainRemoveBalastWords.CheckedChanged += new System.EventHandler(this.chkNewMainRemoveBalastWords_CheckedChanged);
            // 
            // tbBalastWords
            // 
            this.tbBalastWords.Location = new System.Drawing.Point(500, 46);
            this.tbBalastWords.Multiline = true;
            this.tbBalastWords.Name = "tbBalastWords";
            this.tbBalastWords.Size = new System.Drawing.Size(377, 215);
            this.tbBalastWords.TabIndex = 13;
            this.tbBalastWords.Visible = false;
            this.tbBalastWords.TextChanged += new System.EventHandler(this.tbBalastWords_TextChanged);
            // 
            // NewMainProductPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbBalastWords);
            this.Controls.Add(this.pnlNameCommonPart);
            this.Controls.Add(this.eCatalogueNumberPrefix);
            this.Controls.Add(this.chkUseCatalogueNumberPrefix);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.eRemoveSuffixFromName);
            this.Controls.Add(this.rbUseAnyWhenSignMissing);
            this.Controls.Add(this.rbDontGroupWhenSignMissing);
            this.Controls.Add(this.lblNoSigningMark);
            this.Controls.Add(this.cbNewMainName);
            this.Controls.Add(this.cbSigningMark);
            this.Controls.Add(this.lblNewMainName);
            this.Controls.Add(this.lblSigningMark);
            this.Controls.Add(this.cbNewMainSource);
            this.Controls.Add(this.lblNewMainSource);
            this.Name = "NewMainProductPage";
            this.Size = new System.Drawing.Size(542, 301);
            this.pnlNameCommonPart.ResumeLayout(false);
            this.pnlNameCommonPart.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblNewMainSource;
        private System.Windows.Forms.ComboBox cbNewMainSource;
        private System.Windows.Forms.Label lblSigningMark;
        private System.Windows.Forms.ComboBox cbSigningMark;
        private System.Windows.Forms.Label lblNoSigningMark;
        private System.Windows.Forms.RadioButton rbDontGroupWhenSignMissing;
        private System.Windows.Forms.RadioButton rbUseAnyWhenSignMissing;
        private System.Windows.Forms.TextBox eRemoveSuffixFromName;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.TextBox eCatalogueNumberPrefix;
        private System.Windows.Forms.CheckBox chkUseCatalogueNumberPrefix;
        private System.Windows.Forms.Label lblNewMainName;
        private System.Windows.Forms.ComboBox cbNewMainName;
        private System.Windows.Forms.Panel pnlNameCommonPart;
        private System.Windows.Forms.CheckBox chkNewMainRemoveBalastWords;
        private System.Windows.Forms.Button btnBalastWords;
        private System.Windows.Forms.TextBox tbBalastWords;
    }
}
