namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    partial class EnquirySettings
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
            this.gbShowEnquiry = new System.Windows.Forms.GroupBox();
            this.rbShowRandom = new System.Windows.Forms.RadioButton();
            this.rbShowNew = new System.Windows.Forms.RadioButton();
            this.gbCheckUnique = new System.Windows.Forms.GroupBox();
            this.rbCheckAll = new System.Windows.Forms.RadioButton();
            this.rbCheckCookies = new System.Windows.Forms.RadioButton();
            this.rbIPAddress = new System.Windows.Forms.RadioButton();
            this.gbVoiceWay = new System.Windows.Forms.GroupBox();
            this.rbVoiceRadio = new System.Windows.Forms.RadioButton();
            this.rbVoiceLink = new System.Windows.Forms.RadioButton();
            this.gbResults = new System.Windows.Forms.GroupBox();
            this.rbResultsProcentual = new System.Windows.Forms.RadioButton();
            this.rbResultsCount = new System.Windows.Forms.RadioButton();
            this.rbResultsNone = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chbLabelEnabled = new System.Windows.Forms.CheckBox();
            this.pDefault = new System.Windows.Forms.Panel();
            this.lEnquiryPosition = new System.Windows.Forms.Label();
            this.cbEnquiryPosition = new System.Windows.Forms.ComboBox();
            this.chbVotedDisabled = new System.Windows.Forms.CheckBox();
            this.chbSumVoice = new System.Windows.Forms.CheckBox();
            this.chbEnquiryEnabled = new System.Windows.Forms.CheckBox();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tpConfiguration = new System.Windows.Forms.TabPage();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.gbShowEnquiry.SuspendLayout();
            this.gbCheckUnique.SuspendLayout();
            this.gbVoiceWay.SuspendLayout();
            this.gbResults.SuspendLayout();
            this.pDefault.SuspendLayout();
            this.tcSettings.SuspendLayout();
            this.tpConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbShowEnquiry
            // 
            this.gbShowEnquiry.Controls.Add(this.rbShowRandom);
            this.gbShowEnquiry.Controls.Add(this.rbShowNew);
            this.gbShowEnquiry.Location = new System.Drawing.Point(3, 7);
            this.gbShowEnquiry.Name = "gbShowEnquiry";
            this.gbShowEnquiry.Size = new System.Drawing.Size(262, 69);
            this.gbShowEnquiry.TabIndex = 0;
            this.gbShowEnquiry.TabStop = false;
            this.gbShowEnquiry.Text = "Zobrazení ankety";
            // 
            // rbShowRandom
            // 
            this.rbShowRandom.AutoSize = true;
            this.rbShowRandom.Location = new System.Drawing.Point(17, 43);
            this.rbShowRandom.Name = "rbShowRandom";
            this.rbShowRandom.Size = new System.Drawing.Size(169, 17);
            this.rbShowRandom.TabIndex = 0;
            this.rbShowRandom.TabStop = true;
            this.rbShowRandom.Text = "Platné ankety náhodně střídat";
            this.rbShowRandom.UseVisualStyleBackColor = true;
            this.rbShowRandom.CheckedChanged += new System.EventHandler(this.rbShowNew_CheckedChanged);
            // 
            // rbShowNew
            // 
            this.rbShowNew.AutoSize = true;
            this.rbShowNew.Location = new System.Drawing.Point(17, 20);
            this.rbShowNew.Name = "rbShowNew";
            this.rbShowNew.Size = new System.Drawing.Size(230, 17);
            this.rbShowNew.TabIndex = 0;
            this.rbShowNew.TabStop = true;
            this.rbShowNew.Text = "Zobrazovat vždy nejnovější platnou anketu";
            this.rbShowNew.UseVisualStyleBackColor = true;
            this.rbShowNew.CheckedChanged += new System.EventHandler(this.rbShowNew_CheckedChanged);
            // 
            // gbCheckUnique
            // 
            this.gbCheckUnique.Controls.Add(this.rbCheckAll);
            this.gbCheckUnique.Controls.Add(this.rbCheckCookies);
            this.gbCheckUnique.Controls.Add(this.rbIPAddress);
            this.gbCheckUnique.Location = new System.Drawing.Point(271, 7);
            this.gbCheckUnique.Name = "gbCheckUnique";
            this.gbCheckUnique.Size = new System.Drawing.Size(225, 98);
            this.gbCheckUnique.TabIndex = 2;
            this.gbCheckUnique.TabStop = false;
            this.gbCheckUnique.Text = "Kontrola unikátnosti hlasu";
            this.gbCheckUnique.UseCompatibleTextRendering = true;
            this.gbCheckUnique.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // rbCheckAll
            // 
            this.rbCheckAll.AutoSize = true;
            this.rbCheckAll.Location = new System.Drawing.Point(14, 71);
            this.rbCheckAll.Name = "rbCheckAll";
            this.rbCheckAll.Size = new System.Drawing.Size(172, 17);
            this.rbCheckAll.TabIndex = 1;
            this.rbCheckAll.TabStop = true;
            this.rbCheckAll.Text = "Kontrolovat IP adresu i cookies";
            this.rbCheckAll.UseVisualStyleBackColor = true;
            this.rbCheckAll.CheckedChanged += new System.EventHandler(this.rbCheckCookies_CheckedChanged);
            // 
            // rbCheckCookies
            // 
            this.rbCheckCookies.AutoSize = true;
            this.rbCheckCookies.Location = new System.Drawing.Point(14, 48);
            this.rbCheckCookies.Name = "rbCheckCookies";
            this.rbCheckCookies.Size = new System.Drawing.Size(119, 17);
            this.rbCheckCookies.TabIndex = 1;
            this.rbCheckCookies.TabStop = true;
            this.rbCheckCookies.Text = "Kontrolovat cookies";
            this.rbCheckCookies.UseVisualStyleBackColor = true;
            this.rbCheckCookies.CheckedChanged += new System.EventHandler(this.rbCheckCookies_CheckedChanged);
            // 
            // rbIPAddress
            // 
            this.rbIPAddress.AutoSize = true;
            this.rbIPAddress.Location = new System.Drawing.Point(14, 25);
            this.rbIPAddress.Name = "rbIPAddress";
            this.rbIPAddress.Size = new System.Drawing.Size(127, 17);
            this.rbIPAddress.TabIndex = 1;
            this.rbIPAddress.TabStop = true;
            this.rbIPAddress.Text = "Kontrolovat IP adresu";
            this.rbIPAddress.UseVisualStyleBackColor = true;
            this.rbIPAddress.CheckedChanged += new System.EventHandler(this.rbCheckCookies_CheckedChanged);
            // 
            // gbVoiceWay
            // 
            this.gbVoiceWay.Controls.Add(this.rbVoiceRadio);
            this.gbVoiceWay.Controls.Add(this.rbVoiceLink);
            this.gbVoiceWay.Location = new System.Drawing.Point(271, 111);
            this.gbVoiceWay.Name = "gbVoiceWay";
            this.gbVoiceWay.Size = new System.Drawing.Size(225, 70);
            this.gbVoiceWay.TabIndex = 3;
            this.gbVoiceWay.TabStop = false;
            this.gbVoiceWay.Text = "Způsob hlasování";
            this.gbVoiceWay.UseCompatibleTextRendering = true;
            // 
            // rbVoiceRadio
            // 
            this.rbVoiceRadio.AutoSize = true;
            this.rbVoiceRadio.Location = new System.Drawing.Point(6, 42);
            this.rbVoiceRadio.Name = "rbVoiceRadio";
            this.rbVoiceRadio.Size = new System.Drawing.Size(153, 17);
            this.rbVoiceRadio.TabIndex = 1;
            this.rbVoiceRadio.TabStop = true;
            this.rbVoiceRadio.Text = "Zakškrtnutím radio tlačítka";
            this.rbVoiceRadio.UseVisualStyleBackColor = true;
            this.rbVoiceRadio.CheckedChanged += new System.EventHandler(this.rbVoiceLink_CheckedChanged);
            // 
            // rbVoiceLink
            // 
            this.rbVoiceLink.AutoSize = true;
            this.rbVoiceLink.Location = new System.Drawing.Point(6, 19);
            this.rbVoiceLink.Name = "rbVoiceLink";
            this.rbVoiceLink.Size = new System.Drawing.Size(116, 17);
            this.rbVoiceLink.TabIndex = 1;
            this.rbVoiceLink.TabStop = true;
            this.rbVoiceLink.Text = "Kliknutím na odkaz";
            this.rbVoiceLink.UseVisualStyleBackColor = true;
            this.rbVoiceLink.CheckedChanged += new System.EventHandler(this.rbVoiceLink_CheckedChanged);
            // 
            // gbResults
            // 
            this.gbResults.Controls.Add(this.rbResultsProcentual);
            this.gbResults.Controls.Add(this.rbResultsCount);
            this.gbResults.Controls.Add(this.rbResultsNone);
            this.gbResults.Location = new System.Drawing.Point(3, 82);
            this.gbResults.Name = "gbResults";
            this.gbResults.Size = new System.Drawing.Size(262, 99);
            this.gbResults.TabIndex = 1;
            this.gbResults.TabStop = false;
            this.gbResults.Text = "Zobrazení výsledků hlasování";
            this.gbResults.UseCompatibleTextRendering = true;
            this.gbResults.Enter += new System.EventHandler(this.groupBox4_Enter);
            // 
            // rbResultsProcentual
            // 
            this.rbResultsProcentual.AutoSize = true;
            this.rbResultsProcentual.Location = new System.Drawing.Point(16, 70);
            this.rbResultsProcentual.Name = "rbResultsProcentual";
            this.rbResultsProcentual.Size = new System.Drawing.Size(231, 17);
            this.rbResultsProcentual.TabIndex = 1;
            this.rbResultsProcentual.TabStop = true;
            this.rbResultsProcentual.Text = "Graficky i číselně procentuální  počet hlasů";
            this.rbResultsProcentual.UseVisualStyleBackColor = true;
            this.rbResultsProcentual.CheckedChanged += new System.EventHandler(this.rbResultsNone_CheckedChanged);
            // 
            // rbResultsCount
            // 
            this.rbResultsCount.AutoSize = true;
            this.rbResultsCount.Location = new System.Drawing.Point(16, 47);
            this.rbResultsCount.Name = "rbResultsCount";
            this.rbResultsCount.Size = new System.Drawing.Size(212, 17);
            this.rbResultsCount.TabIndex = 1;
            this.rbResultsCount.TabStop = true;
            this.rbResultsCount.Text = "Graficky i číselně absolutní počet hlasů";
            this.rbResultsCount.UseVisualStyleBackColor = true;
            this.rbResultsCount.CheckedChanged += new System.EventHandler(this.rbResultsNone_CheckedChanged);
            // 
            // rbResultsNone
            // 
            this.rbResultsNone.AutoSize = true;
            this.rbResultsNone.Location = new System.Drawing.Point(16, 24);
            this.rbResultsNone.Name = "rbResultsNone";
            this.rbResultsNone.Size = new System.Drawing.Size(82, 17);
            this.rbResultsNone.TabIndex = 1;
            this.rbResultsNone.TabStop = true;
            this.rbResultsNone.Text = "Jen graficky";
            this.rbResultsNone.UseVisualStyleBackColor = true;
            this.rbResultsNone.CheckedChanged += new System.EventHandler(this.rbResultsNone_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(375, 374);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(456, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // chbLabelEnabled
            // 
            this.chbLabelEnabled.AutoSize = true;
            this.chbLabelEnabled.Location = new System.Drawing.Point(19, 187);
            this.chbLabelEnabled.Name = "chbLabelEnabled";
            this.chbLabelEnabled.Size = new System.Drawing.Size(178, 17);
            this.chbLabelEnabled.TabIndex = 4;
            this.chbLabelEnabled.Text = "Zobrazovat nadpis bloku ankety";
            this.chbLabelEnabled.UseVisualStyleBackColor = true;
            this.chbLabelEnabled.CheckedChanged += new System.EventHandler(this.chbLabelEnabled_CheckedChanged);
            // 
            // pDefault
            // 
            this.pDefault.Controls.Add(this.lEnquiryPosition);
            this.pDefault.Controls.Add(this.cbEnquiryPosition);
            this.pDefault.Controls.Add(this.chbVotedDisabled);
            this.pDefault.Controls.Add(this.chbSumVoice);
            this.pDefault.Controls.Add(this.chbLabelEnabled);
            this.pDefault.Controls.Add(this.gbResults);
            this.pDefault.Controls.Add(this.gbVoiceWay);
            this.pDefault.Controls.Add(this.gbCheckUnique);
            this.pDefault.Controls.Add(this.gbShowEnquiry);
            this.pDefault.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pDefault.Location = new System.Drawing.Point(3, 3);
            this.pDefault.Name = "pDefault";
            this.pDefault.Size = new System.Drawing.Size(513, 289);
            this.pDefault.TabIndex = 0;
            // 
            // lEnquiryPosition
            // 
            this.lEnquiryPosition.AutoSize = true;
            this.lEnquiryPosition.Location = new System.Drawing.Point(17, 240);
            this.lEnquiryPosition.Name = "lEnquiryPosition";
            this.lEnquiryPosition.Size = new System.Drawing.Size(86, 13);
            this.lEnquiryPosition.TabIndex = 8;
            this.lEnquiryPosition.Text = "Umístění ankety";
            // 
            // cbEnquiryPosition
            // 
            this.cbEnquiryPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEnquiryPosition.FormattingEnabled = true;
            this.cbEnquiryPosition.Items.AddRange(new object[] {
            "v levém sloupci",
            "v pravém sloupci"});
            this.cbEnquiryPosition.Location = new System.Drawing.Point(109, 237);
            this.cbEnquiryPosition.Name = "cbEnquiryPosition";
            this.cbEnquiryPosition.Size = new System.Drawing.Size(121, 21);
            this.cbEnquiryPosition.TabIndex = 7;
            this.cbEnquiryPosition.SelectedIndexChanged += new System.EventHandler(this.cbEnquiryPosition_SelectedIndexChanged);
            // 
            // chbVotedDisabled
            // 
            this.chbVotedDisabled.AutoSize = true;
            this.chbVotedDisabled.Location = new System.Drawing.Point(277, 187);
            this.chbVotedDisabled.Name = "chbVotedDisabled";
            this.chbVotedDisabled.Size = new System.Drawing.Size(213, 30);
            this.chbVotedDisabled.TabIndex = 6;
            this.chbVotedDisabled.Text = "Zobrazovat neaktivní odkazy, pokud již\r\nnávštěvník hlasoval";
            this.chbVotedDisabled.UseVisualStyleBackColor = true;
            this.chbVotedDisabled.CheckedChanged += new System.EventHandler(this.chbVotedDisabled_CheckedChanged);
            // 
            // chbSumVoice
            // 
            this.chbSumVoice.AutoSize = true;
            this.chbSumVoice.Location = new System.Drawing.Point(19, 210);
            this.chbSumVoice.Name = "chbSumVoice";
            this.chbSumVoice.Size = new System.Drawing.Size(178, 17);
            this.chbSumVoice.TabIndex = 5;
            this.chbSumVoice.Text = "Zobrazovat celkový počet hlasů";
            this.chbSumVoice.UseVisualStyleBackColor = true;
            this.chbSumVoice.CheckedChanged += new System.EventHandler(this.chbSumVoice_CheckedChanged);
            // 
            // chbEnquiryEnabled
            // 
            this.chbEnquiryEnabled.AutoSize = true;
            this.chbEnquiryEnabled.Location = new System.Drawing.Point(5, 24);
            this.chbEnquiryEnabled.Name = "chbEnquiryEnabled";
            this.chbEnquiryEnabled.Size = new System.Drawing.Size(150, 17);
            this.chbEnquiryEnabled.TabIndex = 7;
            this.chbEnquiryEnabled.Text = "Povolit zobrazování anket";
            this.chbEnquiryEnabled.UseVisualStyleBackColor = true;
            this.chbEnquiryEnabled.CheckedChanged += new System.EventHandler(this.chbEnquiryEnabled_CheckedChanged);
            // 
            // tcSettings
            // 
            this.tcSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcSettings.Controls.Add(this.tpConfiguration);
            this.tcSettings.Controls.Add(this.tpTexts);
            this.tcSettings.Location = new System.Drawing.Point(5, 47);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(527, 321);
            this.tcSettings.TabIndex = 8;
            // 
            // tpConfiguration
            // 
            this.tpConfiguration.Controls.Add(this.pDefault);
            this.tpConfiguration.Location = new System.Drawing.Point(4, 22);
            this.tpConfiguration.Name = "tpConfiguration";
            this.tpConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfiguration.Size = new System.Drawing.Size(519, 295);
            this.tpConfiguration.TabIndex = 0;
            this.tpConfiguration.Text = "Konfigurace";
            this.tpConfiguration.UseVisualStyleBackColor = true;
            // 
            // tpTexts
            // 
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpTexts.Size = new System.Drawing.Size(519, 295);
            this.tpTexts.TabIndex = 1;
            this.tpTexts.Text = "Texty";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // EnquirySettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(536, 400);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.chbEnquiryEnabled);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "EnquirySettings";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 30);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Obecné nastavení anket";
            this.Load += new System.EventHandler(this.EnquirySettings_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EnquirySettings_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnquirySettings_FormClosing);
            this.gbShowEnquiry.ResumeLayout(false);
            this.gbShowEnquiry.PerformLayout();
            this.gbCheckUnique.ResumeLayout(false);
            this.gbCheckUnique.PerformLayout();
            this.gbVoiceWay.ResumeLayout(false);
            this.gbVoiceWay.PerformLayout();
            this.gbResults.ResumeLayout(false);
            this.gbResults.PerformLayout();
            this.pDefault.ResumeLayout(false);
            this.pDefault.PerformLayout();
            this.tcSettings.ResumeLayout(false);
            this.tpConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pDefault;
        private System.Windows.Forms.GroupBox gbShowEnquiry;
        private System.Windows.Forms.RadioButton rbShowRandom;
        private System.Windows.Forms.RadioButton rbShowNew;
        private System.Windows.Forms.GroupBox gbResults;
        private System.Windows.Forms.RadioButton rbResultsProcentual;
        private System.Windows.Forms.RadioButton rbResultsCount;
        private System.Windows.Forms.RadioButton rbResultsNone;
        private System.Windows.Forms.GroupBox gbVoiceWay;
        private System.Windows.Forms.RadioButton rbVoiceRadio;
        private System.Windows.Forms.RadioButton rbVoiceLink;
        private System.Windows.Forms.GroupBox gbCheckUnique;
        private System.Windows.Forms.RadioButton rbCheckAll;
        private System.Windows.Forms.RadioButton rbCheckCookies;
        private System.Windows.Forms.RadioButton rbIPAddress;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chbLabelEnabled;
        private System.Windows.Forms.CheckBox chbSumVoice;
        private System.Windows.Forms.CheckBox chbVotedDisabled;
        private System.Windows.Forms.Label lEnquiryPosition;
        private System.Windows.Forms.ComboBox cbEnquiryPosition;
        private System.Windows.Forms.CheckBox chbEnquiryEnabled;
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tpConfiguration;
        private System.Windows.Forms.TabPage tpTexts;
    }
}
