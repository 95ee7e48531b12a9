using Quaretix.InShop.Designer.Modules.Mailing.NewsService;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
    public partial class emailNews
    {
        private const string TAGGROUPS_GENERAL = "C47FB6FB-5DBD-453D-BAE4-F9ABD8D23D71";
        private const string TAG_News = "NewsTaking";

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStrip tsTools;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripDropDownButton tsDownloadEmails;
        private System.Windows.Forms.ToolStripMenuItem tsXml;
        private System.Windows.Forms.ToolStripMenuItem tsCSV;
        private System.Windows.Forms.TabControl tcNewsMailForUnfegistred;
        private System.Windows.Forms.TabPage tpNewsMailSetting;
        private System.Windows.Forms.GroupBox gbOtherFields;
        private GUI.Components.AVLabeledEdit txField3;
        private System.Windows.Forms.CheckBox cbField3Enabled;
        private System.Windows.Forms.CheckBox cbField1Enabled;
        private GUI.Components.AVLabeledEdit txField2;
        private GUI.Components.AVLabeledEdit txField1;
        private System.Windows.Forms.CheckBox cbField2Enabled;
        private System.Windows.Forms.GroupBox gbBasicSetting;
        private System.Windows.Forms.CheckBox cbShowCaption;
        private System.Windows.Forms.ComboBox cbFormPosition;
        private System.Windows.Forms.CheckBox cbCaptcha;
        private System.Windows.Forms.Label lblFormPosition;
        private System.Windows.Forms.CheckBox cbConfirmEmail;
        private System.Windows.Forms.CheckBox cbInfoEmailEnabled;
        private GUI.Components.AVLabeledEdit tbInfoEmail;
        private System.Windows.Forms.CheckBox cbFormEnabled;
        private LayoutModule.TextGroupControl txControl = null;
        private bool _DisableEvents = false;
        private System.Windows.Forms.TabPage tpNewsMailTexts;
        private Quaretix.InShop.LayoutModule.TagGroups tagGroups = null;
        private Quaretix.InShop.LayoutModule.Tag tag = null;
        private System.Windows.Forms.GroupBox gbPosition;
        private System.Windows.Forms.RadioButton rbFooterColls;
        private System.Windows.Forms.RadioButton rbFooterCollsFooter;
        private System.Windows.Forms.RadioButton rbFooterOnlyFooter;
        private System.Windows.Forms.ToolStripButton tsDeleteEmail;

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
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tsTools = new System.Windows.Forms.ToolStrip();
            this.tcNewsMailForUnfegistred = new System.Windows.Forms.TabControl();
            this.tpNewsMailSetting = new System.Windows.Forms.TabPage();
            this.gbOtherFields = new System.Windows.Forms.GroupBox();
            this.txField3 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cbField3Enabled = new System.Windows.Forms.CheckBox();
            this.cbField1Enabled = new System.Windows.Forms.CheckBox();
            this.txField2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txField1 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cbField2Enabled = new System.Windows.Forms.CheckBox();
            this.gbBasicSetting = new System.Windows.Forms.GroupBox();
            this.gbPosition = new System.Windows.Forms.GroupBox();
            this.rbFooterColls = new System.Windows.Forms.RadioButton();
            this.rbFooterCollsFooter = new System.Windows.Forms.RadioButton();
            this.cbFormPosition = new System.Windows.Forms.ComboBox();
            this.lblFormPosition = new System.Windows.Forms.Label();
            this.rbFooterOnlyFooter = new System.Windows.Forms.RadioButton();
            this.cbShowCaption = new System.Windows.Forms.CheckBox();
            this.cbCaptcha = new System.Windows.Forms.CheckBox();
            this.cbConfirmEmail = new System.Windows.Forms.CheckBox();
            this.cbInfoEmailEnabled = new System.Windows.Forms.CheckBox();
            this.tbInfoEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cbFormEnabled = new System.Windows.Forms.CheckBox();
            this.tpNewsMailTexts = new System.Windows.Forms.TabPage();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.tsDownloadEmails = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsXml = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDeleteEmail = new System.Windows.Forms.ToolStripButton();
            this.tsTools.SuspendLayout();
            this.tcNewsMailForUnfegistred.SuspendLayout();
            this.tpNewsMailSetting.SuspendLayout();
            this.gbOtherFields.SuspendLayout();
            this.gbBasicSetting.SuspendLayout();
            this.gbPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsTools
            // 
            this.tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.tsDownloadEmails,
            this.tsDeleteEmail});
            this.tsTools.Location = new System.Drawing.Point(0, 0);
            this.tsTools.Name = "tsTools";
            this.tsTools.Size = new System.Drawing.Size(717, 25);
            this.tsTools.TabIndex = 19;
            this.tsTools.Text = "toolStrip1";
            // 
            // tcNewsMailForUnfegistred
            // 
            this.tcNewsMailForUnfegistred.Controls.Add(this.tpNewsMailSetting);
            this.tcNewsMailForUnfegistred.Controls.Add(this.tpNewsMailTexts);
            this.tcNewsMailForUnfegistred.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcNewsMailForUnfegistred.Location = new System.Drawing.Point(0, 25);
            this.tcNewsMailForUnfegistred.Name = "tcNewsMailForUnfegistred";
            this.tcNewsMailForUnfegistred.SelectedIndex = 0;
            this.tcNewsMailForUnfegistred.Size = new System.Drawing.Size(717, 430);
            this.tcNewsMailForUnfegistred.TabIndex = 20;
            // 
            // tpNewsMailSetting
            // 
            this.tpNewsMailSetting.AutoScroll = true;
            this.tpNewsMailSetting.Controls.Add(this.gbOtherFields);
            this.tpNewsMailSetting.Controls.Add(this.gbBasicSetting);
            this.tpNewsMailSetting.Controls.Add(this.cbFormEnabled);
            this.tpNewsMailSetting.Location = new System.Drawing.Point(4, 22);
            this.tpNewsMailSetting.Name = "tpNewsMailSetting";
            this.tpNewsMailSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tpNewsMailSetting.Size = new System.Drawing.Size(709, 404);
            this.tpNewsMailSetting.TabIndex = 0;
            this.tpNewsMailSetting.Text = "tabPage1Setting";
            this.tpNewsMailSetting.UseVisualStyleBackColor = true;
            // 
            // gbOtherFields
            // 
            this.gbOtherFields.Controls.Add(this.txField3);
            this.gbOtherFields.Controls.Add(this.cbField3Enabled);
            this.gbOtherFields.Controls.Add(this.cbField1Enabled);
            this.gbOtherFields.Controls.Add(this.txField2);
            this.gbOtherFields.Controls.Add(this.txField1);
            this.gbOtherFields.Controls.Add(this.cbField2Enabled);
            this.gbOtherFields.Enabled = false;
            this.gbOtherFields.Location = new System.Drawing.Point(313, 32);
            this.gbOtherFields.Name = "gbOtherFields";
            this.gbOtherFields.Size = new System.Drawing.Size(377, 261);
            this.gbOtherFields.TabIndex = 5;
            this.gbOtherFields.TabStop = false;
            this.gbOtherFields.Text = "Další pole";
            // 
            // txField3
            // 
            this.txField3.AcceptsReturn = true;
            this.txField3.AcceptsTab = true;
            this.txField3.EmptyText = "";
            this.txField3.Enabled = false;
            this.txField3.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txField3.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.ABOVE;
            this.txField3.LabelSpacing = 8;
            this.txField3.LabelText = "Název pole 3";
            this.txField3.Location = new System.Drawing.Point(171, 153);
            this.txField3.Name = "txField3";
            this.txField3.Size = new System.Drawing.Size(200, 20);
            this.txField3.TabIndex = 6;
            this.txField3.TextChanged += new System.EventHandler(this.txField3_TextChanged);
            // 
            // cbField3Enabled
            // 
            this.cbField3Enabled.AutoSize = true;
            this.cbField3Enabled.Location = new System.Drawing.Point(6, 128);
            this.cbField3Enabled.Name = "cbField3Enabled";
            this.cbField3Enabled.Size = new System.Drawing.Size(112, 17);
            this.cbField3Enabled.TabIndex = 5;
            this.cbField3Enabled.Text = "Zobrazovat pole 3";
            this.cbField3Enabled.UseVisualStyleBackColor = true;
            this.cbField3Enabled.CheckedChanged += new System.EventHandler(this.chbField3Enabled_CheckedChanged);
            // 
            // cbField1Enabled
            // 
            this.cbField1Enabled.AutoSize = true;
            this.cbField1Enabled.Location = new System.Drawing.Point(6, 26);
            this.cbField1Enabled.Name = "cbField1Enabled";
            this.cbField1Enabled.Size = new System.Drawing.Size(112, 17);
            this.cbField1Enabled.TabIndex = 1;
            this.cbField1Enabled.Text = "Zobrazovat pole 1";
            this.cbField1Enabled.UseVisualStyleBackColor = true;
            this.cbField1Enabled.CheckedChanged += new System.EventHandler(this.chbField1Enabled_CheckedChanged);
            // 
            // txField2
            // 
            this.txField2.AcceptsReturn = true;
            this.txField2.AcceptsTab = true;
            this.txField2.EmptyText = "";
            this.txField2.Enabled = false;
            this.txField2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txField2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.ABOVE;
            this.txField2.LabelSpacing = 8;
            this.txField2.LabelText = "Název pole 2";
            this.txField2.Location = new System.Drawing.Point(171, 102);
            this.txField2.Name = "txField2";
            this.txField2.Size = new System.Drawing.Size(200, 20);
            this.txField2.TabIndex = 4;
            this.txField2.TextChanged += new System.EventHandler(this.txField2_TextChanged);
            // 
            // txField1
            // 
            this.txField1.AcceptsReturn = true;
            this.txField1.AcceptsTab = true;
            this.txField1.EmptyText = "";
            this.txField1.Enabled = false;
            this.txField1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txField1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.ABOVE;
            this.txField1.LabelSpacing = 8;
            this.txField1.LabelText = "Název pole 1";
            this.txField1.Location = new System.Drawing.Point(171, 51);
            this.txField1.Name = "txField1";
            this.txField1.Size = new System.Drawing.Size(200, 20);
            this.txField1.TabIndex = 2;
            this.txField1.TextChanged += new System.EventHandler(this.txField1_TextChanged);
            // 
            // cbField2Enabled
            // 
            this.cbField2Enabled.AutoSize = true;
            this.cbField2Enabled.Location = new System.Drawing.Point(6, 77);
            this.cbField2Enabled.Name = "cbField2Enabled";
            this.cbField2Enabled.Size = new System.Drawing.Size(109, 17);
            this.cbField2Enabled.TabIndex = 3;
            this.cbField2Enabled.Text = "Zobrazovat pole2";
            this.cbField2Enabled.UseVisualStyleBackColor = true;
            this.cbField2Enabled.CheckedChanged += new System.EventHandler(this.chbField2Enabled_CheckedChanged);
            // 
            // gbBasicSetting
            // 
            this.gbBasicSetting.Controls.Add(this.gbPosition);
            this.gbBasicSetting.Controls.Add(this.cbShowCaption);
            this.gbBasicSetting.Controls.Add(this.cbCaptcha);
            this.gbBasicSetting.Controls.Add(this.cbConfirmEmail);
            this.gbBasicSetting.Controls.Add(this.cbInfoEmailEnabled);
            this.gbBasicSetting.Controls.Add(this.tbInfoEmail);
            this.gbBasicSetting.Enabled = false;
            this.gbBasicSetting.Location = new System.Drawing.Point(6, 32);
            this.gbBasicSetting.Name = "gbBasicSetting";
            this.gbBasicSetting.Size = new System.Drawing.Size(301, 328);
            this.gbBasicSetting.TabIndex = 4;
            this.gbBasicSetting.TabStop = false;
            this.gbBasicSetting.Text = "Základní nastavení";
            // 
            // gbPosition
            // 
            this.gbPosition.Controls.Add(this.rbFooterColls);
            this.gbPosition.Controls.Add(this.rbFooterCollsFooter);
            this.gbPosition.Controls.Add(this.cbFormPosition);
            this.gbPosition.Controls.Add(this.lblFormPosition);
            this.gbPosition.Controls.Add(this.rbFooterOnlyFooter);
            this.gbPosition.Location = new System.Drawing.Point(9, 19);
            this.gbPosition.Name = "gbPosition";
            this.gbPosition.Size = new System.Drawing.Size(286, 154);
            this.gbPosition.TabIndex = 11;
            this.gbPosition.TabStop = false;
            this.gbPosition.Text = "Umístění formuláře";
            // 
            // rbFooterColls
            // 
            this.rbFooterColls.AutoSize = true;
            this.rbFooterColls.Location = new System.Drawing.Point(18, 66);
            this.rbFooterColls.Name = "rbFooterColls";
            this.rbFooterColls.Size = new System.Drawing.Size(68, 17);
            this.rbFooterColls.TabIndex = 2;
            this.rbFooterColls.TabStop = true;
            this.rbFooterColls.Text = "V sloupci";
            this.rbFooterColls.UseVisualStyleBackColor = true;
            this.rbFooterColls.CheckedChanged += new System.EventHandler(this.rbFooterOnlyFooter_CheckedChanged);
            // 
            // rbFooterCollsFooter
            // 
            this.rbFooterCollsFooter.AutoSize = true;
            this.rbFooterCollsFooter.Location = new System.Drawing.Point(18, 43);
            this.rbFooterCollsFooter.Name = "rbFooterCollsFooter";
            this.rbFooterCollsFooter.Size = new System.Drawing.Size(152, 17);
            this.rbFooterCollsFooter.TabIndex = 1;
            this.rbFooterCollsFooter.TabStop = true;
            this.rbFooterCollsFooter.Text = "V patičce stránky a sloupci";
            this.rbFooterCollsFooter.UseVisualStyleBackColor = true;
            this.rbFooterCollsFooter.CheckedChanged += new System.EventHandler(this.rbFooterOnlyFooter_CheckedChanged);
            // 
            // cbFormPosition
            // 
            this.cbFormPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormPosition.FormattingEnabled = true;
            this.cbFormPosition.Items.AddRange(new object[] {
        "V levém sloupci",
        "V pravém sloupci"});
            this.cbFormPosition.Location = new System.Drawing.Point(18, 114);
            this.cbFormPosition.Name = "cbFormPosition";
            this.cbFormPosition.Size = new System.Drawing.Size(185, 21);
            this.cbFormPosition.TabIndex = 3;
            this.cbFormPosition.SelectedIndexChanged += new System.EventHandler(this.cbFormPosition_SelectedIndexChanged);
            // 
            // lblFormPosition
            // 
            this.lblFormPosition.AutoSize = true;
            this.lblFormPosition.Location = new System.Drawing.Point(15, 98);
            this.lblFormPosition.Name = "lblFormPosition";
            this.lblFormPosition.Size = new System.Drawing.Size(86, 13);
            this.lblFormPosition.TabIndex = 3;
            this.lblFormPosition.Text = "Vyberte sloupec:";
            this.lblFormPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rbFooterOnlyFooter
            // 
            this.rbFooterOnlyFooter.AutoSize = true;
            this.rbFooterOnlyFooter.Location = new System.Drawing.Point(18, 20);
            this.rbFooterOnlyFooter.Name = "rbFooterOnlyFooter";
            this.rbFooterOnlyFooter.Size = new System.Drawing.Size(126, 17);
            this.rbFooterOnlyFooter.TabIndex = 0;
            this.rbFooterOnlyFooter.TabStop = true;
            this.rbFooterOnlyFooter.Text = "Jen v patičce stránky";
            this.rbFooterOnlyFooter.UseVisualStyleBackColor = true;
            this.rbFooterOnlyFooter.CheckedChanged += new System.EventHandler(this.rbFooterOnlyFooter_CheckedChanged);
            // 
            // cbShowCaption
            // 
            this.cbShowCaption.AutoSize = true;
            this.cbShowCaption.Location = new System.Drawing.Point(9, 293);
            this.cbShowCaption.Name = "cbShowCaption";
            this.cbShowCaption.Size = new System.Drawing.Size(216, 17);
            this.cbShowCaption.TabIndex = 9;
            this.cbShowCaption.Text = "Zobrazovat nadpis bloku Odběr novinek";
            this.cbShowCaption.UseVisualStyleBackColor = true;
            this.cbShowCaption.CheckedChanged += new System.EventHandler(this.chbCaption_CheckedChanged);
            // 
            // cbCaptcha
            // 
            this.cbCaptcha.AutoSize = true;
            this.cbCaptcha.Location = new System.Drawing.Point(9, 193);
            this.cbCaptcha.Name = "cbCaptcha";
            this.cbCaptcha.Size = new System.Drawing.Size(176, 17);
            this.cbCaptcha.TabIndex = 4;
            this.cbCaptcha.Text = "Antispamová kontrola (captcha)";
            this.cbCaptcha.UseVisualStyleBackColor = true;
            this.cbCaptcha.CheckedChanged += new System.EventHandler(this.cbCaptcha_CheckedChanged);
            // 
            // cbConfirmEmail
            // 
            this.cbConfirmEmail.AutoSize = true;
            this.cbConfirmEmail.Location = new System.Drawing.Point(9, 216);
            this.cbConfirmEmail.Name = "cbConfirmEmail";
            this.cbConfirmEmail.Size = new System.Drawing.Size(157, 17);
            this.cbConfirmEmail.TabIndex = 5;
            this.cbConfirmEmail.Text = "Vyžadovat potvrzující email";
            this.cbConfirmEmail.UseVisualStyleBackColor = true;
            this.cbConfirmEmail.CheckedChanged += new System.EventHandler(this.cbConfirmEmail_CheckedChanged);
            // 
            // cbInfoEmailEnabled
            // 
            this.cbInfoEmailEnabled.AutoSize = true;
            this.cbInfoEmailEnabled.Location = new System.Drawing.Point(9, 239);
            this.cbInfoEmailEnabled.Name = "cbInfoEmailEnabled";
            this.cbInfoEmailEnabled.Size = new System.Drawing.Size(258, 17);
            this.cbInfoEmailEnabled.TabIndex = 6;
            this.cbInfoEmailEnabled.Text = "Posílat informační email o registrovaném uživateli";
            this.cbInfoEmailEnabled.UseVisualStyleBackColor = true;
            this.cbInfoEmailEnabled.CheckedChanged += new System.EventHandler(this.chbInfoemailenabled_CheckedChanged);
            // 
            // tbInfoEmail
            // 
            this.tbInfoEmail.AcceptsReturn = true;
            this.tbInfoEmail.AcceptsTab = true;
            this.tbInfoEmail.EmptyText = "";
            this.tbInfoEmail.Enabled = false;
            this.tbInfoEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbInfoEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.ABOVE;
            this.tbInfoEmail.LabelSpacing = 8;
            this.tbInfoEmail.LabelText = "Na email";
            this.tbInfoEmail.Location = new System.Drawing.Point(90, 262);
            this.tbInfoEmail.Name = "tbInfoEmail";
            this.tbInfoEmail.Size = new System.Drawing.Size(205, 20);
            this.tbInfoEmail.TabIndex = 7;
            this.tbInfoEmail.TextChanged += new System.EventHandler(this.txInfoEmail_TextChanged);
            // 
            // cbFormEnabled
            // 
            this.cbFormEnabled.AutoSize = true;
            this.cbFormEnabled.Location = new System.Drawing.Point(6, 9);
            this.cbFormEnabled.Name = "cbFormEnabled";
            this.cbFormEnabled.Size = new System.Drawing.Size(266, 17);
            this.cbFormEnabled.TabIndex = 3;
            this.cbFormEnabled.Text = "Zobrazovat formulář pro přihlášení odběru novinek";
            this.cbFormEnabled.UseVisualStyleBackColor = true;
            this.cbFormEnabled.CheckedChanged += new System.EventHandler(this.chbFormEnabled_CheckedChanged);
            // 
            // tpNewsMailTexts
            // 
            this.tpNewsMailTexts.Location = new System.Drawing.Point(4, 22);
            this.tpNewsMailTexts.Name = "tpNewsMailTexts";
            this.tpNewsMailTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpNewsMailTexts.Size = new System.Drawing.Size(709, 404);
            this.tpNewsMailTexts.TabIndex = 1;
            this.tpNewsMailTexts.Text = "tabPage2Texts";
            this.tpNewsMailTexts.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = global::Quaretix.InShop.Designer.Modules.Mailing.Properties.Resources.save;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 22);
            this.btnSave.Text = "Uložit změny";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tsDownloadEmails
            // 
            this.tsDownloadEmails.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsXml,
            this.tsCSV});
            this.tsDownloadEmails.Image = global::Quaretix.InShop.Designer.Modules.Mailing.Properties.Resources.import;
            this.tsDownloadEmails.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDownloadEmails.Name = "tsDownloadEmails";
            this.tsDownloadEmails.Size = new System.Drawing.Size(227, 22);
            this.tsDownloadEmails.Text = "Stáhnout ze serveru emailové adresy";
            this.tsDownloadEmails.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // tsXml
            // 
            this.tsXml.Name = "tsXml";
            this.tsXml.Size = new System.Drawing.Size(159, 22);
            this.tsXml.Text = "ve formátu XML";
            this.tsXml.Click += new System.EventHandler(this.veFormátuXMLToolStripMenuItem_Click);
            // 
            // tsCSV
            // 
            this.tsCSV.Name = "tsCSV";
            this.tsCSV.Size = new System.Drawing.Size(159, 22);
            this.tsCSV.Text = "ve formátu CSV";
            this.tsCSV.Click += new System.EventHandler(this.veFormátuCSVToolStripMenuItem_Click);
            // 
            // tsDeleteEmail
            // 
            this.tsDeleteEmail.Image = global::Quaretix.InShop.Designer.Modules.Mailing.Properties.Resources.delete;
            this.tsDeleteEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDeleteEmail.Name = "tsDeleteEmail";
            this.tsDeleteEmail.Size = new System.Drawing.Size(178, 22);
            this.tsDeleteEmail.Text = "Odstranit adresu ze seznamu";
            this.tsDeleteEmail.Click += new System.EventHandler(this.tsDeleteEmail_Click);
            // 
            // emailNews
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcNewsMailForUnfegistred);
            this.Controls.Add(this.tsTools);
            this.Name = "emailNews";
            this.Size = new System.Drawing.Size(717, 455);
            this.Load += new System.EventHandler(this.emailNews_Load);
            this.tsTools.ResumeLayout(false);
            this.tsTools.PerformLayout();
            this.tcNewsMailForUnfegistred.ResumeLayout(false);
            this.tpNewsMailSetting.ResumeLayout(false);
            this.tpNewsMailSetting.PerformLayout();
            this.gbOtherFields.ResumeLayout(false);
            this.gbOtherFields.PerformLayout();
            this.gbBasicSetting.ResumeLayout(false);
            this.gbBasicSetting.PerformLayout();
            this.gbPosition.ResumeLayout(false);
            this.gbPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
